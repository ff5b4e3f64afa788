using System;

namespace pellavel.Module
{
    /// <summary>Marks the kind of a field.</summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property)]
    public sealed class FieldTypeAttribute : Attribute
    {
        public FieldTypeAttribute(EnumFieldType value) { }
    }
}
