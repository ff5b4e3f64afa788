/*
 * Persists one step of a project's audit program in the table ZPPUBCWCXSJFAZX, linking a program
 * item to its project together with an order number, a group and a stage. The project holds these
 * rows as an aggregated collection, so each step belongs to one project.
 */
using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// A step of a project's audit program (审计方案): an audit program item with its place and group.
    /// </summary>
    [System.ComponentModel.DisplayName("审计方案")]
    [DefaultProperty("ZPPUBSJFAItem")]
    [Persistent("ZPPUBCWCXSJFAZX")]
    public class AuditProgramStep : ZPPLiteBase
    {
        /// <summary>
        /// The program item is a plain reference, and it is also the DefaultProperty, so lookups
        /// and captions show a step by its item.
        /// </summary>
        private ZPPUBSJFAItem _ZPPUBSJFAItem;
        private AuditProject _ZPPUBDBCWCX;
        private uint _SeqId;
        private string _GroupName;
        private string _GroupJD;
        public AuditProgramStep(Session session) : base(session) { }

        [System.ComponentModel.DisplayName("审计程序")]
        public ZPPUBSJFAItem ZPPUBSJFAItem { get { return _ZPPUBSJFAItem; } set { SetPropertyValue<ZPPUBSJFAItem>("ZPPUBSJFAItem", ref _ZPPUBSJFAItem, value); } }
        [System.ComponentModel.DisplayName("审计项目")]
        [Association("ZPPUBDBCWCX-ZPPUBCWCXSJFAZXs")]
        public AuditProject ZPPUBDBCWCX { get { return _ZPPUBDBCWCX; } set { SetPropertyValue<AuditProject>("ZPPUBDBCWCX", ref _ZPPUBDBCWCX, value); } }
        /// <summary>
        /// SeqId is unsigned, so it cannot go below 0, and nothing here keeps it unique within a
        /// project.
        /// </summary>
        [System.ComponentModel.DisplayName("序号")]
        public uint SeqId { get { return _SeqId; } set { SetPropertyValue<uint>("SeqId", ref _SeqId, value); } }
        [System.ComponentModel.DisplayName("分组")]
        public string GroupName { get { return _GroupName; } set { SetPropertyValue<string>("GroupName", ref _GroupName, value); } }
        [System.ComponentModel.DisplayName("阶段")]
        public string GroupJD { get { return _GroupJD; } set { SetPropertyValue<string>("GroupJD", ref _GroupJD, value); } }
    }
}
