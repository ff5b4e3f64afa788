using DevExpress.ExpressApp;

namespace pellavel.Module
{
    /// <summary>
    /// The controller of the change of the current account book (帐簿切换). This program only registers it (zperpaudZTModule); it has no actions
    /// here.
    /// </summary>
    public class SelectZPAUDAccountBookVC : ViewController
    {
    }
}
