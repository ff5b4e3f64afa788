using System;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// A kind of working-paper item (enum item): its code and name, by item type.
    /// </summary>
    public class ZPPUBEnumItem : ZPPLiteBase
    {
        private EnumItemType _ItemType;
        private string _Code;
        private string _Name;
        public ZPPUBEnumItem(Session session) : base(session) { }

        public EnumItemType ItemType { get { return _ItemType; } set { SetPropertyValue<EnumItemType>("ItemType", ref _ItemType, value); } }
        public string Code { get { return _Code; } set { SetPropertyValue<string>("Code", ref _Code, value); } }
        public string Name { get { return _Name; } set { SetPropertyValue<string>("Name", ref _Name, value); } }
    }
}
