using System;
using System.ComponentModel;
using DevExpress.Xpo;
using System.Collections.Generic;
using pellavel.Module.Public;

namespace pellavel.Module
{
    /// <summary>
    /// The chooser of the current project and account book (选择财务查询项目及账套): choosing a
    /// project (SelDBDefine) remembers its key and lists its account books, read from its data.
    /// </summary>
    [System.ComponentModel.DisplayName("选择财务查询项目及账套")]
    [NonPersistent]
    public class ZPPUBDBCWCXContainer : ZPPLiteBase
    {
        private Guid _saveZPPUBDBCWCXOid;
        public ZPPUBDBCWCXContainer(Session session) : base(session) { }

        [System.ComponentModel.DisplayName("项目")]
        [Browsable(false)]
        public Guid saveZPPUBDBCWCXOid { get { return _saveZPPUBDBCWCXOid; } set { SetPropertyValue<Guid>("saveZPPUBDBCWCXOid", ref _saveZPPUBDBCWCXOid, value); } }

        private AuditProject _SelDBDefine;
        private XPCollection<ZPAUDAccountBook> _ZPAUDAccountBooks;

        [System.ComponentModel.DisplayName("财务查询项目")]
        public AuditProject SelDBDefine
        {
            get { return _SelDBDefine; }
            set
            {
                if (SetPropertyValue<AuditProject>("SelDBDefine", ref _SelDBDefine, value) && !IsLoading)
                {
                    saveZPPUBDBCWCXOid = value == null ? Guid.Empty : value.Oid;
                    Get_ZPAUDAccountBooks();
                }
            }
        }

        [System.ComponentModel.DisplayName("账套")]
        public XPCollection<ZPAUDAccountBook> ZPAUDAccountBooks
        {
            get
            {
                if (_ZPAUDAccountBooks == null)
                {
                    _ZPAUDAccountBooks = new XPCollection<ZPAUDAccountBook>(Session, new List<ZPAUDAccountBook>());
                }
                return _ZPAUDAccountBooks;
            }
        }

        /// <summary>
        /// Lists the account books of the chosen project: its data is switched to and its books read.
        /// Without a project, or when its data cannot be reached, the list is empty.
        /// </summary>
        public void Get_ZPAUDAccountBooks()
        {
            List<ZPAUDAccountBook> books = new List<ZPAUDAccountBook>();
            if (SelDBDefine != null && AuditUtils.ZPPUBDBCWCX_Select(SelDBDefine, true))
            {
                foreach (ZPAUDAccountBook book in new XPCollection<ZPAUDAccountBook>(Session))
                {
                    books.Add(book);
                }
            }
            _ZPAUDAccountBooks = new XPCollection<ZPAUDAccountBook>(Session, books);
            OnChanged("ZPAUDAccountBooks");
        }
    }
}
