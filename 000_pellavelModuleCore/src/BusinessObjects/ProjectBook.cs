/*
 * Lists one account book under an audit project, in table ZPPUBCWCXBook. The project reference is
 * the child end of the association ZPPUBDBCWCX-ZPPUBCWCXBooks, so setting it adds the row to that
 * project's books collection. The book itself is named only by its key and name strings, with no
 * reference to a book object.
 */
using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// An account book of a project (项目账套), by the book's key and name.
    /// </summary>
    [System.ComponentModel.DisplayName("项目账套")]
    [DefaultProperty("ZPAUDAccountBookName")]
    [Persistent("ZPPUBCWCXBook")]
    public class ProjectBook : ZPPLiteBase
    {
        private AuditProject _ZPPUBDBCWCX;
        private string _ZPAUDAccountBookOid;
        private string _ZPAUDAccountBookName;
        public ProjectBook(Session session) : base(session) { }

        [System.ComponentModel.DisplayName("审计项目")]
        [Association("ZPPUBDBCWCX-ZPPUBCWCXBooks")]
        public AuditProject ZPPUBDBCWCX { get { return _ZPPUBDBCWCX; } set { SetPropertyValue<AuditProject>("ZPPUBDBCWCX", ref _ZPPUBDBCWCX, value); } }
        [System.ComponentModel.DisplayName("账套")]
        public string ZPAUDAccountBookOid { get { return _ZPAUDAccountBookOid; } set { SetPropertyValue<string>("ZPAUDAccountBookOid", ref _ZPAUDAccountBookOid, value); } }
        /// <summary>
        /// Size 300 lets names up to 300 characters be stored instead of XPO's default 100.
        /// </summary>
        [System.ComponentModel.DisplayName("账套名称")]
        [Size(300)]
        public string ZPAUDAccountBookName { get { return _ZPAUDAccountBookName; } set { SetPropertyValue<string>("ZPAUDAccountBookName", ref _ZPAUDAccountBookName, value); } }
    }
}
