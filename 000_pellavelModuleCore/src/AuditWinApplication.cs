using System;
using DevExpress.Data.Filtering;
using DevExpress.ExpressApp;
using DevExpress.ExpressApp.Win;

namespace pellavel.Module
{
    /// <summary>
    /// The program's application: the host's WinApplication with the product's status line and menu.
    /// </summary>
    public class AuditWinApplication : WinApplication, ILogOut
    {
        public void SetStatus(string text)
        {
            Shell.WriteLine("status: " + (text ?? ""));
        }

        /// <summary>The status text is printed when it is set; no status line stays to be cleared.</summary>
        public void StopDisplayMsg()
        {
        }

        /// <summary>
        /// The menu: offers the view to each module's ZPRun_NAV in the order the modules were added,
        /// with the menu row of the view (the ZPPUBFunAll whose ViewID it is, when the store holds
        /// one), the function id and the view's module value. True when a module took it.
        /// </summary>
        public override bool ShowNavigationItem(string viewId, string funID)
        {
            ZPPUBFunAll menuRow = CreateObjectSpace().FindObject<ZPPUBFunAll>(CriteriaOperator.Parse("ViewID = ?", viewId));
            object viewSSMK = ViewSSMK(viewId);
            foreach (ModuleBase module in Modules)
            {
                if (module.ZPRun_NAV(menuRow, funID, viewId, viewSSMK, null, null, null, null))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The module value of a view, which decides what must be chosen before it opens
        /// (AuditUtils.ModelView_Test_Acc_New). The menu table that holds it is not part of this
        /// program, so it follows the table the view's class is kept under: 账套视图 for the data kept
        /// per account book (ZPAUD…: the books, their years, subjects and vouchers; ZPPUBAUD…: a
        /// book's reports, notes, samples and working papers; and the classes on the bases of a book's rows,
        /// ZPAudLiteBase and ZPAudCwcxLiteBase, such as SampledVoucher), 项目视图 for the data kept per project
        /// (ZPPUBCWCX…: its teams, programme and books; the ZPPUBDBCWCX… tables beside the project's
        /// own), and none for the rest: templates, users, settings, the projects themselves and the
        /// chooser (ZPPUBDBCWCXContainer), which open before anything is chosen.
        /// </summary>
        public AppEnumViewSSMK ViewSSMK(string viewId)
        {
            Type type = Shell.TypeOfViewId(this, viewId);
            string table = type == null ? "" : Shell.ViewIdName(type);
            if (table.StartsWith("ZPAUD") || table.StartsWith("ZPPUBAUD") || typeof(ZPAudLiteBase).IsAssignableFrom(type) || typeof(ZPAudCwcxLiteBase).IsAssignableFrom(type))
            {
                return AppEnumViewSSMK.账套视图;
            }
            if (table.StartsWith("ZPPUBCWCX") || (table.StartsWith("ZPPUBDBCWCX") && table != "ZPPUBDBCWCX" && table != "ZPPUBDBCWCXContainer"))
            {
                return AppEnumViewSSMK.项目视图;
            }
            return 0;
        }
    }
}
