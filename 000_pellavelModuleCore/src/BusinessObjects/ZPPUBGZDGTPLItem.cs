/*
 * Defines one item of a working-paper template: its name and code, the Excel template kind, a
 * subject-code text, a count, an automatic-make flag, and the template set it belongs to. ToString
 * returns the name, so lists and lookups display the item by it.
 */
using System;
using System.ComponentModel;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// An item of a working-paper template (工作底稿模版).
    /// </summary>
    [System.ComponentModel.DisplayName("工作底稿模版项目")]
    [DefaultProperty("Name")]
    public class ZPPUBGZDGTPLItem : ZPPLiteBase
    {
        private string _Name;
        private EnumExlTemplate _ExlTemplate;
        private string _SelKmdm;
        private int _AliasJLS;
        private ZPPUBGZDGTPLMaster _ZPPUBGZDGTPLMaster;
        private bool _AutoMake;
        private string _Code;
        public ZPPUBGZDGTPLItem(Session session) : base(session) { }

        [System.ComponentModel.DisplayName("名称")]
        public string Name { get { return _Name; } set { SetPropertyValue<string>("Name", ref _Name, value); } }

        /// <summary>
        /// Returns null when Name is unset, so such an item shows blank.
        /// </summary>
        public override string ToString() { return Name; }

        public EnumExlTemplate ExlTemplate { get { return _ExlTemplate; } set { SetPropertyValue<EnumExlTemplate>("ExlTemplate", ref _ExlTemplate, value); } }
        public string SelKmdm { get { return _SelKmdm; } set { SetPropertyValue<string>("SelKmdm", ref _SelKmdm, value); } }
        /// <summary>
        /// A plain int with no range check; nothing here keeps it in step with any collection.
        /// </summary>
        public int AliasJLS { get { return _AliasJLS; } set { SetPropertyValue<int>("AliasJLS", ref _AliasJLS, value); } }
        /// <summary>
        /// A plain reference with no association, so the template set has no collection of its
        /// items. ZPPUBGZDGTPLItemShtAlias copies this value when its item is assigned.
        /// </summary>
        public ZPPUBGZDGTPLMaster ZPPUBGZDGTPLMaster { get { return _ZPPUBGZDGTPLMaster; } set { SetPropertyValue<ZPPUBGZDGTPLMaster>("ZPPUBGZDGTPLMaster", ref _ZPPUBGZDGTPLMaster, value); } }
        public bool AutoMake { get { return _AutoMake; } set { SetPropertyValue<bool>("AutoMake", ref _AutoMake, value); } }

        public string Code { get { return _Code; } set { SetPropertyValue<string>("Code", ref _Code, value); } }
    }
}
