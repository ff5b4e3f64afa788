using DevExpress.ExpressApp;

namespace pellavel.Module
{
    /// <summary>
    /// The controller of the views that follow a change of the current project (支持项目切换). This program only registers it (zperpaudZTModule); it has no actions
    /// here.
    /// </summary>
    public class ISupportZPPUBDBCWCXVC : ViewController
    {
    }
}
