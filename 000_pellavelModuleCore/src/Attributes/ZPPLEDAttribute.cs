using System;

namespace pellavel.Module
{
    /// <summary>Marks a member that batch editing may set.</summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property)]
    public sealed class ZPPLEDAttribute : Attribute
    {
        public ZPPLEDAttribute(EnumPledType value) { }
    }
}
