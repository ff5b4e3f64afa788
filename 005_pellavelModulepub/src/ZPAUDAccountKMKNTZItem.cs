/*
 * Defines a persistent DevExpress XPO row for one entry of a cross-year account code adjustment
 * scheme. Each entry pairs an account from the base year (year, level, code and full name) with
 * the matching account from the adjusted year (level, code, full name and whether that year has
 * data). It also holds the cross-year query code the user types in. TZCode is the only property
 * without AllowEdit set to False, so it is the one value a user can change in the UI, and it must
 * be filled before saving. Each item belongs to a ZPAUDAccountKMKNTZ parent through a named XPO
 * association.
 */
using System;
using System.Data.SqlClient;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using System.ComponentModel;
using DevExpress.ExpressApp.Editors;
using DevExpress.ExpressApp.Model;
using System.Web.UI;
using DevExpress.ExpressApp;
using DevExpress.Data.Filtering;
using DevExpress.Persistent.Base;
using DevExpress.Persistent.Validation;
using System.Windows.Forms;
using pellavel.Module.pub;
using DisplayNameAttribute = DevExpress.Xpo.DisplayNameAttribute;

namespace pellavel.Module.pub
{
    /// <summary>
    /// Registers the class under the public audit item menu and its table type; DefaultProperty
    /// makes the adjusted-year full name the caption shown for an item in lookups and links.
    /// </summary>
    [ZPEnumMKAttribute(EnumMK.AudITEMPublicMenu)]
    [ZPEnumTableType(EnumTableType.ZPAUDAccountKMKNTZItem)]
    [DefaultProperty("FullName")]
    [System.ComponentModel.DisplayName("科目跨年查账代码调整方案")]
    public class ZPAUDAccountKMKNTZItem : ZPAudLiteBase, ISupportAudAccount
    {
        /// <summary>
        /// XPO needs this session constructor to create and load items; the session also tracks
        /// every property change made through SetPropertyValue.
        /// </summary>
        public ZPAUDAccountKMKNTZItem(Session session)
            : base(session)
        {
        }
        /// <summary>
        /// XPO calls this only for newly created items, not for loaded ones; nothing is initialised
        /// here beyond the base class.
        /// </summary>
        public override void AfterConstruction()
        {
            base.AfterConstruction();
        }

        /// <summary>
        /// Base-year fields are read-only in the UI, so they are filled from code; the DVEd model
        /// value matches the one on ZPAUDAccountYear.Year.
        /// </summary>
        ushort _JZYear;
        [Index(1)]
        [ModelDefault("AllowEdit", "False")]
        [DisplayName("基准年度")]
        [ModelDefault("DVEd", "ZYear")]
        public ushort JZYear
        {
            get
            {
                return _JZYear;
            }
            set
            {
                SetPropertyValue<ushort>("JZYear", ref _JZYear, value);
            }
        }

        int _JZLevel;
        [Index(2)]
        [ModelDefault("AllowEdit", "False")]
        [DisplayName("基准年级次")]
        public int JZLevel
        {
            get
            {
                return _JZLevel;
            }
            set
            {
                SetPropertyValue("JZLevel", ref _JZLevel, value);
            }
        }

        string _JZCode;
        [ModelDefault("AllowEdit", "False")]
        [Index(3)]
        [Size(60)]
        [DisplayName("基准年科目代码")]
        public string JZCode
        {
            get
            {
                return _JZCode;
            }
            set
            {
                SetPropertyValue<string>("JZCode", ref _JZCode, value);
            }
        }

        string _JZFullName;
        [VisibleInListView(true)]
        [ModelDefault("AllowEdit", "False")]
        [Index(4)]
        [Size(600), ModelDefault("RowCount", "0")]
        [DisplayName("基准年科目全称")]
        public string JZFullName
        {
            get
            {
                return _JZFullName;
            }
            set
            {
                SetPropertyValue<string>("JZFullName", ref _JZFullName, value);
            }
        }

        /// <summary>
        /// Read-only adjustment kind for this account pair, typed as AccountInvestmentType and set
        /// from code.
        /// </summary>
        AccountInvestmentType _KMKNTZTYPE;
        [Index(10)]
        [DisplayName("科目跨年调整")]
        [ModelDefault("AllowEdit", "False")]
        public AccountInvestmentType KMKNTZTYPE
        {
            get
            {
                return _KMKNTZTYPE;
            }
            set
            {
                SetPropertyValue<AccountInvestmentType>("KMKNTZTYPE", ref _KMKNTZTYPE, value);
            }
        }

        /// <summary>
        /// The user-entered account code used for the cross-year query; RuleRequiredField in the
        /// Save context blocks saving while it is null or empty.
        /// </summary>
        string _TZCode;
        [Index(11)]
        [RuleRequiredField("", DefaultContexts.Save)]
        [Size(60)]
        [DisplayName("跨年查账科目代码")]
        public string TZCode
        {
            get
            {
                return _TZCode;
            }
            set
            {
                SetPropertyValue<string>("TZCode", ref _TZCode, value);
            }
        }

        /// <summary>
        /// Adjusted-year counterparts of JZLevel, JZCode and JZFullName, all read-only and set from
        /// code.
        /// </summary>
        int _Level;
        [Index(13)]
        [ModelDefault("AllowEdit", "False")]
        [DisplayName("调整年级次")]
        public int Level
        {
            get
            {
                return _Level;
            }
            set
            {
                SetPropertyValue("Level", ref _Level, value);
            }
        }

        string _Code;
        /// <summary>
        /// Marked as a code field through the module's own FieldType attribute, unlike JZCode.
        /// </summary>
        [FieldType(EnumFieldType.Code), ModelDefault("AllowEdit", "False")]
        [Index(15)]
        [Size(60)]
        [DisplayName("调整年科目代码")]
        public string Code
        {
            get
            {
                return _Code;
            }
            set
            {
                SetPropertyValue<string>("Code", ref _Code, value);
            }
        }
        string _FullName;
        [VisibleInListView(true)]
        [ModelDefault("AllowEdit", "False")]
        [Index(16)]
        [Size(600), ModelDefault("RowCount", "0")]
        [DisplayName("调整年科目全称")]
        public string FullName
        {
            get
            {
                return _FullName;
            }
            set
            {
                SetPropertyValue<string>("FullName", ref _FullName, value);
            }
        }

        /// <summary>
        /// Read-only flag showing whether the adjusted-year account has data.
        /// </summary>
        EnumAudDataHappen _Happen;
        [ModelDefault("AllowEdit", "False")]
        [DisplayName("调整年是否有数")]
        [Index(19)]
        public EnumAudDataHappen Happen
        {
            get
            {
                return _Happen;
            }
            set
            {
                SetPropertyValue<EnumAudDataHappen>("Happen", ref _Happen, value);
            }
        }

        /// <summary>
        /// Owner reference for the association; XPO keeps the parent's item collection in step when
        /// this is set, and the parent must declare the same association name. It is hidden in both
        /// list and detail views.
        /// </summary>
        [ModelDefault("AllowEdit", "False")]
        [Association("ZPAUDAccountKMKNTZ-ZPAUDAccountKMKNTZItem")]
        [VisibleInListView(false)]
        [VisibleInDetailView(false)]
        [DisplayName("所属账套")]
        public ZPAUDAccountKMKNTZ ZPAUDAccountKMKNTZ
        {
            get
            {
                return _ZPAUDAccountKMKNTZ;
            }
            set
            {
                SetPropertyValue<ZPAUDAccountKMKNTZ>("ZPAUDAccountKMKNTZ", ref _ZPAUDAccountKMKNTZ, value);
            }
        }

        /// <summary>
        /// Backing field for the owner reference; it is declared after its property, which C#
        /// allows.
        /// </summary>
        private ZPAUDAccountKMKNTZ _ZPAUDAccountKMKNTZ;
    }
}
