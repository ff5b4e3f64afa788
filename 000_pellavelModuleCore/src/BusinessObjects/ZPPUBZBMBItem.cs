using System;
using DevExpress.Xpo;

namespace pellavel.Module
{
    /// <summary>
    /// An indicator item of an indicator template: its code, name and the value last saved for a year.
    /// </summary>
    public class ZPPUBZBMBItem : ZPPLiteBase
    {
        private string _Code;
        private string _Name;
        private ushort _Year;
        private decimal _Value;
        private string _ValueText;
        public ZPPUBZBMBItem(Session session) : base(session) { }

        public string Code { get { return _Code; } set { SetPropertyValue<string>("Code", ref _Code, value); } }
        public string Name { get { return _Name; } set { SetPropertyValue<string>("Name", ref _Name, value); } }
        public ushort Year { get { return _Year; } set { SetPropertyValue<ushort>("Year", ref _Year, value); } }
        public decimal Value { get { return _Value; } set { SetPropertyValue<decimal>("Value", ref _Value, value); } }
        public string ValueText { get { return _ValueText; } set { SetPropertyValue<string>("ValueText", ref _ValueText, value); } }
    }
}
