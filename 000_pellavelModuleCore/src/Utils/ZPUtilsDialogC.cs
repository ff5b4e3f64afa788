using System.Windows.Forms;
using DevExpress.ExpressApp;
using DevExpress.ExpressApp.Actions;
using DevExpress.XtraEditors;
using DevExpress.ExpressApp.SystemModule;

namespace pellavel.Module
{
    /// <summary>Dialogs: confirmations, success messages and the check before a dangerous operation.</summary>
    public static class ZPUtilsDialogC
    {
        /// <summary>Asks the user to confirm an operation; true on yes.</summary>
        public static bool ConfirmOK(string operation)
        {
            return XtraMessageBox.Show("确定执行：" + operation + "？", "确认", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }

        /// <summary>Tells the user that the operation is done.</summary>
        public static void ShowSuccMsg()
        {
            ZPUtilsCore.ShowSuccMsg();
        }

        /// <summary>
        /// Opens the check before a dangerous operation (安全校验) as a modal dialog with the given
        /// caption: it shows a code the user must type; accepting runs the handler with the check
        /// as the current object.
        /// </summary>
        public static void ZPPUBAQJY_DialogController(string caption, SimpleActionExecuteEventHandler acceptHandler)
        {
            XafApplication app = ZpmainRemoteClient.ZPApplication;
            IObjectSpace os = app.CreateObjectSpace();
            VerifiedRecord record = os.CreateObject<VerifiedRecord>();
            ShowViewParameters svp = new ShowViewParameters(app.CreateDetailView(os, record));
            svp.CreatedView.Caption = caption;
            svp.TargetWindow = TargetWindow.NewModalWindow;
            DialogController dc = new DialogController();
            ZPUtilsCore.SetDialogController(dc);
            dc.SaveOnAccept = false;
            dc.AcceptAction.Execute += acceptHandler;
            svp.Controllers.Add(dc);
            app.ShowViewStrategy.ShowView(svp, new ShowViewSource(null, null));
        }
    }
}
