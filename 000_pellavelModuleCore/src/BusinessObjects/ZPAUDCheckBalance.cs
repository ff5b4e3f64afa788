/*
 * Records one subject's year-start and year-end balance for one check code in one year of an
 * account book. A new record takes CurrentAccountBook() as its book. Setting the subject also
 * copies the subject's code into KMDMCode, so the code text sits beside the reference.
 */
using System;
using DevExpress.Xpo;
using pellavel.Module.Public;

namespace pellavel.Module
{
    /// <summary>The balance of a subject for one check code (辅助核算余额) in a year of an account book.</summary>
    [System.ComponentModel.DisplayName("核算项目余额")]
    public class ZPAUDCheckBalance : ZPLiteBase
    {
        private ZPAUDAccountBook _ZPAUDAccountBook;
        private ushort _Year;
        private ZPAUDVoucherSubject _KMDM;
        private string _KMDMCode;
        private ZPAUDCheckCode _Check;
        private EnumAudCheckModel _CheckModel;
        private int _CheckCount;
        private EnumAudBalanceMode _LB;
        private decimal _YE0;
        private decimal _YE12;
        private EnumAudDataHappen _Happen;
        public ZPAUDCheckBalance(Session session) : base(session) { }

        public override void AfterConstruction()
        {
            base.AfterConstruction();
            // XPO calls this only for objects created in code, not for ones it loads, so a loaded
            // balance keeps its saved book.
            ZPAUDAccountBook = CurrentAccountBook();
        }

        /// <summary>
        /// NoForeignKey tells XPO not to create a database foreign-key constraint for this
        /// reference, so the store does not check the book key.
        /// </summary>
        [System.ComponentModel.DisplayName("账套"), NoForeignKey]
        public ZPAUDAccountBook ZPAUDAccountBook { get { return _ZPAUDAccountBook; } set { SetPropertyValue<ZPAUDAccountBook>("ZPAUDAccountBook", ref _ZPAUDAccountBook, value); } }
        [System.ComponentModel.DisplayName("年度")]
        public ushort Year { get { return _Year; } set { SetPropertyValue<ushort>("Year", ref _Year, value); } }
        [System.ComponentModel.DisplayName("科目")]
        public ZPAUDVoucherSubject KMDM
        {
            get { return _KMDM; }
            set
            {
                // SetPropertyValue returns true only when the value changed. The copy is skipped
                // while XPO loads the object and when the subject is set to null, so clearing KMDM
                // leaves the old KMDMCode in place.
                if (SetPropertyValue<ZPAUDVoucherSubject>("KMDM", ref _KMDM, value) && !IsLoading && value != null)
                {
                    KMDMCode = value.Code;
                }
            }
        }
        [System.ComponentModel.DisplayName("科目代码")]
        public string KMDMCode { get { return _KMDMCode; } set { SetPropertyValue<string>("KMDMCode", ref _KMDMCode, value); } }
        [System.ComponentModel.DisplayName("核算项目")]
        public ZPAUDCheckCode Check { get { return _Check; } set { SetPropertyValue<ZPAUDCheckCode>("Check", ref _Check, value); } }
        /// <summary>
        /// This is the same enum that ZPAUDAccountBook.DictionaryAudModel_Pro uses for its keys.
        /// Nothing here checks it against the CheckModel of the referenced Check.
        /// </summary>
        [System.ComponentModel.DisplayName("核算类别")]
        public EnumAudCheckModel CheckModel { get { return _CheckModel; } set { SetPropertyValue<EnumAudCheckModel>("CheckModel", ref _CheckModel, value); } }
        [System.ComponentModel.DisplayName("核算项目数")]
        public int CheckCount { get { return _CheckCount; } set { SetPropertyValue<int>("CheckCount", ref _CheckCount, value); } }
        [System.ComponentModel.DisplayName("类别")]
        public EnumAudBalanceMode LB { get { return _LB; } set { SetPropertyValue<EnumAudBalanceMode>("LB", ref _LB, value); } }
        [System.ComponentModel.DisplayName("年初余额")]
        public decimal YE0 { get { return _YE0; } set { SetPropertyValue<decimal>("YE0", ref _YE0, value); } }
        [System.ComponentModel.DisplayName("年末余额")]
        public decimal YE12 { get { return _YE12; } set { SetPropertyValue<decimal>("YE12", ref _YE12, value); } }
        [System.ComponentModel.DisplayName("发生")]
        public EnumAudDataHappen Happen { get { return _Happen; } set { SetPropertyValue<EnumAudDataHappen>("Happen", ref _Happen, value); } }
    }
}
