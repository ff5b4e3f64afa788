using System;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>A region (1 province, 2 city, 3 county) whose marker counterpart names are compared without.</summary>
    [System.ComponentModel.DisplayName("地区")]
    public class ZPPUBGYSJQ : ZPPLiteBase
    {
        private string _Name;
        private int _Level;
        public ZPPUBGYSJQ(Session session) : base(session) { }

        [System.ComponentModel.DisplayName("名称")]
        public string Name { get { return _Name; } set { SetPropertyValue<string>("Name", ref _Name, value); } }
        [System.ComponentModel.DisplayName("级次")]
        public int Level { get { return _Level; } set { SetPropertyValue<int>("Level", ref _Level, value); } }
        /// <summary>The length of the name; longer names are tried first.</summary>
        public int NameLength { get { return Name == null ? 0 : Name.Length; } }
    }
}
