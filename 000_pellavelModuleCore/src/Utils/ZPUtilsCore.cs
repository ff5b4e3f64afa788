using System;
using MessageBoxButtons = System.Windows.Forms.MessageBoxButtons;
using MessageBoxIcon = System.Windows.Forms.MessageBoxIcon;
using DevExpress.ExpressApp;
using DevExpress.XtraEditors;

namespace pellavel.Module
{
    /// <summary>
    /// The product's everyday helpers: the current object of a view, safe string handling and the
    /// messages shown to the user.
    /// </summary>
    public static class ZPUtilsCore
    {
        /// <summary>True for a view that only shows data (its edit switch is off).</summary>
        public static bool Test_QueryView(View view)
        {
            return view != null && !view.AllowEdit;
        }

        public static object CurrentObj(View view)
        {
            return view == null ? null : view.CurrentObject;
        }

        /// <summary>True, after telling the user, when no object is chosen.</summary>
        public static bool ZPTestObjNull(object obj)
        {
            if (obj == null)
            {
                ZPShowErrMessage("请先选择记录");
                return true;
            }
            return false;
        }

        /// <summary>A substring that is cut to the string's end, and empty past it.</summary>
        public static string ZPGetSubString(string str, int start, int len)
        {
            if (string.IsNullOrEmpty(str) || start >= str.Length || start < 0)
            {
                return "";
            }
            return str.Substring(start, Math.Min(len, str.Length - start));
        }

        public static string ZPObjToString(object obj)
        {
            return obj == null ? "" : obj.ToString();
        }

        public static void ZPShowErrMessage(string msg)
        {
            XtraMessageBox.Show(msg, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static void ShowSuccMsg(string msg)
        {
            XtraMessageBox.Show(msg, "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>Shows a progress text on the application's status line.</summary>
        public static void DisplayMsg(string msg)
        {
            ILogOut log = ZpmainRemoteClient.ZPApplication as ILogOut;
            if (log != null)
            {
                log.SetStatus(msg);
            }
        }
    }
}
