// Stand-in for further DevExpress namespaces that the voucher-sampling and working-paper modules
// import and from which they use no type.
namespace DevExpress.ExpressApp.NodeWrappers { internal static class NamespaceHolder { } }
namespace DevExpress.XtraCharts { internal static class NamespaceHolder { } }
namespace DevExpress.XtraPrinting.Export { internal static class NamespaceHolder { } }
namespace DevExpress.XtraPrinting.Export.Pdf { internal static class NamespaceHolder { } }
namespace DevExpress.XtraEditors.Controls { internal static class NamespaceHolder { } }
namespace DevExpress.Data.Linq { internal static class NamespaceHolder { } }
namespace DevExpress.ExpressApp.Model.DomainLogics { internal static class NamespaceHolder { } }
namespace DevExpress.ExpressApp.Win.Controls { internal static class NamespaceHolder { } }
namespace DevExpress.ExpressApp.Win.Editors { internal static class NamespaceHolder { } }
namespace DevExpress.ExpressApp.Win.Layout { internal static class NamespaceHolder { } }
namespace DevExpress.RichEdit { internal static class NamespaceHolder { } }
namespace DevExpress.WebClientUIControl.Utils { internal static class NamespaceHolder { } }
namespace DevExpress.Xpo.DB.Helpers { internal static class NamespaceHolder { } }
namespace DevExpress.Xpo.Generators { internal static class NamespaceHolder { } }
namespace DevExpress.XtraBars.Docking { internal static class NamespaceHolder { } }
namespace DevExpress.XtraEditors.DXErrorProvider { internal static class NamespaceHolder { } }
namespace DevExpress.XtraGrid.Views.Grid.ViewInfo { internal static class NamespaceHolder { } }
namespace DevExpress.XtraGrid.Views.Layout { internal static class NamespaceHolder { } }
namespace DevExpress.XtraNavBar { internal static class NamespaceHolder { } }
namespace DevExpress.XtraReports { internal static class NamespaceHolder { } }
namespace DevExpress.XtraReports.UI { internal static class NamespaceHolder { } }
namespace DevExpress.XtraTreeList { internal static class NamespaceHolder { } }
namespace DevExpress.XtraTreeList.Columns { internal static class NamespaceHolder { } }
