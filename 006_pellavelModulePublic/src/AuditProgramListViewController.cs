/*
 * Lets a user fill the audit project shown in the parent detail view with AuditProgramStep rows,
 * through the six-item choice menu whose Data values "1" to "6" are set in InitializeComponent.
 * Execute saves the parent view and reads its current AuditProject. Choices 3 to 6 hand off to
 * ZPUtilsFun.RunFunAll with a fixed identifier. Choices 1 and 2 open a modal lookup list in a
 * fresh object space, and selecting rows there, by double-click or by the dialog's accept button,
 * runs ZPPUBSJFAMaster_Pro or ZPPUBSJFAItem_Pro. Those methods add the missing steps, commit, and
 * refresh the parent view, relying on the fields that Execute set.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using DevExpress.Xpo;
using DevExpress.Data.Filtering;
using DevExpress.ExpressApp;
using DevExpress.ExpressApp.SystemModule;
using DevExpress.Persistent.Base;
using DevExpress.ExpressApp.Actions;
namespace pellavel.Module.Public
{
    public partial class AuditProgramListViewController : NestedListViewControllerBase
    {
        /// <summary>
        /// Set by Execute, and for choices 1 and 2 reloaded from tmpObjectSpace, so the project and
        /// the steps created for it belong to one object space.
        /// </summary>
        AuditProject curAuditProject;
        /// <summary>
        /// Reused as a scratch reference by both _Pro methods; it holds no state between calls.
        /// </summary>
        AuditProgramStep curAuditProgramStep;
        /// <summary>
        /// Created anew for each lookup popup; the _Pro methods create, edit and commit the steps
        /// through it, so Execute must run before them.
        /// </summary>
        DevExpress.ExpressApp.IObjectSpace tmpObjectSpace;
        public AuditProgramListViewController()
        {
            InitializeComponent();
            // Registers the action built in InitializeComponent, so it must run after that call.
            RegisterActions(components);
            // Limits the controller to list views of AuditProgramStep; with TargetViewType it
            // shows on the nested step list.
            TargetObjectType = typeof(AuditProgramStep);
        }

        /// <summary>
        /// Double-clicking a row in the template lookup list takes the same path as accepting the
        /// dialog.
        /// </summary>
        private void ZPPUBSJFAMaster_listView_ProcessSelectedItem(object sender, EventArgs e)
        {
            ZPPUBSJFAMaster_Pro(ZPUtilsCore.eSelectedObj(((ListView)sender).SelectedObjects));
        }

        private void ZPPUBSJFAMaster_AcceptAction_Execute(object sender, SimpleActionExecuteEventArgs e)
        {
            ZPPUBSJFAMaster_Pro(ZPUtilsCore.eSelectedObj(e.SelectedObjects));
        }
        /// <summary>
        /// Adds one step for each template line's item that the project lacks, then saves and
        /// refreshes the parent view.
        /// </summary>
        private void ZPPUBSJFAMaster_Pro(IList selectedObjects)
        {
            // Starts at zero, so an empty project numbers its first new step 1.
            uint newSeqId = 0;
            Dictionary<Guid, AuditProgramStep> curDictionary = new Dictionary<Guid, AuditProgramStep>();
            // Indexes existing steps by item Oid and finds their highest SeqId; steps with no item
            // are left out of both. Where two steps share an item, the first one is kept.
            foreach (AuditProgramStep obj in curAuditProject.ZPPUBCWCXSJFAZXs)
            {
                if (obj.ZPPUBSJFAItem != null)
                {
                    if (!curDictionary.ContainsKey(obj.ZPPUBSJFAItem.Oid))
                        curDictionary.Add(obj.ZPPUBSJFAItem.Oid, obj);
                    if (obj.SeqId > newSeqId)
                        newSeqId = obj.SeqId;
                }
            }
            // Each ZPPUBSJFAMaster's lines are read; an item already in the dictionary, from the
            // project or from an earlier line or template in this selection, is not created again.
            foreach (ZPPUBSJFAMaster tmpZPPUBSJFAMaster in selectedObjects)
            {
                foreach (ProcedureTemplateLine tmpProcedureTemplateLine in tmpZPPUBSJFAMaster.ZPPUBSJFAMXs)
                {
                    if (tmpProcedureTemplateLine.ZPPUBSJFAItem != null)
                    {
                        if (!curDictionary.ContainsKey(tmpProcedureTemplateLine.ZPPUBSJFAItem.Oid))
                        {
                            curAuditProgramStep = tmpObjectSpace.CreateObject<AuditProgramStep>();
                            curAuditProgramStep.ZPPUBSJFAItem = tmpProcedureTemplateLine.ZPPUBSJFAItem;
                            curAuditProgramStep.ZPPUBDBCWCX = curAuditProject;
                            // New steps follow on from the highest SeqId: with existing 3 and 7,
                            // two new items get 8 and 9.
                            newSeqId++; curAuditProgramStep.SeqId = newSeqId;
                            curDictionary.Add(tmpProcedureTemplateLine.ZPPUBSJFAItem.Oid, curAuditProgramStep);
                        }
                        else
                            curAuditProgramStep = curDictionary[tmpProcedureTemplateLine.ZPPUBSJFAItem.Oid];
                        // Group values are copied only when non-empty, so an existing step keeps
                        // its GroupName or GroupJD when the item's is blank; a later line with the
                        // same item overwrites an earlier one.
                        if (!string.IsNullOrEmpty(tmpProcedureTemplateLine.ZPPUBSJFAItem.GroupName))
                            curAuditProgramStep.GroupName = tmpProcedureTemplateLine.ZPPUBSJFAItem.GroupName;
                        if (!string.IsNullOrEmpty(tmpProcedureTemplateLine.ZPPUBSJFAItem.GroupJD))
                            curAuditProgramStep.GroupJD = tmpProcedureTemplateLine.ZPPUBSJFAItem.GroupJD;
                    }
                }
            }
            // Commits tmpObjectSpace, then refreshes the parent's separate object space so the
            // nested list shows the new rows.
            tmpObjectSpace.CommitChanges();
            CurParentDetailView.ObjectSpace.Refresh();
        }

        private void ZPPUBCWCXSJFAZX_DQMB_SimpleAction_Execute(object sender, SingleChoiceActionExecuteEventArgs e)
        {
            // Saves pending edits in the parent view first, so that tmpObjectSpace, loading the
            // project by key, sees the saved state.
            base.CurParentDetailView.ObjectSpace.CommitChanges();
            curAuditProject = (AuditProject)base.CurParentDetailView.CurrentObject;
            object tmpData = e.SelectedChoiceActionItem.Data;
            // A menu item without Data does nothing.
            if (tmpData == null) return;
            string tmpName = tmpData.ToString();
            AuditUtils.Get_ZPAUDAccountBook((Session)null);
            // Choices 3 to 6 return at once and open no lookup, so the _Pro methods are not
            // reached from them.
            if (tmpName == "3")
            {
                ZPUtilsFun.RunFunAll("0dcb2b1a-7f92-4186-ad04-f252565028b5");
                return;
            }
            else if (tmpName == "4")
            {
                ZPUtilsFun.RunFunAll("73070146-e2f5-4a47-8888-d84a2455f87f");
                return;
            }
            else if (tmpName == "5")
            {
                ZPUtilsFun.RunFunAll("b670fcf2-ec11-4cbd-9799-e31701657ac0");
                return;
            }
            else if (tmpName == "6")
            {
                ZPUtilsFun.RunFunAll("c509699f-7e8b-4b10-933e-eaa217fd8f74");
                return;
            }
            else if (tmpName == "1")
            {
                // A separate object space lets the popup's changes be committed apart from the
                // parent view's.
                tmpObjectSpace = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
                curAuditProject = tmpObjectSpace.GetObjectByKey<AuditProject>(curAuditProject.Oid);
                CollectionSourceBase DataSource = new CollectionSource(tmpObjectSpace, typeof(ZPPUBSJFAMaster));
                // The CreateListView call uses a named lookup list view over all ZPPUBSJFAMaster
                // objects.
                ListView tmpLookupListView = Application.CreateListView("ZPPUBSJFAMaster_LookupListView", DataSource, true);
                tmpLookupListView.ProcessSelectedItem += new EventHandler(ZPPUBSJFAMaster_listView_ProcessSelectedItem);
                ShowViewParameters tmpShowViewParameters = new ShowViewParameters();
                tmpShowViewParameters.CreatedView = tmpLookupListView;
                tmpShowViewParameters.Context = TemplateContext.PopupWindow;
                tmpShowViewParameters.TargetWindow = TargetWindow.NewModalWindow;
                DialogController tmpDialogController = new DialogController();
                ZPUtilsCore.SetDialogController(tmpDialogController);
                // Accepting the dialog passes its selected templates to ZPPUBSJFAMaster_Pro.
                tmpDialogController.AcceptAction.Execute += new SimpleActionExecuteEventHandler(ZPPUBSJFAMaster_AcceptAction_Execute);
                tmpShowViewParameters.Controllers.Add(tmpDialogController);
                Application.ShowViewStrategy.ShowView(tmpShowViewParameters, new ShowViewSource(null, null));
            }
            else if (tmpName == "2")
            {
                // Same popup setup as choice 1, but lists ZPPUBSJFAItem objects directly and
                // routes selection to ZPPUBSJFAItem_Pro.
                tmpObjectSpace = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
                curAuditProject = tmpObjectSpace.GetObjectByKey<AuditProject>(curAuditProject.Oid);
                CollectionSourceBase DataSource = new CollectionSource(tmpObjectSpace, typeof(ZPPUBSJFAItem));
                ListView tmpLookupListView = Application.CreateListView("ZPPUBSJFAItem_LookupListView", DataSource, true);

                tmpLookupListView.ProcessSelectedItem += new EventHandler(ZPPUBSJFAItem_listView_ProcessSelectedItem);
                ShowViewParameters tmpShowViewParameters = new ShowViewParameters();
                tmpShowViewParameters.CreatedView = tmpLookupListView;
                tmpShowViewParameters.Context = TemplateContext.PopupWindow;
                tmpShowViewParameters.TargetWindow = TargetWindow.NewModalWindow;
                DialogController tmpDialogController = new DialogController();
                ZPUtilsCore.SetDialogController(tmpDialogController);
                tmpDialogController.AcceptAction.Execute += new SimpleActionExecuteEventHandler(ZPPUBSJFAItem_AcceptAction_Execute);
                tmpShowViewParameters.Controllers.Add(tmpDialogController);
                Application.ShowViewStrategy.ShowView(tmpShowViewParameters, new ShowViewSource(null, null));
            }
        }

        private void ZPPUBSJFAItem_listView_ProcessSelectedItem(object sender, EventArgs e)
        {
            ZPPUBSJFAItem_Pro(ZPUtilsCore.eSelectedObj(((ListView)sender).SelectedObjects));
        }

        private void ZPPUBSJFAItem_AcceptAction_Execute(object sender, SimpleActionExecuteEventArgs e)
        {
            ZPPUBSJFAItem_Pro(ZPUtilsCore.eSelectedObj(e.SelectedObjects));
        }

        /// <summary>
        /// Works like ZPPUBSJFAMaster_Pro, except each selected object is itself the item, with no
        /// template lines in between.
        /// </summary>
        private void ZPPUBSJFAItem_Pro(IList selectedObjects)
        {
            uint newSeqId = 0;
            Dictionary<Guid, AuditProgramStep> curDictionary = new Dictionary<Guid, AuditProgramStep>();
            foreach (AuditProgramStep obj in curAuditProject.ZPPUBCWCXSJFAZXs)
            {
                if (obj.ZPPUBSJFAItem != null)
                {
                    if (!curDictionary.ContainsKey(obj.ZPPUBSJFAItem.Oid))
                        curDictionary.Add(obj.ZPPUBSJFAItem.Oid, obj);

                    if (obj.SeqId > newSeqId)
                        newSeqId = obj.SeqId;
                }
            }
            foreach (ZPPUBSJFAItem tmpZPPUBSJFAItem in selectedObjects)
            {
                // Selecting an item the project already has creates nothing; only its non-empty
                // group values are copied onto the existing step.
                if (!curDictionary.ContainsKey(tmpZPPUBSJFAItem.Oid))
                {
                    curAuditProgramStep = tmpObjectSpace.CreateObject<AuditProgramStep>();
                    curAuditProgramStep.ZPPUBSJFAItem = tmpZPPUBSJFAItem;
                    curAuditProgramStep.ZPPUBDBCWCX = curAuditProject;
                    newSeqId++; curAuditProgramStep.SeqId = newSeqId;
                    curDictionary.Add(tmpZPPUBSJFAItem.Oid, curAuditProgramStep);
                }
                else
                    curAuditProgramStep = curDictionary[tmpZPPUBSJFAItem.Oid];
                if (!string.IsNullOrEmpty(tmpZPPUBSJFAItem.GroupName))
                    curAuditProgramStep.GroupName = tmpZPPUBSJFAItem.GroupName;
                if (!string.IsNullOrEmpty(tmpZPPUBSJFAItem.GroupJD))
                    curAuditProgramStep.GroupJD = tmpZPPUBSJFAItem.GroupJD;
            }
            tmpObjectSpace.CommitChanges();
            CurParentDetailView.ObjectSpace.Refresh();
        }
    }
}
