using System;
using System.IO;
using DevExpress.ExpressApp;
using pellavel.Module.Public;
using pellavel.Module.pub;

namespace pellavel.Module
{
    /// <summary>
    /// The program's start: the application with this program's modules, on the data file given as
    /// the first argument (a new, empty store when the file does not exist).
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            AuditWinApplication app = CreateApplication(args.Length > 0 ? args[0] : "Audit.data.xml");
            app.Start();
        }

        /// <summary>The application as Main builds it, set up and ready to start.</summary>
        public static AuditWinApplication CreateApplication(string dataFile)
        {
            AuditWinApplication app = new AuditWinApplication();
            app.ApplicationName = "Audit";
            app.Modules.Add(new zperpaudFZModule());
            app.Modules.Add(new zperpaudZTModule());
            app.Modules.Add(new zperpaudBBModule());
            app.Modules.Add(new zperpaudSJJYModule());
            app.Modules.Add(new Audit.Module.Public.zperpaudPZCCModule());
            app.Modules.Add(new zperpaudoffModule());
            app.ConnectionString = "XpoProvider=XmlDataSet;Data Source=" + Path.GetFullPath(dataFile);
            ZpmainRemoteClient.ZPApplication = app;
            app.Setup();
            return app;
        }
    }
}
