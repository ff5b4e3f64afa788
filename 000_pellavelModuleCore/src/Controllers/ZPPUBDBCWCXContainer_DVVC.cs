using DevExpress.ExpressApp;

namespace pellavel.Module
{
    /// <summary>
    /// The controller of the project and account book chooser. This program only registers it (zperpaudZTModule); it has no actions
    /// here.
    /// </summary>
    public class ZPPUBDBCWCXContainer_DVVC : ViewController
    {
    }
}
