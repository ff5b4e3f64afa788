/*
 * Runs a report-analysis recalculation for the AuditReportRatio object currently shown in a root
 * view. Activation hides the action on query views. Executing saves pending edits, builds a filter
 * from the object's search class Oid and report type, and runs the recalculation in a new object
 * space. It then refreshes the view and shows a success message.
 */
using System;

using DevExpress.Persistent.Base;
using DevExpress.ExpressApp;
using DevExpress.Xpo;
using DevExpress.ExpressApp.DC;
using DevExpress.ExpressApp.SystemModule;
using DevExpress.ExpressApp.Actions;
using DevExpress.ExpressApp.Xpo;
using DevExpress.Data.Filtering;
using DevExpress.ExpressApp.Model;
using DevExpress.ExpressApp.Editors;
using DevExpress.ExpressApp.Utils;
using DevExpress.Xpo.DB;
using DevExpress.ExpressApp.Templates;

using pellavel.Module;
using pellavel.Module.audZT;
using DevExpress.ExpressApp.ConditionalAppearance;
using pellavel.Module.BaseData;

namespace pellavel.Module.pub
{
    public partial class ReportRecalcController : ViewController
    {
        public ReportRecalcController()
        {
            InitializeComponent();
            RegisterActions(components);
            TargetObjectType = typeof(AuditReportRatio);            
        }
        protected override void OnActivated()
        {
            base.OnActivated();
            // The "ZPEnaled" key keeps the action inactive whenever Test_QueryView reports a query
            // view.
            ZPPUBAUDZJBBFX_LVVC_singleChoiceAction.Active.SetItemValue("ZPEnaled", !ZPUtilsCore.Test_QueryView(View));
            
        
        }
        private void ZPPUBAUDZJBBFX_LVVC_singleChoiceAction_Execute(Object sender, SingleChoiceActionExecuteEventArgs e)
        {
            object data = e.SelectedChoiceActionItem.Data;
            // An item without Data does nothing.
            if (data== null)
                return;
            string  bisContinue = data.ToString();

            AuditReportRatio obj1 = (AuditReportRatio)ZPUtilsCore.CurrentObj(View);
            if (ZPUtilsCore.ZPTestObjNull(obj1))
                return;

            // Edits are committed first so the separately created object space reads the saved
            // values.
            View.ObjectSpace.CommitChanges();
          
            // 报表分析重算
            IObjectSpace objspace = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
            string filterPara1 = string.Format("[ZPPUBAUDZJBB_SearchClass]='{0}' && [ZPPUBReportTPL.ReportType]='{1}' ", ((ZPLiteBase)obj1.ZPPUBAUDZJBB_SearchClass).Oid, obj1.ReportType.ToString());
            
            bool boolDelete = true;
            // The first argument is true only for the item whose Data is "1".
            ZPUtilsaudBB.ReportZYXcal((bisContinue == "1"), objspace, obj1.ReportType, ((ZPLiteBase)obj1.ZPPUBAUDZJBB_SearchClass).Oid, filterPara1, boolDelete);
            // The refresh reloads results written through the other object space.
            View.ObjectSpace.Refresh();
            ZPUtilsCore.ShowSuccMsg(e.SelectedChoiceActionItem.Caption);
        }

    }
}
