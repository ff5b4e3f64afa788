using System;

namespace pellavel.Module
{
    /// <summary>Marks the table category of a class.</summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property)]
    public sealed class ZPEnumTableTypeAttribute : Attribute
    {
        public ZPEnumTableTypeAttribute(EnumTableType value) { TableType = value; }
        public EnumTableType TableType { get; }
    }
}
