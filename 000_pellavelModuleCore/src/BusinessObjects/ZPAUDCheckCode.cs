/*
 * Stores one auxiliary check item of an account book: its code, name, former code, the dimension
 * it belongs to, its start year and its merge data. A new item takes CurrentAccountBook() as its
 * book. Voucher lines reference items through Check1 to Check8, and balances through Check.
 */
using System;
using System.ComponentModel;
using DevExpress.Xpo;
using pellavel.Module.Public;

namespace pellavel.Module
{
    /// <summary>
    /// A 核算项目 record: a check code (counterparty, department ...) of an account book.
    /// </summary>
    [System.ComponentModel.DisplayName("核算项目")]
    public class ZPAUDCheckCode : ZPLiteBase
    {
        private ZPAUDAccountBook _ZPAUDAccountBook;
        private string _Code;
        private string _Name;
        private string _OldCode;
        private EnumAudCheckModel _CheckModel;
        private ushort _StartYear;
        private string _GroupBZ;
        private EnumAudHBDWBZ _HBDWBZ;
        private string _HBDWJC;
        public ZPAUDCheckCode(Session session) : base(session) { }

        public override void AfterConstruction()
        {
            base.AfterConstruction();
            // This runs on creation only. Code that builds items for another book must overwrite
            // ZPAUDAccountBook afterwards.
            ZPAUDAccountBook = CurrentAccountBook();
        }

        /// <summary>
        /// As on ZPAUDCheckBalance, XPO creates no database foreign key for this reference.
        /// </summary>
        [System.ComponentModel.DisplayName("账套"), NoForeignKey]
        public ZPAUDAccountBook ZPAUDAccountBook { get { return _ZPAUDAccountBook; } set { SetPropertyValue<ZPAUDAccountBook>("ZPAUDAccountBook", ref _ZPAUDAccountBook, value); } }
        [System.ComponentModel.DisplayName("代码")]
        public string Code { get { return _Code; } set { SetPropertyValue<string>("Code", ref _Code, value); } }
        [System.ComponentModel.DisplayName("名称")]
        public string Name { get { return _Name; } set { SetPropertyValue<string>("Name", ref _Name, value); } }
        /// <summary>
        /// OldCode is a separate string that nothing here derives from Code; each stays as it was
        /// set.
        /// </summary>
        [System.ComponentModel.DisplayName("原代码")]
        public string OldCode { get { return _OldCode; } set { SetPropertyValue<string>("OldCode", ref _OldCode, value); } }
        /// <summary>
        /// This is the same enum that keys the account book's DictionaryAudModel_Pro and that
        /// ZPAUDCheckBalance.CheckModel uses.
        /// </summary>
        [System.ComponentModel.DisplayName("核算类别")]
        public EnumAudCheckModel CheckModel { get { return _CheckModel; } set { SetPropertyValue<EnumAudCheckModel>("CheckModel", ref _CheckModel, value); } }
        [System.ComponentModel.DisplayName("启用年度")]
        public ushort StartYear { get { return _StartYear; } set { SetPropertyValue<ushort>("StartYear", ref _StartYear, value); } }
        [System.ComponentModel.DisplayName("来源")]
        public string GroupBZ { get { return _GroupBZ; } set { SetPropertyValue<string>("GroupBZ", ref _GroupBZ, value); } }
        /// <summary>
        /// Per their display names, HBDWBZ and HBDWJC hold the merge flag and the merge short name.
        /// Nothing here keeps the two consistent.
        /// </summary>
        [System.ComponentModel.DisplayName("合并标志")]
        public EnumAudHBDWBZ HBDWBZ { get { return _HBDWBZ; } set { SetPropertyValue<EnumAudHBDWBZ>("HBDWBZ", ref _HBDWBZ, value); } }
        [System.ComponentModel.DisplayName("合并简称")]
        public string HBDWJC { get { return _HBDWJC; } set { SetPropertyValue<string>("HBDWJC", ref _HBDWJC, value); } }
    }
}
