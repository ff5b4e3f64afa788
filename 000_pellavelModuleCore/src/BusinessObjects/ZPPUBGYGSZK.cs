using System;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>A company-name suffix (有限公司 ...) that counterpart names are compared without.</summary>
    [System.ComponentModel.DisplayName("公司名称后缀")]
    public class ZPPUBGYGSZK : ZPPLiteBase
    {
        private string _Name;
        public ZPPUBGYGSZK(Session session) : base(session) { }

        [System.ComponentModel.DisplayName("名称")]
        public string Name { get { return _Name; } set { SetPropertyValue<string>("Name", ref _Name, value); } }
        /// <summary>The length of the name; longer suffixes are stripped first.</summary>
        public int NameLength { get { return Name == null ? 0 : Name.Length; } }
    }
}
