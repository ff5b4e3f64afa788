/*
 * Runs the project list's toolbar commands: backup and export, restore and import, MySQL
 * migration, archiving, and rebuilding each project's account-book list. The designer part builds
 * the actions, and their item Data codes ("1.1", "7", "10", "61" and so on) are what each Execute
 * handler branches on. OnActivated shows or hides each action by view, edition and user rights,
 * using the "ZPEnaled" key of its Active list. The fields curZPPUBDBCWCX, efun, initialDirectory
 * and curZPPUBParaOther pass state from an Execute handler to the dialog Accept handler it wires
 * up. Those handlers therefore assume the matching menu branch ran first.
 */
using System;
using System.IO;
using DevExpress.Xpo;
using DevExpress.Data.Filtering;
using DevExpress.ExpressApp;
using DevExpress.ExpressApp.Editors;
using DevExpress.ExpressApp.Utils;
using DevExpress.ExpressApp.SystemModule;
using DevExpress.ExpressApp.Actions;
using DevExpress.ExpressApp.Xpo;
using System.Collections.Generic;
using System.Collections;

namespace pellavel.Module.Public
{
    public partial class ProjectListController : DevExpress.ExpressApp.ViewController
    {
        public ProjectListController()
        {
            // Runs first so the designer-built actions exist in components before they are
            // registered and before the view filter is narrowed. InitializeComponent also sets
            // root-level ListView targeting.
            InitializeComponent();
            // Target required Views (via the TargetXXX properties) and create their Actions.
			base.RegisterActions(components);
            // Limits the controller to the one list view with this Id. The Id checks in
            // OnActivated then only decide which of the actions show.
            base.TargetViewId = "ZPPUBDBCWCX_ListView_WF";
        }

		/// <summary>
		/// Keeps the last non-empty current-project Oid seen on activation. In the shown code it is
		/// written but never read.
		/// </summary>
		private Guid lastZPPUBDBCWCX = Guid.Empty;

        protected override void OnActivated()
        {
            base.OnActivated();
            // Perform various tasks depending on the target View.

			if (GVar.SVar.CurrentZPPUBDBCWCXOid != Guid.Empty)
			{
				// The refresh can clear the current project, so the Oid is checked again before it
				// is kept.
				AuditUtils.Refresh_ZPPUBDBCWCXInfo();
				if (GVar.SVar.CurrentZPPUBDBCWCXOid != Guid.Empty)
				{
					lastZPPUBDBCWCX = GVar.SVar.CurrentZPPUBDBCWCXOid;
				}
			}

			// Backup and restore show only in a non-query view that passes Test_ViewYW_CS, and
			// never in the Web edition.
			bool btv = (!ZPUtilsCore.Test_QueryView(View)) && ZPUtilsView.Test_ViewYW_CS(View);
			btv = btv && (ZpmainRemoteClient.XAFVer != EnumXAF.Web);
			this.ZPPUBDBCWCX_WinLVVC_BF_singleChoiceAction.Active.SetItemValue("ZPEnaled", btv);
			this.ZPPUBDBCWCX_WinLVVC_HF_singleChoiceAction.Active.SetItemValue("ZPEnaled", btv);
			// Looks the item up by its exact designer caption. If that caption text is edited, the
			// lookup returns null and this rule is silently skipped.
			ChoiceActionItem caiMysql = ZPPUBDBCWCX_WinLVVC_BF_singleChoiceAction.FindItemByCaptionPath("4、执行主库数据迁移到mysql(再注册窗口切换到Mysql主库)");
			if (caiMysql != null)
			{
				// The main-database migration item needs a main database that is not already MySQL
				// and a user whose DisActionWZ is Management.
				caiMysql.Active.SetItemValue("ZPEnaled", ZpmainRemoteClient.Get_ServerType() != EnumSrvDbType.MySql
					&& ZPUtilsCore.Get_ZPPUBParaUser(null).DisActionWZ == EnumDisAction.Management);
			}
			caiMysql = ZPPUBDBCWCX_WinLVVC_BF_singleChoiceAction.FindItemByCaptionPath("3、执行项目财务存放数据迁移到mysql(可多选)");
			if (caiMysql != null)
			{
				// Project data migration (item "3") needs the Management setting only.
				caiMysql.Active.SetItemValue("ZPEnaled", ZPUtilsCore.Get_ZPPUBParaUser(null).DisActionWZ == EnumDisAction.Management);
			}

			btv = (!ZPUtilsCore.Test_QueryView(View)) && ZPUtilsView.Test_ViewYW_CS(View);
			btv = btv && (ZpmainRemoteClient.XAFVer != EnumXAF.Web);
			// The list-maintenance menu uses the same view and edition rule as backup and restore.
			this.ZPPUBDBCWCX_BookZL_ChoiceAction.Active.SetItemValue("ZPEnaled", btv);
			
			if (ZpmainRemoteClient.SysVersionJC == EnumVersionJC.x20)
			{
				// In the x20 system version only the caption of the customer action changes. Its
				// behaviour stays the same.
				this.ZPPUBDBCWCXAllBook_ZPPUBCustomer.Caption = "鉴定对象";
			}

			this.ZPPUBDBCWCXAllBook_DSSR.Active.SetItemValue("ZPEnaled", ZPUtilsCore.Test_SW());
			if (View != null)
			{
				// Both list actions show only in views whose Id contains this fragment.
				this.ZPPUBDBCWCXAllBook_ZPPUBCustomer.Active.SetItemValue("ZPEnaled", View.Id.Contains("ZPPUBDBCWCX_ListView"));
				this.ZPPUBDBCWCX_ZTQD.Active.SetItemValue("ZPEnaled", View.Id.Contains("ZPPUBDBCWCX_ListView"));
			}
		}

		/// <summary>
		/// These fields carry state from a menu handler to the dialog Accept handler it wires up.
		/// They are read later, not at declaration.
		/// </summary>
		AuditProject curZPPUBDBCWCX;
		string efun;
		ZPPUBParaOther curZPPUBParaOther;

		string initialDirectory;

		/// <summary>
		/// Accept handler of the "2.2" export dialog. It relies on curZPPUBDBCWCX and
		/// initialDirectory from the earlier PUBArchive_singleChoiceAction_Execute call, then
		/// passes both with the edited parameters to CWCX_BF.
		/// </summary>
		private void ZPPUBParaOther_AcceptAction_DC_Execute(object sender, DevExpress.ExpressApp.Actions.SimpleActionExecuteEventArgs e)
		{
			curZPPUBParaOther = (ZPPUBParaOther)e.CurrentObject;
			if (ZPUtilsCore.ZPTestObjNull(curZPPUBParaOther)) return;
			ZPUtilsFun.ZP_GetObjectM(EnumDll.Ave, "CWCX_BF", curZPPUBDBCWCX, string.Empty, initialDirectory, curZPPUBDBCWCX.Name, true, curZPPUBParaOther);
		}

		private void Del_DQZPPUBDBCWCX_AcceptAction_Execute(object sender, DevExpress.ExpressApp.Actions.SimpleActionExecuteEventArgs e)
		{
			// Accept handler of the verification dialog opened for item "12". The entered record
			// must have JYSJ equal to LRSJ before anything is deleted.
			VerifiedRecord zpAQJY = (VerifiedRecord)e.CurrentObject;
			if (zpAQJY.JYSJ != zpAQJY.LRSJ)
			{
				ZPUtilsCore.ShowErrMsg("数据校验错误！");
				return;
			}
			// A second yes/no confirmation follows the verification. Declining it deletes nothing.
			if (!ZPUtilsDialogC.ConfirmOK("删除此项目全部工作记录")) return;
			// Deletes work records of curZPPUBDBCWCX, which the "12" branch of the restore menu
			// stored.
			ZPUtilsFun.ZP_GetObject(EnumDll.Ave, "DelXM_GZJL", curZPPUBDBCWCX);
			ZPUtilsCore.ShowSuccMsg("此项目全部工作记录删除完成");
		}

		private void PUBArchive_singleChoiceAction_Execute(object sender, DevExpress.ExpressApp.Actions.SingleChoiceActionExecuteEventArgs e)
		{
			// Items with no Data do nothing. The string form of Data selects the branch.
			object obj = e.SelectedChoiceActionItem.Data;
			if (obj == null) return;
			efun = obj.ToString();
			curZPPUBDBCWCX = (AuditProject)ZPUtilsCore.CurrentObj(View);

			// Item "7" archives the current project by raising its stage to GD. A project already
			// at GD or later is refused, and the message names its current stage.
			if (efun.Equals("7"))
			{
                if (ZPUtilsCore.ZPTestObjNull(curZPPUBDBCWCX)) return;
				if (curZPPUBDBCWCX.XMZYXMJD >= ProjectStage.GD)
				{
					ZPUtilsCore.ZPShowErrMessage("当前项目已经处于:" + ZPUtilsEnum.ZPGetEnumDes(typeof(ProjectStage), curZPPUBDBCWCX.XMZYXMJD));
					return;
				}
                curZPPUBDBCWCX.XMZYXMJD = ProjectStage.GD;
                // Convert.ToDateTime(null) is DateTime.MinValue, so only an unset report date is
                // filled with the current time.
                if (curZPPUBDBCWCX.ReportDate == Convert.ToDateTime(null))
                    curZPPUBDBCWCX.ReportDate = DateTime.Now;

				View.ObjectSpace.CommitChanges();
				ZPUtilsCore.ShowSuccMsg();
				return;
			}
			if (efun.Equals("5"))
			{
				// Items "5" and "6" hand off to functions registered under fixed identifiers and
				// do no other work here.
				ZPUtilsFun.RunFunAll("257b90d5-f9a4-4e21-ab5c-88d3062b6696");
				return;
			}
			if (efun.Equals("6"))
			{
				ZPUtilsFun.RunFunAll("2363587e-7887-467a-cb3b-d14e3f6bd208");
				return;
			}
			if (efun.Equals("3") || efun.Equals("4"))
			{
				// Both migrations run only when Test_ISLcoal is true. Item "4" is also refused
				// when the main database is already MySQL.
				if (!ZPUtilsCore.Test_ISLcoal())
				{
					ZPUtilsCore.ZPShowErrMessage("只能是单机版才能执行！"); return;
				}
				if (efun.Equals("4") && ZpmainRemoteClient.Get_ServerType() == EnumSrvDbType.MySql)
				{
					ZPUtilsCore.ZPShowErrMessage("主库已经是MySql了！"); return;
				}
			}

			if (efun.Equals("4"))
			{
				try
				{
					// Any exception from this preparatory call is ignored, so the migration goes
					// ahead anyway.
					new UpadteCoreUtils().DB_SJ_OK();
				}
				catch
				{
				}
				string connectionString = ZpmainRemoteClient.PUBConnectionString;
				// Keeps the text between "Data Source=" and ";Pooling" of the main connection
				// string and passes it as the SQLite source to Sqlite_To_Mysql.
				connectionString = ZPUtilsCore.ZPGetMSStrFromTO(connectionString, "Data Source=", ";Pooling");
				string mysqlDB_Name = ZpmainRemoteClient.Get_ZPMAIN_DB_Name();
				ZPUtilsFun.ZP_GetObject(EnumDll.SQLite_BJ_DR, "Sqlite_To_Mysql", connectionString, mysqlDB_Name, false);
				ZPUtilsCore.ShowSuccMsg("数据迁移完毕！,现在可以退出程序，然后在注册授权窗口切换主库为MySql！");
				return;
			}
			// Every branch below needs a current row, even the multi-select ones, because
			// initialDirectory is built from its Name.
			curZPPUBDBCWCX = (AuditProject)ZPUtilsCore.CurrentObj(View);
			if (ZPUtilsCore.ZPTestObjNull(curZPPUBDBCWCX)) return;
			ArrayList arrListOid = new ArrayList();
			Guid gtv = curZPPUBDBCWCX.Oid;
			arrListOid.Add(gtv.ToString());

			string strFileBase;
			string strToName = string.Empty;

			strFileBase = string.Empty;
			strToName = string.Empty;
			// Backup folder built as BakeUpPath, the ZPCWXMMC module description, then the project
			// name, ending in a backslash. The "2.2" dialog handler reads it later.
			initialDirectory = ZpmainRemoteClient.BakeUpPath + ZPUtilsEnum.ZPGetEnumDes(typeof(EnumMK), EnumMK.ZPCWXMMC) + "\\" + curZPPUBDBCWCX.Name + "\\";
			
			if (efun.Equals("3"))
			{
				ZPPUBSignClass paraSignClass = ZpmainRemoteClient.sys_ZPPUBSignClass;
				EnumDataZHMode defDataZHMode = EnumDataZHMode.MysqlZB;
				// The target storage mode is MysqlZB unless the system's MainDataZHMode is already
				// MysqlZB or higher. For example, a higher main mode is taken over as it is.
				if (paraSignClass.MainDataZHMode >= EnumDataZHMode.MysqlZB)
				{
					defDataZHMode = paraSignClass.MainDataZHMode;
				}

				IObjectSpace os = this.Application.CreateObjectSpace();
				foreach (AuditProject oneZPPUBDBCWCX in ZPUtilsCore.SelectedObj(View))
				{
					AuditProject aoneZPPUBDBCWCX = os.GetObjectByKey<AuditProject>(oneZPPUBDBCWCX.Oid);
					// Projects already stored in a MySQL mode are skipped, so running item "3"
					// again is harmless for them.
					if (aoneZPPUBDBCWCX.DataZHMode >= EnumDataZHMode.MysqlZB) continue;

					if (AuditUtils.ZPPUBDBCWCX_Select(aoneZPPUBDBCWCX, false))
					{
						// The SQLite path is read before the switch to MySQL mode below, because
						// the migration needs it as its source.
						string firstSqliteFile = AuditUtils.Get_SrvDbFileName(aoneZPPUBDBCWCX);
						XPCollection<ZPAUDAccountBook> zpAccountBooks = new XPCollection<ZPAUDAccountBook>(((XPObjectSpace)os).Session);
						// Account books keyed by Oid string. Duplicate Oids keep the first name
						// seen.
						Dictionary<string, string> zpDicAudAccountBook = new Dictionary<string, string>(StringComparer.Ordinal);
						foreach (ZPAUDAccountBook anZPAUDAccountBook in zpAccountBooks)
						{
							if (!zpDicAudAccountBook.ContainsKey(anZPAUDAccountBook.Oid.ToString()))
							{
								zpDicAudAccountBook.Add(anZPAUDAccountBook.Oid.ToString(), anZPAUDAccountBook.Name);
							}
						}

						if (AuditUtils.ZPPUBDBCWCX_Select(defDataZHMode, firstSqliteFile, false))
						{
							foreach (KeyValuePair<string, string> keyBookPair in zpDicAudAccountBook)
							{
								// Creates each book's partition and book record on the MySQL side
								// before the data copy.
								AuditUtils.Mysql_PARTITION_Create_Pro(keyBookPair.Key);
								AuditUtils.Mysql_ZPAUDAccountBook_Create_Pro(keyBookPair.Key, keyBookPair.Value);
							}
	    						
							// Starts as true and is overwritten through ref by the migration. Only
							// a true result updates the project record.
							object retObject = true;
							ZPUtilsFun.ZP_GetObject(EnumDll.SQLite_BJ_DR, "Sqlite_To_Mysql", firstSqliteFile, defDataZHMode.ToString(), true, ref retObject);
                            if (retObject != null && Convert.ToBoolean(retObject))
							{
								// Reloads the project into a fresh object space and commits its
								// new DataZHMode and dates there. Book links are then initialised
								// for every collected book.
								IObjectSpace ows = this.Application.CreateObjectSpace();
								aoneZPPUBDBCWCX = ows.GetObjectByKey<AuditProject>(oneZPPUBDBCWCX.Oid);
								aoneZPPUBDBCWCX.CreateDate = DateTime.Now;
								aoneZPPUBDBCWCX.ModifiedDate = DateTime.Now;

								aoneZPPUBDBCWCX.DataZHMode = defDataZHMode;
								ows.CommitChanges();

								foreach (KeyValuePair<string, string> keyBookPair in zpDicAudAccountBook)
								{
									AuditUtils.ZPPUBCWCXBook_Init(null, aoneZPPUBDBCWCX, keyBookPair.Key, keyBookPair.Value);
								}
							}
						}
					}
					
				}
				// Reloads the list so changed storage modes show.
				View.ObjectSpace.Refresh();
			}
			else if (efun.Equals("3.2"))
			{
			}
			else if (efun.Equals("2.3"))
			{
				// Item "2.3" hands the export over to the shared export dialog.
				AuditUtils.ShowExportDialog();
			}
			else if (efun.Equals("2.2"))
			{
				IObjectSpace os = this.Application.CreateObjectSpace();
				// Item "2.2" opens the parameter record in an editable modal detail view. Its
				// Accept button calls ZPPUBParaOther_AcceptAction_DC_Execute, which does the
				// export.
				curZPPUBParaOther = ZPUtilsObj.Get_ZPPUBParaOther(((XPObjectSpace)os).Session);

				e.ShowViewParameters.CreatedView = Application.CreateDetailView(os, "ZPPUBParaOther_DetailView_XMDC", true, curZPPUBParaOther);
				e.ShowViewParameters.TargetWindow = TargetWindow.NewModalWindow;

				DialogController dialogController = new DialogController();
				ZPUtilsCore.SetDialogController(dialogController);
				dialogController.AcceptAction.Execute += new SimpleActionExecuteEventHandler(this.ZPPUBParaOther_AcceptAction_DC_Execute);

				e.ShowViewParameters.Controllers.Add(dialogController);
				((DetailView)e.ShowViewParameters.CreatedView).ViewEditMode = ViewEditMode.Edit;
			}
			else
			{
				// Items "1.1", "2.1" and any other code end up here. trv is true only when exactly
				// one row is selected, and it is passed to the export.
				bool trv = ZPUtilsCore.SelectedObj(View).Count == 1;

				foreach (object aobj in ZPUtilsCore.SelectedObj(View))
				{
					AuditProject zpPUBDBCWCX = (AuditProject)aobj;
					object retObject = null;
					// Exports each selected project. A null result ends the whole handler, so
					// later selected projects are not processed.
					ZPUtilsFun.ZP_GetObject(EnumDll.Ave, "TS_Obj_DC_Pro", EnumXAFDCTYPE.ZPPUBDBCWCX, zpPUBDBCWCX.Oid.ToString(), zpPUBDBCWCX.Name, trv, ref retObject);
					if (retObject == null)
					{
						return;
					}
					ZpmainRemoteClient.CurrentProvider.ClearAllCache();
					strFileBase = ZPUtilsCore.ZPObjToString(retObject);
					// Item "1.1" also backs up financial data, and only when the export returned a
					// path.
					if (efun.Equals("1.1") && !string.IsNullOrEmpty(strFileBase))
					{
						if (zpPUBDBCWCX.DataZHMode >= EnumDataZHMode.MysqlZB)
						{
							// MySQL-stored projects are moved out by Mysql_XMMove_Pro. The return
							// here also ends the loop.
							ZPUtilsFun.ZP_GetObject(EnumDll.Ave, "Mysql_XMMove_Pro", zpPUBDBCWCX, Path.GetDirectoryName(strFileBase));
							return;
						}
						string strFileFrom = AuditUtils.Get_SrvDbFileName(zpPUBDBCWCX);
						// Local mode with an existing SQLite file: the file is copied into the
						// AudBFDirConst subfolder of the export folder. Exporting into the file's
						// own folder is refused.
						if (ZPUtilsCore.Test_ISLcoal() && System.IO.File.Exists(strFileFrom))
						{
							strToName = Path.GetDirectoryName(strFileBase);
							if (strToName == Path.GetDirectoryName(strFileFrom))
							{
								ZPUtilsCore.ShowErrMsg("项目备份导出目录不能与原数据存放目录相同！不能备份财务数据！");
								return; 
							}

							strToName += ZPUtilsCore.AudBFDirConst;
							if (!ZPUtilsFile.TestValidPath(strToName)) return;
							strFileBase = strToName + @"\" + Path.GetFileName(strFileFrom);
							ZPUtilsCore.ZPFileCopy(strFileFrom, strFileBase, true);
						}

						else if (AuditUtils.ZPPUBDBCWCX_Select(zpPUBDBCWCX, true))
						{
							XPCollection<ZPAUDAccountBook> zpAccountBooks = new XPCollection<ZPAUDAccountBook>(((XPObjectSpace)ZpmainRemoteClient.ZPApplication.CreateObjectSpace()).Session);
							strToName = Path.GetDirectoryName(strFileBase);
							List<ZPLiteBase> zpLites = new List<ZPLiteBase>();
							foreach (ZPAUDAccountBook anZPAUDAccountBook in zpAccountBooks)
							{
								zpLites.Add(anZPAUDAccountBook);
							}
							if (zpLites.Count > 0)
							{
								ZPUtilsFun.ZP_GetObjectM(EnumDll.Ave, "Book_BF", zpPUBDBCWCX, ZPUtils.ZPGetListZPLiteBaseStr(zpLites), strToName, zpPUBDBCWCX.Name + ".db", false, true, false, zpPUBDBCWCX.Name);
							}
						}
					}
				}
			}
		}

		private void ZPPUBParaOther_AcceptAction_DRDQXM_Execute(object sender, DevExpress.ExpressApp.Actions.SimpleActionExecuteEventArgs e)
		{
			// Accept handler of the "13" import dialog. After DRXMCY_Pro it rebuilds the current
			// project's book links and refreshes all book lists.
			curZPPUBParaOther = (ZPPUBParaOther)e.CurrentObject;
			if (ZPUtilsCore.ZPTestObjNull(curZPPUBParaOther)) return;
			object retObject = string.Empty;
			ZPUtilsFun.ZP_GetObject(EnumDll.Ave, "DRXMCY_Pro", EnumXAFDCTYPE.ZPPUBSYSMRYHistory, "导入到当前项目及账套", curZPPUBParaOther, ref retObject);
			AuditProject zpDBCWCX = AuditUtils.GetCurrentProject(null);
			AuditUtils.EnsureProjectAccountBookLinks(null, zpDBCWCX, DateTime.Now);
			AuditUtils.ZPPUBCWCXBook_All_Refresh();
			ZPUtilsCore.ShowSuccMsg("导入到当前项目及账套操作完成！");
		}

		private void ZPPUBDBCWCX_WinLVVC_HF_singleChoiceAction_Execute(object sender, DevExpress.ExpressApp.Actions.SingleChoiceActionExecuteEventArgs e)
		{
			object obj = e.SelectedChoiceActionItem.Data;
			if (obj == null) return;
			efun = obj.ToString();
			ArrayList arrListOid = new ArrayList();
			string strFileBase, strFileFrom, strToName;

			// Item "12" is open only to the project's creator or an administrator. The deletion
			// itself happens in the verification dialog's Accept handler.
			if (efun.Equals("12"))
			{
				curZPPUBDBCWCX = (AuditProject)ZPUtilsCore.CurrentObj(View);
				if (ZPUtilsCore.ZPTestObjNull(curZPPUBDBCWCX)) return;

                if ((curZPPUBDBCWCX.CreateUser.Oid.ToString() != DevExpress.ExpressApp.SecuritySystem.CurrentUserId.ToString())
                    && (!ZPUtilsCore.IsAdmin()))
                {
                    ZPUtilsCore.ZPShowErrMessage("只有【超级用户】或者【创建用户】才能执行此功能！");
                    return;
                }
				if (ZPUtilsCore.ZPTestObjNull(curZPPUBDBCWCX)) return;
				ZPUtilsDialogC.ZPPUBAQJY_DialogController("删除:[" + curZPPUBDBCWCX.Name + "]此项目全部工作记录", Del_DQZPPUBDBCWCX_AcceptAction_Execute);
				return;
			}
			if (efun.Equals("13"))
			{
				// Item "13" needs a selected account book first. It then opens the import
				// selection dialog.
				if (!ZPUtilsSelZT.ZPAUDAccountBookTest("")) return;
				IObjectSpace os = this.Application.CreateObjectSpace();
				curZPPUBParaOther = ZPUtilsObj.Get_ZPPUBParaOther(((XPObjectSpace)os).Session);
				e.ShowViewParameters.CreatedView = Application.CreateDetailView(os, "ZPPUBParaOther_DetailView_XMDR", true, curZPPUBParaOther);
				e.ShowViewParameters.CreatedView.Caption = "工作记录导入选择";
				e.ShowViewParameters.TargetWindow = TargetWindow.NewModalWindow;

				DialogController dialogController = new DialogController();
				ZPUtilsCore.SetDialogController(dialogController);
				dialogController.AcceptAction.Execute += new SimpleActionExecuteEventHandler(this.ZPPUBParaOther_AcceptAction_DRDQXM_Execute);

				e.ShowViewParameters.Controllers.Add(dialogController);
				((DetailView)e.ShowViewParameters.CreatedView).ViewEditMode = ViewEditMode.Edit;
				return;
			}
			string strFileFrom2S = string.Empty;
			// Items "10" and "11" both run the file import, which returns the chosen file path by
			// ref. Only "10" with a non-empty path goes on to restore financial data.
			ZPSQliteDR.BJ_DR_pro(ref strFileFrom2S, false, false, EnumXAFDRMode.ZPPUBDBCWCX);
			if (efun.Equals("10") && (!string.IsNullOrEmpty(strFileFrom2S)))
			{
				// The project is identified by the Oid stored in the imported file's ZPPUBDBCWCX
				// table. It must already exist here.
				string dr_oid = ZPSQlite.GetFirstStr(strFileFrom2S, "select oid from ZPPUBDBCWCX");
				if (!string.IsNullOrEmpty(dr_oid))
				{
					IObjectSpace os = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
					AuditProject zpPUBDBCWCX = os.FindObject<AuditProject>(CriteriaOperator.Parse("Oid=?", dr_oid));
					if (zpPUBDBCWCX == null)
					{
						ZPUtilsCore.ZPShowErrMessage("项目不存在！");
						return;
					}
					if (zpPUBDBCWCX.DataZHMode >= EnumDataZHMode.MysqlZB)
					{
						// MySQL-stored projects are restored by Mysql_XMHF_Pro from the import
						// folder instead of the file copy below.
						ZPUtilsFun.ZP_GetObject(EnumDll.Ave, "Mysql_XMHF_Pro", zpPUBDBCWCX, Path.GetDirectoryName(strFileFrom2S));
						return;
					}

					strToName = Path.GetDirectoryName(strFileFrom2S);
					if (!Directory.Exists(strToName + ZPUtilsCore.AudBFDirConst))
					{
						Directory.CreateDirectory(strToName + ZPUtilsCore.AudBFDirConst);
					}
                    string strFileFrom3 = AuditUtils.Get_SrvDbFileName(zpPUBDBCWCX);
					// The backup copy is looked for in the AudBFDirConst subfolder next to the
					// imported file. If it is missing, it is first copied from the project's
					// current server file, when that file exists.
					strFileBase = strToName + ZPUtilsCore.AudBFDirConst + @"\" + Path.GetFileName(strFileFrom3);
					if (!System.IO.File.Exists(strFileBase))
					{
						strFileFrom = strFileFrom3;
						if (System.IO.File.Exists(strFileFrom))
						{
							ZPUtilsCore.ZPFileCopy(strFileFrom, strFileBase, true);
						}
					}
					if (System.IO.File.Exists(strFileBase))
					{
						string strPath = strFileFrom3;
						strPath = ZPUtilsCore.ZPGetAppearStr(strPath, @"\", 2, false);

						// A path that still holds a drive colon is replaced by a relative one: the
						// folder name, the project Year, then the file name.
						if (strPath.Contains(":"))
						{
							strPath = "财务项目数据存放目录" + @"\" + zpPUBDBCWCX.Year.ToString() + @"\" + Path.GetFileName(strFileFrom3);
						}
						// Stand-alone mode copies the file under BasePath and stores the new path
						// on the project. If the folder cannot be made, the restore stops without
						// committing.
						if (XafUtils.Test_OnlyAlone())
						{
							strPath = ZpmainRemoteClient.BasePath + strPath;
							string svrSubPath = Path.GetDirectoryName(strPath);
							if (ZPUtilsFile.TestValidPath(svrSubPath))
							{
								ZPUtilsCore.ZPFileCopy(strFileBase, strPath, true);
								zpPUBDBCWCX.SrvDbFileName = strPath;
							}
							else
							{
								ZPUtilsCore.ZPShowErrMessage("无法创建目录：" + svrSubPath);
								return;
							}
						}
						else
						{
							if (zpPUBDBCWCX.DataZHMode == EnumDataZHMode.SqliteALLServerFile)
							{
								ZPUtilsFun.ZP_GetObject(EnumDll.Ave, "DR_TSPro", EnumXAFDCTYPE.ZPPUBDBCWCX, strFileBase, true);
							}
							else
							{
								// Otherwise the file is uploaded through an ImportTask. Only when
								// CZWC is Yes is it copied into the server root and the new path
								// stored.
								ImportTask zpTSB = os.CreateObject<ImportTask>();
								zpTSB.ImpFileName = strFileBase;
								ZPUtilsFun.ZP_GetObject(EnumDll.Remote, "BDYCSB_Pro", zpTSB);
								if (zpTSB.CZWC == EnumXAFYesNo.Yes)
								{
									string strFromX = zpTSB.SvrFileName;
									strPath = ZpmainRemoteClient.GetSvrRootPath() + strPath;
									if (ZpmainRemoteClient.CopyFile(strFromX, strPath))
									{
										zpPUBDBCWCX.SrvDbFileName = strPath;
									}
									else
									{
										ZPUtilsCore.ZPShowErrMessage("无法拷贝为目标文件：" + strPath);
									}
								}
							}
						}
						// Commits the new SrvDbFileName, rebuilds book links and work-record
						// views, then reconnects the current project database.
						os.CommitChanges();

						AuditUtils.EnsureProjectAccountBookLinks(null, zpPUBDBCWCX, DateTime.Now);
						AuditUtils.ZPPUBCWCXBook_All_Refresh();
						ZPUtilsFun.ZP_GetObject(EnumDll.Ave, "GZJL_Refresh");

						AuditUtils.ReConnect_CurrentZPPUBDBCW();
						ZPUtilsCore.ShowSuccMsg("项目恢复(含财务数据)操作完成！");
					}
				}
				// Runs even when the file held no Oid, so the list always reloads after a "10"
				// import.
				View.ObjectSpace.Refresh();
				return;
			}
		}

		private void ZPPUBDBCWCXAllBook_ZPPUBCustomer_Execute(object sender, DevExpress.ExpressApp.Actions.SimpleActionExecuteEventArgs e)
		{
			XafUtils.ShowListObject(null, typeof(ZPPUBCustomer), "ZPPUBCustomer_ListView_NBSJ");
		}

		private void ZPPUBDBCWCXAllBook_DSSR_Execute(object sender, DevExpress.ExpressApp.Actions.SimpleActionExecuteEventArgs e)
		{
			ZPUtilsFun.RunFunAll("04cf576f-d053-4297-7035-5fc2b65cd408");
		}

		private void ZPPUBDBCWCX_ZTQD_Execute(object sender, DevExpress.ExpressApp.Actions.SimpleActionExecuteEventArgs e)
		{
			XafUtils.ShowListObject(null, typeof(ProjectAccountBook), "", "", false, true);
		}

		private void ZPPUBDBCWCX_BookZL_ChoiceAction_Execute(object sender, DevExpress.ExpressApp.Actions.SingleChoiceActionExecuteEventArgs e)
		{
			object obj = e.SelectedChoiceActionItem.Data;
			if (obj == null) return;
			// This local efun hides the field, so the other handlers' stored code is untouched.
			string efun = obj.ToString();

			if (efun == "56")
			{
				// Items "56" and "61" are for administrators only. Others get no message.
				if (!ZPUtilsCore.IsAdmin()) return;
				XafUtils.ShowListObject(null, typeof(ProjectFileDb), "ZPPUBDBCWCXFileDB_ListView");
				return;
			}

			if (efun == "61")
			{
				if (!ZPUtilsCore.IsAdmin()) return;
				ZPUtilsFun.ZP_GetObject(EnumDll.ZPDLLsetup, "ZPDllSetup");
				//刷新审计账套表分区清单
				XafUtils.ShowListObject(null, typeof(AuditProject), "ZPPUBDBCWCX_Mysql_ListView", "DataZHMode>=" + (int)EnumDataZHMode.MysqlZB);
				return;
			}

			if (efun == "5")
			{
				// Item "5" compacts each selected project's SQLite file with Sqlite_Vacuumr.
				// Missing files are skipped.
				foreach (object aobj in ZPUtilsCore.SelectedObj(View))
				{
					AuditProject zpPUBDBCWCX = (AuditProject)aobj;
					string strSqliteFileName = AuditUtils.Get_SrvDbFileName(zpPUBDBCWCX);
					if (System.IO.File.Exists(strSqliteFileName))
					{
						ZPSQlite.Sqlite_Vacuumr(strSqliteFileName);
					}
				}
				ZPUtilsCore.ShowSuccMsg();
				return;
			}
			if (efun == "32")
			{
				AuditProject zpPUBDBCWCXDR = (AuditProject)ZPUtilsCore.CurrentObj(View);
                if (ZPUtilsCore.ZPTestObjNull(zpPUBDBCWCXDR)) return;
				try
				{
					// IsDbDr stays true only while the project database is selected. The finally
					// block resets it on every exit.
					GVar.SVar.IsDbDr = true;
					AuditUtils.ZPPUBDBCWCX_Select(zpPUBDBCWCXDR, false);
					if (zpPUBDBCWCXDR.DataZHMode >= EnumDataZHMode.MysqlZB)
					{
						XPCollection<ZPAUDAccountBook> zpAUDAccountBooks = new XPCollection<ZPAUDAccountBook>(((XPObjectSpace)View.ObjectSpace).Session);
						Dictionary<string, string> zpDicAudAccountBook = new Dictionary<string, string>(StringComparer.Ordinal);
						foreach (ZPAUDAccountBook anZPAUDAccountBook in zpAUDAccountBooks)
						{
							if (!zpDicAudAccountBook.ContainsKey(anZPAUDAccountBook.Oid.ToString()))
							{
								zpDicAudAccountBook.Add(anZPAUDAccountBook.Oid.ToString(), anZPAUDAccountBook.Name);
							}
						}
						foreach (KeyValuePair<string, string> keyBookPair in zpDicAudAccountBook)
						{
							// For a MySQL-stored project only the partitions are created, once for
							// each distinct book Oid. SQLite projects get nothing more.
							AuditUtils.Mysql_PARTITION_Create_Pro(keyBookPair.Key);
						}
						return;
					}
				}
				finally
				{
					GVar.SVar.IsDbDr = false;
				}
				return;
			}

			if (efun == "2" || efun == "3")
			{
				IList zpPUBDBCWCXs = new List<AuditProject>();

				if (efun == "3")
				{
					// Item "3" rebuilds every project and needs an administrator. Item "2" covers
					// only the selected rows.
					if (!ZPUtilsCore.IsAdmin())
					{
						ZPUtilsCore.ZPShowErrMessage("只有【超级用户】才能执行此功能！");
						return;
					}
					foreach (AuditProject oneZPPUBDBCWCX in new XPCollection<AuditProject>(((XPObjectSpace)View.ObjectSpace).Session))
					{
						zpPUBDBCWCXs.Add(oneZPPUBDBCWCX);
					}
				}
				else
				{
					zpPUBDBCWCXs = ZPUtilsCore.SelectedObj(View);
				}

				if (zpPUBDBCWCXs.Count == 0) return;
				IObjectSpace os = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
				IObjectSpace AllBook_os = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
				DateTime DQTime = DateTime.Now;
				foreach (AuditProject azpPUBDBCWCX in zpPUBDBCWCXs)
				{
					//清单整理时，重新强制对照两个服务器文件路径
					try
					{
						azpPUBDBCWCX.SetSvrDbFileName();
						azpPUBDBCWCX.UpdateMasterMember();
					}
					catch { }

					string titleCriteria = string.Format("ZPPUBDBCWCX='{0}' ", azpPUBDBCWCX.Oid);
					// Loads the list rows stored for this project. All are marked SFCZ No, so any
					// not found again below can be recognised.
					XPCollection<ProjectAccountBook> xpcAllBooks = new XPCollection<ProjectAccountBook>(((XPObjectSpace)os).Session, CriteriaOperator.Parse(titleCriteria));
					Dictionary<string, ProjectAccountBook> zpDicAudAccountBook = new Dictionary<string, ProjectAccountBook>(StringComparer.Ordinal);
					foreach (ProjectAccountBook anZPPUBDBCWCXAllBook in xpcAllBooks)
					{
						if (!zpDicAudAccountBook.ContainsKey(anZPPUBDBCWCXAllBook.ZPAUDAccountBookOid))
						{
							zpDicAudAccountBook.Add(anZPPUBDBCWCXAllBook.ZPAUDAccountBookOid, anZPPUBDBCWCXAllBook);
						}
						anZPPUBDBCWCXAllBook.SFCZ = EnumXAFYesNo.No;
					}

					GVar.SVar.IsDbDr = true;
					if (AuditUtils.ZPPUBDBCWCX_Select(azpPUBDBCWCX, false))
					{
						XPCollection<ZPAUDAccountBook> zpAUDAccountBooks = new XPCollection<ZPAUDAccountBook>(((XPObjectSpace)os).Session);
						foreach (ZPAUDAccountBook anZPAUDAccountBook in zpAUDAccountBooks)
						{
							string audBook_ID = anZPAUDAccountBook.Oid.ToString();
							ProjectAccountBook anZPPUBDBCWCXAllBook;
							// Each book in the project database either gets a new list row, with
							// company taken from EntityCompany.MRSQCompany when set, or updates
							// its existing row. Either way the row ends as SFCZ Yes.
							if (!zpDicAudAccountBook.ContainsKey(audBook_ID))
							{
								anZPPUBDBCWCXAllBook = os.CreateObject<ProjectAccountBook>();
								anZPPUBDBCWCXAllBook.ZPAUDAccountBookOid = audBook_ID;
								anZPPUBDBCWCXAllBook.ZTBS = anZPAUDAccountBook.ZTBS;
								anZPPUBDBCWCXAllBook.ZPPUBDBCWCX = os.GetObject<AuditProject>(azpPUBDBCWCX);
								if (anZPPUBDBCWCXAllBook.ZPPUBDBCWCX.EntityCompany != null
									&& anZPPUBDBCWCXAllBook.ZPPUBDBCWCX.EntityCompany.MRSQCompany != null)
								{
									anZPPUBDBCWCXAllBook.CreateCompany = anZPPUBDBCWCXAllBook.ZPPUBDBCWCX.EntityCompany.MRSQCompany;
								}
								zpDicAudAccountBook.Add(audBook_ID, anZPPUBDBCWCXAllBook);
							}
							else
							{
								anZPPUBDBCWCXAllBook = zpDicAudAccountBook[audBook_ID];
							}
							anZPPUBDBCWCXAllBook.ZPAUDAccountBookName = anZPAUDAccountBook.Name;
							anZPPUBDBCWCXAllBook.ModifiedDate = DQTime;
							anZPPUBDBCWCXAllBook.SFCZ = EnumXAFYesNo.Yes;
							os.CommitChanges();
						}
					}

					// Stale rows are deleted only for non-MySQL projects, through the second
					// object space. Example: rows for books A and B with project books A and C
					// leave A updated, C added and B deleted.
					if (azpPUBDBCWCX.DataZHMode < EnumDataZHMode.MysqlZB)
					{
						//删除无数据的账套清单
						foreach (KeyValuePair<string, ProjectAccountBook> keyBookPair in zpDicAudAccountBook)
						{
							ProjectAccountBook anZPPUBDBCWCXAllBook = keyBookPair.Value;
							if (anZPPUBDBCWCXAllBook.SFCZ == EnumXAFYesNo.No)
							{
								ProjectAccountBook zpBook = AllBook_os.GetObjectByKey<ProjectAccountBook>(anZPPUBDBCWCXAllBook.Oid);
								((XPObjectSpace)AllBook_os).Session.Delete(zpBook);
							}
						}
					}
					os.CommitChanges();
					AllBook_os.CommitChanges();
				}
				// Reset only after the loop. An exception inside it leaves the flag set.
				GVar.SVar.IsDbDr = false;
			}

			// Only codes "2" and "3" of this menu reach here. They reconnect the current project
			// database and then open the full list of project account books.
			AuditUtils.ReConnect_CurrentZPPUBDBCW();
			XafUtils.ShowListObject(null, typeof(ProjectAccountBook), "", "", false, true);
		}
    }
}
