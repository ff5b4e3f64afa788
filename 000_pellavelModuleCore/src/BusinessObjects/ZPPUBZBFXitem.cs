/*
 * Defines a persistent indicator row that can belong to an indicator-analysis template, a
 * financial-indicator template, or both, through two separate associations. It also holds formula
 * text and an indicator type.
 */
using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// An indicator of an indicator template (指标分析模版 or 财务指标模版): its formula (BDS), one or several in one text.
    /// </summary>
    [System.ComponentModel.DisplayName("指标")]
    public class ZPPUBZBFXitem : ZPPLiteBase
    {
        private ZPPUBZBFXMaster _ZPPUBZBFXMaster;
        /// <summary>
        /// The two owner references are independent, so either, both or neither may be set. Each
        /// reference keeps its own template's collection in step through its association name.
        /// </summary>
        private ZPPUBCWZBMBMaster _ZPPUBCWZBMBMaster;
        private string _BDS;
        private EnumAudZBFXLX _ZBFXLX;
        public ZPPUBZBFXitem(Session session) : base(session) { }

        [Association("ZPPUBZBFXMaster-ZPPUBZBFXitems")]
        [System.ComponentModel.DisplayName("指标分析模版")]
        public ZPPUBZBFXMaster ZPPUBZBFXMaster { get { return _ZPPUBZBFXMaster; } set { SetPropertyValue<ZPPUBZBFXMaster>("ZPPUBZBFXMaster", ref _ZPPUBZBFXMaster, value); } }
        [Association("ZPPUBCWZBMBMaster-ZPPUBZBFXitems")]
        [System.ComponentModel.DisplayName("财务指标模版")]
        public ZPPUBCWZBMBMaster ZPPUBCWZBMBMaster { get { return _ZPPUBCWZBMBMaster; } set { SetPropertyValue<ZPPUBCWZBMBMaster>("ZPPUBCWZBMBMaster", ref _ZPPUBCWZBMBMaster, value); } }
        /// <summary>
        /// Unlimited size stores BDS as a large text column, so a long formula is not cut at the
        /// default string length.
        /// </summary>
        [Size(SizeAttribute.Unlimited)]
        [System.ComponentModel.DisplayName("公式")]
        public string BDS { get { return _BDS; } set { SetPropertyValue<string>("BDS", ref _BDS, value); } }
        /// <summary>
        /// ZBFXLX takes the EnumAudZBFXLX member in its first position until it is set.
        /// </summary>
        [System.ComponentModel.DisplayName("指标类型")]
        public EnumAudZBFXLX ZBFXLX { get { return _ZBFXLX; } set { SetPropertyValue<EnumAudZBFXLX>("ZBFXLX", ref _ZBFXLX, value); } }
    }
}
