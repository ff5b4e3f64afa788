/*
 * Stores one audit program item with its group and stage names as plain strings, and shows its
 * name through both DefaultProperty and ToString.
 */
using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// An audit program item (审计程序) with the group and stage it belongs to.
    /// </summary>
    [System.ComponentModel.DisplayName("审计程序")]
    [DefaultProperty("Name")]
    public class ZPPUBSJFAItem : ZPPLiteBase
    {
        private string _Name;
        private string _GroupName;
        private string _GroupJD;
        public ZPPUBSJFAItem(Session session) : base(session) { }

        /// <summary>
        /// Size(300) widens this column beyond XPO's default string length; GroupName and GroupJD
        /// keep the default.
        /// </summary>
        [System.ComponentModel.DisplayName("名称")]
        [Size(300)]
        public string Name { get { return _Name; } set { SetPropertyValue<string>("Name", ref _Name, value); } }
        [System.ComponentModel.DisplayName("分组")]
        public string GroupName { get { return _GroupName; } set { SetPropertyValue<string>("GroupName", ref _GroupName, value); } }
        [System.ComponentModel.DisplayName("阶段")]
        public string GroupJD { get { return _GroupJD; } set { SetPropertyValue<string>("GroupJD", ref _GroupJD, value); } }

        /// <summary>
        /// Returns Name as is, so an item without a name gives null.
        /// </summary>
        public override string ToString() { return Name; }
    }
}
