/*
 * Defines a persisted XPO row for one year-to-year check item. It stores a check label, the prior
 * year's closing figure and the current year's opening figure, and derives the difference between
 * them. Each row belongs to a ZPAUDAccountYear through a named association, and the conditional
 * appearance paints the CY cell red whenever CY is true. CY is stored rather than derived from CE,
 * so whatever fills these rows must set it. Get_pzflstr and Get_kmstr render a row as text for the
 * ISupportATDG interface.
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

namespace pellavel.Module.pub
{
    [System.ComponentModel.DisplayName("年度间科目结转校验"), ZPEnumTableType(EnumTableType.AudAccountData), ZPEnumMK(EnumMK.MJiance), Appearance("ZPAUDAccountNDJJY_BackColor", TargetItems = "CY", BackColor = "Red", FontColor = "Black", Priority = 1, Criteria = "CY=true")]
    public class ZPAUDAccountNDJJY : ZPAudLiteBase, ISupportAudAccount, ISupportNoShowDetailView,ISupportATDG
    {


        public ZPAUDAccountNDJJY(Session session) : base(session){}

        public override void AfterConstruction()
        {
            base.AfterConstruction();
            // Place here your initialization code.
        }

        private bool _CY;
        /// <summary>
        /// Read-only in the UI. The Index values order the columns, and the gaps between them (2,
        /// 5, 6, 7) do not matter.
        /// </summary>
        [DisplayName("差异"), Index(0), ModelDefault("AllowEdit", "False")]
        public bool CY
        {
            get { return _CY; }
            set { SetPropertyValue<bool>("CY", ref _CY, value); }
        }

        private uint _SeqId;
        [DisplayName("序号"), Index(1)]
        public uint SeqId
        {
            get { return _SeqId; }
            set { SetPropertyValue<uint>("SeqId", ref _SeqId, value); }
        }

        private string _JYXM;
        [DisplayName("校验项目"), Index(2), Size(100), ModelDefault("AllowEdit", "False")]
        public string JYXM
        {
            get { return _JYXM; }
            set { SetPropertyValue<string>("JYXM", ref _JYXM, value); }
        }

        private decimal _SNNM;
        [DisplayName("上年年末数据"), Index(5)]
        public decimal SNNM
        {
            get { return _SNNM; }
            set { SetPropertyValue("SNNM", ref _SNNM, value); }
        }

        private decimal _BNNC;
        [DisplayName("本年年初数据"), Index(6)]
        public decimal BNNC
        {
            get { return _BNNC; }
            set { SetPropertyValue("BNNC", ref _BNNC, value); }
        }

        /// <summary>
        /// Has no setter, so it is recomputed on every read and never stored. For example, BNNC 120
        /// and SNNM 100 give CE 20.
        /// </summary>
        [DisplayName("差额(本年-上年)*"), Index(7)]
        public decimal CE
        {
            get { return BNNC-SNNM; }
        }

        private ZPAUDAccountYear _ZPAUDAccountYear;
        [DisplayName("所属校验年度"), Association("ZPAUDAccountYear-ZPAUDAccountNDJJY"), ModelDefault("AllowEdit", "False"), VisibleInListView(false), VisibleInDetailView(false)]
        public ZPAUDAccountYear ZPAUDAccountYear
        {
            get { return _ZPAUDAccountYear; }
            set { SetPropertyValue<ZPAUDAccountYear>("ZPAUDAccountYear", ref _ZPAUDAccountYear, value); }
        }
        #region ISupportATDG 成员
        /// <summary>
        /// Builds one line from JYXM and both amounts, ending in CR LF so that lines from several
        /// rows can be concatenated. A null JYXM leaves the label text empty.
        /// </summary>
        public string Get_pzflstr()
        {
            String str = " 校验项目:" + this.JYXM;
            str = str + " 上年年末:" + this.SNNM.ToString() + " 本年年初:" + this.BNNC.ToString();
            str+="\r\n";
            return str;
        }

        /// <summary>
        /// Returns only the check label, so a row without one yields null.
        /// </summary>
        public string Get_kmstr()
        {
            return this.JYXM;
        }

        #endregion
    }
}
