/*
 * Wires three single-choice actions on a list view to account-book maintenance: backup or export
 * of one book, restore from a file, and generation of an EY dump for one or many books.
 * OnActivated decides which actions show, and each Execute handler branches on the chosen item's
 * Data string. The backup and restore handlers first check the current project's DataZHMode and
 * take a Mysql route when it is at or above MysqlZB. The EY handler builds year, month and column
 * SQL fragments, using Get_JEField and Get_WBJEField for the column lists, then passes them to
 * ZPUtilsEYDRNew.EYSJ_Make once or once per book.
 */
using System;
using System.Collections.Generic;
using zsUtils;
using DevExpress.ExpressApp;
using DevExpress.ExpressApp.Actions;
using DevExpress.Xpo;
using DevExpress.Data.Filtering;
using DevExpress.Utils;
using System.Collections;

namespace pellavel.Module.Public
{
    public partial class ZPAUDAccountBook_LVWinVC : DevExpress.ExpressApp.ViewController
    {
        public ZPAUDAccountBook_LVWinVC()
        {
            InitializeComponent();
            // Registers the actions created in InitializeComponent with this controller so that
            // their Execute handlers run.
            RegisterActions(components);
        }
        protected override void OnActivated()
        {
            base.OnActivated();
            // The "ZPEnaled" key is one entry in each action's Active list, and an action shows
            // only when every entry is true. Here the backup and restore actions are hidden when
            // Test_QueryView returns true, and the EY action shows only when XTVersion equals
            // XSZF.
            bool t1 = ZPUtilsCore.Test_QueryView(View);
            ZPAUDAccountBook_LVWinVC_ZTBFHF_singleChoiceAction.Active.SetItemValue("ZPEnaled", !t1);
            ZPAUDAccountBook_LVWinVC_ZTHF_simpleAction.Active.SetItemValue("ZPEnaled", !t1);
            ZPAUDAccountBook_EYVC_Tools.Active.SetItemValue("ZPEnaled", ZpmainRemoteClient.XTVersion == EnumVersion.XSZF);
        }
        /// <summary>
        /// Dispatches on the item's Data: "ZTSJDCV11" exports JSON per type, "ZTSJBF" copies the
        /// database, and any other value, such as "ZTBFJL", goes to the Book_BF call.
        /// </summary>
        private void ZPAUDAccountBook_LVWinVC_ZTBFHF_singleChoiceAction_Execute(object sender, DevExpress.ExpressApp.Actions.SingleChoiceActionExecuteEventArgs e)
        {
            object LVItem = e.SelectedChoiceActionItem.Data;
            if (LVItem == null) return;
            string typeStr = LVItem.ToString();

            ZPAUDAccountBook CurObj = (ZPAUDAccountBook)ZPUtilsCore.CurrentObj(View);
            // Stops when ZPTestObjNull returns true for the current object, so each branch below
            // works on one book.
            if (ZPUtilsCore.ZPTestObjNull(CurObj)) return;
            AuditProject SetCWCXObj = AuditUtils.GetCurrentProject(null);

            if (typeStr.Equals("ZTSJDCV11"))
            {
                // Maps each type to the filter string for its rows. The ContainsKey check keeps
                // the first entry if a type appears twice in the array.
                Dictionary<Type, string> hz = new Dictionary<Type, string>();
                Type[] TypeArrays = ZPUtilsCore.Get_AUD_Type(EnumAudTableLX.PubData);
                string AccountBook_Oids = ZPUtilsCore.GuidTOLong(CurObj.Oid).ToString();

                // The folder name joins the Oid as a long number and the book name with "~", so
                // books with the same name still get separate folders.
                string DCDir = ZpmainRemoteClient.BasePath + "\\V11升级用\\账套导出\\" + AccountBook_Oids + "~" + CurObj.Name + "\\";
                // DeleteDir is called on the target folder before the export writes into it.
                ZPUtilsFile.DeleteDir(DCDir);
                foreach (Type ts in TypeArrays)
                {
                    string Condition;
                    // Types whose full name contains any of these four substrings are left out of
                    // the export.
                    if (ts.FullName.Contains("ZPAUDTMPHZFZHS")) continue;
                    if (ts.FullName.Contains("ZPAUDTMPHZWBSL")) continue;
                    if (ts.FullName.Contains("ZPAUDTMPHZPZFL")) continue;
                    if (ts.FullName.Contains("ZPAUDTMPHZPZMaster")) continue;
                    Condition = "ZPAUDAccountBook='" + CurObj.Oid + "'";
                    // Other types are matched by their ZPAUDAccountBook column, but the
                    // account-book type itself is matched on its own Oid.
                    if (ts == typeof(ZPAUDAccountBook)) Condition = "Oid='" + CurObj.Oid + "'";
                    if (!hz.ContainsKey(ts)) hz.Add(ts, Condition);
                }
    
                ZPSQliteJSONDC.DC_JSON_Pro(DCDir, hz, true);
                return;
            }
            else if (typeStr.Equals("ZTSJBF"))
            {
                // This compares enum values, so every mode ordered at or after MysqlZB takes the
                // Mysql path and returns early.
                if (SetCWCXObj.DataZHMode >= EnumDataZHMode.MysqlZB)
                {
                    ZPUtilsFun.ZP_GetObject(EnumDll.zp_com10, "Mysql_ZTMove_Pro", CurObj.Oid.ToString(), CurObj.Name, SetCWCXObj);
                    return;
                }

                string SrcDBFileName = AuditUtils.Get_SrvDbFileName(SetCWCXObj);
                string BakDBFile = ZpmainRemoteClient.BakeUpPath + CurObj.Name + ".DB";
                // The server database is copied to the backup file first, and Sqlite_ZTMove_Pro
                // then gets both paths plus the book's Oid and name. A failed copy throws before
                // that call is made.
                if (!ZpmainRemoteClient.CopyServerDb(BakDBFile))
                {
                    throw (new Exception("无法创建账套备份数据库文件：" + BakDBFile));
                }
                object OutStr = null;
                ZPUtilsFun.ZP_GetObject(EnumDll.zp_com10, "Sqlite_ZTMove_Pro", SrcDBFileName, BakDBFile, CurObj.Oid.ToString(), CurObj.Name, ref OutStr);
                ZPUtils.ShowFileName(BakDBFile);
                return;
            }
            else
            {
                // The Oid is wrapped in single quotes, giving 'guid', as Book_BF expects a quoted
                // list.
                string AccountBook_Oids = "'" + CurObj.Oid.ToString() + "'";

                string DRFilePath = ZPUtilsFile.GetDCPath(EnumXAFDCTYPE.JSON, CurObj.Name);
                ZPUtilsFun.ZP_GetObjectM(EnumDll.zp_com10, "Book_BF", SetCWCXObj, AccountBook_Oids, DRFilePath, CurObj.Name + ".DB", true, false, true, CurObj.Name);
            }
        }

        /// <summary>
        /// Builds 36 aliased columns, each starting with a comma so the list can follow other
        /// columns: 12 ending balances, then 12 debits, then 12 credits. Months after End_Month
        /// repeat the balance of End_Month and use 0.00 for activity. For End_Month=3, month 4
        /// gives ",a.YE3 FunctionalEndingBalance4" and ",0.00 FunctionalDebitActivity4". With 12,
        /// every month uses its own columns.
        /// </summary>
        private string Get_JEField(UInt16 End_Month)
        {
            string Result = "";
            for (int i = 1; i <= 12; i++)
            {
                string s = i.ToString();
                if (i <= End_Month)
                {
                    string bs = i.ToString();
                    Result = Result + ",a.YE" + bs + " FunctionalEndingBalance" + s;
                }
                else
                {
                    string be = End_Month.ToString();
                    Result = Result + ",a.YE" + be + " FunctionalEndingBalance" + s;
                }
            }

            for (int i = 1; i <= 12; i++)
            {
                string s = i.ToString();
                if (i <= End_Month)
                {
                    string bs = i.ToString();
                    Result = Result + ",a.J" + bs + " FunctionalDebitActivity" + s;
                }
                else
                {
                    Result = Result + ",0.00 FunctionalDebitActivity" + s;
                }
            }

            for (int i = 1; i <= 12; i++)
            {
                string s = i.ToString();
                if (i <= End_Month)
                {
                    string bs = i.ToString();
                    Result = Result + ",a.D" + bs + " FunctionalCreditActivity" + s;
                }
                else
                {
                    Result = Result + ",0.00 FunctionalCreditActivity" + s;
                }
            }
            return Result;
        }
        /// <summary>
        /// Same layout as Get_JEField, but it reads the BYE, BJ and BD columns and uses Document
        /// aliases in place of Functional ones.
        /// </summary>
        private string Get_WBJEField(UInt16 End_Month)
        {
            string Result = "";
            for (int i = 1; i <= 12; i++)
            {
                string s = i.ToString();
                if (i <= End_Month)
                {
                    string bs = i.ToString();
                    Result = Result + ",a.BYE" + bs + " DocumentEndingBalance" + s;
                }
                else
                {
                    string be = End_Month.ToString();
                    Result = Result + ",a.BYE" + be + " DocumentEndingBalance" + s;
                }
            }
            for (int i = 1; i <= 12; i++)
            {
                string s = i.ToString();
                if (i <= End_Month)
                {
                    string bs = i.ToString();
                    Result = Result + ",a.BJ" + bs + " DocumentDebitActivity" + s;
                }
                else
                {
                    Result = Result + ",0.00 DocumentDebitActivity" + s;
                }
            }
            for (int i = 1; i <= 12; i++)
            {
                string s = i.ToString();
                if (i <= End_Month)
                {
                    string bs = i.ToString();
                    Result = Result + ",a.BD" + bs + " DocumentCreditActivity" + s;
                }
                else
                {
                    Result = Result + ",0.00 DocumentCreditActivity" + s;
                }
            }
            return Result;
        }

        private void ZPAUDAccountBook_LVWinVC_ZTHF_simpleAction_Execute(object sender, DevExpress.ExpressApp.Actions.SingleChoiceActionExecuteEventArgs e)
        {
            object LVItem = e.SelectedChoiceActionItem.Data;
            if (LVItem == null) return;
            string typeStr = LVItem.ToString();
            AuditProject SetCWCXObj = AuditUtils.GetCurrentProject(null);


            // In Mysql mode only "ZTSJHF" is handled by Mysql_ZTHF_Pro, using a file picked by the
            // user. "ZTHFJL" falls through to the JSON import below.
            if (SetCWCXObj.DataZHMode >= EnumDataZHMode.MysqlZB)
            {
                if (typeStr.Equals("ZTSJHF"))
                {        
                    string p1 = ZPUtilsFile.Get_Open_FileName("账套备份|账套备份~*.txt|文本文件|*.txt");
                    if (!string.IsNullOrEmpty(p1))
                    {
                        ZPUtilsFun.ZP_GetObject(EnumDll.zp_com10, "Mysql_ZTHF_Pro", p1,SetCWCXObj);
                        View.ObjectSpace.Refresh();
                    }
                    return;
                }
            }

            string DRFileName = ZPUtilsFile.GetDRFileName(EnumXAFDCTYPE.JSON, AuditUtils.GetCurrentProject(null).Name);
            // An empty name, for example when the dialog is cancelled, ends the restore without
            // changing anything.
            if (string.IsNullOrEmpty(DRFileName)) return;
            if (typeStr.Equals("ZTSJHF"))
            {
                // In the "ZTSJHF" branch, when Test_ISLcoal returns true, rows are copied straight
                // into the project's SQLite file. Otherwise, and for every other item, DR_TSPro
                // imports the JSON.
                if (ZPUtilsCore.Test_ISLcoal())
                {
                    string DestPath = AuditUtils.Get_SrvDbFileName(SetCWCXObj);
                    SQLite_DCPro.CopySQLiteRowsToSQLiteDB(DRFileName, DestPath, null);
                }
                else
                {
                    ZPUtilsFun.ZP_GetObject(EnumDll.zp_com10, "DR_TSPro", EnumXAFDCTYPE.JSON, DRFileName, true);
                }             
            }
            else
            {
                ZPUtilsFun.ZP_GetObject(EnumDll.zp_com10, "DR_TSPro", EnumXAFDCTYPE.JSON, DRFileName, true);
            }
            // After any import, the links between the project and its account books are re-ensured
            // with the current time, and the cached books and the view are refreshed so the
            // restored rows show.
            AuditUtils.EnsureProjectAccountBookLinks(null, SetCWCXObj, DateTime.Now);
            AuditUtils.ZPPUBCWCXBook_All_Refresh();
            View.ObjectSpace.Refresh();
        }

        private void ZPAUDAccountBook_EYVC_Tools_Execute(object sender, DevExpress.ExpressApp.Actions.SingleChoiceActionExecuteEventArgs e)
        {
            object LVItem = e.SelectedChoiceActionItem.Data;
            if (LVItem == null) return;
            string typeStr = LVItem.ToString();
            // Items whose Data starts with "No" do nothing.
            if (typeStr.StartsWith("No")) return;

            AuditProject SetCWCXObj = AuditUtils.GetCurrentProject(null);
            // The EY dump reads the project's SQLite file, so projects in Mysql modes are refused.
            if (SetCWCXObj.DataZHMode >= EnumDataZHMode.MysqlZB)
            {
                ZPUtilsCore.ZPShowErrMessage("EY 工具只支持项目数据存放为Sqlite文件！");
                return;
            }
            string sql1 = "";
            string sql2 = "";
    
            ListView SetLV = (ListView)View;
            List<ZPAUDAccountBook>HzData=new List<ZPAUDAccountBook>();
            ArrayList OidList = new ArrayList();
            ZPAUDAccountBook CurBookObj = (ZPAUDAccountBook)SetLV.CurrentObject;
            if (CurBookObj == null)
            {
                ZPUtilsCore.ZPShowErrMessage("当前选择记录还没有导入！");
                return;
            }
            UInt16 Begin_Year = CurBookObj.AuditBeginYear;
            UInt16 End_Year = CurBookObj.AuditEndYear;
            UInt16 End_Month = CurBookObj.AuditEndMonth;
            string sql3 = "";
            string sql4 = "";
            string sql5 = "";
            string sql6 = "";
            string sql7 = "";
            string sql8 = "";
            // Year filters for Begin_Year=2020, End_Year=2022, End_Month=6: sql3 "(a.Year>= 2020
            // and a.Year<=2022)", sql4 "year 2022 with a.Month<=6, or 2020–2021", sql5 "(a.Year>=
            // 2020 and a.Year<2022)", sql6 " ( a.Year=2022)". In a single year sql5 stays empty.
            if (Begin_Year == End_Year)
            {
                sql5 = "";
                sql6 = " ( a.Year=" + End_Year.ToString() + ")";

                sql3 = " ( a.Year=" + End_Year.ToString() + ")";
                sql4 = " ( a.Year=" + End_Year.ToString() + " &&  a.Month<=" + End_Month.ToString()+")";
            }
            else
            {
                sql5 = "(a.Year>= " + Begin_Year.ToString() + " and a.Year<" + End_Year.ToString() + ")";
                sql6 = " ( a.Year=" + End_Year.ToString() + ")";

                sql3 = "(a.Year>= " + Begin_Year.ToString() + " and a.Year<=" + End_Year.ToString() + ")";     
                sql4 = " ((a.Year=" + End_Year.ToString() + " && a.Month<=" + End_Month.ToString()+") or (a.Year>=" + Begin_Year.ToString() + " and a.Year<" + End_Year.ToString() + "))";
            }           
            // For End_Month=3, sql7 becomes "a.J1,a.J2,a.J3,a.NZJ" and sql8 becomes
            // "a.D1,a.D2,a.D3,a.NZD".
            for (int i = 1; i <= End_Month; i++)
            {
                sql7 = sql7 + "a.J" + i.ToString() + ",";
                sql8 = sql8 + "a.D" + i.ToString() + ",";
            }
            sql7 = sql7 + "a.NZJ";
            sql8 = sql8 + "a.NZD";

            string csql1 = "";
            string csql2 = "";
            string csql3 = "";
            string csql4 = "";
            string csql5 = "";
            string csql6 = "";

   
            csql1 = " ( a.Year=" + End_Year.ToString() + ")";
            csql2 = Get_JEField(End_Month);
            csql3 = Get_WBJEField(End_Month);
            // Earlier years are fully closed, so they use all 12 months of columns. When the audit
            // covers one year, csql4, csql5 and csql6 stay empty.
            if (Begin_Year < End_Year)
            {
                csql4 = "(a.Year>= " + Begin_Year.ToString() + " and a.Year<" + End_Year.ToString() + ")";
                csql5 = Get_JEField(12);
                csql6 = Get_WBJEField(12);
            }

            // "Sel" items take the selected rows, and the others take every object in the view's
            // collection. Each book's Oid is added to an OR chain in sql2; the Length check leaves
            // out " or " before the first term.
            if (typeStr.Contains("Sel"))
            {
                foreach (ZPAUDAccountBook sig in ZPUtilsCore.SelectedObj(SetLV))
                {
                    // After the loop CurBookObj holds the last book visited, and "EYAllSel" names
                    // its output after that book.
                    CurBookObj = sig;
                    HzData.Add(sig);
                    OidList.Add(sig.Oid);
                    if (sql2.Length > 1) sql2 += " or ";
                    sql2 = sql2 + " a.ZPAUDAccountBook='" + sig.Oid.ToString() + "'";
                }
               
            }
            else
            {
                foreach (ZPAUDAccountBook sig in ZPUtilsSession.GetViewXPCollection(SetLV))
                {
                    CurBookObj = sig;
                    HzData.Add(sig);
                    OidList.Add(sig.Oid);
                    if (sql2.Length > 1) sql2 += " or ";
                    sql2 = sql2 + " a.ZPAUDAccountBook='" + sig.Oid.ToString() + "'";

                }
            }

            if (HzData.Count == 0)
            {
                ZPUtilsCore.ZPShowErrMessage("当前选择记录还没有导入！");
                return;
            }
            string DestPath = AuditUtils.Get_SrvDbFileName(SetCWCXObj);
            string ProjectName = SetCWCXObj.Name + "(" + HzData.Count.ToString() + "个单位)";
            // "EYAll" writes one file for the whole project with no book filters.
            if (typeStr == "EYAll")
            {
                ZPUtilsEYDRNew.EYSJ_Make(DestPath, ProjectName,"", "", sql3, sql4, sql5, sql6, sql7, sql8,  csql1, csql2, csql3, csql4, csql5, csql6);
                return;
            }

            if (typeStr == "EYAllSel")
            {
                // Builds one file limited to the chosen books: sql1 filters by Oid with an IN
                // criteria string, and sql2 uses the OR chain on ZPAUDAccountBook.
                sql1 = " where " + new DevExpress.Data.Filtering.InOperator("Oid", OidList).ToString();
                sql2 = " where " + sql2;
                ProjectName = CurBookObj.Name + "(" + HzData.Count.ToString() + "个单位)";
                ZPUtilsEYDRNew.EYSJ_Make(DestPath, ProjectName,sql1,sql2, sql3, sql4, sql5, sql6, sql7, sql8,  csql1, csql2, csql3, csql4, csql5, csql6);
                return;
            }
            // All other items make one EYSJ_Make call per book, named after it and filtered to its
            // Oid. Books with an empty name are skipped.
            foreach (ZPAUDAccountBook sig in HzData)
            {
                if (string.IsNullOrEmpty(sig.Name)) continue;
                ProjectName = sig.Name;
                sql1 = " where Oid='" + sig.Oid.ToString() + "'";
                sql2 = " where  a.ZPAUDAccountBook='" + sig.Oid + "'";
                ZPUtilsEYDRNew.EYSJ_Make(DestPath, ProjectName, sql1, sql2, sql3, sql4, sql5, sql6, sql7, sql8, csql1, csql2, csql3, csql4, csql5, csql6);

            }
        }
    }
}
