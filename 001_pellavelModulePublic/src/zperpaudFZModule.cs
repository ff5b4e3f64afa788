/*
 * Registers a module that exports ZPPUBAUDFZ and ZPPUBAUDFZThree together with their two list
 * controllers, and serves string-keyed requests from other modules. ZP_GetObject dispatches on
 * funID and delegates text lookup to AuditFzUtils. ZPRun_NAV opens the ZPPUBAUDFZ list filtered to
 * the current ZJBB record. Both methods return true when they handled a request and false
 * otherwise.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Reflection;
using System.Security.Principal;
using System.Security.Cryptography;
using System.Runtime.Remoting;
using System.Windows.Forms;




using DevExpress.ExpressApp;
using DevExpress.ExpressApp.Actions;
using DevExpress.ExpressApp.Layout;
using DevExpress.Persistent.Base;
using DevExpress.Xpo;
using DevExpress.ExpressApp.Core;
using DevExpress.ExpressApp.Security;
using DevExpress.ExpressApp.Utils;
using DevExpress.ExpressApp.Editors;
using DevExpress.Data.Filtering;


using DevExpress.ExpressApp.SystemModule;
using DevExpress.Persistent.Validation;
using DevExpress.Xpo.DB;

using Microsoft.Win32;
using pellavel.Module.Core;

namespace pellavel.Module.Public {
    public sealed class zperpaudFZModule : ModuleBase {

        private System.ComponentModel.IContainer components;

        public zperpaudFZModule() {
            InitializeComponent();

            isXml = true;
            CurVersionNum = 201411280;
        }

        #region Class regions

        protected override IEnumerable<Type> GetRegularTypes() {
            // No regular types are declared here; the persistent types are listed as exported
            // types below.
            return null;
        }
        protected override IEnumerable<Type> GetDeclaredExportedTypes() {
            return new Type[] { typeof(ZPPUBAUDFZ), typeof(ZPPUBAUDFZThree) };
        }
        protected override IEnumerable<Type> GetDeclaredControllerTypes() {
            return new Type[] { typeof(ZPPUBAUDFZ_LVVC), typeof(ZPPUBAUDFZ_Threes_LVWinVC) };
        }
        #endregion

        public override bool ZP_GetObject(string funID, object para1, object para2, object para3,
                                          object para4, object para5, ref object result1, ref object result2,
                                          ref object result3, ref object result4, ref object result5)
        {
            string Criteria = string.Empty;
            if (funID == "Dis_ZPPUBAUDFZ") {
                // para1 must be a Guid, or the cast throws. The Guid is written inside quotes in
                // the criteria, so the list shows only the ZPPUBAUDFZ rows of that ZJBB record.
                Guid OidZJBB = (Guid)para1;

                Criteria = " ZPPUBAUDZJBB_SearchClass='" + OidZJBB + "'";

                // The list opens in a new object space with the ZPPUBAUDFZ_ListView_BN view, and
                // the two flags are passed on to XafUtils.ShowListObject.
                XafUtils.ShowListObject(Application.CreateObjectSpace(), typeof(ZPPUBAUDFZ), "ZPPUBAUDFZ_ListView_BN", Criteria, false, true);
                return true;
            } else if (funID == "Get_FZTFZW") {
                EnumAudQSMBBDSLX AudQSMBBDSLX = (EnumAudQSMBBDSLX)para1;
                string FzCode = (string)para2;
                EnumExcelMakeModel ExcelMakeModel = (EnumExcelMakeModel)para3;
                string var = AuditFzUtils.Get_FZTFZW_Value(AudQSMBBDSLX, FzCode, ExcelMakeModel);
                // result1 is an object, so += concatenates strings. When result1 is null it
                // becomes just the looked-up text; otherwise the text is appended to what the
                // caller passed in.
                result1 += var;
                return true;
            }
            return false;
        }

        public override bool ZPRun_NAV(object curZPPUBFunAll, string funID, string detailViewID,
                                       object para1, object para2, object para3,
                                       object para4, object para5) {
            AppEnumViewSSMK SSMK = (AppEnumViewSSMK)para1;
            // When the access test reports true, the request counts as handled and no view is
            // opened.
            if (AuditUtils.ModelView_Test_Acc_New(detailViewID, SSMK)) {
                return true;
            }

            // This branch tests detailViewID while the next one tests funID, so AUDFZ_SC runs only
            // when the view id is not ZPPUBAUDFZ_ListView_BN.
            if (detailViewID == "ZPPUBAUDFZ_ListView_BN") {
                IObjectSpace objSpace = Application.CreateObjectSpace();
                string Criteria;
                ZPPUBMBGroup objGroup = AuditUtils.Get_ZPPUBMBGroup(AuditUtils.Get_ZPAUDAccountBook(null));
                // Without a subject template on the group, an error message is shown and true is
                // still returned, so the list is not opened.
                if (objGroup.ZPPUBSubjectTPLMaster == null || objGroup.ZPPUBSubjectTPLMaster.Oid == Guid.Empty) {
                    ZPUtilsCore.ZPShowErrMessage("请先执行【工作模版组合】，选择“对应科目对照模版”");
                    return true;
                }

                Object OidZJBB = null;
                // This is the same ZJBB lookup as in AuditFzUtils, and the same object space then
                // hosts the list view.
                ZPUtilsFun.ZP_GetObject(EnumDll.audBS, "GetZJBBOid", objSpace, ref OidZJBB);

                Criteria = " ZPPUBAUDZJBB_SearchClass='" + OidZJBB.ToString() + "'";

                XafUtils.ShowListObject(objSpace, typeof(ZPPUBAUDFZ), detailViewID, Criteria, false, true);
                return true;
            } else if (funID == "AUDFZ_SC") {
                bool bl = false;
                // The audDG library runs FZDGSC_Pro with false as its argument, and the request is
                // reported as handled.
                ZPUtilsFun.ZP_GetObject(EnumDll.audDG, "FZDGSC_Pro", bl);
                return true;
            }


            return false;
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The listed modules are registered as required module types, so they load together with
        /// this one.
        /// </summary>
        private void InitializeComponent() {
            this.RequiredModuleTypes.Add(typeof(pellavelCoreModule));
            this.RequiredModuleTypes.Add(typeof(pellavel.Module.zperpshareModule));
            this.RequiredModuleTypes.Add(typeof(zperpaudMBModule));
            this.RequiredModuleTypes.Add(typeof(zperpaudZTModule));
            this.RequiredModuleTypes.Add(typeof(zperpaudDBModule));
            this.RequiredModuleTypes.Add(typeof(zperpaudFZMBModule));
        }

    }
}
