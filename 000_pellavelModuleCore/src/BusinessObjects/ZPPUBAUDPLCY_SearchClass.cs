using System;
using System.ComponentModel;
using DevExpress.Xpo;
using Audit.Module.Public;

namespace pellavel.Module
{
    /// <summary>
    /// The batch-sampling search (批量抽查): the sampling conditions for one account code and the
    /// sampling method chosen by the menu entry.
    /// </summary>
    [NonPersistent]
    [System.ComponentModel.DisplayName("批量抽查")]
    public class ZPPUBAUDPLCY_SearchClass : ZPPUBAUDCYBase
    {
        private short _ZPPUBSYSFlag;
        private string _KMCode;
        private SizeLevel _AudPLPZCCFS;
        public ZPPUBAUDPLCY_SearchClass(Session session) : base(session) { }

        [System.ComponentModel.DisplayName("系统标志")]
        public short ZPPUBSYSFlag { get { return _ZPPUBSYSFlag; } set { SetPropertyValue<short>("ZPPUBSYSFlag", ref _ZPPUBSYSFlag, value); } }
        [System.ComponentModel.DisplayName("科目代码")]
        public string KMCode { get { return _KMCode; } set { SetPropertyValue<string>("KMCode", ref _KMCode, value); } }
        [System.ComponentModel.DisplayName("抽样方式")]
        public SizeLevel AudPLPZCCFS { get { return _AudPLPZCCFS; } set { SetPropertyValue<SizeLevel>("AudPLPZCCFS", ref _AudPLPZCCFS, value); } }
    }
}
