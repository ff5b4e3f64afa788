// Stand-in for further attributes of DevExpress.Persistent.Base and DevExpress.Persistent.Validation
// (application framework) that the ledger-verification classes carry.
using System;

namespace DevExpress.Persistent.Validation
{
    public enum DefaultContexts { Save = 0 }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = true)]
    public sealed class RuleRequiredFieldAttribute : Attribute
    {
        /// <summary>
        /// Drops its arguments, and nothing checks the field on save, unlike XAF's validation
        /// module.
        /// </summary>
        public RuleRequiredFieldAttribute(string id, DefaultContexts context) { }
    }
}

namespace DevExpress.Persistent.Base
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class NonCloneableAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class ImmediatePostDataAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class DataSourceCriteriaAttribute : Attribute
    {
        public DataSourceCriteriaAttribute(string criteria) { }
    }
}
