using DevExpress.ExpressApp;
using DevExpress.ExpressApp.Win;

namespace pellavel.Module
{
    /// <summary>
    /// The program's application: the host's WinApplication with the product's status line.
    /// </summary>
    public class AuditWinApplication : WinApplication, ILogOut
    {
        private string status = "";

        public string StatusText { get { return status; } }

        public void SetStatus(string text)
        {
            status = text ?? "";
            Shell.WriteLine("status: " + status);
        }

        public void StopDisplayMsg()
        {
            status = "";
        }
    }
}
