/*
 * Holds one row of a ledger-against-statement trial-balance check as an in-memory XPO object.
 * NonPersistent keeps XPO from creating a table for it or saving it, so rows live only as long as
 * the code that fills them holds them. Each row sets the ledger's year-start and closing amounts
 * beside the statements' ones for one check item and subject start code.
 */
using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// A row of the ledger/statement trial-balance check, worked out for a display.
    /// </summary>
    [System.ComponentModel.DisplayName("总账报表试算平衡校验")]
    [NonPersistent]
    [ZPEnumTableType(EnumTableType.Class_备份临时表)]
    public class TrialBalanceLine : ZPAudLiteBase, ISupportNoShowDetailView
    {
        /// <summary>
        /// A uint sequence number that nothing here assigns, so a row keeps 0 until the code that
        /// fills it numbers it.
        /// </summary>
        private uint _SeqId;
        private EnumAudZZBBPHJY _AudZZBBPHJY;
        private string _JYXMCode;
        private string _KMQSCode;
        private decimal _ZZNC;
        private decimal _ZZNM;
        private decimal _BBNC;
        private decimal _BBNM;
        public TrialBalanceLine(Session session) : base(session) { }

        [System.ComponentModel.DisplayName("序号")]
        public uint SeqId { get { return _SeqId; } set { SetPropertyValue<uint>("SeqId", ref _SeqId, value); } }
        [System.ComponentModel.DisplayName("类别")]
        public EnumAudZZBBPHJY AudZZBBPHJY { get { return _AudZZBBPHJY; } set { SetPropertyValue<EnumAudZZBBPHJY>("AudZZBBPHJY", ref _AudZZBBPHJY, value); } }
        [System.ComponentModel.DisplayName("项目")]
        public string JYXMCode { get { return _JYXMCode; } set { SetPropertyValue<string>("JYXMCode", ref _JYXMCode, value); } }
        [System.ComponentModel.DisplayName("科目起始码")]
        public string KMQSCode { get { return _KMQSCode; } set { SetPropertyValue<string>("KMQSCode", ref _KMQSCode, value); } }
        /// <summary>
        /// Per their display names, ZZNC and ZZNM carry the general-ledger year-start and
        /// period-end amounts and BBNC and BBNM carry the statement ones; the class only stores
        /// them and compares nothing.
        /// </summary>
        [System.ComponentModel.DisplayName("总账年初")]
        public decimal ZZNC { get { return _ZZNC; } set { SetPropertyValue<decimal>("ZZNC", ref _ZZNC, value); } }
        [System.ComponentModel.DisplayName("总账期末")]
        public decimal ZZNM { get { return _ZZNM; } set { SetPropertyValue<decimal>("ZZNM", ref _ZZNM, value); } }
        [System.ComponentModel.DisplayName("报表年初")]
        public decimal BBNC { get { return _BBNC; } set { SetPropertyValue<decimal>("BBNC", ref _BBNC, value); } }
        [System.ComponentModel.DisplayName("报表期末")]
        public decimal BBNM { get { return _BBNM; } set { SetPropertyValue<decimal>("BBNM", ref _BBNM, value); } }
    }
}
