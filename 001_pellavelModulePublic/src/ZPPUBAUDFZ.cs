/*
 * Stores one generated note item (ZPPUBAUDFZ) together with its child body rows (ZPPUBAUDFZThree).
 * Code, Name, SeqId and the default FZXH are not kept on the object itself: they are read through
 * its linked template item. When a child row changes, it calls back into the parent's
 * MastercalculatePro. That method counts the children that hold any data, stores the count in
 * ItemsCount, and may raise AudFZRDG to YES. The AudFZRDG getter turns a stored TSY into YES or NO
 * from that count. Header and footer text are kept separately in FZT and FZW.
 */
using System;
using System.ComponentModel;
using DevExpress.Xpo;
using DevExpress.Data.Filtering;
using DevExpress.Persistent.Base;
using DevExpress.ExpressApp;
using DevExpress.ExpressApp.DC;
using DevExpress.ExpressApp.Model;
using DevExpress.ExpressApp.ConditionalAppearance;
using DisplayNameAttribute = DevExpress.Xpo.DisplayNameAttribute;

namespace pellavel.Module.Public
{
    [System.ComponentModel.DisplayName("附注生成数据")]
    [DefaultProperty("Name")]
    [ImageName("附注")]
    [ZPEnumMKAttribute(EnumMK.Common)]
    [ZPEnumTableType(EnumTableType.PubAudFZ)]
    [Appearance("ZPPUBAUDFZ_BackColor_LightSteelBlue", TargetItems = "PZZY", Priority = 1, BackColor = "LightSteelBlue", FontColor = "Black", Criteria = "[AudFZRDG]<>4")]
    public class ZPPUBAUDFZ : ZPPLiteBase, ISupporMastercalc, ISupportZPMemoHH
    {
        #region 自动属性字段
        /// <summary>
        /// Template link that all read-through members depend on: while it is null, Code and Name
        /// read "", SeqId reads 0 and FZXH has no fallback.
        /// </summary>
        private ZPPUBFZTPLitem _ZPPUBFZTPLitem;
        private string _FZXH;
        private EnumAudFZRDG _AudFZRDG;
        private string _FZT;
        private string _FZW;
        #endregion
        #region 附加属性字段
        private int _ItemsCount;
        private Guid _ZPPUBAUDZJBB_SearchClass;
        private string _ZPPUBAUDZJBB_SearchClassName;
        #endregion
        public ZPPUBAUDFZ(Session session) : base(session) { }
        #region 自动属性

        /// <summary>
        /// Persistent on a getter-only property makes XPO save the value read from the template
        /// item when the object is saved, so the stored column reflects the item at the last save.
        /// </summary>
        [DisplayName("代码")]
        [FieldType(EnumFieldType.Other)]
        [Index(1)]
        [Persistent]
        public string Code
        {
            get
            {
                if (ZPPUBFZTPLitem == null)
                {
                    return "";
                }
                return ZPPUBFZTPLitem.Code;
            }
        }
        /// <summary>
        /// Not editable in the UI. It is assigned from code, for example when the numbering action
        /// creates group rows for parent template items.
        /// </summary>
        [DisplayName("附注项目")]
        [Index(2)]
        [ModelDefault("AllowEdit", "False")]
        [NoForeignKey]
        public ZPPUBFZTPLitem ZPPUBFZTPLitem
        {
            get
            {
                return _ZPPUBFZTPLitem;
            }
            set
            {
                SetPropertyValue<ZPPUBFZTPLitem>("ZPPUBFZTPLitem", ref _ZPPUBFZTPLitem, value);
            }
        }
        [DisplayName("附注项目名称")]
        [VisibleInListView(false)]
        [VisibleInDetailView(false)]
        [Size(300)]
        [ModelDefault("RowCount", "0")]
        [Index(3)]
        public string Name
        {
            get
            {
                if (ZPPUBFZTPLitem == null)
                {
                    return "";
                }
                return ZPPUBFZTPLitem.Name;
            }
        }
        [DisplayName("序号")]
        [Index(6)]
        public uint SeqId
        {
            get
            {
                if (ZPPUBFZTPLitem == null)
                {
                    return 0;
                }
                return ZPPUBFZTPLitem.SeqId;
            }
        }

        [DisplayName("附注序号")]
        [ZPPLED(EnumPledType.Save)]
        [Index(7)]
        [Size(10)]
        public string FZXH
        {
            // A null or empty own value reads through to the template item's FZXH. Assigning ""
            // therefore restores the template's number instead of blanking it. With no template
            // item, the empty own value is returned.
            get
            {
                if (string.IsNullOrEmpty(_FZXH) && ZPPUBFZTPLitem != null)
                {
                    return ZPPUBFZTPLitem.FZXH;
                }
                return _FZXH;
            }
            set
            {
                SetPropertyValue<string>("FZXH", ref _FZXH, value);
            }
        }
        [DisplayName("是否入附注底稿")]
        [ZPPLED(EnumPledType.Save)]
        [Index(8)]
        public EnumAudFZRDG AudFZRDG
        {
            // A stored TSY is never returned as is: with ItemsCount 3 it reads YES, with 0 it
            // reads NO. Any other stored value is returned unchanged, whatever the count.
            get
            {
                if (_AudFZRDG == EnumAudFZRDG.TSY)
                {
                    if (ItemsCount > 0)
                    {
                        return EnumAudFZRDG.YES;
                    }
                    else
                    {
                        return EnumAudFZRDG.NO;
                    }
                }
                else
                {
                    return _AudFZRDG;
                }
            }
            set
            {
                SetPropertyValue<EnumAudFZRDG>("AudFZRDG", ref _AudFZRDG, value);
            }
        }

        [DisplayName("附注头")]
        [Index(15)]
        [Size(1200)]
        [ModelDefault("RowCount", "3")]
        [ModelDefault("DVEd", "ZMemoHH")]
        public string FZT
        {
            get
            {
                return _FZT;
            }
            set
            {
                SetPropertyValue<string>("FZT", ref _FZT, value);
            }
        }
        [DisplayName("附注尾")]
        [Index(16)]
        [Size(1200)]
        [ModelDefault("RowCount", "3")]
        [ModelDefault("DVEd", "ZMemoHH")]
        public string FZW
        {
            get
            {
                return _FZW;
            }
            set
            {
                SetPropertyValue<string>("FZW", ref _FZW, value);
            }
        }

        #region 集合属性
        /// <summary>
        /// Child rows owned by this object. Each child's UpdateMasterMember calls
        /// MastercalculatePro here, so ItemsCount follows edits to the rows.
        /// </summary>
        [DisplayName("附注体")]
        [Aggregated]
        [Association("ZPPUBAUDFZ-ZPPUBAUDFZThree")]
        public XPCollection<ZPPUBAUDFZThree> ZPPUBAUDFZThrees
        {
            get
            {
                return GetCollection<ZPPUBAUDFZThree>("ZPPUBAUDFZThrees");
            }
        }
        #endregion
        #endregion
        #region 附加属性
        /// <summary>
        /// Written by MastercalculatePro, which sets the field directly and raises the change
        /// notification itself. It is read-only in the UI.
        /// </summary>
        [DisplayName("有效明细数")]
        [Index(25)]
        [ModelDefault("AllowEdit", "False")]
        public int ItemsCount
        {
            get
            {
                return _ItemsCount;
            }
            set
            {
                SetPropertyValue("ItemsCount", ref _ItemsCount, value);
            }
        }

        /// <summary>
        /// Oid of the period the item belongs to. The controller filters the header/footer list by
        /// it and stamps it on group rows it creates.
        /// </summary>
        [DisplayName("所属报表附注期间Oid")]
        [Browsable(false)]
        [ModelDefault("AllowEdit", "False")]
        public Guid ZPPUBAUDZJBB_SearchClass
        {
            get
            {
                return _ZPPUBAUDZJBB_SearchClass;
            }

            set
            {
                SetPropertyValue<Guid>("ZPPUBAUDZJBB_SearchClass", ref _ZPPUBAUDZJBB_SearchClass, value);
            }
        }
        [DisplayName("所属报表附注期间")]
        [VisibleInListView(false), VisibleInDetailView(false)]
        [ModelDefault("AllowEdit", "False")]
        public string ZPPUBAUDZJBB_SearchClassName
        {
            get
            {
                return _ZPPUBAUDZJBB_SearchClassName;
            }

            set
            {
                SetPropertyValue<string>("ZPPUBAUDZJBB_SearchClassName", ref _ZPPUBAUDZJBB_SearchClassName, value);
            }
        }
        #endregion
        #region ISupporMastercalc 成员

        /// <summary>
        /// Counts children with data. A child counts if any of J1..J40 is nonzero or, failing that,
        /// any of S1..S40 is non-empty. For example, a row with all forty J values at 0 and S5 =
        /// "x" counts, while a row with all zeros and empty S values does not.
        /// </summary>
        public void MastercalculatePro()
        {
            int mItemsCount = 0;
            foreach (ZPPUBAUDFZThree tempObj in ZPPUBAUDFZThrees)
            {
                Boolean f = false;
                for (int i = 1; i <= 40; i++)
                {
                    // Each J member is unboxed as Decimal, so every J1..J40 on a child must hold a
                    // decimal value for this cast to succeed.
                    if ((Decimal)tempObj.GetMemberValue("J" + i.ToString()) != 0)
                    {
                        f = true;
                        break;
                    }
                }
                // The S members are checked only when all forty J values are zero, so a row with a
                // nonzero J skips the string scan.
                if (!f)
                {
                    for (int i = 1; i <= 40; i++)
                    {
                        if (!string.IsNullOrEmpty(ZPUtilsCore.ZPObjToString(tempObj.GetMemberValue("S" + i.ToString()))))
                        {
                            f = true;
                            break;
                        }
                    }
                }

                if (f)
                {
                    mItemsCount++;
                }
            }

            // Assigning the field bypasses SetPropertyValue, which is why both notifications are
            // raised explicitly below. When the count is 0, the stored AudFZRDG is left as it was;
            // it is not reset to NO.
            _ItemsCount = mItemsCount;
            if (ItemsCount > 0)
            {
                AudFZRDG = EnumAudFZRDG.YES;
            }

            OnChanged("ItemsCount");
            OnChanged("AudFZRDG");
        }

        #endregion
    }

    [System.ComponentModel.DisplayName("附注体数据")]
    [DefaultProperty("Name")]
    [ModelDefault("IsCloneable", "True")]
    [ZPEnumMKAttribute(EnumMK.Common)]
    [ZPEnumTableType(EnumTableType.PubAudFZ)]
    public class ZPPUBAUDFZThree : ZPPUBBandDBClass, ISupportUpdateMasterMember, ISupportNoShowDetailView, ISupportExcelDR
    {
        #region 自动属性字段
        private ZPPUBAUDFZ _ZPPUBAUDFZ;
        #endregion
        public ZPPUBAUDFZThree(Session session) : base(session) { }
        #region 自动属性

        [DisplayName("所属附注项目")]
        [Association("ZPPUBAUDFZ-ZPPUBAUDFZThree")]
        public ZPPUBAUDFZ ZPPUBAUDFZ
        {
            get
            {
                return _ZPPUBAUDFZ;
            }
            set
            {
                SetPropertyValue<ZPPUBAUDFZ>("ZPPUBAUDFZ", ref _ZPPUBAUDFZ, value);
            }
        }
        #endregion

        #region ISupportUpdateMasterMember 成员

        /// <summary>
        /// Recalculates the parent after a change. This is skipped when there is no parent, while
        /// XPO is loading the object, and while the global IsDbDr flag is set.
        /// </summary>
        public void UpdateMasterMember()
        {
            if (ZPPUBAUDFZ != null && !IsLoading && !GVar.SVar.IsDbDr)
            {
                ZPPUBAUDFZ.MastercalculatePro();
            }
        }

        #endregion
    }
}
