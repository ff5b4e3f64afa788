/*
 * Describes one menu function: its kind, the view it opens, and either the indicator template it
 * starts from or a criteria text. The template is kept as a bare Guid, so XPO neither loads it
 * with the function nor checks that it exists. Guid.Empty, the default, means none was set.
 */
using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// A function of the menu, with the indicator template or the criteria it opens with.
    /// </summary>
    [System.ComponentModel.DisplayName("功能")]
    public class ZPPUBFunAll : ZPPLiteBase
    {
        private Guid _ZPPUBZBFXMaster;
        private string _Criteria;
        private string _ViewID;
        private EnumXAFFunType _XAFFunType;
        private EnumXAFOtherViewFun _XAFOtherViewFun;
        public ZPPUBFunAll(Session session) : base(session) { }

        [System.ComponentModel.DisplayName("指标分析模版")]
        public Guid ZPPUBZBFXMaster { get { return _ZPPUBZBFXMaster; } set { SetPropertyValue<Guid>("ZPPUBZBFXMaster", ref _ZPPUBZBFXMaster, value); } }
        /// <summary>
        /// Unlimited size gives a text column of no fixed length, so long criteria strings are
        /// stored whole.
        /// </summary>
        [Size(SizeAttribute.Unlimited)]
        [System.ComponentModel.DisplayName("条件")]
        public string Criteria { get { return _Criteria; } set { SetPropertyValue<string>("Criteria", ref _Criteria, value); } }
        [System.ComponentModel.DisplayName("视图")]
        public string ViewID { get { return _ViewID; } set { SetPropertyValue<string>("ViewID", ref _ViewID, value); } }
        /// <summary>
        /// The function type and the other-view function are independent enums; nothing here makes
        /// one depend on the other.
        /// </summary>
        [System.ComponentModel.DisplayName("功能类型")]
        public EnumXAFFunType XAFFunType { get { return _XAFFunType; } set { SetPropertyValue<EnumXAFFunType>("XAFFunType", ref _XAFFunType, value); } }
        [System.ComponentModel.DisplayName("类视图功能")]
        public EnumXAFOtherViewFun XAFOtherViewFun { get { return _XAFOtherViewFun; } set { SetPropertyValue<EnumXAFOtherViewFun>("XAFOtherViewFun", ref _XAFOtherViewFun, value); } }
    }
}
