// Namespaces that the modules' using lines name but from which they use no class here.
namespace pellavel.Module.Core { internal static class NamespaceHolder { } }
namespace zpBillFactory { internal static class NamespaceHolder { } }
namespace zpBillFactory.BaseFun { internal static class NamespaceHolder { } }
namespace pellavel.Module.lcl { internal static class NamespaceHolder { } }
namespace pellavel.Module.des { internal static class NamespaceHolder { } }
namespace pellavel.Module.sal { internal static class NamespaceHolder { } }
namespace pellavel.Module.fal { internal static class NamespaceHolder { } }
namespace pellavel.Module.hrm { internal static class NamespaceHolder { } }
namespace pellavel.Module.fin { internal static class NamespaceHolder { } }
namespace pellavel.Module.mfg { internal static class NamespaceHolder { } }
namespace pellavel.Module.ppm { internal static class NamespaceHolder { } }
namespace pellavel.Module.ic { internal static class NamespaceHolder { } }
namespace pellavel.Module.dev { internal static class NamespaceHolder { } }
namespace pellavel.Module.hal { internal static class NamespaceHolder { } }
namespace pellavel.Module.pur { internal static class NamespaceHolder { } }
