/*
 * Links a report set to one ZPAUDCheckCode it is limited to; each item belongs to one
 * ZPPUBAUDZJBB_SearchClass through a two-sided association.
 */
using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// A check code (核算项目) a report set is limited to.
    /// </summary>
    [System.ComponentModel.DisplayName("报表核算项目")]
    public class ZPPUBAUDZJBBHSItem : ZPLiteBase
    {
        private ZPPUBAUDZJBB_SearchClass _ZPPUBAUDZJBB_SearchClass;
        private ZPAUDCheckCode _ZPAUDCheckCode;
        public ZPPUBAUDZJBBHSItem(Session session) : base(session) { }

        /// <summary>
        /// The association name is shared with ZPPUBAUDZJBB_SearchClass.ZPPUBAUDZJBBHSItems, which
        /// is aggregated, so deleting the report set deletes its items too.
        /// </summary>
        [Association("ZPPUBAUDZJBB_SearchClass-ZPPUBAUDZJBBHSItems")]
        [System.ComponentModel.DisplayName("会计报表")]
        public ZPPUBAUDZJBB_SearchClass ZPPUBAUDZJBB_SearchClass { get { return _ZPPUBAUDZJBB_SearchClass; } set { SetPropertyValue<ZPPUBAUDZJBB_SearchClass>("ZPPUBAUDZJBB_SearchClass", ref _ZPPUBAUDZJBB_SearchClass, value); } }
        [System.ComponentModel.DisplayName("核算项目")]
        public ZPAUDCheckCode ZPAUDCheckCode { get { return _ZPAUDCheckCode; } set { SetPropertyValue<ZPAUDCheckCode>("ZPAUDCheckCode", ref _ZPAUDCheckCode, value); } }
    }
}
