// Stand-in for DevExpress.XtraEditors (editor controls): message boxes print to the shell, and a
// Yes/No question reads its answer from the next input line.
using System.Windows.Forms;
using DevExpress.ExpressApp;

namespace DevExpress.XtraEditors
{
    public static class XtraMessageBox
    {
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            string head = string.IsNullOrEmpty(caption) ? "" : "[" + caption + "] ";
            if (buttons == MessageBoxButtons.YesNo || buttons == MessageBoxButtons.YesNoCancel || buttons == MessageBoxButtons.OKCancel)
            {
                bool yes = Shell.AskYesNo(head + text);
                if (buttons == MessageBoxButtons.OKCancel) return yes ? DialogResult.OK : DialogResult.Cancel;
                return yes ? DialogResult.Yes : DialogResult.No;
            }
            Shell.WriteLine("message: " + head + text);
            return DialogResult.OK;
        }
    }
}
