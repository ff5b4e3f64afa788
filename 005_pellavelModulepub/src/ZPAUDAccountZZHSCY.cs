/*
 * Defines a persisted XPO row that checks one account's general-ledger balance against its
 * auxiliary-accounting balance, both at year start and at year end, for a check category from
 * EnumAudCheckModel. CE0 and CE12 are the start and end differences, and CE is how far that
 * difference moved over the year; all three are derived on each read and never stored. CY is a
 * separate stored flag that the conditional appearance paints red when true. Each row belongs to a
 * ZPAUDAccountYear through a named association.
 */
using System;
using DevExpress.ExpressApp.ConditionalAppearance;
using DevExpress.Xpo;
using DevExpress.ExpressApp.Model;
using DevExpress.Persistent.Base;
using System.Reflection;
using DevExpress.Data.Filtering;
using pellavel.Module.pur;

namespace pellavel.Module.pub
{
    [System.ComponentModel.DisplayName("总账辅助核算校验"), ZPEnumTableType(EnumTableType.AudAccountData), ZPEnumMK(EnumMK.MJiance), Appearance("ZPAUDAccountZZHSCY_BackColor", TargetItems = "CY", BackColor = "Red", FontColor = "Black", Priority = 1, Criteria = "CY=true")]
    public class ZPAUDAccountZZHSCY : ZPAudLiteBase, ISupportAudAccount, ISupportNoShowDetailView


    {
        public ZPAUDAccountZZHSCY(Session session) : base(session){}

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

        private string _KMDM;
        [DisplayName("科目代码"), Index(1), Size(60), ModelDefault("AllowEdit", "False")]
        public string KMDM
        {
            get { return _KMDM; }
            set { SetPropertyValue<string>("KMDM", ref _KMDM, value); }
        }

        private string _KMMC;
        [DisplayName("科目名称"), Index(2), Size(80), ModelDefault("AllowEdit", "False")]
        public string KMMC
        {
            get { return _KMMC; }
            set { SetPropertyValue<string>("KMMC", ref _KMMC, value); }
        }


        /// <summary>
        /// The EnumZDY attribute together with the DVEd model default selects the ZEnumZDY editor
        /// for this value.
        /// </summary>
        private EnumAudCheckModel _CheckModel;
        [DisplayName("核算类别"), Index(4)]
        [EnumZDY(EnumZDYCaption.AudCheckModel),ModelDefault("DVEd", "ZEnumZDY")]
        public EnumAudCheckModel CheckModel
        {
            get { return _CheckModel; }
            set { SetPropertyValue<EnumAudCheckModel>("CheckModel", ref _CheckModel, value); }
        }

        private decimal _ZZYE0;
        [DisplayName("年初总账"), Index(5)]
        public decimal ZZYE0
        {
            get { return _ZZYE0; }
            set { SetPropertyValue("ZZYE0", ref _ZZYE0, value); }
        }

        private decimal _HSYE0;
        [DisplayName("年初核算"), Index(8)]
        public decimal HSYE0
        {
            get { return _HSYE0; }
            set { SetPropertyValue("HSYE0", ref _HSYE0, value); }
        }

        /// <summary>
        /// Example: ZZYE0 1000 and HSYE0 990 give CE0 10.
        /// </summary>
        [DisplayName("年初差额(总账-核算)*"), Index(9)]
        public decimal CE0
        {
            get { return ZZYE0 - HSYE0; }
        }

        private decimal _ZZYE12;
        [DisplayName("年末总账"), Index(15)]
        public decimal ZZYE12
        {
            get { return _ZZYE12; }
            set { SetPropertyValue("ZZYE12", ref _ZZYE12, value); }
        }


        private decimal _HSYE12;
        [DisplayName("年末核算"), Index(18)]
        public decimal HSYE12
        {
            get { return _HSYE12; }
            set { SetPropertyValue("HSYE12", ref _HSYE12, value); }
        }

        /// <summary>
        /// Example: ZZYE12 1500 and HSYE12 1480 give CE12 20.
        /// </summary>
        [DisplayName("年末差额(总账-核算)*"), Index(19)]
        public decimal CE12
        {
            get { return ZZYE12 - HSYE12; }
        }

        /// <summary>
        /// With the two examples above, CE is 20 - 10 = 10. A gap that stays the same all year
        /// gives CE 0 even though CE0 and CE12 are both non-zero, so CE alone does not show a
        /// standing mismatch.
        /// </summary>
        [DisplayName("差异(年末差-年初差)*"), Index(21)]
        public decimal CE
        {
            get { return CE12 - CE0; }
        }

        /// <summary>
        /// Hidden and read-only in the UI, so the owning year is expected to be set in code when
        /// the row is created.
        /// </summary>
        private ZPAUDAccountYear _ZPAUDAccountYear;
        [DisplayName("所属校验年度"), Association("ZPAUDAccountYear-ZPAUDAccountZZHSCY"), ModelDefault("AllowEdit", "False"), VisibleInListView(false), VisibleInDetailView(false)]
        public ZPAUDAccountYear ZPAUDAccountYear
        {
            get{return _ZPAUDAccountYear;}
            set{SetPropertyValue<ZPAUDAccountYear>("ZPAUDAccountYear", ref _ZPAUDAccountYear, value);}
        }
    }
}
