using System;
using System.ComponentModel;
using DevExpress.Xpo;
using pellavel.Module.Public;

namespace pellavel.Module
{
    /// <summary>
    /// A line (分录) of a voucher: its subject, side and amounts, and the voucher's period and number.
    /// </summary>
    [System.ComponentModel.DisplayName("凭证分录")]
    [ZPEnumTableType(EnumTableType.AudZTDB)]
    [DefaultProperty("PZZY")]
    public class ZPAUDVoucherItem : ZPLiteBase
    {
        private ZPAUDVoucherMaster _ZPAUDVoucherMaster;
        private ZPAUDAccountBook _ZPAUDAccountBook;
        private ushort _Year;
        private ushort _Month;
        private ushort _Day;
        private string _PZH;
        private int _FLXH;
        private string _PZZY;
        private ZPAUDVoucherSubject _KMDM;
        private string _KMDMCode;
        private bool _JDFX;
        private decimal _JEJF;
        private decimal _JEDF;
        private short _ZPPUBSYSFlag;
        private string _DFKM;
        private string _DFKMMC;
        public ZPAUDVoucherItem(Session session) : base(session) { }

        [Association("ZPAUDVoucherMaster-ZPAUDVoucherItems")]
        [System.ComponentModel.DisplayName("凭证")]
        public ZPAUDVoucherMaster ZPAUDVoucherMaster { get { return _ZPAUDVoucherMaster; } set { SetPropertyValue<ZPAUDVoucherMaster>("ZPAUDVoucherMaster", ref _ZPAUDVoucherMaster, value); } }
        [System.ComponentModel.DisplayName("账套")]
        public ZPAUDAccountBook ZPAUDAccountBook { get { return _ZPAUDAccountBook; } set { SetPropertyValue<ZPAUDAccountBook>("ZPAUDAccountBook", ref _ZPAUDAccountBook, value); } }
        [System.ComponentModel.DisplayName("年度")]
        public ushort Year { get { return _Year; } set { SetPropertyValue<ushort>("Year", ref _Year, value); } }
        [System.ComponentModel.DisplayName("月份")]
        public ushort Month { get { return _Month; } set { SetPropertyValue<ushort>("Month", ref _Month, value); } }
        [System.ComponentModel.DisplayName("日")]
        public ushort Day { get { return _Day; } set { SetPropertyValue<ushort>("Day", ref _Day, value); } }
        [System.ComponentModel.DisplayName("凭证号")]
        public string PZH { get { return _PZH; } set { SetPropertyValue<string>("PZH", ref _PZH, value); } }
        [System.ComponentModel.DisplayName("分录序号")]
        public int FLXH { get { return _FLXH; } set { SetPropertyValue<int>("FLXH", ref _FLXH, value); } }
        [System.ComponentModel.DisplayName("摘要")]
        public string PZZY { get { return _PZZY; } set { SetPropertyValue<string>("PZZY", ref _PZZY, value); } }
        [System.ComponentModel.DisplayName("科目")]
        public ZPAUDVoucherSubject KMDM { get { return _KMDM; } set { SetPropertyValue<ZPAUDVoucherSubject>("KMDM", ref _KMDM, value); } }
        [System.ComponentModel.DisplayName("科目代码")]
        public string KMDMCode { get { return _KMDMCode; } set { SetPropertyValue<string>("KMDMCode", ref _KMDMCode, value); } }
        [System.ComponentModel.DisplayName("借方")]
        public bool JDFX { get { return _JDFX; } set { SetPropertyValue<bool>("JDFX", ref _JDFX, value); } }
        [System.ComponentModel.DisplayName("借方金额")]
        public decimal JEJF { get { return _JEJF; } set { SetPropertyValue<decimal>("JEJF", ref _JEJF, value); } }
        [System.ComponentModel.DisplayName("贷方金额")]
        public decimal JEDF { get { return _JEDF; } set { SetPropertyValue<decimal>("JEDF", ref _JEDF, value); } }
        [System.ComponentModel.DisplayName("系统标志")]
        public short ZPPUBSYSFlag { get { return _ZPPUBSYSFlag; } set { SetPropertyValue<short>("ZPPUBSYSFlag", ref _ZPPUBSYSFlag, value); } }
        [System.ComponentModel.DisplayName("对方科目")]
        public string DFKM { get { return _DFKM; } set { SetPropertyValue<string>("DFKM", ref _DFKM, value); } }
        [System.ComponentModel.DisplayName("对方科目名称")]
        public string DFKMMC { get { return _DFKMMC; } set { SetPropertyValue<string>("DFKMMC", ref _DFKMMC, value); } }
    }
}
