/*
 * Names a voucher category of an account book. Unlike check codes and balances, it has no
 * AfterConstruction, so a new category has no book until its creator sets ZPAUDAccountBook.
 */
using System;
using DevExpress.Xpo;
using pellavel.Module.Public;

namespace pellavel.Module
{
    /// <summary>A voucher category (凭证类别) of an account book.</summary>
    [System.ComponentModel.DisplayName("凭证类别")]
    public class ZPAUDVoucherCategory : ZPLiteBase
    {
        private ZPAUDAccountBook _ZPAUDAccountBook;
        private string _Name;
        public ZPAUDVoucherCategory(Session session) : base(session) { }

        /// <summary>
        /// XPO creates no database foreign-key constraint for this book reference.
        /// </summary>
        [System.ComponentModel.DisplayName("账套"), NoForeignKey]
        public ZPAUDAccountBook ZPAUDAccountBook { get { return _ZPAUDAccountBook; } set { SetPropertyValue<ZPAUDAccountBook>("ZPAUDAccountBook", ref _ZPAUDAccountBook, value); } }
        [System.ComponentModel.DisplayName("名称")]
        public string Name { get { return _Name; } set { SetPropertyValue<string>("Name", ref _Name, value); } }
    }
}
