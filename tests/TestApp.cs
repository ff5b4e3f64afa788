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
    }
}
