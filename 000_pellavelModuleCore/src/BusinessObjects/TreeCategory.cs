/*
 * Defines a stored tree category (table ZPPUBTreeLB) with a code, a name and a project stage. Each
 * property writes through SetPropertyValue, so XPO tracks the change and raises the change
 * notification, and Name is the default shown property.
 */
using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// A filing category (档案分类) of the tree of categories, for a project stage.
    /// </summary>
    [System.ComponentModel.DisplayName("档案分类")]
    [DefaultProperty("Name")]
    [Persistent("ZPPUBTreeLB")]
    public class TreeCategory : ZPPLiteBase
    {
        private string _Code;
        private string _Name;
        private ProjectStage _XMZYXMJD;
        public TreeCategory(Session session) : base(session) { }

        [System.ComponentModel.DisplayName("代码")]
        public string Code { get { return _Code; } set { SetPropertyValue<string>("Code", ref _Code, value); } }
        [System.ComponentModel.DisplayName("名称")]
        public string Name { get { return _Name; } set { SetPropertyValue<string>("Name", ref _Name, value); } }
        /// <summary>
        /// Holds a ProjectStage object, not a code or a name of one.
        /// </summary>
        [System.ComponentModel.DisplayName("项目阶段")]
        public ProjectStage XMZYXMJD { get { return _XMZYXMJD; } set { SetPropertyValue<ProjectStage>("XMZYXMJD", ref _XMZYXMJD, value); } }
    }
}
