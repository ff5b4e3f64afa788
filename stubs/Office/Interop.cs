// Stand-in for Microsoft.Office.Interop.Word and Microsoft.Office.Interop.Excel: the namespaces
// that the code imports, with the members that compiled code calls. There is no Office here.
namespace Microsoft.Office.Interop.Excel { internal class NamespaceHolder { } }
