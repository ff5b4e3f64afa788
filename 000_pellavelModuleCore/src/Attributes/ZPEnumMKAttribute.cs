using System;

namespace pellavel.Module
{
    /// <summary>Marks the functional module a class belongs to.</summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property)]
    public sealed class ZPEnumMKAttribute : Attribute
    {
        public ZPEnumMKAttribute(EnumMK value) { IsEnumMK = value; }
        public EnumMK IsEnumMK { get; }
    }
}
