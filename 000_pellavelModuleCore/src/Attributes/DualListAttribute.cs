using System;

namespace pellavel.Module
{
    /// <summary>Marks a text member filled by picking items from a two-sided list.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class DualListAttribute : Attribute
    {
        public DualListAttribute(EnumDualList list, bool multi) { }
    }
}
