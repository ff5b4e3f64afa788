// Stand-in for further DevExpress namespaces that the ledger-verification module imports and from
// which it uses no type.
namespace DevExpress.ExpressApp.Security.ClientServer { internal static class NamespaceHolder { } }
namespace DevExpress.ExpressApp.PivotGrid { internal static class NamespaceHolder { } }
namespace DevExpress.ExpressApp.Win.SystemModule { internal static class NamespaceHolder { } }
namespace DevExpress.Utils.Menu { internal static class NamespaceHolder { } }
namespace DevExpress.XtraBars { internal static class NamespaceHolder { } }
namespace DevExpress.Persistent.Base.General { internal static class NamespaceHolder { } }
namespace DevExpress.ExpressApp.ConditionalAppearance.Controllers { internal static class NamespaceHolder { } }
