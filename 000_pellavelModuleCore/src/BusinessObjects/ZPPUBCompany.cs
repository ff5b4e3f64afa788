/*
 * A named unit with a display name and a short name; ToString and DefaultProperty both present it
 * by Name.
 */
using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// A unit of the audit organisation (单位), which account books and projects are granted to.
    /// </summary>
    [System.ComponentModel.DisplayName("单位")]
    [DefaultProperty("Name")]
    public class ZPPUBCompany : ZPPLiteBase
    {
        private string _Name;
        private string _DisName;
        private string _ShortName;
        public ZPPUBCompany(Session session) : base(session) { }

        /// <summary>
        /// Size(300) allows longer names than the default string column; DisName and ShortName keep
        /// the default size.
        /// </summary>
        [System.ComponentModel.DisplayName("单位名称")]
        [Size(300)]
        public string Name { get { return _Name; } set { SetPropertyValue<string>("Name", ref _Name, value); } }
        [System.ComponentModel.DisplayName("显示名称")]
        public string DisName { get { return _DisName; } set { SetPropertyValue<string>("DisName", ref _DisName, value); } }
        [System.ComponentModel.DisplayName("简称")]
        public string ShortName { get { return _ShortName; } set { SetPropertyValue<string>("ShortName", ref _ShortName, value); } }

        /// <summary>
        /// Returns null when Name is unset; it does not fall back to DisName or ShortName.
        /// </summary>
        public override string ToString() { return Name; }
    }
}
