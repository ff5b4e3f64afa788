using DevExpress.ExpressApp;

namespace pellavel.Module
{
    /// <summary>
    /// The module of audit data, which the modules of this program name as required. Its code is not
    /// part of this program.
    /// </summary>
    public sealed class zperpaudDBModule : ModuleBase
    {
    }
}
