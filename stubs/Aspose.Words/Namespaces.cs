// Stand-in for namespaces of Aspose.Words (word-processing document library) that the code imports
// and from which it uses no type.
namespace Aspose.Words.Drawing { internal static class NamespaceHolder { } }
namespace Aspose.Words.Replacing { internal static class NamespaceHolder { } }
namespace Aspose.Words.Reporting { internal static class NamespaceHolder { } }
namespace Aspose.Words.DigitalSignatures { internal static class NamespaceHolder { } }
