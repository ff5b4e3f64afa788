using DevExpress.ExpressApp;

namespace pellavel.Module
{
    /// <summary>
    /// The controller of the list of shared projects (共享项目列表选择). This program only registers it (zperpaudZTModule); it has no actions
    /// here.
    /// </summary>
    public class ZPPUBDBCWCX_ShareLVVC : ViewController
    {
    }
}
