// Stand-in for further DevExpress namespaces that the voucher-sampling module imports and from
// which it uses no type.
namespace DevExpress.ExpressApp.NodeWrappers { internal static class NamespaceHolder { } }
namespace DevExpress.XtraCharts { internal static class NamespaceHolder { } }
namespace DevExpress.XtraPrinting.Export { internal static class NamespaceHolder { } }
namespace DevExpress.XtraPrinting.Export.Pdf { internal static class NamespaceHolder { } }
namespace DevExpress.XtraEditors.Controls { internal static class NamespaceHolder { } }
