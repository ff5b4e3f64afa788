using DevExpress.ExpressApp;

namespace pellavel.Module
{
    /// <summary>
    /// The module of the product's core, which the modules of this program name as required. Its code is not
    /// part of this program.
    /// </summary>
    public sealed class pellavelCoreModule : ModuleBase
    {
    }
}
