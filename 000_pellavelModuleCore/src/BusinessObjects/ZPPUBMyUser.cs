/*
 * Holds a user's login name, full name and an admin flag, and shows the user by full name where
 * one is set.
 */
using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// A user of the program (用户).
    /// </summary>
    [System.ComponentModel.DisplayName("用户")]
    [DefaultProperty("UserName")]
    public class ZPPUBMyUser : ZPPLiteBase
    {
        private string _UserName;
        private string _FullName;
        private bool _IsAdmin;
        public ZPPUBMyUser(Session session) : base(session) { }

        [System.ComponentModel.DisplayName("用户名")]
        public string UserName { get { return _UserName; } set { SetPropertyValue<string>("UserName", ref _UserName, value); } }
        [System.ComponentModel.DisplayName("姓名")]
        public string FullName { get { return _FullName; } set { SetPropertyValue<string>("FullName", ref _FullName, value); } }
        /// <summary>
        /// Only a stored flag; this class grants nothing from it.
        /// </summary>
        [System.ComponentModel.DisplayName("超级用户")]
        public bool IsAdmin { get { return _IsAdmin; } set { SetPropertyValue<bool>("IsAdmin", ref _IsAdmin, value); } }

        /// <summary>
        /// A null or empty FullName falls back to UserName. A FullName of only spaces is not empty
        /// and is returned as is. If both are null, the result is null.
        /// </summary>
        public override string ToString() { return string.IsNullOrEmpty(FullName) ? UserName : FullName; }
    }
}
