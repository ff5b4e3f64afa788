/*
 * Defines a persisted XPO row that pairs an account from the prior year (code, name, closing
 * balance) with an account from the current year (code, name, level, opening balance). It also
 * holds a derived difference and a reason chosen from EnumAudNDJKMCE. Each row hangs off a
 * ZPAUDAccountYear through a named association, and that parent's Year is read when the row is
 * rendered as text. The conditional appearance shows CY in red when it is true. CY is stored
 * independently of CE, so a large CE does not by itself set the flag.
 */
using System;
using DevExpress.Xpo;
using DevExpress.Xpo;
using DevExpress.Persistent.Base;
using DevExpress.Persistent.Validation;
using DevExpress.Persistent.Base.General;
using DevExpress.ExpressApp.Model;
using DevExpress.ExpressApp.ConditionalAppearance;
using System.Drawing;
using DevExpress.Data.Filtering;
using System.Reflection;


namespace pellavel.Module.pub
{
    [System.ComponentModel.DisplayName("年度间科目差异"), ZPEnumTableType(EnumTableType.AudAccountData), ZPEnumMK(EnumMK.MJiance), Appearance("ZPAUDAccountNDJKMCY_BackColor", TargetItems = "CY", BackColor = "Red", FontColor = "Black", Priority = 1, Criteria = "CY=true")]
    public class ZPAUDAccountNDJKMCY : ZPAudLiteBase, ISupportAudAccount, ISupportNoShowDetailView, ISupportATDG
    {
        public ZPAUDAccountNDJKMCY(Session session) : base(session){}

        public override void AfterConstruction() 
        {
            base.AfterConstruction();
            // Place here your initialization code.
        }


        private bool _CY;
        [DisplayName("差异"), Index(0), ModelDefault("AllowEdit", "False")]
        public bool CY
        {
            get { return _CY; }
            set { SetPropertyValue<bool>("CY", ref _CY, value); }
        }

        private string _SNKMDM;
        [DisplayName("上年_科目代码"), Index(1), Size(60), ModelDefault("AllowEdit", "False")]
        public string SNKMDM
        {
            get { return _SNKMDM; }
            set { SetPropertyValue<string>("SNKMDM", ref _SNKMDM, value); }
        }

        private string _SNKMMC;
        [DisplayName("上年_科目名称"), Index(2), Size(80), ModelDefault("AllowEdit", "False")]
        public string SNKMMC
        {
            get { return _SNKMMC; }
            set { SetPropertyValue<string>("SNKMMC", ref _SNKMMC, value); }
        }

        private decimal _SNNM;
        [DisplayName("上年_年末余额"), Index(3)]
        public decimal SNNM
        {
            get { return _SNNM; }
            set { SetPropertyValue("SNNM", ref _SNNM, value); }
        }

        /// <summary>
        /// The current-year code is kept separately from SNKMDM, so the two codes may differ when
        /// an account was renumbered between years.
        /// </summary>
        private string _BNKMDM;
        [DisplayName("本年_科目代码"), Index(5), Size(60), ModelDefault("AllowEdit", "False")]
        public string BNKMDM
        {
            get { return _BNKMDM; }
            set { SetPropertyValue<string>("BNKMDM", ref _BNKMDM, value); }
        }

        private string _BNKMMC;
        [DisplayName("本年_科目名称"), Index(6), Size(80), ModelDefault("AllowEdit", "False")]
        public string BNKMMC
        {
            get { return _BNKMMC; }
            set { SetPropertyValue<string>("BNKMMC", ref _BNKMMC, value); }
        }

        private int _Level;
        [DisplayName("本年级次"), Index(7), ModelDefault("AllowEdit", "False")]
        public int Level
        {
            get { return _Level; }
            set { SetPropertyValue("Level", ref _Level, value); }
        }

        private decimal _BNNC;
        [DisplayName("本年年初数据"), Index(8)]
        public decimal BNNC
        {
            get { return _BNNC; }
            set { SetPropertyValue("BNNC", ref _BNNC, value); }
        }

        /// <summary>
        /// Has no setter and is recomputed on each read. BNNC 80 against SNNM 100 gives CE -20, so
        /// a negative value means the current opening is lower than the prior closing.
        /// </summary>
        [DisplayName("差额(本年-上年)*"), Index(9)]
        public decimal CE
        {
            get { return BNNC - SNNM; }
        }

        /// <summary>
        /// The only classification on this row that the UI leaves editable. Get_pzflstr converts
        /// its enum value into description text.
        /// </summary>
        private EnumAudNDJKMCE _CEYY;
        [DisplayName("差异原因*"), Index(10)]
        public EnumAudNDJKMCE CEYY
        {
            get{ return _CEYY; }
            set{ SetPropertyValue<EnumAudNDJKMCE>("CEYY", ref _CEYY, value); }
        }

        

        private ZPAUDAccountYear _ZPAUDAccountYear;
        [DisplayName("所属校验年度"), Association("ZPAUDAccountYear-ZPAUDAccountNDJKMCY"), ModelDefault("AllowEdit", "False"), VisibleInListView(false), VisibleInDetailView(false)]
        public ZPAUDAccountYear ZPAUDAccountYear
        {
            get{return _ZPAUDAccountYear;}
            set{SetPropertyValue<ZPAUDAccountYear>("ZPAUDAccountYear", ref _ZPAUDAccountYear, value);}
        }
        #region ISupportATDG 成员
        
        /// <summary>
        /// Requires ZPAUDAccountYear to be set, because both year labels come from its Year: with
        /// Year Y, the prior account is labelled Y-1 and the current one Y. The reason is written
        /// through ZPUtilsEnum.ZPGetEnumDes instead of the raw enum name. The line ends in CR LF so
        /// rows can be joined.
        /// </summary>
        public string Get_pzflstr()
        {
            String str = (this.ZPAUDAccountYear.Year-1).ToString() + "年科目:" + this.SNKMDM + " " + this.SNKMMC + " 上年年末:" + this.SNNM.ToString() + " ";
            str = str + this.ZPAUDAccountYear.Year.ToString() + "年科目:" + this.BNKMDM + " " + this.BNKMMC + " 本年年初:" + this.BNNC.ToString();
            str = str + " 差额(本年-上年):" + this.CE.ToString() + " 差异原因:" + ZPUtilsEnum.ZPGetEnumDes(typeof(EnumAudNDJKMCE), this.CEYY);
            str+="\r\n";
            return str;
        }
        /// <summary>
        /// Returns the current-year account name, not the prior-year one, so a row without a
        /// current account yields null.
        /// </summary>
        public string Get_kmstr()
        {
            return this.BNKMMC;
        }

        #endregion
    }
}
