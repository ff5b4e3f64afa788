using DevExpress.ExpressApp;

namespace pellavel.Module
{
    /// <summary>
    /// The controller of a project's team list (审计项目切换). This program only registers it (zperpaudZTModule); it has no actions
    /// here.
    /// </summary>
    public class ZPPUBDBCWCX_XMQXTeams_ListView_LVVC : ViewController
    {
    }
}
