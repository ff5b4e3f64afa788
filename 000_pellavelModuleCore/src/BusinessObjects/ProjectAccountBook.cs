/*
 * Records an account book of a project in the ZPPUBDBCWCXAllBook table: the project, the book's
 * key and name as text, a marker, the company, a modification date and a yes/no flag. Unlike
 * ProjectBook, its project reference carries no Association attribute. Rows here therefore appear
 * in no project collection and have to be found by query.
 */
using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// A row of the list of all projects' account books (账套清单), kept in the main database;
    /// SFCZ tells whether the book was still found in the project's data.
    /// </summary>
    [System.ComponentModel.DisplayName("账套清单")]
    [DefaultProperty("ZPAUDAccountBookName")]
    [Persistent("ZPPUBDBCWCXAllBook")]
    public class ProjectAccountBook : ZPPLiteBase
    {
        private AuditProject _ZPPUBDBCWCX;
        /// <summary>
        /// The book key is kept as a string, not a reference, so no foreign key ties the row to the
        /// book. A row can outlive its book, which is the state SFCZ records.
        /// </summary>
        private string _ZPAUDAccountBookOid;
        private string _ZPAUDAccountBookName;
        private string _ZTBS;
        private ZPPUBCompany _CreateCompany;
        /// <summary>
        /// ModifiedDate changes only when the code that writes the row sets it; nothing in this
        /// class updates it on save.
        /// </summary>
        private DateTime _ModifiedDate;
        private EnumXAFYesNo _SFCZ;
        public ProjectAccountBook(Session session) : base(session) { }

        [System.ComponentModel.DisplayName("审计项目")]
        public AuditProject ZPPUBDBCWCX { get { return _ZPPUBDBCWCX; } set { SetPropertyValue<AuditProject>("ZPPUBDBCWCX", ref _ZPPUBDBCWCX, value); } }
        [System.ComponentModel.DisplayName("账套")]
        public string ZPAUDAccountBookOid { get { return _ZPAUDAccountBookOid; } set { SetPropertyValue<string>("ZPAUDAccountBookOid", ref _ZPAUDAccountBookOid, value); } }
        /// <summary>
        /// Size 300 widens the name column past XPO's default string length of 100.
        /// </summary>
        [System.ComponentModel.DisplayName("账套名称")]
        [Size(300)]
        public string ZPAUDAccountBookName { get { return _ZPAUDAccountBookName; } set { SetPropertyValue<string>("ZPAUDAccountBookName", ref _ZPAUDAccountBookName, value); } }
        [System.ComponentModel.DisplayName("账套标识")]
        public string ZTBS { get { return _ZTBS; } set { SetPropertyValue<string>("ZTBS", ref _ZTBS, value); } }
        [System.ComponentModel.DisplayName("授权单位")]
        public ZPPUBCompany CreateCompany { get { return _CreateCompany; } set { SetPropertyValue<ZPPUBCompany>("CreateCompany", ref _CreateCompany, value); } }
        [System.ComponentModel.DisplayName("修改日期")]
        public DateTime ModifiedDate { get { return _ModifiedDate; } set { SetPropertyValue<DateTime>("ModifiedDate", ref _ModifiedDate, value); } }
        [System.ComponentModel.DisplayName("存在")]
        public EnumXAFYesNo SFCZ { get { return _SFCZ; } set { SetPropertyValue<EnumXAFYesNo>("SFCZ", ref _SFCZ, value); } }
    }
}
