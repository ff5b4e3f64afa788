using System;
using System.IO;
using DevExpress.ExpressApp;
using pellavel.Module;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Audit.Tests
{
    /// <summary>The application as the program's start builds it, on a new data file, with the
    /// shell's output captured.</summary>
    public sealed class TestApp
    {
        public readonly AuditWinApplication App;
        public readonly string DataFile;
        readonly StringWriter output = new StringWriter();

        public TestApp()
        {
            DataFile = Path.Combine(Path.GetTempPath(), "audit-test-" + Guid.NewGuid().ToString("N") + ".xml");
            GVar.SVar = new GVar();
            App = Program.CreateApplication(DataFile);
            Shell.Reset(App);
            Shell.Out = output;
            Shell.In = new StringReader("");
        }

        public IObjectSpace NewObjectSpace() { return App.CreateObjectSpace(); }

        /// <summary>Runs shell commands; answers to Yes/No questions are read from the given input.</summary>
        public string RunAnswering(string answers, params string[] lines)
        {
            Shell.In = new StringReader(answers ?? "");
            int start = output.GetStringBuilder().Length;
            foreach (string l in lines) Shell.Execute(l);
            return output.ToString().Substring(start);
        }

        public string Run(params string[] lines) { return RunAnswering("", lines); }

        /// <summary>Runs shell commands past the menu's licence gate, which this program's licence
        /// never opens: `open` shows the view as the host does once the gate lets it through and no
        /// module takes it. The test sets beforehand what the licensed path sets where the job reads it.</summary>
        public string RunLicensed(params string[] lines)
        {
            int start = output.GetStringBuilder().Length;
            foreach (string l in lines)
            {
                string[] open = l.StartsWith("open ") ? l.Substring(5).Split(new[] { ' ' }, 2) : null;
                if (open == null) Shell.Execute(l); else Shell.OpenView(open[0], open.Length > 1 ? open[1] : null);
            }
            return output.ToString().Substring(start);
        }
    }
}
