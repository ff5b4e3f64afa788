using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// The row limits of a fetch template item: the last row (MaxSeqId) and the first (MaxJLS).
    /// </summary>
    [System.ComponentModel.DisplayName("取数行范围")]
    public class ZPPUBQSGSBDS_JX : ZPPLiteBase
    {
        private int _MaxSeqId;
        private int _MaxJLS;
        public ZPPUBQSGSBDS_JX(Session session) : base(session) { }

        [System.ComponentModel.DisplayName("最大行次")]
        public int MaxSeqId { get { return _MaxSeqId; } set { SetPropertyValue<int>("MaxSeqId", ref _MaxSeqId, value); } }
        [System.ComponentModel.DisplayName("起始行次")]
        public int MaxJLS { get { return _MaxJLS; } set { SetPropertyValue<int>("MaxJLS", ref _MaxJLS, value); } }
    }
}
