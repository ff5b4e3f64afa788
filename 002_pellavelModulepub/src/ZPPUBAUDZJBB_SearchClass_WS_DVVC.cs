/*
 * Adds the report-audit menus and actions to detail views of ZPPUBAUDZJBB_SearchClass objects and
 * runs the work behind each menu item. OnActivated turns the actions on or off by view and reads
 * the accounting standard to set a cash-flow flag and some captions. The ReCal choice action reads
 * the Data string of the chosen item and, by that string, recalculates the report, checks
 * subjects, builds cash-flow reports, imports an Excel report, copies book figures, or builds
 * adjustment entries. The Excel import runs as a callback from a file dialog, and it depends on
 * the field curZPPUBAUDZJBB_SearchClass being set first by the DRXLS branch. The BBFX choice
 * action opens ratio lists or helper functions, and two simple actions recalculate the report or
 * generate the formal report.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.ExpressApp;
using DevExpress.Persistent.Base;
using DevExpress.ExpressApp.Actions;
using DevExpress.ExpressApp.Editors;
using DevExpress.Xpo;
using pellavel.Module.Public;

namespace pellavel.Module.pub
{
    /// <summary>
    /// View controller whose TargetObjectType is set in the constructor and whose TargetViewType is
    /// set in InitializeComponent, so it works only on DetailViews of ZPPUBAUDZJBB_SearchClass.
    /// </summary>
    public class ZPPUBAUDZJBB_SearchClass_WS_DVVC : ViewController
    {
        /// <summary>
        /// Search object shared between handlers; the DRXLS branch sets it before opening the
        /// import dialog, and ExcelOpen_AcceptAction_Execute swaps it for a copy taken from its own
        /// object space by Oid.
        /// </summary>
        private ZPPUBAUDZJBB_SearchClass curZPPUBAUDZJBB_SearchClass;
        /// <summary>
        /// Container that owns the four actions; it is passed to RegisterActions and disposed in
        /// Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// ReCal holds the audit-flow menu and BBFX holds the analysis menu; each dispatches on the
        /// Data string of the item chosen.
        /// </summary>
        private DevExpress.ExpressApp.Actions.SingleChoiceAction ZPPUBAUDZJBB_SearchClass_WS_DVVC_ReCal_SingleChoiceAction;
        private DevExpress.ExpressApp.Actions.SingleChoiceAction ZPPUBAUDZJBB_SearchClass_WS_DVVC_BBFX_SingleChoiceAction;
        private DevExpress.ExpressApp.Actions.SimpleAction ZPPUBAUDZJBB_SearchClass_WS_DVVC_RQYS_SimpleAction;
        private DevExpress.ExpressApp.Actions.SimpleAction ZPPUBAUDZJBB_SearchClass_WS_DVVC_ZSBB_SimpleAction;

        public ZPPUBAUDZJBB_SearchClass_WS_DVVC()
		{
			// Must run before RegisterActions, because the actions are created inside components
			// here.
			InitializeComponent();

			this.RegisterActions(components);
            this.TargetObjectType = typeof(ZPPUBAUDZJBB_SearchClass);
        }

        protected override void OnActivated()
        {
            // Perform various tasks depending on the target View.
            base.OnActivated();
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_ZSBB_SimpleAction.Active.SetItemValue("ZPEnaled", !ZPUtilsCore.Test_QueryView(this.View) && !this.View.Id.EndsWith("_WS"));
            bool bEnaled = false;
            // ReCal, BBFX, RQYS and ZSBB are all switched off in query views and in views whose Id
            // ends with "_HBSB"; the same "ZPEnaled" key is used so later calls replace earlier
            // values.
            bEnaled = !ZPUtilsCore.Test_QueryView(this.View) && !this.View.Id.EndsWith("_HBSB");
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_ReCal_SingleChoiceAction.Active.SetItemValue("ZPEnaled", bEnaled);
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_BBFX_SingleChoiceAction.Active.SetItemValue("ZPEnaled", bEnaled);
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_RQYS_SimpleAction.Active.SetItemValue("ZPEnaled", bEnaled);
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_ZSBB_SimpleAction.Active.SetItemValue("ZPEnaled", bEnaled);


            // Default standard, kept when the client module returns no value.
            EnumKJZD sysKJZD = EnumKJZD.企业会计准则 ;
            object objVal = null;
            // Fills objVal by reference; a null result leaves the default in place.
            ZPUtilsFun.ZP_GetObject(EnumDll.Module_Client_XypMsg, "Get_KJZD", ref objVal);
            if(objVal != null)
                sysKJZD = (EnumKJZD)objVal;

            // The view is a DetailView of the target type, so its current object is cast straight
            // to the search class.
            ZPPUBAUDZJBB_SearchClass thisZPPUBAUDZJBB_SearchClass = (ZPPUBAUDZJBB_SearchClass)View.CurrentObject;
  
            // The cash-flow display flag is set only at accounting level 小企业会计准则 or above and only for
            // the listed editions. Other cases clear it.
            if(sysKJZD >= EnumKJZD.小企业会计准则)
            {
                if((ZpmainRemoteClient.SysVersionJC == EnumVersionJC.JWSD) ||
                    (ZpmainRemoteClient.SysVersionJC == EnumVersionJC.XJYQ) ||
                    (ZpmainRemoteClient.SysVersionJC == EnumVersionJC.Jycj) ||
                    (ZpmainRemoteClient.SysVersionJC == EnumVersionJC.Shandong))
                {
                    thisZPPUBAUDZJBB_SearchClass.DisXJLL = EnumXAFYesNo.Yes;

                }
                else
                {
                    thisZPPUBAUDZJBB_SearchClass.DisXJLL = EnumXAFYesNo.No;

                }
            }
            else
            {
                thisZPPUBAUDZJBB_SearchClass.DisXJLL = EnumXAFYesNo.No;
            }

            // TargetViewType is DetailView, so View is cast without a check; FindItem gives null
            // when the layout has no item with that id, and the caption is then left alone.
            DevExpress.ExpressApp.DetailView detailView = (DevExpress.ExpressApp.DetailView)View;
            PropertyEditor lrpe = detailView.FindItem("SearchClassResultLR") as PropertyEditor;
            if(lrpe != null)
            {

                // At level 小企业会计准则 or above, the income-statement tab and menu captions switch to the
                // revenue-and-expenditure wording.
                if(sysKJZD >= EnumKJZD.小企业会计准则)
                    lrpe.Caption = "收入支出表(S)";
                else
                    lrpe.Caption = "利润表(S)";
            }

            // The menu item is renamed only when an item with exactly this caption path exists;
            // otherwise pdItem is null and nothing changes.
            ChoiceActionItem pdItem = this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_BBFX_SingleChoiceAction.FindItemByCaptionPath("2、比较百分比_利润表");

            if(pdItem != null)
            {
                if(sysKJZD >= EnumKJZD.小企业会计准则)
                    pdItem.Caption = "1、比较百分比_收入支出表";
                else
                    pdItem.Caption = "1、比较百分比_利润表";
            }

        }

        #region "报表导入"

        /// <summary>
        /// Brings a row label from a workbook and a report line name into one form so they can be
        /// compared with ==; it is applied to both sides in ExcelOpen_AcceptAction_Execute. The
        /// order of the Replace calls matters, as each works on the output of the one before.
        /// </summary>
        public string NormalizeItemName(string impStr)
		{
			string strVal = "";

			// Full-width spaces are removed first so that labels padded with them match the
			// phrases replaced below.
			strVal = impStr.Replace("　", "");
			// Rewrites the long total caption as a whole before "和" and "总" are replaced piece by
			// piece; for example "负债和所有者权益（或股东权益）总计" becomes "负债及所有者权益总计" here and "负债及所有者权益合计"
			// two steps later.
			strVal = strVal.Replace("负债和所有者权益（或股东权益）总计",
				"负债及所有者权益总计");
			strVal = strVal.Replace("帐", "账");
			// "总计" must become "合计" before the bare "总" is removed below, or "总计" would end up as
			// "计".
			strVal = strVal.Replace("总计", "合计");
			// Treats "应交" and "应付" as the same wording, so "应交税费" and "应付税费" normalize alike.
			strVal = strVal.Replace("应交", "应付");
			strVal = strVal.Replace("其它", "其他");
			strVal = strVal.Replace("总", "");
			// Full-width brackets become ASCII ones so the helper calls and the bracket removal
			// below see one kind only.
			strVal = strVal.Replace("（", "(");
			strVal = strVal.Replace("）", ")");

			strVal = strVal.Replace("实收资本(股本)", "实收资本");

			//利润
			strVal = strVal.Replace("营业税金及附加", "税金及附加");

			//固定资产
			strVal = strVal.Replace("固定资产原价", "固定资产");
			strVal = strVal.Replace("固定资产原值", "固定资产");
			strVal = strVal.Replace("营业税金及附加", "税金及附加");

			//累计折旧
			strVal = strVal.Replace("减：累计折旧", "累计折旧");
			// Runs after the long total caption is rewritten, so any other "和" left in a label is
			// turned into "及" as well.
			strVal = strVal.Replace("和", "及");

            // Colons are removed before the two prefixed names below are tested; for example
            // "其中：营业收入" becomes "其中营业收入" here and then "营业收入".
            strVal = strVal.Replace("：","");
            strVal = strVal.Replace(":", "");
            strVal = strVal.Replace("其中营业收入", "营业收入");
            strVal = strVal.Replace("减营业成本", "营业成本");

			// The helper is applied twice with "(" and ")"; any brackets still left afterwards are
			// stripped one by one on the next lines.
			strVal = ZPUtilsCore.ZPGetMSStrFromTOReplace(
				ZPUtilsCore.ZPGetMSStrFromTOReplace(strVal, "(", ")", ""), "(", ")", "");

			strVal = strVal.Replace("(", "");
            strVal = strVal.Replace(")", "");
			strVal = ZPUtils.ZPGetMSStrStart(strVal, "、");
			// Removes any full-width spaces again, this time from the text the helpers returned.
			strVal = strVal.Replace("　", "");
			return (strVal);
		}


        /// <summary>
        /// Callback passed to Open_ZPPUBInputFileExcel by the DRXLS branch. For each visible sheet
        /// it finds the label and value columns, matches row labels to report lines by normalized
        /// name, and writes the values; it commits and recalculates only when at least one row
        /// matched.
        /// </summary>
        private void ExcelOpen_AcceptAction_Execute(object sender, DevExpress.ExpressApp.Actions.SimpleActionExecuteEventArgs e)
        {
			IObjectSpace os = this.Application.CreateObjectSpace();
			// Works on a fresh object space, so the values written here reach the database only
			// through os.CommitChanges.
			this.curZPPUBAUDZJBB_SearchClass = os.GetObjectByKey<ZPPUBAUDZJBB_SearchClass>(this.curZPPUBAUDZJBB_SearchClass.Oid);

			ZPPUBInputFileExcel curZPPUBInputFileExcel = ((ZPPUBInputFileExcel)e.CurrentObject);
			// Stops when the dialog gives no input object.
			if (ZPUtilsCore.ZPTestObjNull(curZPPUBInputFileExcel)) return;

			// Read once, then used for every matched row on every sheet.
			EnumXAFYesNo clearQC = curZPPUBInputFileExcel.ClearQC;

			// An empty file name means nothing to import, so the method returns before any
			// workbook is opened.
			string fn = ZPUtilsDGFile.Get_ZPPUBInputFileExcel(curZPPUBInputFileExcel);
			if (string.IsNullOrEmpty(fn)) return;

            SpreadsheetGear.IWorkbookSet workbookSet = SpreadsheetGear.Factory.GetWorkbookSet();
            SpreadsheetGear.IWorkbook workbook;
            // A file that cannot be opened shows the error and ends the import with nothing
            // changed.
            try
            {
                workbook = workbookSet.Workbooks.Open(fn);
            }
            catch (Exception ecw)
            {
                ZPUtilsCore.ZPShowErrMessage(
                    ("打开Excel文件时出现错误，可能的原因：不是Excel文件" +
                    (",错误信息为：" + ecw.Message)));
                return;
            }
            string sheetName = "";
            bool bxmmc = false;
            // Hidden sheets are skipped; sheetName stays "" for a single-sheet workbook and is
            // only used in the error message.
            foreach (SpreadsheetGear.IWorksheet sheet in workbook.Worksheets)
            {
                if (sheet.Visible == SpreadsheetGear.SheetVisibility.Visible)
                {

                    // The report type comes from the dialog, and is guessed from the sheet name
                    // only when the workbook has more than one sheet. Tests run in order, so
                    // "资产负债表" maps to Z; Sheet1 to Sheet4 map to Z, S, X and Q by position.
                    EnumReportType reportType = curZPPUBInputFileExcel.ReportType;
                    if (workbook.Worksheets.Count > 1)
                    {
                        sheetName = sheet.Name;

                        if ((sheetName.Contains("资产")
                                    || sheetName.Equals("Sheet1")))
                        {
                                reportType = EnumReportType.Z;

                        }
                        else if ((sheetName.Contains("利润")
                                    || (sheetName.Contains("损益")
                                    || sheetName.Equals("Sheet2"))))
                        {
                                reportType = EnumReportType.S;
                        }
                        else if ((sheetName.Contains("流量") || sheetName.Equals("Sheet3")))
                        {
                            reportType = EnumReportType.X;

                        }
                        else if ((sheetName.Contains("权益") || sheetName.Equals("Sheet4")))
                        {
                            reportType = EnumReportType.Q;

                        }

                    }

                    // Picks the report lines that receive the values; any type other than Z, S, Q
                    // or X falls to SearchClassResultZBFX.
                    XPCollection<AuditReport> zPPUBAUDZJBBs;
                    if ((reportType == EnumReportType.Z))
                    {
                        zPPUBAUDZJBBs = this.curZPPUBAUDZJBB_SearchClass.SearchClassResultZC;

                    }
                    else if ((reportType == EnumReportType.S))
                    {
                        zPPUBAUDZJBBs = this.curZPPUBAUDZJBB_SearchClass.SearchClassResultLR;

                    }
                    else if ((reportType == EnumReportType.Q))
                    {
                        zPPUBAUDZJBBs = this.curZPPUBAUDZJBB_SearchClass.SearchClassResultQYBD;

                    }
                    else if ((reportType == EnumReportType.X))
                    {
                        zPPUBAUDZJBBs = this.curZPPUBAUDZJBB_SearchClass.SearchClassResultXJLL;

                    }
                    else
                    {
						zPPUBAUDZJBBs = this.curZPPUBAUDZJBB_SearchClass.SearchClassResultZBFX;
                    }

                    // Maps each line that has a template and a name to its normalized name; lines
                    // whose name normalizes to "" are left out. Keys are lines, so two lines with
                    // the same normalized name both stay and both receive the same row.
                    Dictionary<AuditReport, string> zPPUBAUDZJBBMC_Pro = new Dictionary<AuditReport, string>();
                    string strR = string.Empty;
                    foreach (AuditReport aud in zPPUBAUDZJBBs)
                    {
                        strR = aud.Name;
                        if (((aud.ZPPUBReportTPL != null) && !string.IsNullOrEmpty(strR)))
                        {
                            strR = strR.Trim();
                            strR = this.NormalizeItemName(strR);
                            if (!zPPUBAUDZJBBMC_Pro.ContainsKey(aud) && !string.IsNullOrEmpty(strR))
                            {
                                zPPUBAUDZJBBMC_Pro.Add(aud, strR);
                            }

                        }

                    }

                    SpreadsheetGear.IRange used = ZPUtilAllExcel.Get_UsedRange(sheet);
                    int maxYhs = used.RowCount;
                    int maxcols = used.ColumnCount;
                    int firststrpos = 1;
                    string str_Tmp = string.Empty;
                    // Shrinks maxYhs and maxcols from the used-range size to the valid rows and
                    // columns, and these bound every loop below.
                    ZPUtilAllExcel.Get_ValidRowCol(used, ref maxYhs, ref maxcols);


                    // Maps a value column to its header: the kind of value it holds, the header
                    // row, and the label column it belongs to.
                    Dictionary<int, ZPBBDRClass> kMColDrQc = new Dictionary<int, ZPBBDRClass>();

                    // Headers are looked for only in the first 20 rows.
                    for (int irow = 0; irow < 20; irow++)
                    {
                        for (int uscols = 0; uscols < maxcols; uscols++)
                        {
                            str_Tmp = ZPUtilAllExcel.Get_Range_Text0(used, irow, uscols);

                            if (!string.IsNullOrEmpty(str_Tmp))
                            {
                                str_Tmp = str_Tmp.Trim();
                                str_Tmp = str_Tmp.Replace(" ", "");
                                str_Tmp = str_Tmp.Replace("　", "");

                                // A cell starts a label column when it names the item (项目, 名称) or,
                                // for Z, S and X, holds the word the sheet's item column usually
                                // carries.
                                bool test = (str_Tmp.Contains("项目") || str_Tmp.Contains("名称"));

                                if (!test)
                                {
                                    if (reportType == EnumReportType.Z)
                                    {
                                        test = (str_Tmp.Contains("资产") || (str_Tmp.Contains("负债")));
                                    }
                                    else if (reportType == EnumReportType.S)
                                    {
                                        test = (str_Tmp.Contains("利润"));
                                    }
                                    else if (reportType == EnumReportType.X)
                                    {
                                        test = (str_Tmp.Contains("现金"));
                                    }
                                }

                                // Row-number columns such as 行次 or 序号 are never taken as label
                                // columns.
                                if ((!str_Tmp.Contains("行次") && !str_Tmp.Contains("行号") &&
                                    !str_Tmp.Contains("序号") && !str_Tmp.Contains("编号")))
                                {
                                    if (test)
                                    {
                                        // Scans right of the label column until the next label
                                        // header, which starts its own group. For example, with 资产
                                        // in column 0, 行次 in 1, 期末 in 2, 年初 in 3 and 负债 in 4, the
                                        // scan from column 0 adds columns 2 and 3 and stops at 4.
                                        // The outer loop then reaches column 4 and adds the
                                        // columns to its right.
                                        for (int cols = uscols + 1; cols < maxcols; cols++)
                                        {
                                            str_Tmp = ZPUtilAllExcel.Get_Range_Text0(used, irow, cols);
                                            str_Tmp = str_Tmp.Trim();
                                            str_Tmp = str_Tmp.Replace(" ", "");
                                            str_Tmp = str_Tmp.Replace("　", "");

                                            test = (str_Tmp.Contains("项目") || str_Tmp.Contains("名称"));

                                            if (!test)
                                            {
                                                if (reportType == EnumReportType.Z)
                                                {
                                                    test = (str_Tmp.Contains("资产") || (str_Tmp.Contains("负债")));
                                                }
                                                else if (reportType == EnumReportType.S)
                                                {
                                                    test = (str_Tmp.Contains("利润"));
                                                }
                                                else if (reportType == EnumReportType.X)
                                                {
                                                    test = (str_Tmp.Contains("现金"));
                                                }
                                            }
                                            if (test)
                                            {
                                                break;
                                            }

                                            // Assigns the kind of each value column from its
                                            // header; columns with no matching word stay None and
                                            // are ignored.
                                            EnumBBDRLM rztype = EnumBBDRLM.None;
                                            if (reportType == EnumReportType.Z)
                                            {
                                                if (str_Tmp.Contains("年初") || str_Tmp.Contains("期初"))
                                                {
                                                    rztype = EnumBBDRLM.YearStart;
                                                }
                                                else if (str_Tmp.Contains("期末") || str_Tmp.Contains("年末") ||
                                                    str_Tmp.Contains("月末"))
                                                {
                                                    rztype = EnumBBDRLM.PeriodEnd;
                                                }
                                                else if (str_Tmp.Contains("本期") || str_Tmp.Contains("本月"))
                                                {
                                                    rztype = EnumBBDRLM.CurrentMonth;
                                                }
                                            }
                                            else if (reportType == EnumReportType.Q)
                                            {
                                                rztype = EnumBBDRLM.YearStart;
                                            }
                                            else
                                            {
                                                // "本期累计" is tested before the bare "本期", so "本期累计数"
                                                // becomes PeriodEnd and "本期金额" becomes CurrentMonth;
                                                // "上期金额" becomes YearStart.
                                                if (str_Tmp.Contains("年初") || str_Tmp.Contains("上年") || str_Tmp.Contains("上期"))
                                                {
                                                    rztype = EnumBBDRLM.YearStart;
                                                }
                                                else if (str_Tmp.Contains("期末") || str_Tmp.Contains("本期累计") ||
                                                    str_Tmp.Contains("本年"))
                                                {
                                                    rztype = EnumBBDRLM.PeriodEnd;
                                                }
                                                else if (str_Tmp.Contains("本期") || str_Tmp.Contains("本月"))
                                                {
                                                    rztype = EnumBBDRLM.CurrentMonth;
                                                }
                                            }

                                            if ((rztype != EnumBBDRLM.None))
                                            {
                                                // The first header found for a column wins. col
                                                // stores the label column (uscols), not the value
                                                // column, and data rows start at the header row of
                                                // the last column added.
                                                if (!kMColDrQc.ContainsKey(cols))
                                                {
                                                    ZPBBDRClass zPPUBBBDRClass = new ZPBBDRClass();
                                                    zPPUBBBDRClass.Anchor = rztype;
                                                    zPPUBBBDRClass.Row = irow;
                                                    zPPUBBBDRClass.col = uscols;

                                                    kMColDrQc.Add(cols, zPPUBBBDRClass);
                                                    firststrpos = irow;
                                                }

                                            }

                                        }

                                    }

                                }

                            }

                        }

                    }


                    if (kMColDrQc.Count <= 0)
                    {
                        os.CommitChanges();
                        ZPUtilsCore.StopDisplayMsg();
                        ZPUtilsCore.ShowErrMsg("工作表：" + sheetName + "==>没有找到项目名称列");
                    }


                    // For each row and each value column, the label is read from that column's own
                    // label column, so both halves of a two-sided balance sheet are matched
                    // against the same name map.
                    for (int irow = firststrpos; irow < maxYhs; irow++)
                    {
                        foreach (KeyValuePair<int, ZPBBDRClass> cols in kMColDrQc)
                        {
                            ZPBBDRClass zPPUBBBDRClass = cols.Value;
                            int zPPUBBBDRClassFirst = cols.Key;

                            str_Tmp = ZPUtilAllExcel.Get_Range_String(used, irow, zPPUBBBDRClass.col);

                            if (!string.IsNullOrEmpty(str_Tmp))
                            {
                                str_Tmp = str_Tmp.Trim();
                                str_Tmp = this.NormalizeItemName(str_Tmp);

                                foreach (KeyValuePair<AuditReport, string> fcode in zPPUBAUDZJBBMC_Pro)
                                {
                                    AuditReport zpubs = fcode.Key;

                                    // Exact match on normalized names; bxmmc records that the
                                    // sheet matched at least once, which is what allows the final
                                    // commit.
                                    if ((str_Tmp == fcode.Value))
                                    {
                                        bxmmc = true;
                                        if (reportType == EnumReportType.Q)
                                        {
                                            // For equity sheets, the six columns starting at the
                                            // first key column are read in a fixed order. For example,
                                            // with a key of 3, columns 3 to 8 give NCWS, SBNC,
                                            // QMWS, SBQM, SYZQYHJ and QYQMYS.
                                            if (cols.Key != kMColDrQc.Keys.Min())
                                                continue;
                                            int colPos = cols.Key;

                                            if (colPos <= maxcols)
                                                zpubs.NCWS = ZPUtilAllExcel.Get_Range_decimal(used, irow, colPos);

                                            colPos = cols.Key + 1;

                                            if (colPos <= maxcols)
                                                zpubs.SBNC = ZPUtilAllExcel.Get_Range_decimal(used, irow, colPos);

                                            colPos = cols.Key + 2;

                                            if (colPos <= maxcols)
                                                zpubs.QMWS = ZPUtilAllExcel.Get_Range_decimal(used, irow, colPos);

                                            colPos = cols.Key + 3;
                                            if (colPos <= maxcols)
                                                zpubs.SBQM = ZPUtilAllExcel.Get_Range_decimal(used, irow, colPos);

                                            colPos = cols.Key + 4;

                                            if (colPos <= maxcols)
                                                zpubs.SYZQYHJ = ZPUtilAllExcel.Get_Range_decimal(used, irow, colPos);

                                            colPos = cols.Key + 5;

                                            if (colPos <= maxcols)
                                                zpubs.QYQMYS = ZPUtilAllExcel.Get_Range_decimal(used, irow, colPos);

                                        }
                                        else
                                        {
                                            // Value columns write to different fields by kind:
                                            // YearStart to SBNC, PeriodEnd to SBQM, CurrentMonth
                                            // to BY.
                                            if ((zPPUBBBDRClass.Anchor == EnumBBDRLM.YearStart) && (zPPUBBBDRClassFirst <= maxcols))
                                                zpubs.SBNC = ZPUtilAllExcel.Get_Range_decimal(used, irow, zPPUBBBDRClassFirst);

                                            if ((zPPUBBBDRClass.Anchor == EnumBBDRLM.PeriodEnd) && (zPPUBBBDRClassFirst <= maxcols))
                                                zpubs.SBQM = ZPUtilAllExcel.Get_Range_decimal(used, irow, zPPUBBBDRClassFirst);

                                            if ((zPPUBBBDRClass.Anchor == EnumBBDRLM.CurrentMonth) && (zPPUBBBDRClassFirst <= maxcols))
                                                zpubs.BY = ZPUtilAllExcel.Get_Range_decimal(used, irow, zPPUBBBDRClassFirst);

                                            // When ClearQC is No, the imported figures are also
                                            // copied into NCWS and QMWS and QC is set to 0. This
                                            // runs again for every matching column, so the copy
                                            // holds the last values read for the row.
                                            if ((clearQC == EnumXAFYesNo.No))
                                            {
                                                zpubs.NCWS = zpubs.SBNC;
                                                zpubs.QMWS = zpubs.SBQM;

                                                zpubs.QC = 0;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Only runs when a row matched. It marks the search object as read, commits the
            // import, recalculates with 仅确认期初修改, and refreshes the view's own object space so it
            // shows data saved through os.
            if (bxmmc)
            {
                this.curZPPUBAUDZJBB_SearchClass.ReadSBOK = EnumXAFYesNo.Yes;
                    
                ZPUtilsCore.StopDisplayMsg();
                os.CommitChanges();
                bool ISSBNCQM = ZpmainRemoteClient.sys_ZPPUBSignClass.ISSBNCQM;
                ZPUtilsaudBBCal.ZJBB_DoRecal(EnumYSMode.仅确认期初修改, this.curZPPUBAUDZJBB_SearchClass, ISSBNCQM, false);
                this.View.ObjectSpace.Refresh();

            }

        }

        #endregion  //"报表导入"
        /// <summary>
        /// Handler for the audit-flow menu. Items with no Data are headings, and choosing one
        /// returns at once. Every other Data string selects one branch below.
        /// </summary>
        private void ZPPUBAUDZJBB_SearchClass_WS_DVVC_ReCal_SimpleAction_Execute(object sender, DevExpress.ExpressApp.Actions.SingleChoiceActionExecuteEventArgs e)
        {
            object thisobj = e.SelectedChoiceActionItem.Data;
            if (thisobj == null)
                return;
            string stype = thisobj.ToString();

            // Saves the view's edits first, so the separate object spaces and helpers used below
            // read current data.
            View.ObjectSpace.CommitChanges();

            // Subject check: lists level-1 subjects with activity that no report formula refers
            // to.
            if (stype == "4")
            {
                curZPPUBAUDZJBB_SearchClass = (ZPPUBAUDZJBB_SearchClass)ZPUtilsCore.CurrentObj(View);

                if(curZPPUBAUDZJBB_SearchClass == null)
                    return;

                View.ObjectSpace.CommitChanges();

                ZPPUBAUDZJBB_KMtest(curZPPUBAUDZJBB_SearchClass);
            }

            // Compares the prior period's audited figures with this period's opening figures, and
            // then returns.
            if (stype == "61")
            {
                curZPPUBAUDZJBB_SearchClass = (ZPPUBAUDZJBB_SearchClass)ZPUtilsCore.CurrentObj(View);

                if (curZPPUBAUDZJBB_SearchClass == null)
                    return;

                View.ObjectSpace.CommitChanges();

                ZPUtilsaudBB.ShowPriorYearComparison(curZPPUBAUDZJBB_SearchClass);

                return;

            }

            // Fetch-data ("1") is first gated by a server check; when it fails, a permission
            // message is shown and nothing runs.
            if(stype == "1")
            {
                if(!ZPUtilsOther.GetSvrCore1_FunRand(5))
                {
                    ZPUtilsCore.ZPShowErrMessage(ZPUtilsCore.ZPGetEnumXXX(EnumXXX.InsufficientPermission));
                    return;
                }
            }
            if(stype == "1")
            {
                ZPPUBAUDZJBB_SearchClass aud_SearchClass = (ZPPUBAUDZJBB_SearchClass)ZPUtilsCore.CurrentObj(View);
                if(ZPUtilsCore.ZPTestObjNull(aud_SearchClass))
                    return;

                bool ISSBNCQM = ZpmainRemoteClient.sys_ZPPUBSignClass.ISSBNCQM;
                // A full recalculation comes first, and the opening-figure confirmation runs after
                // it on the recalculated data.
                ZPUtilsaudBBCal.ZJBB_DoRecal(EnumYSMode.重新运算, aud_SearchClass, ISSBNCQM, true);

                // 仅确认期初修改 runs twice in a row. Any change to it should keep the result the same
                // however many times it is applied.
                ZPUtilsaudBBCal.ZJBB_DoRecal(EnumYSMode.仅确认期初修改, aud_SearchClass, ISSBNCQM, true);
                ZPUtilsaudBBCal.ZJBB_DoRecal(EnumYSMode.仅确认期初修改, aud_SearchClass, ISSBNCQM, true);
                View.ObjectSpace.CommitChanges();
                View.ObjectSpace.Refresh();

            }
            if(stype == "5")
            {
                curZPPUBAUDZJBB_SearchClass = (ZPPUBAUDZJBB_SearchClass)ZPUtilsCore.CurrentObj(View);
                  
                ZPUtilsaudBB.ShowTrialBalanceCheck(curZPPUBAUDZJBB_SearchClass);
   
            }
            // Builds the cash-flow data for the account end year and opens the current book's In
            // report for "2.1" or the Out report for "2.2".
            if(stype == "2.1" || stype == "2.2")
            {

                ZPUtilsaudXJLL.ZPPUBAUDXJLL_Make(GVar.SVar.ZPAUDAccountEndYear);
                CashFlowDirection YSFX = CashFlowDirection.In;

                if(stype == "2.2")
                {
                    YSFX = CashFlowDirection.Out;

                }



                IObjectSpace os = this.Application.CreateObjectSpace();
                // The cash-flow report is found by the current-book criterion, the end year, and
                // the direction In or Out. Only the first match is opened.
                string cri = ZPUtilsAudALL.Get_Current_CWCX_Account_TJ() + string.Format("  && End_Year={0} && JDFX='{1}'  ", GVar.SVar.ZPAUDAccountEndYear,
                   YSFX.ToString());

                CashFlowReport curZPPUBAUDXJLL = os.FindObject<CashFlowReport>(DevExpress.Data.Filtering.CriteriaOperator.Parse(cri));
                if(curZPPUBAUDXJLL != null)
                {
                    XafUtils.ShowObject(os, curZPPUBAUDXJLL, EnumXAFWin.ListView);
                }

            }
            if(stype == "2.3" || stype == "2.4")
            {
                // "2.3" builds the year before the end year, "2.4" builds from the begin year, and
                // both open the full cash-flow list.
                if(stype == "2.3")
                    ZPUtilsaudXJLL.ZPPUBAUDXJLL_Make((ushort)(GVar.SVar.ZPAUDAccountEndYear - 1));
                else
                    ZPUtilsaudXJLL.ZPPUBAUDXJLL_Make(GVar.SVar.ZPAUDAccountBeginYear);

                XafUtils.ShowListObject(this.Application.CreateObjectSpace(), typeof(CashFlowReport),
                    "ZPPUBAUDXJLL_ListView", "", false, true);

            }

            // Sets the shared field before the dialog opens, because the accept callback
            // re-fetches it by Oid. The dialog key joins the current database Oid, book Oid and
            // the XAF version number into one string.
            if(stype == "DRXLS")
            {
                curZPPUBAUDZJBB_SearchClass = (ZPPUBAUDZJBB_SearchClass)ZPUtilsCore.CurrentObj(View);

                ZPUtilsDGFile.Open_ZPPUBInputFileExcel(EnumInputExcelLX.aud_CXImpSet,
                    GVar.SVar.CurrentZPPUBDBCWCXOid.ToString() +
                    GVar.SVar.CurrentZPAUDAccountBookOid.ToString() + ((int)ZpmainRemoteClient.XAFVer),
                    this.ExcelOpen_AcceptAction_Execute);

            }
            // Makes the report figures equal to the book figures (NCWS into SBNC, QMWS into SBQM)
            // for every line of this search object. This is the opposite of the import copy, which
            // goes from SBNC into NCWS.
            if(stype == "SZBB")
            {
                curZPPUBAUDZJBB_SearchClass = (ZPPUBAUDZJBB_SearchClass)ZPUtilsCore.CurrentObj(View);

                string str = "ZPPUBAUDZJBB_SearchClass='" + curZPPUBAUDZJBB_SearchClass.Oid.ToString() + "'";

                IObjectSpace isp = Application.CreateObjectSpace();


                // Edits are made in a separate object space and committed there; the view is then
                // committed and refreshed to show them.
                foreach(AuditReport tmp in new XPCollection<AuditReport>(
                    ((DevExpress.ExpressApp.Xpo.XPObjectSpace)isp).Session, DevExpress.Data.Filtering.CriteriaOperator.Parse(str), null))
                {
                    tmp.SBNC = tmp.NCWS;
                    tmp.SBQM = tmp.QMWS;

                }
                isp.CommitChanges();

                View.ObjectSpace.CommitChanges();
                View.ObjectSpace.Refresh();
            }
            // "3.1" builds an entry for opening-balance differences (SBNCCY) and "3.2" for
            // closing-balance differences (SBQMCY); only balance-sheet and income-statement lines
            // are loaded.
            if(stype == "3.1" || stype == "3.2")
            {
                bool bBegin = stype == "3.1";
                curZPPUBAUDZJBB_SearchClass = (ZPPUBAUDZJBB_SearchClass)ZPUtilsCore.CurrentObj(View);

                if(ZPUtilsCore.ZPTestObjNull(curZPPUBAUDZJBB_SearchClass))
                    return;

                IObjectSpace os = Application.CreateObjectSpace();
                string cri = "ZPPUBAUDZJBB_SearchClass='" + curZPPUBAUDZJBB_SearchClass.Oid.ToString() +
                    "' && ([ZPPUBReportTPL.ReportType]='Z' ||  [ZPPUBReportTPL.ReportType]='S')";

                XPCollection<AuditReport> curZPPUBAUDZJBBs = new XPCollection<AuditReport>(
                    ((DevExpress.ExpressApp.Xpo.XPObjectSpace)os).Session, DevExpress.Data.Filtering.CriteriaOperator.Parse(cri), null);

                // Any line with ReportXMSX 0 and a non-zero difference is enough to go on;
                // otherwise a "no difference" message ends the branch.
                bool bCY = false;
                foreach(AuditReport tmp in curZPPUBAUDZJBBs)
                {
                    decimal cy = bBegin ? tmp.SBNCCY : tmp.SBQMCY;
                    if(tmp.ReportXMSX == 0 && cy != 0)
                        bCY = true;
                }

                if(!bCY)
                {
                    ZPUtilsCore.ZPShowErrMessage("无差异，不需调整！");
                    return;
                }

                string remark = "账表差异调整分录：" + curZPPUBAUDZJBB_SearchClass.End_Year;
                EnumAUDTZFLType tzflType;
                EnumAUDTZFLLY tzflLY;
                if(bBegin)
                {
                    tzflType = EnumAUDTZFLType.QCZBCY;
                    tzflLY = EnumAUDTZFLLY.QCZBCY;
                    remark = "期初" + remark;
                }
                else
                {
                    tzflType = EnumAUDTZFLType.QMZBCY;
                    tzflLY = EnumAUDTZFLLY.QMZBCY;
                    remark = "期末" + remark;
                }

                // Looks for an existing entry of the same type for the current book and year, in a
                // month up to End_Month.
                cri = string.Format("ZPPUBDBCWCX='{0}' && ZPAUDAccountBookOid='{1}'  && Year={2}  && [Month]<={3} && AUDTZFLType='{4}'  ",
                    GVar.SVar.CurrentZPPUBDBCWCXOid, GVar.SVar.CurrentZPAUDAccountBookOid,
                    curZPPUBAUDZJBB_SearchClass.End_Year, curZPPUBAUDZJBB_SearchClass.End_Month, tzflType.ToString());

                ZPPUBAUDTZFLMaster tzflMaster = os.FindObject<ZPPUBAUDTZFLMaster>(DevExpress.Data.Filtering.CriteriaOperator.Parse(cri));
                // An existing entry is reused and its old lines are deleted and committed first,
                // so running the branch again replaces the lines instead of adding to them.
                if(tzflMaster == null)
                {
                    tzflMaster = os.CreateObject<ZPPUBAUDTZFLMaster>();
                }
                else if(tzflMaster.ZPPUBAUDTZFLItems.Count > 0)
                {
                    os.Delete((System.Collections.IList)tzflMaster.ZPPUBAUDTZFLItems);
                    os.CommitChanges();
                }

                ZPUtilsCore.SetRefreshTable(typeof(ZPPUBAUDTZFLMaster));
                tzflMaster.ReMark = remark;
                tzflMaster.Year = curZPPUBAUDZJBB_SearchClass.End_Year;
                // For a year before the account end year, the month is set to 12; otherwise the
                // month is left as it was.
                if(tzflMaster.Year < GVar.SVar.ZPAUDAccountEndYear)
                    tzflMaster.Month = 12;

                tzflMaster.AUDTZFLType = tzflType;
                tzflMaster.AUDTZFLLY = tzflLY;

                // Line numbers start at 1 and count only the lines written, with no gaps.
                int flxh = 1;
                foreach(AuditReport tmp in curZPPUBAUDZJBBs)
                {
                    decimal cy = bBegin ? tmp.SBNCCY : tmp.SBQMCY;
                    if(tmp.ReportXMSX != 0 || cy == 0)
                        continue;

                    ZPPUBAUDTZFLItem tzflItem = os.CreateObject<ZPPUBAUDTZFLItem>();
                    tzflItem.ZPPUBAUDTZFLMaster = tzflMaster;
                    tzflMaster.ZPPUBAUDTZFLItems.Add(tzflItem);
                    tzflItem.FLXH = flxh;
                    tzflItem.PZZY = tmp.Name;

                    // FDC 0 puts the difference on the debit side; any other value puts it on the
                    // credit side. For example, SBNCCY 500 with FDC 0 gives JEJF 500, JEDF 0 and
                    // JDFX true.
                    if(tmp.FDC == 0)
                    {
                        tzflItem.JEJF = cy;
                        tzflItem.JEDF = 0;
                        tzflItem.JDFX = true;
                    }
                    else
                    {
                        tzflItem.JEJF = 0;
                        tzflItem.JEDF = cy;
                        tzflItem.JDFX = false;
                    }

                    // Only the first subject name of Kmmc (after a formula's "," and before "|") is
                    // used to find the account code for each line.
                    string kmmc = ZPUtilsCore.ZPGetMSBegToStr(tmp.Kmmc?.Substring(tmp.Kmmc.IndexOf(',') + 1), "|");
                    tzflItem.KMDMName = kmmc;
                    tzflItem.KMDMCode = ZPUtilsAudCX.ZPAudKMMCTOOneKMDM(tzflMaster.ZPAUDAccountBookOid, tzflMaster.Year.ToString(), kmmc);

                    // Only Z and S lines are loaded, so each entry line links to exactly one of
                    // the two templates.
                    if(tmp.ReportType == EnumReportType.Z)
                        tzflItem.ZPPUBReportTPLZC1 = tmp.ZPPUBReportTPL;
                    else if(tmp.ReportType == EnumReportType.S)
                        tzflItem.ZPPUBReportTPLLR1 = tmp.ZPPUBReportTPL;

                    flxh++;
                }

                // Master totals are worked out before the commit; the entry is then shown as a
                // popup detail view in edit mode, in the same object space.
                tzflMaster.MastercalculatePro();
                os.CommitChanges();

                ZPUtilsFun.ZP_GetObject(EnumDll.Module_Client_Setup, "ZPDllSetup");
                e.ShowViewParameters.CreatedView = Application.CreateDetailView(os, "ZPPUBAUDTZFLMaster_DetailView", true, tzflMaster);
                XafUtils.ZPPopupDVView(e.ShowViewParameters, EnumXAFWin.DV);
                ((DevExpress.ExpressApp.DetailView)e.ShowViewParameters.CreatedView).ViewEditMode = ViewEditMode.Edit;
            }

        }

        //一级科目有发生额，在取数公式中是否存在
        private void ZPPUBAUDZJBB_KMtest(ZPPUBAUDZJBB_SearchClass impZPPUBAUDZJBB_SearchClass)
        {
            // Gathers the subject names used in the formulas of the main balance-sheet and
            // income-statement lines, gathers level-1 subjects with activity from the book, and
            // reports every book subject missing from the formula names of its side.
            View.ObjectSpace.CommitChanges();

            IObjectSpace isp = Application.CreateObjectSpace();

            string str = "ZPPUBAUDZJBB_SearchClass='" + impZPPUBAUDZJBB_SearchClass.Oid.ToString() + "'";


            // Lines are sorted by report type and SeqId, which fixes the order in which formula
            // names are collected.
            XPCollection<AuditReport> curZPPUBAUDZJBBs = new XPCollection<AuditReport>(
                ((DevExpress.ExpressApp.Xpo.XPObjectSpace)isp).Session, DevExpress.Data.Filtering.CriteriaOperator.Parse(str),
               new SortProperty("ZPPUBReportTPL.ReportType", DevExpress.Xpo.DB.SortingDirection.Ascending),
               new SortProperty("ZPPUBReportTPL.SeqId", DevExpress.Xpo.DB.SortingDirection.Ascending));


            List<string> zcfzkms = new List<string>();
            List<string> zcfzkmsxjk = new List<string>();
            List<string> sykms = new List<string>();
            List<string> sykmsxjk = new List<string>();

            string dd = "";
            string sj = "";

            foreach(AuditReport curZPPUBAUDZJBB in curZPPUBAUDZJBBs)
            {


                // Only top-level lines (ReportXMSX 0) whose ReportXMZC description does not
                // contain "其中" count, so breakdown rows do not add names.
                if(curZPPUBAUDZJBB.ReportType == EnumReportType.Z || curZPPUBAUDZJBB.ReportType == EnumReportType.S)
                {

                    if(curZPPUBAUDZJBB.ReportXMSX == 0)
                    {
                        if(!ZPUtilsEnum.ZPGetEnumDes(typeof(EnumReportXMZC), curZPPUBAUDZJBB.ReportXMZC).Contains("其中"))
                        {


                            sj = curZPPUBAUDZJBB.Kmmc;

                            // The subject names in a formula sit between "," and ")", joined by
                            // "|"; each name is added once per side.
                            sj = ZPUtilsCore.ZPGetMSStrFromTO(sj, ",", ")");

                            if(!string.IsNullOrEmpty(sj))
                            {
                                foreach(string tmpstr in ZPUtilsCore.ZPStringToListsplit(sj, "|"))
                                {
                                    if(!string.IsNullOrEmpty(tmpstr))
                                    {
                                        if(curZPPUBAUDZJBB.ReportType == EnumReportType.Z)
                                        {
                                            if(zcfzkms.IndexOf(tmpstr) < 0)
                                                zcfzkms.Add(tmpstr);
                                        }
                                        else
                                        {
                                            if(sykms.IndexOf(tmpstr) < 0)
                                                sykms.Add(tmpstr);
                                        }
                                    }
                                }
                            }
                        }
                    }

                }
            }

            // Level-1 subjects with Happen greater than 0 in the search object's book for its end
            // year.
            str = "Level=1 && Happen>0" + " && ZPAUDAccountBook.Oid='" + impZPPUBAUDZJBB_SearchClass.ZPAUDAccountBookOid.ToString() + "'" +
                " && Year=" + impZPPUBAUDZJBB_SearchClass.End_Year;

            XPCollection<ZPAUDVoucherSubject> zPPUBAccountBookSubjects = new XPCollection<ZPAUDVoucherSubject>(((DevExpress.ExpressApp.Xpo.XPObjectSpace)isp).Session, DevExpress.Data.Filtering.CriteriaOperator.Parse
                (str));


            // Sets the first code digit that starts the income side. It is "5" by default and
            // becomes "6" when the chart has a "共同类" subject, or has 实收资本, 本年利润 or 资本公积 under code
            // 4.
            string gtlxstr = "5";
            //先检测是否存在共同类
            foreach(ZPAUDVoucherSubject subject in zPPUBAccountBookSubjects)
            {
                if(!string.IsNullOrEmpty(subject.Code))
                {
                    string tmpname = subject.Name;
                    string tmpcode = subject.Code;
                    if(tmpname == "共同类")
                    {
                        gtlxstr = "6";
                        break;
                    }
                    else if(tmpname == "实收资本" || tmpname == "本年利润" || tmpname == "资本公积")
                    {
                        if(tmpcode.Substring(0, 1) == "4")
                        {
                            gtlxstr = "6";
                            break;
                        }
                    }
                }

            }



            // HYKMMC is preferred over Name as the compared name. A code whose first character
            // sorts below the boundary is a balance-sheet subject; for example, with boundary "5",
            // code "4001" is balance sheet and "6001" is income, and with boundary "6", "5001" is
            // balance sheet.
            foreach(ZPAUDVoucherSubject subject in zPPUBAccountBookSubjects)
            {
                if(!string.IsNullOrEmpty(subject.Code))
                {
                    string tstr_1 = subject.Code.Substring(0, 1);
                    string ckname = subject.HYKMMC;
                    if(string.IsNullOrEmpty(ckname))
                        ckname = subject.Name;

                    if(tstr_1.CompareTo(gtlxstr) < 0)
                    {
                        if(zcfzkmsxjk.IndexOf(ckname) < 0)
                            zcfzkmsxjk.Add(ckname);

                    }
                    else
                    {

                        if(sykmsxjk.IndexOf(ckname) < 0)
                            sykmsxjk.Add(ckname);
                    }



                }
            }


            // Both headings are always written; bfd decides whether the list is shown or a success
            // message appears instead.
            dd += "1、缺少资产负债科目:\r\n";
            bool bfd = false;
            foreach(string tmpkm in zcfzkmsxjk)
            {
                if(zcfzkms.IndexOf(tmpkm) < 0)
                {
                    dd += "  " + tmpkm + "\r\n";
                    bfd = true;

                }
            }

            dd += "2、缺少损益类科目:\r\n";
            foreach(string tmpkm in sykmsxjk)
            {
                if(sykms.IndexOf(tmpkm) < 0)
                {
                    dd += "  " + tmpkm + "\r\n";
                    bfd = true;

                }
            }



            if(!bfd)
            {
                ZPUtilsCore.ShowSuccMsg("科目已经全部包含在取数公式中");
            }
            else
                ZPUtilsCore.ZPShowMessage(EnumPromptMessage.Info, "检测未包含的科目", dd);



        }

        /// <summary>
        /// Handler for the analysis menu. "4", "5" and "PLSZ" run functions by id, "3" rebuilds
        /// report lines, and "ZBYS" reruns the opening-figure confirmation twice. Any other Data
        /// string opens a ratio list.
        /// </summary>
        private void ZPPUBAUDZJBB_SearchClass_WS_DVVC_BBFX_SingleChoiceAction_Execute(object sender, SingleChoiceActionExecuteEventArgs e)
        {
            object thisobj = e.SelectedChoiceActionItem.Data;
            if(thisobj == null)
                return;
            string stype = thisobj.ToString();
            // All branches need a current search object and return when there is none.
            ZPPUBAUDZJBB_SearchClass XAFZPPUBAUDZJBB_SearchClass = (ZPPUBAUDZJBB_SearchClass)ZPUtilsCore.CurrentObj(View);

            if(ZPUtilsCore.ZPTestObjNull(XAFZPPUBAUDZJBB_SearchClass))
                return;

            if(stype == "4")
            {

                ZPUtilsFun.RunFunAll("b3363dde-9ffd-4b0c-b56b-c87386bfd208");

                return;
            }
            if(stype == "5")
            {
                ZPUtilsFun.RunFunAll("34eb2e53-908d-4d8a-b3d4-e7bced15d308");
                return;
            }

            if (stype == "3")
            {
                // Rebuilds the report lines for the current object, then commits and refreshes so
                // the view shows the new lines.
                ZPUtilsaudBB.RebuildReportLines(true, XAFZPPUBAUDZJBB_SearchClass);
                View.ObjectSpace.CommitChanges();
                View.ObjectSpace.Refresh();
                return;


            }
            if(stype == "ZBYS")
            {
                bool ISSBNCQM = ZpmainRemoteClient.sys_ZPPUBSignClass.ISSBNCQM;
                ZPUtilsaudBBCal.ZJBB_DoRecal(EnumYSMode.仅确认期初修改, XAFZPPUBAUDZJBB_SearchClass, ISSBNCQM, false);
                // 仅确认期初修改 runs twice in a row before the commit.
                ZPUtilsaudBBCal.ZJBB_DoRecal(EnumYSMode.仅确认期初修改, XAFZPPUBAUDZJBB_SearchClass, ISSBNCQM, false);
                View.ObjectSpace.CommitChanges();
                View.ObjectSpace.Refresh();
                return;
            }

            if(stype == "PLSZ")
            {
                ZPUtilsFun.RunFunAll("36bf94c3-a9b1-44fe-9050-013d7094d04c");
                return;
            }

            // Defaults to the balance sheet; Data starting with "S" or "X" picks the income
            // statement or cash-flow list.
            string strTitile = "比较百分比_资产负债表";
            string vID = "ZPPUBAUDZJBBFX_ListView_ZC";
            EnumReportType repType = EnumReportType.Z;

            if(stype.StartsWith("S"))
            {
                repType = EnumReportType.S;
                vID = "ZPPUBAUDZJBBFX_ListView_LR";
                strTitile = "比较百分比_利润表";
            }
            else if(stype.StartsWith("X"))
            {
                repType = EnumReportType.X;
                vID = "ZPPUBAUDZJBBFX_ListView_XJLL";
                strTitile = "比较百分比_现金流量表";
            }

            bool bInput = true;
            // A "2" in the Data string means unaudited figures; for example "S2" gives repType S,
            // bInput false and the title "比较百分比_利润表(未审)".
            if(stype.Contains("2"))
            {
                bInput = false;
                strTitile += "(未审)";
            }
            else
            {
                strTitile += "(已审)";
            }
            IObjectSpace os = Application.CreateObjectSpace();

            string strCri = string.Format("[ZPPUBAUDZJBB_SearchClass]='{0}' && [ZPPUBReportTPL.ReportType]='{1}' ",
                XAFZPPUBAUDZJBB_SearchClass.Oid, repType);

            //取数
            ZPUtilsaudBB.ReportZYXcal(false, os, repType, XAFZPPUBAUDZJBB_SearchClass.Oid, strCri, bInput);



            //生成报表
            XafUtils.ShowListObject(os, typeof(AuditReportRatio), vID, strCri, false, true, strTitile);


        }

        /// <summary>
        /// Saves the view's edits, runs the opening-figure confirmation once on the current object,
        /// and refreshes the view.
        /// </summary>
        private void ZPPUBAUDZJBB_SearchClass_DVVC_RQYS_SimpleAction_Execute(object sender, DevExpress.ExpressApp.Actions.SimpleActionExecuteEventArgs e)
        {
            View.ObjectSpace.CommitChanges();
            ZPPUBAUDZJBB_SearchClass XAFZPPUBAUDZJBB_SearchClass = (ZPPUBAUDZJBB_SearchClass)ZPUtilsCore.CurrentObj(View);
            bool ISSBNCQM = ZpmainRemoteClient.sys_ZPPUBSignClass.ISSBNCQM;
            ZPUtilsaudBBCal.ZJBB_DoRecal(EnumYSMode.仅确认期初修改, XAFZPPUBAUDZJBB_SearchClass, ISSBNCQM, false);



            View.ObjectSpace.Refresh();
            return;
        }
        private void ZPPUBAUDZJBB_SearchClass_DVVC_ZSBB_SimpleAction_Execute(object sender, DevExpress.ExpressApp.Actions.SimpleActionExecuteEventArgs e)
        {
            // Same server gate as the fetch-data item of the ReCal menu.
            if(!ZPUtilsOther.GetSvrCore1_FunRand(5))
            {
                ZPUtilsCore.ZPShowErrMessage(ZPUtilsCore.ZPGetEnumXXX(EnumXXX.InsufficientPermission));
                return;
            }

            ZPAUDAccountBook zPPUBAccountBook =
                AuditUtils.Get_ZPAUDAccountBook(null);

            ZPPUBMBGroup impAud_Template = AuditUtils.Get_ZPPUBMBGroup(zPPUBAccountBook);
            // Brings the template group into the controller's object space; without an assigned
            // report template item, a message asks the user to choose one and the action stops.
            ZPPUBMBGroup curZPPUBMBGroup = this.ObjectSpace.GetObject<ZPPUBMBGroup>(impAud_Template);

            if(curZPPUBMBGroup.ZPPUBGZDGTPLItemBB == Guid.Empty)
            {
                ZPUtilsCore.ZPShowErrMessage("请先执行【工作模版组合】，选择“对应报表模版”");
                return;
            }

            ZPPUBAUDZJBB_SearchClass curZPPUBAUDZJBB_SearchClass
                = (ZPPUBAUDZJBB_SearchClass)ZPUtilsCore.CurrentObj(View);

            #region "prepare"
            // The paper name is the template item name plus a period: begin to end for Range mode,
            // and end year and month for Month mode. Other modes add nothing.
            string impGZDGMC = curZPPUBMBGroup.ZPPUBGZDGTPLItemBBName;
            if(curZPPUBAUDZJBB_SearchClass.KJQJMode == AuditCutoffMode.Range)
                impGZDGMC += ZPUtilsDate.ZPYearMonthStr(GVar.SVar.ZPAUDAccountBeginYear,
                    GVar.SVar.ZPAUDAccountBeginMonth, GVar.SVar.ZPAUDAccountEndYear, GVar.SVar.ZPAUDAccountEndMonth);
            else if(curZPPUBAUDZJBB_SearchClass.KJQJMode == AuditCutoffMode.Month)
                impGZDGMC += ZPUtilsDate.ZPYearMonthStr(curZPPUBAUDZJBB_SearchClass.End_Year, curZPPUBAUDZJBB_SearchClass.End_Month);

            #endregion


            // Hands the template item, period mode, end year and month, and the built name to the
            // client GZDG module to make the paper.
            ZPUtilsFun.ZP_GetObjectM(EnumDll.Module_Client_GZDG, "MakeGZDGOidDGMC",
                        curZPPUBMBGroup.ZPPUBGZDGTPLItemBB.ToString(),
                        curZPPUBAUDZJBB_SearchClass.KJQJMode,
                        curZPPUBAUDZJBB_SearchClass.End_Year,
             curZPPUBAUDZJBB_SearchClass.End_Month,
                        EnumXAFWin.DV, true, false, impGZDGMC);
            // The success message is shown only for the ZP40_WS edition.
            if(ZpmainRemoteClient.XAFVer == EnumXAF.ZP40_WS)
                ZPUtilsCore.ShowSuccMsg("操作成功！在底稿窗口能够看到结果");
        }

        /// <summary>
        /// Disposes the action container together with the controller.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the two menus and two simple actions. The Data strings set here are the exact
        /// keys the two choice handlers compare against, so renaming one breaks its branch. Items
        /// with no Data act as headings.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.ExpressApp.Actions.ChoiceActionItem itemBookData = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            DevExpress.ExpressApp.Actions.ChoiceActionItem itemCheckSubjects = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            DevExpress.ExpressApp.Actions.ChoiceActionItem itemFetchData = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            DevExpress.ExpressApp.Actions.ChoiceActionItem itemTrialBalance = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            DevExpress.ExpressApp.Actions.ChoiceActionItem itemCashFlow = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            DevExpress.ExpressApp.Actions.ChoiceActionItem itemCashIn = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            DevExpress.ExpressApp.Actions.ChoiceActionItem itemCashOut = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            DevExpress.ExpressApp.Actions.ChoiceActionItem itemCashPriorYear = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            DevExpress.ExpressApp.Actions.ChoiceActionItem itemCashAllYears = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            DevExpress.ExpressApp.Actions.ChoiceActionItem itemImportExcel = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            DevExpress.ExpressApp.Actions.ChoiceActionItem itemSetReportFromBook = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            DevExpress.ExpressApp.Actions.ChoiceActionItem itemDiffAdjust = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            DevExpress.ExpressApp.Actions.ChoiceActionItem itemDiffBegin = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            DevExpress.ExpressApp.Actions.ChoiceActionItem itemDiffEnd = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            DevExpress.ExpressApp.Actions.ChoiceActionItem itemZCUnaudited = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            DevExpress.ExpressApp.Actions.ChoiceActionItem itemLRUnaudited = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            DevExpress.ExpressApp.Actions.ChoiceActionItem itemXJLLUnaudited = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            DevExpress.ExpressApp.Actions.ChoiceActionItem itemZCAudited = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            DevExpress.ExpressApp.Actions.ChoiceActionItem itemLRAudited = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            DevExpress.ExpressApp.Actions.ChoiceActionItem itemXJLLAudited = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            DevExpress.ExpressApp.Actions.ChoiceActionItem itemReloadTemplate = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            DevExpress.ExpressApp.Actions.ChoiceActionItem itemOtherPeriods = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            DevExpress.ExpressApp.Actions.ChoiceActionItem itemRatioOnly = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            DevExpress.ExpressApp.Actions.ChoiceActionItem itemPriorCompare = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            DevExpress.ExpressApp.Actions.ChoiceActionItem itemMultiYear = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            DevExpress.ExpressApp.Actions.ChoiceActionItem itemAnyPeriod = new DevExpress.ExpressApp.Actions.ChoiceActionItem();
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_ReCal_SingleChoiceAction = new DevExpress.ExpressApp.Actions.SingleChoiceAction(this.components);
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_ReCal_SingleChoiceAction.ShowItemsOnClick = true;
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_BBFX_SingleChoiceAction = new DevExpress.ExpressApp.Actions.SingleChoiceAction(this.components);
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_BBFX_SingleChoiceAction.ShowItemsOnClick = true;
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_RQYS_SimpleAction = new DevExpress.ExpressApp.Actions.SimpleAction(this.components);
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_ZSBB_SimpleAction = new DevExpress.ExpressApp.Actions.SimpleAction(this.components);
            // 
            // ZPPUBAUDZJBB_SearchClass_WS_DVVC_ReCal_SingleChoiceAction
            // 
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_ReCal_SingleChoiceAction.Caption = "报表审计流程";
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_ReCal_SingleChoiceAction.Category = "ZPTool2";
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_ReCal_SingleChoiceAction.ConfirmationMessage = null;
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_ReCal_SingleChoiceAction.Id = "ZPPUBAUDZJBB_SearchClass_WS_DVVC_ReCal_SingleChoiceAction";
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_ReCal_SingleChoiceAction.ImageName = "计算9";
            itemBookData.Caption = "1、报表账面数据生成";
            itemBookData.ImageName = null;
            itemBookData.Shortcut = null;
            itemBookData.ToolTip = null;
            itemCheckSubjects.Caption = "     1.1、检测：科目有数但未在取数公式中";
            itemCheckSubjects.Data = "4";
            itemCheckSubjects.ImageName = null;
            itemCheckSubjects.Shortcut = null;
            itemCheckSubjects.ToolTip = null;
            itemCashFlow.Caption = "     1.2、现金流量智能归集";
            itemCashFlow.ImageName = null;
            itemCashFlow.Shortcut = null;
            itemCashFlow.ToolTip = null;
            itemCashIn.BeginGroup = true;
            itemCashIn.Caption = "           当前年度-现金流入";
            itemCashIn.Data = "2.1";
            itemCashIn.ImageName = null;
            itemCashIn.Shortcut = null;
            itemCashIn.ToolTip = null;
            itemCashOut.Caption = "           当前年度-现金流出";
            itemCashOut.Data = "2.2";
            itemCashOut.ImageName = null;
            itemCashOut.Shortcut = null;
            itemCashOut.ToolTip = null;
            itemCashPriorYear.BeginGroup = true;
            itemCashPriorYear.Caption = "           上年度-现金智能归集";
            itemCashPriorYear.Data = "2.3";
            itemCashAllYears.Caption = "          所有年度-现金智能归集";
            itemCashAllYears.Data = "2.4";
            itemFetchData.BeginGroup = true;
            itemFetchData.Caption = "     1.3、取账户及调整数据";
            itemFetchData.Data = "1";
            itemFetchData.ImageName = null;
            itemFetchData.Shortcut = null;
            itemFetchData.ToolTip = null;
            itemTrialBalance.Caption = "     1.4、校验：总账与报表账面数试算平衡";
            itemTrialBalance.Data = "5";
            itemTrialBalance.ImageName = null;
            itemTrialBalance.Shortcut = null;
            itemTrialBalance.ToolTip = null;
            itemImportExcel.BeginGroup = true;
            itemImportExcel.Caption = "2、导入：未审Excel报表[格式：项目、行次、年初、期末]";
            itemImportExcel.Data = "DRXLS";
            itemImportExcel.ImageName = null;
            itemImportExcel.Shortcut = null;
            itemImportExcel.ToolTip = null;
            itemSetReportFromBook.Caption = "  或者：设置报表数为账面数[根据纸质报表再手工修改]";
            itemSetReportFromBook.Data = "SZBB";
            itemSetReportFromBook.ImageName = null;
            itemSetReportFromBook.Shortcut = null;
            itemSetReportFromBook.ToolTip = null;
            itemDiffAdjust.Caption = "3、账表差异调整";
            itemDiffAdjust.ImageName = null;
            itemDiffAdjust.Shortcut = null;
            itemDiffAdjust.ToolTip = null;
            itemDiffBegin.Caption = "     3.1、生成期初账表差异调整分录";
            itemDiffBegin.Data = "3.1";
            itemDiffBegin.ImageName = null;
            itemDiffBegin.Shortcut = null;
            itemDiffBegin.ToolTip = null;
            itemDiffEnd.Caption = "     3.2、生成期末账表差异调整分录";
            itemDiffEnd.Data = "3.2";
            itemDiffEnd.ImageName = null;
            itemDiffEnd.Shortcut = null;
            itemDiffEnd.ToolTip = null;
            itemPriorCompare.Caption = "4、上期已审数与本期年初数对比分析";
            itemPriorCompare.Data = "61";
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_ReCal_SingleChoiceAction.Items.Add(itemBookData);
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_ReCal_SingleChoiceAction.Items.Add(itemCheckSubjects);
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_ReCal_SingleChoiceAction.Items.Add(itemCashFlow);
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_ReCal_SingleChoiceAction.Items.Add(itemCashIn);
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_ReCal_SingleChoiceAction.Items.Add(itemCashOut);
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_ReCal_SingleChoiceAction.Items.Add(itemCashPriorYear);
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_ReCal_SingleChoiceAction.Items.Add(itemCashAllYears);
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_ReCal_SingleChoiceAction.Items.Add(itemFetchData);
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_ReCal_SingleChoiceAction.Items.Add(itemTrialBalance);
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_ReCal_SingleChoiceAction.Items.Add(itemImportExcel);
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_ReCal_SingleChoiceAction.Items.Add(itemSetReportFromBook);
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_ReCal_SingleChoiceAction.Items.Add(itemDiffAdjust);
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_ReCal_SingleChoiceAction.Items.Add(itemDiffBegin);
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_ReCal_SingleChoiceAction.Items.Add(itemDiffEnd);
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_ReCal_SingleChoiceAction.Items.Add(itemPriorCompare);
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_ReCal_SingleChoiceAction.ItemType = DevExpress.ExpressApp.Actions.SingleChoiceActionItemType.ItemIsOperation;
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_ReCal_SingleChoiceAction.ShowItemsOnClick = true;
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_ReCal_SingleChoiceAction.PaintStyle = DevExpress.ExpressApp.Templates.ActionItemPaintStyle.CaptionAndImage;
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_ReCal_SingleChoiceAction.Shortcut = null;
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_ReCal_SingleChoiceAction.Tag = null;
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_ReCal_SingleChoiceAction.TargetObjectsCriteria = null;
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_ReCal_SingleChoiceAction.TargetViewId = null;
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_ReCal_SingleChoiceAction.ToolTip = null;
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_ReCal_SingleChoiceAction.TypeOfView = null;
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_ReCal_SingleChoiceAction.Execute += new DevExpress.ExpressApp.Actions.SingleChoiceActionExecuteEventHandler(this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_ReCal_SimpleAction_Execute);
            // 
            // ZPPUBAUDZJBB_SearchClass_WS_DVVC_BBFX_SingleChoiceAction
            // 
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_BBFX_SingleChoiceAction.Caption = "报表分析";
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_BBFX_SingleChoiceAction.Category = "ZPTool5";
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_BBFX_SingleChoiceAction.ConfirmationMessage = null;
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_BBFX_SingleChoiceAction.Id = "ZPPUBAUDZJBB_SearchClass_WS_DVVC_BBFX_SingleChoiceAction";
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_BBFX_SingleChoiceAction.ImageName = "图形2";
            itemZCAudited.Caption = "1.1、比较百分比_资产负债表(已审)";
            itemZCAudited.Data = "Z1";
            itemZCUnaudited.Caption = "1.2、比较百分比_资产负债表(未审)";
            itemZCUnaudited.Data = "Z2";
            itemLRAudited.Caption = "2.1、比较百分比_利润表(已审)";
            itemLRAudited.Data = "S1";
            itemLRUnaudited.Caption = "2.2、比较百分比_利润表(未审)";
            itemLRUnaudited.Data = "S2";
            itemXJLLAudited.Caption = "3.1、比较百分比_现金流量表(已审)";
            itemXJLLAudited.Data = "X1";
            itemXJLLUnaudited.Caption = "3.2、比较百分比_现金流量表(未审)";
            itemXJLLUnaudited.Data = "X2";
            itemMultiYear.Caption = "4、多年度报表分析";
            itemMultiYear.Data = "4";
            itemAnyPeriod.Caption = "5、任意期间报表比对";
            itemAnyPeriod.Data = "5";
            itemReloadTemplate.Caption = "工具：重取会计报表模版";
            itemReloadTemplate.Data = "3";
            itemReloadTemplate.ImageName = null;
            itemReloadTemplate.Shortcut = null;
            itemReloadTemplate.ToolTip = null;
            itemOtherPeriods.Caption = "工具：查看及生成其他期间报表";
            itemOtherPeriods.Data = "PLSZ";
            itemRatioOnly.Caption = "工具：仅重新生成财务指标分析表";
            itemRatioOnly.Data = "ZBYS";
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_BBFX_SingleChoiceAction.Items.Add(itemZCAudited);
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_BBFX_SingleChoiceAction.Items.Add(itemZCUnaudited);
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_BBFX_SingleChoiceAction.Items.Add(itemLRAudited);
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_BBFX_SingleChoiceAction.Items.Add(itemLRUnaudited);
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_BBFX_SingleChoiceAction.Items.Add(itemXJLLAudited);
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_BBFX_SingleChoiceAction.Items.Add(itemXJLLUnaudited);
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_BBFX_SingleChoiceAction.Items.Add(itemMultiYear);
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_BBFX_SingleChoiceAction.Items.Add(itemAnyPeriod);
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_BBFX_SingleChoiceAction.Items.Add(itemReloadTemplate);
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_BBFX_SingleChoiceAction.Items.Add(itemOtherPeriods);
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_BBFX_SingleChoiceAction.Items.Add(itemRatioOnly);
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_BBFX_SingleChoiceAction.ItemType = DevExpress.ExpressApp.Actions.SingleChoiceActionItemType.ItemIsOperation;
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_BBFX_SingleChoiceAction.ShowItemsOnClick = true;
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_BBFX_SingleChoiceAction.PaintStyle = DevExpress.ExpressApp.Templates.ActionItemPaintStyle.CaptionAndImage;
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_BBFX_SingleChoiceAction.SelectionDependencyType = DevExpress.ExpressApp.Actions.SelectionDependencyType.RequireSingleObject;
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_BBFX_SingleChoiceAction.Shortcut = null;
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_BBFX_SingleChoiceAction.Tag = null;
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_BBFX_SingleChoiceAction.TargetObjectsCriteria = null;
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_BBFX_SingleChoiceAction.TargetViewId = null;
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_BBFX_SingleChoiceAction.ToolTip = null;
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_BBFX_SingleChoiceAction.TypeOfView = null;
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_BBFX_SingleChoiceAction.Execute += new DevExpress.ExpressApp.Actions.SingleChoiceActionExecuteEventHandler(this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_BBFX_SingleChoiceAction_Execute);
            // 
            // ZPPUBAUDZJBB_SearchClass_WS_DVVC_RQYS_SimpleAction
            // 
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_RQYS_SimpleAction.Caption = "重新运算";
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_RQYS_SimpleAction.Category = "ZPTool4";
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_RQYS_SimpleAction.ConfirmationMessage = null;
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_RQYS_SimpleAction.Id = "ZPPUBAUDZJBB_SearchClass_WS_DVVC_RQYS_SimpleAction";
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_RQYS_SimpleAction.ImageName = "计算7";
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_RQYS_SimpleAction.PaintStyle = DevExpress.ExpressApp.Templates.ActionItemPaintStyle.CaptionAndImage;
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_RQYS_SimpleAction.Shortcut = null;
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_RQYS_SimpleAction.Tag = null;
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_RQYS_SimpleAction.TargetObjectsCriteria = null;
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_RQYS_SimpleAction.TargetViewId = "";
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_RQYS_SimpleAction.ToolTip = null;
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_RQYS_SimpleAction.TypeOfView = typeof(DevExpress.ExpressApp.View);
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_RQYS_SimpleAction.Execute += new DevExpress.ExpressApp.Actions.SimpleActionExecuteEventHandler(this.ZPPUBAUDZJBB_SearchClass_DVVC_RQYS_SimpleAction_Execute);
            // 
            // ZPPUBAUDZJBB_SearchClass_WS_DVVC_ZSBB_SimpleAction
            // 
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_ZSBB_SimpleAction.Caption = "生成正式报表";
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_ZSBB_SimpleAction.Category = "ZPTool5";
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_ZSBB_SimpleAction.ConfirmationMessage = null;
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_ZSBB_SimpleAction.Id = "ZPPUBAUDZJBB_SearchClass_WS_DVVC_ZSBB_SimpleAction";
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_ZSBB_SimpleAction.ImageName = "excel2";
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_ZSBB_SimpleAction.PaintStyle = DevExpress.ExpressApp.Templates.ActionItemPaintStyle.CaptionAndImage;
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_ZSBB_SimpleAction.Shortcut = null;
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_ZSBB_SimpleAction.Tag = null;
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_ZSBB_SimpleAction.TargetObjectsCriteria = null;
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_ZSBB_SimpleAction.TargetViewId = "";
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_ZSBB_SimpleAction.ToolTip = null;
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_ZSBB_SimpleAction.TypeOfView = typeof(DevExpress.ExpressApp.View);
            this.ZPPUBAUDZJBB_SearchClass_WS_DVVC_ZSBB_SimpleAction.Execute += new DevExpress.ExpressApp.Actions.SimpleActionExecuteEventHandler(this.ZPPUBAUDZJBB_SearchClass_DVVC_ZSBB_SimpleAction_Execute);
            // 
            // ZPPUBAUDZJBB_SearchClass_WS_DVVC
            // 
            this.TargetViewType = DevExpress.ExpressApp.ViewType.DetailView;
            this.TypeOfView = typeof(DevExpress.ExpressApp.DetailView);
        }
    }
}
