/*
 * Links one audit procedure to one audit program template, stored in table ZPPUBSJFAMX. The
 * template reference is the child end of the association named ZPPUBSJFAMaster-ZPPUBSJFAMXs, so
 * setting it lists the line in the template's collection. The procedure reference has no
 * association, so the procedure gets no back-collection of the lines that use it.
 */
using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// A line of an audit program template.
    /// </summary>
    [System.ComponentModel.DisplayName("审计方案模板明细")]
    [DefaultProperty("ZPPUBSJFAItem")]
    [Persistent("ZPPUBSJFAMX")]
    public class ProcedureTemplateLine : ZPPLiteBase
    {
        private ZPPUBSJFAMaster _ZPPUBSJFAMaster;
        private ZPPUBSJFAItem _ZPPUBSJFAItem;
        public ProcedureTemplateLine(Session session) : base(session) { }

        [System.ComponentModel.DisplayName("审计方案模板")]
        [Association("ZPPUBSJFAMaster-ZPPUBSJFAMXs")]
        public ZPPUBSJFAMaster ZPPUBSJFAMaster { get { return _ZPPUBSJFAMaster; } set { SetPropertyValue<ZPPUBSJFAMaster>("ZPPUBSJFAMaster", ref _ZPPUBSJFAMaster, value); } }
        [System.ComponentModel.DisplayName("审计程序")]
        public ZPPUBSJFAItem ZPPUBSJFAItem { get { return _ZPPUBSJFAItem; } set { SetPropertyValue<ZPPUBSJFAItem>("ZPPUBSJFAItem", ref _ZPPUBSJFAItem, value); } }
    }
}
