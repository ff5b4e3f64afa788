/*
 * Defines a persistent XPO audit program template made of a name and an aggregated collection of
 * ProcedureTemplateLine rows, joined through the "ZPPUBSJFAMaster-ZPPUBSJFAMXs" association.
 */
using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// An audit program template (审计方案模板): its lines name audit program items.
    /// </summary>
    [System.ComponentModel.DisplayName("审计方案模板")]
    [DefaultProperty("Name")]
    public class ZPPUBSJFAMaster : ZPPLiteBase
    {
        private string _Name;
        public ZPPUBSJFAMaster(Session session) : base(session) { }

        [System.ComponentModel.DisplayName("名称")]
        public string Name { get { return _Name; } set { SetPropertyValue<string>("Name", ref _Name, value); } }
        /// <summary>
        /// Being Aggregated, the lines are parts of the template and XPO deletes them with it. XPO
        /// pairs the two ends of the link by this association name.
        /// </summary>
        [System.ComponentModel.DisplayName("模板明细")]
        [Aggregated]
        [Association("ZPPUBSJFAMaster-ZPPUBSJFAMXs")]
        public XPCollection<ProcedureTemplateLine> ZPPUBSJFAMXs { get { return GetCollection<ProcedureTemplateLine>("ZPPUBSJFAMXs"); } }

        /// <summary>
        /// Returns Name, so an unnamed template shows as null.
        /// </summary>
        public override string ToString() { return Name; }
    }
}
