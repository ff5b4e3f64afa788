/*
 * Records which stored file holds the working paper of one template item for a given year and
 * month, kept in table ZPPUBAUDHYBBitem. Because it derives from ZPAudCwcxLiteBase, a new link
 * takes the current project and account book when it is made, and UpdateMasterMember stamps them
 * again whenever it is called.
 */
using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// The working paper of a report template item for an account book and period: its stored file.
    /// </summary>
    [System.ComponentModel.DisplayName("报表底稿")]
    [Persistent("ZPPUBAUDHYBBitem")]
    [DefaultProperty("ZPPUBGZDGTPLItem")]
    public class AuditDocumentLink : ZPAudCwcxLiteBase, ISupportUpdateMasterMember
    {
        private ZPPUBGZDGTPLItem _ZPPUBGZDGTPLItem;
        private ushort _End_Year;
        private ushort _End_Month;
        private ZPPUBDocFileData _File;
        public AuditDocumentLink(Session session) : base(session) { }

        [System.ComponentModel.DisplayName("底稿模版项目")]
        public ZPPUBGZDGTPLItem ZPPUBGZDGTPLItem { get { return _ZPPUBGZDGTPLItem; } set { SetPropertyValue<ZPPUBGZDGTPLItem>("ZPPUBGZDGTPLItem", ref _ZPPUBGZDGTPLItem, value); } }
        [System.ComponentModel.DisplayName("年度")]
        public ushort End_Year { get { return _End_Year; } set { SetPropertyValue<ushort>("End_Year", ref _End_Year, value); } }
        [System.ComponentModel.DisplayName("月份")]
        public ushort End_Month { get { return _End_Month; } set { SetPropertyValue<ushort>("End_Month", ref _End_Month, value); } }
        [System.ComponentModel.DisplayName("文件")]
        public ZPPUBDocFileData File { get { return _File; } set { SetPropertyValue<ZPPUBDocFileData>("File", ref _File, value); } }

        /// <summary>The link belongs to the current project and account book.</summary>
        public void UpdateMasterMember()
        {
            // When no account book is current (an empty Guid), SetCurrentCwcx keeps the stored
            // book and replaces only the project.
            SetCurrentCwcx();
        }
    }
}
