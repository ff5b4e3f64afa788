using DevExpress.ExpressApp;

namespace pellavel.Module
{
    /// <summary>
    /// A controller of the voucher-sampling module that this program only registers
    /// (zperpaudPZCCModule); it has no actions here.
    /// </summary>
    public class ZPPUBAUDCCTJ_SearchClassVC : ViewController
    {
    }
}
