// Stand-in for DevExpress.ExpressApp (application framework): the kinds that the product's
// extension of the framework's classes uses (View.ViewWZ, the chart type of its analysis
// templates), kept with the framework as the product's ModuleBase members are.
namespace DevExpress.ExpressApp
{
    /// <summary>Where a view's window is placed.</summary>
    public enum EnumViewWZ
    {
        Master = 0,
        右 = 1,
        窗口 = 2
    }

    /// <summary>How an analysis template draws its chart.</summary>
    public enum ChartType
    {
        None = 0,
        Bar = 1
    }
}

namespace DevExpress.Persistent.Base
{
    /// <summary>The framework's log (Tracing.Tracer): lines go to the trace listeners.</summary>
    public class Tracing
    {
        public static Tracing Tracer { get; } = new Tracing();
        public void LogSeparator(string text) { System.Diagnostics.Trace.WriteLine("---- " + text); }
    }
}
