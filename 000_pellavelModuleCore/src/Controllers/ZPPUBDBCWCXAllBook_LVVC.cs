using DevExpress.ExpressApp;

namespace pellavel.Module
{
    /// <summary>
    /// The controller of the list of all projects' account books. This program only registers it (zperpaudZTModule); it has no actions
    /// here.
    /// </summary>
    public class ZPPUBDBCWCXAllBook_LVVC : ViewController
    {
    }
}
