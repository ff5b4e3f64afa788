/*
 * A list-view controller for SampledVoucher records that handles the two choice actions set up in
 * its designer part. OnActivated switches both actions on or off together, based on the view, the
 * sign mode and the system version. The first action sets the eight check fields of the selected
 * records to all true or all false. It keeps only the records the user may edit, then hands them
 * to a batch routine and afterwards either refreshes or commits the object space. The second
 * action runs one of four fixed functions, chosen by the item picked.
 */
using DevExpress.Xpo;
using DevExpress.ExpressApp;
using DevExpress.Data.Filtering;
using DevExpress.Persistent.Base;
using DevExpress.Xpo.DB;
using DevExpress.ExpressApp.Xpo;
using DevExpress.ExpressApp.ConditionalAppearance;
using DevExpress.ExpressApp.Actions;
using pellavel.Module;
using pellavel.Module.Public;

namespace Audit.Module.Public{
    /// <summary>
    /// AuditSamplingListController 的摘要说明。
    /// </summary>
    public partial class AuditSamplingListController : ViewController
    {
        public AuditSamplingListController()
        {

            InitializeComponent();

            RegisterActions(components);

            // The controller activates only in list views whose objects are SampledVoucher.
            TargetObjectType = typeof(SampledVoucher);
        }

        protected override void OnActivated() { base.OnActivated();
			// True when the view is not a query view and the sign mode is Templet, or whenever the
			// version is Sys or XT, whatever the view.
			bool zTestView = (!ZPUtilsCore.Test_QueryView(this.View) && (ZpmainRemoteClient.sys_ZPPUBSignClass.AudPZCCMode == EnumAudPZCCMode.Templet))
			                            || (ZpmainRemoteClient.XTVersion == EnumVersion.Sys)
			                               || (ZpmainRemoteClient.XTVersion == EnumVersion.XT);

			// Both actions share the key "ZPEnaled", so a false value here deactivates them even
			// if other keys are true.
			ZPPUBAUDPZCC_LVVC_HDTool_simpleAction.Active.SetItemValue("ZPEnaled", zTestView);
			ZPPUBAUDPZCC_LVVC_Tool_simpleAction.Active.SetItemValue("ZPEnaled", zTestView);
        }
            
        private void ZPPUBAUDPZCC_LVVC_Tool_simpleAction_Execute(object sender, DevExpress.ExpressApp.Actions.SingleChoiceActionExecuteEventArgs e)
        {
            object zSelect = e.SelectedChoiceActionItem.Data;

            if (zSelect == null) { return; }

            // Item Data "1" sets every check to true; "2" or any other value sets them all to
            // false.
            bool zboolAll = (zSelect.ToString() == "1");

            //确定数据操作权限
            System.Collections.Generic.List<SampledVoucher> zList = new System.Collections.Generic.List<SampledVoucher>();

            foreach(SampledVoucher vObj in ZPUtilsCore.eSelectedObj(e.SelectedObjects))
			{
                // A record is kept if the current user created it, the user is an admin, or the
                // user has edit-file permission and the creator passes the company check; other
                // records are skipped silently.
                if ((((ZPLiteBase)vObj.CreateUser).Oid.ToString()==DevExpress.ExpressApp.SecuritySystem.CurrentUserId.ToString())
				   || ZPUtilsCore.IsAdmin()
				   || (ZPUtilsQX.HavePermissionEditFile() && ZPUtilsSession.SimpleBelongCompany(vObj.CreateUser)))
				   {
					  zList.Add(vObj);
				}

			}

			// When no selected record passes the check, nothing is written and an error is shown
			// instead.
			if (zList.Count == 0)
			{
				ZPUtilsCore.ZPShowErrMessage("需选择有效记录，才能执行本操作! 多选时注意是否有选择记录的数据操作权限");
				return;
			}

			DevExpress.ExpressApp.DC.ITypeInfo vITypeInfo = this.View.ObjectTypeInfo;
			

			System.Collections.Generic.Dictionary<DevExpress.ExpressApp.DC.IMemberInfo,object> vxCellValues = new System.Collections.Generic.Dictionary<DevExpress.ExpressApp.DC.IMemberInfo,object>();
			
			DevExpress.ExpressApp.DC.IMemberInfo zIMemberInfo;

			// Each of Check1 to Check8 must exist on the view's type, since a missing member would
			// give a null dictionary key.
			zIMemberInfo = vITypeInfo.FindMember("Check1");
			vxCellValues.Add(zIMemberInfo,zboolAll);
			
			zIMemberInfo = vITypeInfo.FindMember("Check2");
			vxCellValues.Add(zIMemberInfo,zboolAll);
			
			zIMemberInfo = vITypeInfo.FindMember("Check3");
			vxCellValues.Add(zIMemberInfo,zboolAll);
			
			zIMemberInfo = vITypeInfo.FindMember("Check4");
			vxCellValues.Add(zIMemberInfo,zboolAll);
			
			zIMemberInfo = vITypeInfo.FindMember("Check5");
			vxCellValues.Add(zIMemberInfo,zboolAll);
			
			zIMemberInfo = vITypeInfo.FindMember("Check6");
			vxCellValues.Add(zIMemberInfo,zboolAll);
			
			zIMemberInfo = vITypeInfo.FindMember("Check7");
			vxCellValues.Add(zIMemberInfo,zboolAll);
			
			zIMemberInfo = vITypeInfo.FindMember("Check8");
			vxCellValues.Add(zIMemberInfo,zboolAll);
			
			// If the batch routine returns true, the object space reloads from storage; if it
			// returns false, pending changes are committed here.
			if (ZPUtilsPLPro.PLED_All_Pro(false,(DevExpress.ExpressApp.ListView)this.View,((System.Collections.IList)zList),false,vxCellValues))
			{
				this.View.ObjectSpace.Refresh();
			}
			else
			{//提交到数据库 数据量太大 分步执行  会造成客户端不一致问题 
				this.View.ObjectSpace.CommitChanges();
			}
        }

        /// <summary>
        /// Item Data "1" to "4" each maps to one fixed identifier passed to RunFunAll; any other
        /// value does nothing.
        /// </summary>
        private void ZPPUBAUDPZCC_LVVC_Tool_simpleAction_Execute_1(object sender, DevExpress.ExpressApp.Actions.SingleChoiceActionExecuteEventArgs e)
        {
            object zSelect = e.SelectedChoiceActionItem.Data;

            if (zSelect == null) { return; }

            string zGuid = zSelect.ToString();

			if (zGuid == "1") 
			{
                ZPUtilsFun.RunFunAll("919e3e40-249b-415a-8f89-147e0036f3f1");
			}
            else if (zGuid == "2")
            {
                ZPUtilsFun.RunFunAll("a12e5f2b-521a-4dfa-be88-c10d17b57730");
            }
            else if (zGuid == "3")
            {
                ZPUtilsFun.RunFunAll("0b55488d-537b-4e4d-93db-68c6e4f48251");
            }
            else if (zGuid == "4")
            {
                ZPUtilsFun.RunFunAll("b8176881-cbab-425e-a410-dbf42c2485b3");
            }
        }
    }
}
