using DevExpress.ExpressApp;

namespace pellavel.Module
{
    /// <summary>
    /// The controller of the server data files (协同平台档案切换). This program only registers it (zperpaudZTModule); it has no actions
    /// here.
    /// </summary>
    public class ZPPUBDBCWCXFileDBLVVC : ViewController
    {
    }
}
