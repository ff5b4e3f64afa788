using DevExpress.ExpressApp;

namespace pellavel.Module
{
    /// <summary>
    /// The client of the application server. There is no server here: its members answer from
    /// this machine and the running application.
    /// </summary>
    public static class ZpmainRemoteClient
    {
        public static XafApplication ZPApplication;

        /// <summary>The platform this client runs on: always the desktop (WinForms) application.</summary>
        public static EnumXAF XAFVer
        {
            get { return EnumXAF.XAF; }
        }
    }
}
