/*
 * Defines a persistent project category with a name and a ViewID string, displayed by its name.
 */
using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// A project category (项目分类); ViewID names the list whose new projects get it.
    /// </summary>
    [System.ComponentModel.DisplayName("项目分类")]
    [DefaultProperty("Name")]
    public class ZPPUBXMZYxmflMaster : ZPPLiteBase
    {
        private string _Name;
        /// <summary>
        /// ViewID is free text. Nothing here checks that it names an existing view.
        /// </summary>
        private string _ViewID;
        public ZPPUBXMZYxmflMaster(Session session) : base(session) { }

        [System.ComponentModel.DisplayName("名称")]
        public string Name { get { return _Name; } set { SetPropertyValue<string>("Name", ref _Name, value); } }
        [System.ComponentModel.DisplayName("视图")]
        public string ViewID { get { return _ViewID; } set { SetPropertyValue<string>("ViewID", ref _ViewID, value); } }

        /// <summary>
        /// Returns Name, so an unnamed category shows as null.
        /// </summary>
        public override string ToString() { return Name; }
    }
}
