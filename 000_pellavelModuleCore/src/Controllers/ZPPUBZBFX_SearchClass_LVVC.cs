using DevExpress.ExpressApp;

namespace pellavel.Module
{
    /// <summary>
    /// A controller of the report module that this program only registers (zperpaudBBModule); it
    /// has no actions here.
    /// </summary>
    public class ZPPUBZBFX_SearchClass_LVVC : ViewController
    {
    }
}
