using System;

namespace pellavel.Module
{
    /// <summary>Marks a non-persistent class whose rows may be edited in a list.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class NonPersistentEditableAttribute : Attribute { }
}
