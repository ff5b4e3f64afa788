// Stand-in for DevExpress namespaces that the code imports and from which it uses no type.
namespace DevExpress.ExpressApp.Layout { internal static class NamespaceHolder { } }
namespace DevExpress.ExpressApp.Core { internal static class NamespaceHolder { } }
namespace DevExpress.ExpressApp.Security { internal static class NamespaceHolder { } }
namespace DevExpress.ExpressApp.Security.Strategy { internal static class NamespaceHolder { } }
namespace DevExpress.ExpressApp.SystemModule { internal static class NamespaceHolder { } }
namespace DevExpress.Persistent.Validation { internal static class NamespaceHolder { } }
namespace DevExpress.Persistent.BaseImpl { internal static class NamespaceHolder { } }
namespace DevExpress.EasyTest.Framework { internal static class NamespaceHolder { } }
namespace DevExpress.Utils { internal static class NamespaceHolder { } }
namespace DevExpress.ExpressApp.Updating { internal static class NamespaceHolder { } }
namespace DevExpress.Xpo.Metadata.Helpers { internal static class NamespaceHolder { } }
namespace DevExpress.Xpo.DB.Exceptions { internal static class NamespaceHolder { } }
