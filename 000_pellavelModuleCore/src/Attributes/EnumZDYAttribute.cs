using System;

namespace pellavel.Module
{
    /// <summary>Marks an enum member whose item captions are user defined.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class EnumZDYAttribute : Attribute
    {
        public EnumZDYAttribute(EnumZDYCaption caption) { }
    }
}
