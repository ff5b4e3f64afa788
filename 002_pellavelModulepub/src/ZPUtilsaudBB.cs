/*
 * Static helpers for an XAF/XPO audit module. They keep report lines (AuditReport) under a search
 * object (ZPPUBAUDZJBB_SearchClass) for each book and period, fill those lines from templates,
 * grade and rank them, and show check or comparison views built from them. Search objects are
 * found with criteria strings formatted from shared GVar.SVar state: the current DBCWCX Oid, the
 * current account book, and the book's end year and month. Several paths create a missing search
 * object, commit it, rebuild its lines from the book's report template master and then run
 * ZPUtilsaudBBCal.ZJBB_DoRecal twice, first 重新运算 and then 仅确认期初修改. Most methods open their own
 * object space or unit of work and commit there, so objects passed in are fetched again by Oid
 * instead of being edited directly. The trial-balance and prior-year views use rows placed only in
 * a CollectionSource, and this code never commits them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Xpo;
using DevExpress.ExpressApp.Xpo;
using DevExpress.Data;
using DevExpress.Utils;

using DevExpress.Persistent.Validation;
using DevExpress.Data.Filtering;
using DevExpress.Persistent.Base;
using DevExpress.Xpo.DB;

using System.IO;
using SpreadsheetGear;
using DevExpress.ExpressApp;




using System.Collections.Generic;
using System.Linq;
using DevExpress.Xpo;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.Xpo.DB;
using pellavel.Module.Public;


namespace pellavel.Module.pub
{
    /// <summary>
    /// Holds no state of its own; every member is static and reads shared settings from GVar.SVar.
    /// </summary>
    public class ZPUtilsaudBB
    {
        /// <summary>
        /// Doubles each single quote so a value can sit inside a quoted literal of a criteria
        /// string; for example a'b becomes a''b. Null comes back as null and an empty string stays
        /// empty.
        /// </summary>
        private static string EscapeCriteriaValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Turns a template selection into two strings and hands both to the overload below: a key
        /// that joins Year, HY1 to HY5 and Name with underscores, and a criteria string. Empty
        /// fields still take their slot in the key, so Year 1 with only HY1 A and Name B gives
        /// 1_A_____B, while the criteria names only the fields that have a value.
        /// </summary>
        public static void Read_ZPPUBReportTPLJXPJ(ZPPUBReportTPLSel impZPPUBReportTPLSel, ZPPUBAUDZJBB_SearchClass impZPPUBAUDZJBB_SearchClass)
        {
            // Nothing is read or written when ZPTestObjNull reports the selection as missing.
            if (ZPUtilsCore.ZPTestObjNull(impZPPUBReportTPLSel)) { return; }
            string HY = string.Format("{0}_{1}_{2}_{3}_{4}_{5}_{6}", impZPPUBReportTPLSel.Year, impZPPUBReportTPLSel.HY1, impZPPUBReportTPLSel.HY2, impZPPUBReportTPLSel.HY3, impZPPUBReportTPLSel.HY4, impZPPUBReportTPLSel.HY5, impZPPUBReportTPLSel.Name);
            string criteriastr = string.Empty;
            // The year clause is always present and unquoted, so the master's year is compared as
            // a number; each further clause is quoted after escaping and added through
            // ZPAndStrCriteria, whose result replaces criteriastr each time.
            criteriastr = ZPUtilsFilter.ZPAndStrCriteria(criteriastr, "ZPPUBReportTPLJXPJMaster.Year=" + impZPPUBReportTPLSel.Year);
            if (!string.IsNullOrEmpty(impZPPUBReportTPLSel.HY1)) { criteriastr = ZPUtilsFilter.ZPAndStrCriteria(criteriastr, "HY1='" + EscapeCriteriaValue(impZPPUBReportTPLSel.HY1) + "'"); }
            if (!string.IsNullOrEmpty(impZPPUBReportTPLSel.HY2)) { criteriastr = ZPUtilsFilter.ZPAndStrCriteria(criteriastr, "HY2='" + EscapeCriteriaValue(impZPPUBReportTPLSel.HY2) + "'"); }
            if (!string.IsNullOrEmpty(impZPPUBReportTPLSel.HY3)) { criteriastr = ZPUtilsFilter.ZPAndStrCriteria(criteriastr, "HY3='" + EscapeCriteriaValue(impZPPUBReportTPLSel.HY3) + "'"); }
            if (!string.IsNullOrEmpty(impZPPUBReportTPLSel.HY4)) { criteriastr = ZPUtilsFilter.ZPAndStrCriteria(criteriastr, "HY4='" + EscapeCriteriaValue(impZPPUBReportTPLSel.HY4) + "'"); }
            if (!string.IsNullOrEmpty(impZPPUBReportTPLSel.HY5)) { criteriastr = ZPUtilsFilter.ZPAndStrCriteria(criteriastr, "HY5='" + EscapeCriteriaValue(impZPPUBReportTPLSel.HY5) + "'"); }
            if (!string.IsNullOrEmpty(impZPPUBReportTPLSel.Name)) { criteriastr = ZPUtilsFilter.ZPAndStrCriteria(criteriastr, "Name='" + EscapeCriteriaValue(impZPPUBReportTPLSel.Name) + "'"); }
            // The overload below stores the key in HY and the criteria in HYOid on the search
            // object before grading.
            ZPUtilsaudBB.Read_ZPPUBReportTPLJXPJ(HY, criteriastr, impZPPUBAUDZJBB_SearchClass);
        }

        /// <summary>
        /// Grades the 经营状态 lines of a search object against the threshold rows that criteriastr
        /// selects, and stores a grade, a benchmark and a memo on each matched line. Lines are
        /// matched to threshold rows by trimmed text: the line's Name against the row's XM. The
        /// search object is fetched again into a fresh object space, so the caller's instance is
        /// not the one edited, and the single commit at the end saves every change.
        /// </summary>
        public static void Read_ZPPUBReportTPLJXPJ(string HY, string criteriastr,    ZPPUBAUDZJBB_SearchClass impZPPUBAUDZJBB_SearchClass)
        {
            IObjectSpace os = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
            // Rebinds the parameter to this object space's copy; HY and HYOid set below belong to
            // that copy and are saved together with the grades.
            impZPPUBAUDZJBB_SearchClass = os.GetObjectByKey<ZPPUBAUDZJBB_SearchClass>(impZPPUBAUDZJBB_SearchClass.Oid);
            impZPPUBAUDZJBB_SearchClass.HY = HY;
            impZPPUBAUDZJBB_SearchClass.HYOid = criteriastr;
            Dictionary<string, AuditReport> dict = new Dictionary<string, AuditReport>();
            string tmpkey = string.Empty;
            string tmpMemo = string.Empty;
            // Only lines whose template type is 经营状态 and whose Name is not empty are indexed. When
            // two lines share a trimmed Name, the first one in the collection keeps the key.
            foreach (AuditReport tmpobj2 in impZPPUBAUDZJBB_SearchClass.SearchClassResultZBFX)
            {
                if (string.IsNullOrEmpty(tmpobj2.Name)) { continue; }
                if (tmpobj2.ZPPUBReportTPL.ReportZBType != EnumReportZBType.经营状态) { continue; }
                tmpkey = tmpobj2.Name.Trim();
                if (!dict.ContainsKey(tmpkey))
                {
                    dict.Add(tmpkey, tmpobj2);
                }
            }
            //从整体财务绩效评价指标词典中取数据
            foreach (ZPPUBReportTPLJXPJ tmpobj1 in new XPCollection<ZPPUBReportTPLJXPJ>(((XPObjectSpace)os).Session, CriteriaOperator.Parse(criteriastr, new object[] { })))
            {
                // Threshold rows with an empty XM are skipped, and a row whose XM matches no
                // indexed line changes nothing. A line that no row matches keeps whatever grade,
                // memo and HYPJZ it already had.
                if (string.IsNullOrEmpty(tmpobj1.XM)) { continue; }
                tmpkey = tmpobj1.XM.Trim();
                if (dict.ContainsKey(tmpkey))
                {
                    AuditReport tmpobj2 = dict[tmpkey];
                    // A line marked 绩效评价 is reset instead of graded: its memo becomes empty, its
                    // grade becomes 空, and HYPJZ is left as it was.
                    if (tmpobj2.ReportXMSX == EnumReportXMSX.绩效评价) { tmpobj2.ReMark = ""; tmpobj2.JXPJJL = EnumJXPJJL.空; continue; }
                    bool DoFlag = true;  //正逆向标志

                    //逆向指查指
                    if (tmpobj1.YXZ1 < tmpobj1.YXZ2) { DoFlag = false; }
                    EnumJXPJJL ny = EnumJXPJJL.空;
                    // The value graded is the line's QMWS. ZypjzOut becomes the threshold of the
                    // tier reached, or YXZ5 for the last tier.
                    decimal ZypjzValue = tmpobj2.QMWS; decimal ZypjzOut = 0;
                    if (DoFlag)
                    {
                        // Thresholds are tried from best to worst and the first one met wins, the
                        // tiers named as in the memo below; anything below YXZ4 gives 较差 with YXZ5
                        // as its benchmark. For example, with thresholds 20, 15, 10, 5, 0 a value of
                        // 12 gives 平均 with HYPJZ 10, 7 gives 较低 with HYPJZ 5, and 3 gives 较差 with
                        // HYPJZ 0.
                        if (ZypjzValue >= tmpobj1.YXZ1)
                        {
                            ny = EnumJXPJJL.优秀;
                            ZypjzOut = tmpobj1.YXZ1;
                        }
                        else if (ZypjzValue >= tmpobj1.YXZ2)
                        {
                            ny = EnumJXPJJL.良好;
                            ZypjzOut = tmpobj1.YXZ2;
                        }
                        else if (ZypjzValue >= tmpobj1.YXZ3)
                        {
                            ny = EnumJXPJJL.平均;
                            ZypjzOut = tmpobj1.YXZ3;
                        }
                        else if (ZypjzValue >= tmpobj1.YXZ4)
                        {
                            ny = EnumJXPJJL.较低;
                            ZypjzOut = tmpobj1.YXZ4;
                        }
                        else
                        {
                            ny = EnumJXPJJL.较差;
                            ZypjzOut = tmpobj1.YXZ5;
                        }
                    }
                    else
                    {
                        // Reversed scale. With thresholds 1, 2, 3, 4, 5 a value of 2.5 gives 平均
                        // with HYPJZ 3, 3.5 gives 较低 with HYPJZ 4, and 6 gives 较差 with HYPJZ 5.
                        if (ZypjzValue <= tmpobj1.YXZ1)
                        {
                            ny = EnumJXPJJL.优秀;
                            ZypjzOut = tmpobj1.YXZ1;
                        }
                        else if (ZypjzValue <= tmpobj1.YXZ2)
                        {
                            ny = EnumJXPJJL.良好;
                            ZypjzOut = tmpobj1.YXZ2;
                        }
                        else if (ZypjzValue <= tmpobj1.YXZ3)
                        {
                            ny = EnumJXPJJL.平均;
                            ZypjzOut = tmpobj1.YXZ3;
                        }
                        else if (ZypjzValue <= tmpobj1.YXZ4)
                        {
                            ny = EnumJXPJJL.较低;
                            ZypjzOut = tmpobj1.YXZ4;
                        }
                        else
                        {
                            ny = EnumJXPJJL.较差;
                            ZypjzOut = tmpobj1.YXZ5;
                        }
                    }
                    // The memo lists all five thresholds whichever tier was reached; for the
                    // forward example above it reads 优秀:20 良好:15 平均:10 较低:5 较差:0.
                    tmpMemo = "优秀:" + tmpobj1.YXZ1 + " 良好:" + tmpobj1.YXZ2 + " 平均:" + tmpobj1.YXZ3 + " 较低:" + tmpobj1.YXZ4 + " 较差:" + tmpobj1.YXZ5;
                    tmpobj2.ReMark = tmpMemo;
                    tmpobj2.HYPJZ = ZypjzOut;
                    tmpobj2.JXPJJL = ny;
                }
            }
            // Saves the search object's HY and HYOid together with every graded line in one
            // transaction.
            os.CommitChanges();

        }




        /// <summary>
        /// Finds the document link of one template item for the current DBCWCX, the current account
        /// book and the given year and month, creating the link when it is absent. It then opens
        /// the attached file, if there is one, through DocFileData_DisPro in Excel mode. An empty
        /// Guid returns at once.
        /// </summary>
        public static void MakeHYBBZPPUBGZDGTPLItem(Guid impZPPUBGZDGTPLItem, ushort impNian, ushort impYue)
        {
            if (impZPPUBGZDGTPLItem == Guid.Empty) { return; }

            IObjectSpace tmpObjectSpace = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
            // The Guid values are formatted into quoted literals, while year and month go in as
            // plain numbers.
            string criteriastr = string.Format("ZPPUBDBCWCX='{0}' && ZPAUDAccountBookOid='{1}' && End_Year={2} && End_Month={3} && ZPPUBGZDGTPLItem.Oid='{4}' ", GVar.SVar.CurrentZPPUBDBCWCXOid, GVar.SVar.CurrentZPAUDAccountBookOid, impNian, impYue, impZPPUBGZDGTPLItem);
            AuditDocumentLink tmpZPPUBAUDHYBBitem = tmpObjectSpace.FindObject<AuditDocumentLink>(CriteriaOperator.Parse(criteriastr, new object[] { }));
            if (tmpZPPUBAUDHYBBitem == null)
            {
                // A new link receives only the item, year and month here before UpdateMasterMember
                // runs. SetRefreshTable is called with the link type before those fields are set.
                tmpZPPUBAUDHYBBitem = tmpObjectSpace.CreateObject<AuditDocumentLink>();
                ZPUtilsCore.SetRefreshTable(typeof(AuditDocumentLink));
                tmpZPPUBAUDHYBBitem.ZPPUBGZDGTPLItem = tmpObjectSpace.GetObjectByKey<ZPPUBGZDGTPLItem>(impZPPUBGZDGTPLItem);
                tmpZPPUBAUDHYBBitem.End_Year = impNian;
                tmpZPPUBAUDHYBBitem.End_Month = impYue;
                tmpZPPUBAUDHYBBitem.UpdateMasterMember();
            }
            // The commit runs in both branches, so a link that was found is saved unchanged and a
            // new one is stored before its file is read.
            tmpObjectSpace.CommitChanges();
            // A link whose File is null ends the method without opening anything; a newly created
            // link reaches this point too.
            ZPPUBDocFileData tmpFile = tmpZPPUBAUDHYBBitem.File;
            if (tmpFile != null)
            {
                ZPUtilsDGFile.DocFileData_DisPro(tmpObjectSpace, tmpFile, EnumXAFWin.Excel);
            }

        }
        /// <summary>
        /// Returns the search object for the given book, year and month under the current DBCWCX,
        /// building it when absent. A new object gets one AuditReport for each template row of the
        /// book group's report master. It is committed with CommitTransaction on the given session
        /// and then recalculated by the two ZJBB_DoRecal passes. An object that already exists is
        /// returned as found, without recalculation.
        /// </summary>
        public static ZPPUBAUDZJBB_SearchClass FindOrCreateAuditSearch(Session impSession, Guid impZPAUDAccountBook, ushort Year, ushort Month)
        {
            // Without a session, one is taken from a fresh object space, and the returned object
            // then lives in that session.
            if (impSession == null) { impSession = ((XPObjectSpace)ZpmainRemoteClient.ZPApplication.CreateObjectSpace()).Session; }
            string criteriastr = string.Format("ZPPUBDBCWCX='{0}' && ZPAUDAccountBookOid='{1}'  && End_Year={2} && End_Month={3} ", GVar.SVar.CurrentZPPUBDBCWCXOid, impZPAUDAccountBook, Year, Month);
            ZPPUBAUDZJBB_SearchClass ff = impSession.FindObject<ZPPUBAUDZJBB_SearchClass>(CriteriaOperator.Parse(criteriastr, new object[] { }));
            if (ff == null)
            {
                ff = new ZPPUBAUDZJBB_SearchClass(impSession);
                ZPAUDAccountBook ab = impSession.GetObjectByKey<ZPAUDAccountBook>(impZPAUDAccountBook);
                ff.ZPAUDAccountBookOid = impZPAUDAccountBook.ToString();
                // The report master comes from the group that AuditUtils.Get_ZPPUBMBGroup returns
                // for the book loaded just above; its Oid limits the templates to that master.
                string MBGrop = "ZPPUBReportTPLMaster.Oid='" + AuditUtils.Get_ZPPUBMBGroup(ab).ZPPUBReportTPLMaster.Oid.ToString() + "'";
                XPCollection<ZPPUBReportTPL> tmpde = new XPCollection<ZPPUBReportTPL>(impSession, CriteriaOperator.Parse(MBGrop, new object[] { }));
                ff.End_Year = Year;
                ff.End_Month = Month;
                ff.KJQJMode = AuditCutoffMode.指定日期;
                foreach (ZPPUBReportTPL tpl in tmpde)
                {
                    // Each new line copies Kmmc and HYPJZ from its template and points back to the
                    // new search object.
                    new AuditReport(impSession)
                    {
                        ZPPUBReportTPL = tpl,
                        Kmmc = tpl.Kmmc,
                        HYPJZ = tpl.HYPJZ,
                        ZPPUBAUDZJBB_SearchClass = ff,
                    };
                }
                // The lines and the search object have to be stored before the recalculation
                // passes run against them.
                impSession.CommitTransaction();
                bool CalRate_IsShowQM = true;
                 // The 重新运算 pass runs first and the 仅确认期初修改 pass second. Both pass true as
                 // CalRate_IsShowQM and false as the last argument.
                 ZPUtilsaudBBCal.ZJBB_DoRecal( EnumYSMode.重新运算, ff, CalRate_IsShowQM,false);
                 ZPUtilsaudBBCal.ZJBB_DoRecal(EnumYSMode.仅确认期初修改, ff, CalRate_IsShowQM,false);
            }
            return ff;
        }

        /// <summary>
        /// Prepares the annual search object of the current book for its end year and month,
        /// searches it, optionally recalculates it, and optionally opens it in a detail view. A
        /// book whose group has no subject template master stops with an error message before any
        /// search object is touched.
        /// </summary>
        public static void OpenSC_HYBBSC_Pro(ShowViewParameters showViewParameters,bool recalBZ,string detailViewID)
        {
            IObjectSpace tmpObjectSpace = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
            ZPAUDAccountBook tmpZPAUDAccountBook = tmpObjectSpace.GetObjectByKey<ZPAUDAccountBook>(GVar.SVar.CurrentZPAUDAccountBookOid);
            // Without a current book nothing happens.
            if (tmpZPAUDAccountBook == null) { return; }
            if (AuditUtils.Get_ZPPUBMBGroup(tmpZPAUDAccountBook).ZPPUBSubjectTPLMaster == null || AuditUtils.Get_ZPPUBMBGroup(tmpZPAUDAccountBook).ZPPUBSubjectTPLMaster.Oid == Guid.Empty)
            {
                ZPUtilsCore.ShowErrMsg("请先执行【工作模版组合】，选择“对应科目对照模版”");
                return;
            }
            // The object-space overload below finds the annual object for the end year, or else
            // builds it, rebuilds its lines and recalculates it.
            ZPPUBAUDZJBB_SearchClass tmpZPPUBMBGroup = Get_ZPPUBAUDZJBB_SearchClass(tmpObjectSpace, GVar.SVar.ZPAUDAccountEndYear);
            if (tmpZPPUBMBGroup == null)
            {
                tmpZPPUBMBGroup = tmpObjectSpace.CreateObject<ZPPUBAUDZJBB_SearchClass>();
                tmpZPPUBMBGroup.ZPAUDAccountBookOid = GVar.SVar.CurrentZPAUDAccountBookOid.ToString();
                tmpZPPUBMBGroup.KJQJMode = AuditCutoffMode.年度最后一个会计期;
                tmpZPPUBMBGroup.ZPPUBReportTPLMaster = tmpObjectSpace.GetObjectByKey<ZPPUBReportTPLMaster>(AuditUtils.Get_ZPPUBMBGroup(tmpZPAUDAccountBook).ZPPUBReportTPLMaster.Oid);
            }
            // Year and month are set on every call, so a reused object always points at the book's
            // current end period before the search runs.
            tmpZPPUBMBGroup.End_Year = GVar.SVar.ZPAUDAccountEndYear;
            tmpZPPUBMBGroup.End_Month = GVar.SVar.ZPAUDAccountEndMonth;
            // The commit stores the period before DoSearch runs on the object.
            tmpObjectSpace.CommitChanges();
            tmpZPPUBMBGroup.DoSearch();
            //判断是否计算年初，年末，当期数
            if (recalBZ)
            {
                // When recalculating, the show flag comes from ISSBNCQM on the sign class read in
                // this object space's session, whereas the creation paths elsewhere in this class
                // pass true.
                bool CalRate_IsShowQM = ZPUtilsCore.Get_ZPPUBSignClass(((XPObjectSpace)tmpObjectSpace).Session).ISSBNCQM;
                ZPUtilsaudBBCal.ZJBB_DoRecal(EnumYSMode.重新运算, tmpZPPUBMBGroup, CalRate_IsShowQM, false);
                ZPUtilsaudBBCal.ZJBB_DoRecal(EnumYSMode.仅确认期初修改, tmpZPPUBMBGroup, CalRate_IsShowQM, false);
            }
            if (!string.IsNullOrEmpty(detailViewID))
            {
                bool tmpisNew = false;
                // Without caller parameters, this method creates its own and shows the view itself
                // at the end. With caller parameters, the view is only placed into them.
                if (showViewParameters == null) { showViewParameters = new ShowViewParameters(); tmpisNew = true; }
                // The detail view uses the same object space, so the user edits the committed
                // search object in place.
                showViewParameters.CreatedView = ZpmainRemoteClient.ZPApplication.CreateDetailView(tmpObjectSpace, detailViewID, true, tmpZPPUBMBGroup);
                // ZPPopupDVView runs before the view is switched to edit mode.
                XafUtils.ZPPopupDVView(showViewParameters);
                ((DetailView)showViewParameters.CreatedView).ViewEditMode = DevExpress.ExpressApp.Editors.ViewEditMode.Edit;
                if (tmpisNew) { ZpmainRemoteClient.ZPApplication.ShowViewStrategy.ShowView(showViewParameters, new ShowViewSource(null, null)); }


            }

        }













        /// <summary>
        /// Builds or refreshes one AuditReportRatio row for each line of one statement of a search
        /// object, storing opening and closing amounts and each line's percentage of a total line,
        /// and then ranks the ratio rows in three ways. criteriastr selects the ratio rows that
        /// belong to this run; it is used both to find rows to reuse and to reload them for
        /// ranking. impobj is the search object's Oid, read in the given object space or a new one.
        /// </summary>
        public static void ReportZYXcal(bool delbz, IObjectSpace tmpObjectSpace, EnumReportType reportType, Guid impobj, string criteriastr,bool SDHBZ)
        {
            if (tmpObjectSpace == null) { tmpObjectSpace = ZpmainRemoteClient.ZPApplication.CreateObjectSpace(); }
            XPCollection Dic = new XPCollection(((XPObjectSpace)tmpObjectSpace).Session, typeof(AuditReportRatio), CriteriaOperator.Parse(criteriastr, new object[] { }));

            // With delbz, the matching ratio rows are deleted and the deletion is committed before
            // the lookup by template below is built.
            if (delbz)
            {
                ((XPObjectSpace)tmpObjectSpace).Session.Delete(Dic);
                tmpObjectSpace.CommitChanges();
            }

            XPCollection<AuditReport> temXPCollection;
            AuditReport TmpQFXZJ = null;
            AuditReport TmpSFXZJ = null;
            // Maps each template to its ratio row so an existing row is updated in place; when two
            // rows share a template, the first one found is kept.
            Dictionary<ZPPUBReportTPL, AuditReportRatio> diction = new Dictionary<ZPPUBReportTPL, AuditReportRatio>();
            foreach (AuditReportRatio tmp in Dic)
            {
                if (tmp.ZPPUBReportTPL == null || tmp.ZPPUBReportTPL.Oid == Guid.Empty) { return; }
                if (!diction.ContainsKey(tmp.ZPPUBReportTPL))
                {
                    diction.Add(tmp.ZPPUBReportTPL, tmp);
                }
            }
            // The search object is read in the same session as the ratio rows, so new rows can
            // point at it.
            ZPPUBAUDZJBB_SearchClass tmp11 = ((XPObjectSpace)tmpObjectSpace).Session.GetObjectByKey<ZPPUBAUDZJBB_SearchClass>(impobj);
            // Report type Z reads the ZC lines, S reads the LR lines, and any other report type
            // reads the XJLL lines.
            if (reportType == EnumReportType.Z)
            {
                temXPCollection = tmp11.SearchClassResultZC;
            }
            else if (reportType == EnumReportType.S)
            {
                temXPCollection = tmp11.SearchClassResultLR;
            }
            else
            {
                temXPCollection = tmp11.SearchClassResultXJLL;
            }

            // Finds the total lines used as denominators. 资产总计 and the operating or investing
            // cash-flow net lines set the first total; 负债和所有者权益总计 and the financing net line set
            // the second. When several lines match, the last one in the collection wins.
            foreach (AuditReport tmp in temXPCollection )
            {
                if (tmp.ZPPUBReportTPL != null)
                {
                    if (tmp.ZPPUBReportTPL.ReportXMZC == EnumReportXMZC.资产总计)
                    {
                        TmpQFXZJ = tmp;
                    }
                    else if (tmp.ZPPUBReportTPL.ReportXMZC == EnumReportXMZC.负债和所有者权益总计)
                    {
                        TmpSFXZJ = tmp;
                    }
                    else if (tmp.ZPPUBReportTPL.ReportXMZC == EnumReportXMZC.经营活动产生的现金流量净额)
                    {
                        TmpQFXZJ = tmp;
                    }
                    else if (tmp.ZPPUBReportTPL.ReportXMZC == EnumReportXMZC.投资活动产生的现金流量净额)
                    {
                        TmpQFXZJ = tmp;
                    }
                    else if (tmp.ZPPUBReportTPL.ReportXMZC == EnumReportXMZC.筹资活动产生的现金流量净额)
                    {
                        TmpSFXZJ = tmp;
                    }

                }
            }

            foreach (AuditReport tmp in temXPCollection )
            {
                if (tmp.ZPPUBReportTPL == null || tmp.ZPPUBReportTPL.Oid == Guid.Empty) { return; }
                //判断是否以存在相同代码
                AuditReportRatio rr = null;
                if (!diction.ContainsKey(tmp.ZPPUBReportTPL))
                {
                    // A new ratio row is created in the object space and added to the lookup, so a
                    // later line with the same template reuses it.
                    rr = tmpObjectSpace.CreateObject<AuditReportRatio>();
                    rr.ZPPUBAUDZJBB_SearchClass = tmp11;
                    diction.Add(tmp.ZPPUBReportTPL, rr);
                }
                else
                {
                    rr = diction[tmp.ZPPUBReportTPL];
                }
                rr.ZPPUBReportTPL = tmp.ZPPUBReportTPL;
                // SDHBZ picks the OK amounts and otherwise the WS amounts. SNS takes the opening
                // figure and BNS the closing one, and the percentages below divide the same kind
                // of figure.
                if (SDHBZ)
                {
                    rr.SNS = tmp.NCOK;
                    rr.BNS = tmp.QMOK;
                }
                else
                {
                    rr.SNS = tmp.NCWS;
                    rr.BNS = tmp.QMWS;
                }

                // Lines whose SeqId comes before the first total are shares of it. For example,
                // with a total of 500 and a line of 50, the percentage is 50 * 100 / 500 = 10. A
                // zero total leaves the percentage as it was.
                if (TmpQFXZJ != null)
                {
                    if (tmp.SeqId < TmpQFXZJ.SeqId)
                    {
                        if (SDHBZ)
                        {
                            if (ZPUtils.ZPTestNOJE00(TmpQFXZJ.NCOK)) { rr.SNSBFB = tmp.NCOK * 100 / TmpQFXZJ.NCOK; }
                            if (ZPUtils.ZPTestNOJE00(TmpQFXZJ.QMOK)) { rr.BNSBFB = tmp.QMOK * 100 / TmpQFXZJ.QMOK; }
                        }
                        else
                        {
                            if (ZPUtils.ZPTestNOJE00(TmpQFXZJ.NCWS)) { rr.SNSBFB = tmp.NCWS * 100 / TmpQFXZJ.NCWS; }
                            if (ZPUtils.ZPTestNOJE00(TmpQFXZJ.QMWS)) { rr.BNSBFB = tmp.QMWS * 100 / TmpQFXZJ.QMWS; }
                        }

                    }
                }
                // When both totals exist, lines after the first total are shares of the second,
                // and a line with the first total's own SeqId gets no share in either branch. When
                // only the second total exists, lines before it are shares of it.
                if (TmpSFXZJ != null)
                {
                    if (TmpQFXZJ != null)
                    {
                        if (tmp.SeqId > TmpQFXZJ.SeqId)
                        {
                            if (SDHBZ)
                            {
                                if (ZPUtils.ZPTestNOJE00(TmpSFXZJ.NCOK)) { rr.SNSBFB = tmp.NCOK * 100 / TmpSFXZJ.NCOK; }
                                if (ZPUtils.ZPTestNOJE00(TmpSFXZJ.QMOK)) { rr.BNSBFB = tmp.QMOK * 100 / TmpSFXZJ.QMOK; }
                            }
                            else
                            {
                                if (ZPUtils.ZPTestNOJE00(TmpSFXZJ.NCWS)) { rr.SNSBFB = tmp.NCWS * 100 / TmpSFXZJ.NCWS; }
                                if (ZPUtils.ZPTestNOJE00(TmpSFXZJ.QMWS)) { rr.BNSBFB = tmp.QMWS * 100 / TmpSFXZJ.QMWS; }
                            }
                        }
                    }
                    else
                    {
                        if (tmp.SeqId < TmpSFXZJ.SeqId)
                        {
                            if (SDHBZ)
                            {
                                if (ZPUtils.ZPTestNOJE00(TmpSFXZJ.NCOK)) { rr.SNSBFB = tmp.NCOK * 100 / TmpSFXZJ.NCOK; }
                                if (ZPUtils.ZPTestNOJE00(TmpSFXZJ.QMOK)) { rr.BNSBFB = tmp.QMOK * 100 / TmpSFXZJ.QMOK; }
                            }
                            else
                            {
                                if (ZPUtils.ZPTestNOJE00(TmpSFXZJ.NCWS)) { rr.SNSBFB = tmp.NCWS * 100 / TmpSFXZJ.NCWS; }
                                if (ZPUtils.ZPTestNOJE00(TmpSFXZJ.QMWS)) { rr.BNSBFB = tmp.QMWS * 100 / TmpSFXZJ.QMWS; }
                            }

                        }
                    }
                }



            }
            // Amounts and shares are committed before the ratio rows are reloaded, so the ranking
            // below sees the stored values.
            tmpObjectSpace.CommitChanges();

            int segcount = 1;
            // Reloads the same rows and sorts them by the absolute value of BNSBFB, largest first.
            Dic = new XPCollection(((XPObjectSpace)tmpObjectSpace).Session, typeof(AuditReportRatio), CriteriaOperator.Parse(criteriastr, new object[] { }));
            SortingCollection csort = new SortingCollection(); csort.Add(new SortProperty("abs(" + "BNSBFB" + ")", DevExpress.Xpo.DB.SortingDirection.Descending));
            Dic.Sorting = csort;
            // Only rows of kind 类 with a non-zero value are ranked; they get 1, 2, 3 and so on in
            // sort order up to 20, and every other row gets NOSEG. segcount grows only on a ranked
            // row, so skipped rows do not use up a rank. With 25 such rows, the first 20 get ranks
            // 1 to 20 and the last 5 get NOSEG.
            foreach (AuditReportRatio tmp in Dic)
            {
                if ((segcount > 20) || (tmp.ReportXMSX != EnumReportXMSX.类) || (ZPUtils.ZPTestJE00(tmp.BNSBFB)))
                {
                    tmp.QZQMax = EnumAudZLQMax.NOSEG;
                    continue;
                }
                tmp.QZQMax = (EnumAudZLQMax)segcount;
                segcount++;
            }
            // The same ranking is repeated on abs(CY) into ZJQMax, starting again from 1;
            // replacing Sorting on the existing collection reorders it.
            segcount = 1;
            csort.Clear(); csort.Add(new SortProperty("abs(" + "CY" + ")", DevExpress.Xpo.DB.SortingDirection.Descending));
            Dic.Sorting = csort;
            foreach (AuditReportRatio tmp in Dic)
            {
                if ((segcount > 20) || (tmp.ReportXMSX != EnumReportXMSX.类) || (ZPUtils.ZPTestJE00(tmp.CY)))
                {
                    tmp.ZJQMax = EnumAudZLQMax.NOSEG;
                    continue;
                }
                tmp.ZJQMax = (EnumAudZLQMax)segcount;
                segcount++;
            }
            // This commit saves the first two rankings; the commit at the end saves the third.
            tmpObjectSpace.CommitChanges();

            // The third ranking, on abs(CYBFB), is written to ZJBLQMax.
            segcount = 1;
            csort.Clear(); csort.Add(new SortProperty("abs(" + "CYBFB" + ")", DevExpress.Xpo.DB.SortingDirection.Descending));
            Dic.Sorting = csort;
            foreach (AuditReportRatio tmp in Dic)
            {
                if ((segcount > 20) || (tmp.ReportXMSX != EnumReportXMSX.类) || (ZPUtils.ZPTestJE00(tmp.CYBFB)))
                {
                    tmp.ZJBLQMax = EnumAudZLQMax.NOSEG;
                    continue;
                }
                tmp.ZJBLQMax = (EnumAudZLQMax)segcount;
                segcount++;
            }
            tmpObjectSpace.CommitChanges();

        }


        /// <summary>
        /// 根据报表模版，生成报表
        /// </summary>
        public static void RebuildReportLines(bool delbz, ZPPUBAUDZJBB_SearchClass impobj )
        {

            // Works in its own UnitOfWork over the data layer of a fresh object space. impobj is
            // used only for its Oid and the search object is fetched again inside the unit, so
            // impobj must already be stored. The deletion, the new lines and the search object's
            // changes all go out in the one commit in finally.
            string tmpcriteri = string.Empty;
            UnitOfWork tmpUnitOfWork = new UnitOfWork(((XPObjectSpace)ZpmainRemoteClient.ZPApplication.CreateObjectSpace()).Session.DataLayer);
            ZPAUDAccountBook tmpZPAUDAccountBook = AuditUtils.Get_ZPAUDAccountBook();
            // With delbz, every AuditReport that points at the search object is deleted, so the
            // template rows replace them. Without it, the new lines are added beside any lines
            // that already exist.
            if (delbz)
            {
                tmpcriteri = "ZPPUBAUDZJBB_SearchClass='" + impobj.Oid.ToString() + "'";
                XPCollection tmpXPCollection = new XPCollection(tmpUnitOfWork, typeof(AuditReport), CriteriaOperator.Parse(tmpcriteri, new object[] { }));
                tmpUnitOfWork.Delete(tmpXPCollection);
            }
            try
            {
                ZPPUBAUDZJBB_SearchClass tmpZPPUBAUDZJBB_SearchClass = tmpUnitOfWork.GetObjectByKey<ZPPUBAUDZJBB_SearchClass>(impobj.Oid);

                // Each rebuild resets CalBZ and stamps CreateDate with the local time.
                tmpZPPUBAUDZJBB_SearchClass.CalBZ = false;
                tmpZPPUBAUDZJBB_SearchClass.CreateDate =System.DateTime.Now;
                ZPPUBReportTPLMaster ttppzj= tmpZPPUBAUDZJBB_SearchClass.ZPPUBReportTPLMaster;
                // A search object without its own report master falls back to the master of the
                // current book's group; that fallback is not written back to the object.
                if (ttppzj==null )
                {
                    ttppzj = tmpUnitOfWork.GetObjectByKey<ZPPUBReportTPLMaster>(AuditUtils.Get_ZPPUBMBGroup(tmpZPAUDAccountBook).ZPPUBReportTPLMaster.Oid);
                }

                tmpcriteri = "ZPPUBReportTPLMaster.Oid='" + ttppzj.Oid.ToString() + "'";
                XPCollection<ZPPUBReportTPL> tmpde = new XPCollection<ZPPUBReportTPL>(tmpUnitOfWork, CriteriaOperator.Parse(tmpcriteri, new object[] { }));

                // Creates one line for each template row, copying Kmmc, HYPJZ, ZBQZValue and
                // ZBJSQZValue. Unlike FindOrCreateAuditSearch, this path copies the two weight
                // values too.
                foreach (ZPPUBReportTPL tpl in tmpde)
                {
                    new AuditReport(tmpUnitOfWork)
                    {
                        ZPPUBReportTPL = tpl,
                        Kmmc = tpl.Kmmc,
                        HYPJZ = tpl.HYPJZ,
                        ZBQZValue = tpl.ZBQZValue,
                        ZBJSQZValue = tpl.ZBJSQZValue,
                        ZPPUBAUDZJBB_SearchClass = tmpZPPUBAUDZJBB_SearchClass
                    };
                }
            }
            finally
            {
                try
                {
                    // The commit sits in finally and so runs however the block above ends; the
                    // unit is disposed after it.
                    tmpUnitOfWork.CommitChanges();
                }
                catch
                {
                }
                if (tmpUnitOfWork != null) { tmpUnitOfWork.Dispose(); tmpUnitOfWork = null; }

            }
        }
 
        /// <summary>
        /// Compares first-level ledger balances with the balance-sheet lines of a search object and
        /// shows the result in a read-only modal list. One TrialBalanceLine is made for each
        /// EnumAudZZBBPHJY value. Ledger subjects are summed by category into ZZNC from YE0 and
        /// into ZZNM from a month column, statement totals fill BBNC and BBNM, and the combined and
        /// difference rows are derived from both.
        /// </summary>
        public static void ShowTrialBalanceCheck(ZPPUBAUDZJBB_SearchClass impZPPUBAUDZJBB_SearchClass)
        {
            IObjectSpace tmpObjectSpace = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
            object qijian = null;
            object qimo = null;
            object zhanghumochu = null;
            object zhanghumochu2 = null;
            object zhanghumochu3 = null;
            //科目期初期末余额
            ZPUtilsFun.ZP_GetObject(EnumDll.TotalVoucher, "Get_JYYear_KMXX", impZPPUBAUDZJBB_SearchClass.ZPAUDAccountBookOid.ToString(), impZPPUBAUDZJBB_SearchClass.End_Year, ref qijian, ref qimo, ref zhanghumochu, ref zhanghumochu2, ref zhanghumochu3);
            string tmpKMQSCodeZC = ZPUtilsCore.ZPObjToString(qijian);
            string tmpKMQSCodeZC1 = ZPUtilsCore.ZPObjToString(qimo);
            string tmpKMQSCodeFZ = ZPUtilsCore.ZPObjToString(zhanghumochu);
            string tmpKMQSCodeJZC = ZPUtilsCore.ZPObjToString(zhanghumochu2);
            string tmpKMQSCodeSY = ZPUtilsCore.ZPObjToString(zhanghumochu3);
            EnumKJZD ff = EnumKJZD.企业会计准则;
            object zzz = null;
            // The accounting standard stays 企业会计准则 when Get_KJZD gives null; otherwise the
            // returned object is cast to EnumKJZD.
            ZPUtilsFun.ZP_GetObject(EnumDll.TotalVoucher, "Get_KJZD", ref zzz);
            if (zzz != null) { ff = (EnumKJZD)zzz; }

            string tmpcriteri = "ZPAUDAccountBook.Oid='" + impZPPUBAUDZJBB_SearchClass.ZPAUDAccountBookOid + "' && Year=" + impZPPUBAUDZJBB_SearchClass.End_Year;
            Dictionary<EnumAudZZBBPHJY, TrialBalanceLine> diction = new Dictionary<EnumAudZZBBPHJY, TrialBalanceLine>();
            CollectionSource TempCollectionSource = null;
            TempCollectionSource = new CollectionSource(tmpObjectSpace, typeof(TrialBalanceLine));
            TrialBalanceLine r1 = null;
            uint delindex = 1;
            // Rows follow enum order, with SeqId counting from 1, and are kept in the dictionary
            // so the sums below can be written by category. They are only added to the
            // CollectionSource and are never committed here.
            foreach (EnumAudZZBBPHJY audreprojy in Enum.GetValues(typeof(EnumAudZZBBPHJY)))
            {
                r1 = tmpObjectSpace.CreateObject<TrialBalanceLine>();
                r1.SeqId = delindex; delindex++;
                r1.AudZZBBPHJY = audreprojy;
                // A standard at or above 小企业会计准则 in enum order gets the first label of each pair,
                // and any lower standard gets the second.
                if (audreprojy == EnumAudZZBBPHJY.资产)
                { r1.KMQSCode = tmpKMQSCodeZC; if (ff >= EnumKJZD.小企业会计准则) { r1.JYXMCode = "资产"; } else { r1.JYXMCode = "资产"; }; }
                else if (audreprojy == EnumAudZZBBPHJY.资产成本)
                { r1.KMQSCode = tmpKMQSCodeZC1; if (ff >= EnumKJZD.小企业会计准则) { r1.JYXMCode = "支出"; } else { r1.JYXMCode = "成本"; }; }
                else if (audreprojy == EnumAudZZBBPHJY.负债)
                { r1.KMQSCode = tmpKMQSCodeFZ; if (ff >= EnumKJZD.小企业会计准则) { r1.JYXMCode = "负债"; } else { r1.JYXMCode = "负债"; }; }

                else if (audreprojy == EnumAudZZBBPHJY.净资产)
                { r1.KMQSCode = tmpKMQSCodeJZC; if (ff >= EnumKJZD.小企业会计准则) { r1.JYXMCode = "净资产"; } else { r1.JYXMCode = "权益"; }; }
                else if (audreprojy == EnumAudZZBBPHJY.损益)
                { r1.KMQSCode = tmpKMQSCodeSY; if (ff >= EnumKJZD.小企业会计准则) { r1.JYXMCode = "收入"; } else { r1.JYXMCode = "损益"; }; }

                else if (audreprojy == EnumAudZZBBPHJY.资产加成本)
                { if (ff >= EnumKJZD.小企业会计准则) { r1.JYXMCode = "资产+支出"; } else { r1.JYXMCode = "资产+成本"; }; }
                else if (audreprojy == EnumAudZZBBPHJY.负债加收入)
                { if (ff >= EnumKJZD.小企业会计准则) { r1.JYXMCode = "负债+净资产+收入"; } else { r1.JYXMCode = "负债+所有者权益+损益"; }; }
                else if (audreprojy == EnumAudZZBBPHJY.资产负债总计)
                { if (ff >= EnumKJZD.小企业会计准则) { r1.JYXMCode = "平衡校验结果"; } else { r1.JYXMCode = "平衡校验结果(资产总计-负债及所有者权益总计)"; }; }
                diction.Add(audreprojy, r1);
                TempCollectionSource.List.Add(r1);

            }
            // Only Level=1 subjects of the search object's book and year are summed.
            tmpcriteri = tmpcriteri + "  && Level=1 ";
            XPCollection<ZPAUDVoucherSubject> coutaXPCollection = new XPCollection<ZPAUDVoucherSubject>(((XPObjectSpace)tmpObjectSpace).Session, CriteriaOperator.Parse(tmpcriteri, new object[] { }));
            // queryColumn only feeds the caption; the balance column that is read is chosen by
            // zeroColumnIndex.
            int queryColumn = impZPPUBAUDZJBB_SearchClass.End_Month;
            decimal tZC = 0;
            decimal tFZ = 0;
            decimal tJZC = 0;
            decimal tSY = 0;

            decimal tZCQJ = 0;
            decimal tFZQJ = 0;
            decimal tJZCQJ = 0;
            decimal tSYQJ = 0;

            decimal tZCC = 0;
            decimal tZCCQJ = 0;

            // The closing column is YE12, except in the book's end year, where it is the column of
            // the book's end month; for end month 6 that is YE6.
            int zeroColumnIndex = 12;
            if (impZPPUBAUDZJBB_SearchClass.End_Year == GVar.SVar.ZPAUDAccountEndYear)
            {
                zeroColumnIndex = GVar.SVar.ZPAUDAccountEndMonth;
            }
            string Oldcode;
            // Each subject is classified by the first character of OldCode, checked against the
            // five lists in order, and the first match wins. Subjects with an empty OldCode or no
            // match are left out. For example, with an asset list of 1 and a liability list of 2,
            // OldCode 1002 adds to the asset sums and 2201 to the liability sums.
            foreach (ZPAUDVoucherSubject tmp in coutaXPCollection)
            {
                Oldcode = tmp.OldCode;
                if (string.IsNullOrEmpty(Oldcode)) { continue; }
                Oldcode = Oldcode.Substring(0, 1);
                if (tmpKMQSCodeZC.IndexOf(Oldcode) >= 0)
                {
                    // YE0 goes into the first sum of each pair and the chosen YE column into the
                    // second; that column is read by name through GetMemberValue and cast to
                    // decimal.
                    tZCQJ = tZCQJ + tmp.YE0;
                    tZC = tZC + (decimal)tmp.GetMemberValue( "YE" + zeroColumnIndex.ToString());
                    continue;
                }
                else if (tmpKMQSCodeZC1.IndexOf(Oldcode) >= 0)
                {
                    tZCCQJ = tZCCQJ + tmp.YE0;
                    tZCC = tZCC + (decimal)tmp.GetMemberValue( "YE" + zeroColumnIndex.ToString());
                    continue;
                }
                else if (tmpKMQSCodeFZ.IndexOf(Oldcode) >= 0)
                {
                    tFZQJ = tFZQJ + tmp.YE0;
                    tFZ = tFZ + (decimal)tmp.GetMemberValue( "YE" + zeroColumnIndex.ToString());
                    continue;
                }
                else if (tmpKMQSCodeJZC.IndexOf(Oldcode) >= 0)
                {
                    tJZCQJ = tJZCQJ + tmp.YE0;
                    tJZC = tJZC + (decimal)tmp.GetMemberValue( "YE" + zeroColumnIndex.ToString());
                    continue;
                }
                else if (tmpKMQSCodeSY.IndexOf(Oldcode) >= 0)
                {
                    tSYQJ = tSYQJ + tmp.YE0;
                    tSY = tSY + (decimal)tmp.GetMemberValue( "YE" + zeroColumnIndex.ToString());
                    continue;
                }

            }


            diction[EnumAudZZBBPHJY.资产].ZZNC = tZCQJ;
            diction[EnumAudZZBBPHJY.资产].ZZNM = tZC;

            diction[EnumAudZZBBPHJY.资产成本].ZZNC = tZCCQJ;
            diction[EnumAudZZBBPHJY.资产成本].ZZNM = tZCC;


            // The liability, net-asset and profit-and-loss sums are negated before use. For
            // example, assets of 1000 with liability balances of -600 and net-asset balances of
            // -400 give 负债 600 and 净资产 400, so 负债加收入 is 1000 and the 资产负债总计 check row is 0.
            diction[EnumAudZZBBPHJY.负债].ZZNC = Decimal.MinusOne * tFZQJ;
            diction[EnumAudZZBBPHJY.负债].ZZNM = Decimal.MinusOne * tFZ;

            diction[EnumAudZZBBPHJY.净资产].ZZNC = Decimal.MinusOne * tJZCQJ;
            diction[EnumAudZZBBPHJY.净资产].ZZNM = Decimal.MinusOne * tJZC;

            diction[EnumAudZZBBPHJY.损益].ZZNC = Decimal.MinusOne * tSYQJ;
            diction[EnumAudZZBBPHJY.损益].ZZNM = Decimal.MinusOne * tSY;

            // Combined rows add up their parts, and 资产负债总计 is the asset side minus the other side,
            // for ZZNC and ZZNM alike.
            diction[EnumAudZZBBPHJY.资产加成本].ZZNC = diction[EnumAudZZBBPHJY.资产].ZZNC + diction[EnumAudZZBBPHJY.资产成本].ZZNC;
            diction[EnumAudZZBBPHJY.资产加成本].ZZNM = diction[EnumAudZZBBPHJY.资产].ZZNM + diction[EnumAudZZBBPHJY.资产成本].ZZNM;

            diction[EnumAudZZBBPHJY.负债加收入].ZZNC = diction[EnumAudZZBBPHJY.负债].ZZNC + diction[EnumAudZZBBPHJY.净资产].ZZNC + diction[EnumAudZZBBPHJY.损益].ZZNC;
            diction[EnumAudZZBBPHJY.负债加收入].ZZNM = diction[EnumAudZZBBPHJY.负债].ZZNM + diction[EnumAudZZBBPHJY.净资产].ZZNM + diction[EnumAudZZBBPHJY.损益].ZZNM;

            diction[EnumAudZZBBPHJY.资产负债总计].ZZNC = diction[EnumAudZZBBPHJY.资产加成本].ZZNC - diction[EnumAudZZBBPHJY.负债加收入].ZZNC;
            diction[EnumAudZZBBPHJY.资产负债总计].ZZNM = diction[EnumAudZZBBPHJY.资产加成本].ZZNM - diction[EnumAudZZBBPHJY.负债加收入].ZZNM;


            tZCQJ = tFZQJ = tJZCQJ = tSYQJ = tZC = tFZ = tJZC = tSY = tZCC = tZCCQJ = 0;
            // Only the ZC lines supply statement values: NCWS goes to BBNC and QMWS to BBNM. Lines
            // with any other total type are ignored.
            foreach (AuditReport tmp2 in impZPPUBAUDZJBB_SearchClass.SearchClassResultZC)
            {
                if (tmp2 != null)
                {
                    if (tmp2.ZPPUBReportTPL.ReportXMZC == EnumReportXMZC.资产总计)
                    {
                        diction[EnumAudZZBBPHJY.资产].BBNC = tmp2.NCWS;
                        diction[EnumAudZZBBPHJY.资产].BBNM = tmp2.QMWS;
                    }
                    else if (tmp2.ZPPUBReportTPL.ReportXMZC == EnumReportXMZC.负债合计)
                    {
                        diction[EnumAudZZBBPHJY.负债].BBNC = tmp2.NCWS;
                        diction[EnumAudZZBBPHJY.负债].BBNM = tmp2.QMWS;
                    }
                    else if (tmp2.ZPPUBReportTPL.ReportXMZC == EnumReportXMZC.所有者权益合计)
                    {
                        // The statement's equity total stands beside the ledger's equity in the
                        // net-asset row. The cost and profit-and-loss rows get no statement value.
                        diction[EnumAudZZBBPHJY.净资产].BBNC = tmp2.NCWS;
                        diction[EnumAudZZBBPHJY.净资产].BBNM = tmp2.QMWS;
                    }
                    else if (tmp2.ZPPUBReportTPL.ReportXMZC == EnumReportXMZC.负债和所有者权益总计)
                    {
                        // The statement value for the other side is taken straight from the
                        // combined total line, not summed from its parts as on the ledger side.
                        diction[EnumAudZZBBPHJY.负债加收入].BBNC = tmp2.NCWS;
                        diction[EnumAudZZBBPHJY.负债加收入].BBNM = tmp2.QMWS;
                    }
                }
            }
            // Because the cost row has no statement value, 资产加成本 equals the 资产总计 figure on the
            // statement side.
            diction[EnumAudZZBBPHJY.资产加成本].BBNC = diction[EnumAudZZBBPHJY.资产].BBNC + diction[EnumAudZZBBPHJY.资产成本].BBNC;
            diction[EnumAudZZBBPHJY.资产加成本].BBNM = diction[EnumAudZZBBPHJY.资产].BBNM + diction[EnumAudZZBBPHJY.资产成本].BBNM;

            diction[EnumAudZZBBPHJY.资产负债总计].BBNC = diction[EnumAudZZBBPHJY.资产加成本].BBNC - diction[EnumAudZZBBPHJY.负债加收入].BBNC;
            diction[EnumAudZZBBPHJY.资产负债总计].BBNM = diction[EnumAudZZBBPHJY.资产加成本].BBNM - diction[EnumAudZZBBPHJY.负债加收入].BBNM;


            // Shows the rows in ZPPUBAUDZZBBPHJY_ListView as a read-only modal popup, captioned
            // with the search object's year and end month.
            ShowViewParameters dd = new ShowViewParameters();

            dd.CreatedView = ZpmainRemoteClient.ZPApplication.CreateListView("ZPPUBAUDZZBBPHJY_ListView", TempCollectionSource, false);
            dd.CreatedView.Caption = "总账报表试算平衡校验:" + impZPPUBAUDZJBB_SearchClass.End_Year + "年" + queryColumn + "月";
            ((ListView)dd.CreatedView).Editor.AllowEdit = false;
            dd.Context = DevExpress.ExpressApp.TemplateContext.PopupWindow;
            dd.TargetWindow = DevExpress.ExpressApp.TargetWindow.NewModalWindow;
            dd.CreatedView.ViewWZ = EnumViewWZ.右;

            ZpmainRemoteClient.ZPApplication.ShowViewStrategy.ShowView(dd, new ShowViewSource(null, null));

        }























        /// <summary>
        /// 根绝年份、会计期取期间
        /// </summary>
        public static ZPPUBAUDZJBB_SearchClass Get_ZPPUBAUDZJBB_SearchClass(IObjectSpace tmpObjectSpace, ushort Year)
        {
            // Returns the annual search object (KJQJMode=0) for the current DBCWCX, the current
            // book and Year, creating and filling it when it is absent, and always commits before
            // returning. Without an object space, a fresh one is used and the result belongs to
            // it.
            if (tmpObjectSpace == null) { tmpObjectSpace = ZpmainRemoteClient.ZPApplication.CreateObjectSpace(); }
            ZPPUBAUDZJBB_SearchClass impobject = null;
            //检测总试算版是否存在
            string tmpDcriteria = string.Format("ZPPUBDBCWCX='{0}' && ZPAUDAccountBookOid='{1}'  && End_Year={2} && KJQJMode=0", GVar.SVar.CurrentZPPUBDBCWCXOid, GVar.SVar.CurrentZPAUDAccountBookOid, Year);
            ZPAUDAccountBook tmpZPAUDAccountBook = AuditUtils.Get_ZPAUDAccountBook();

            impobject = tmpObjectSpace.FindObject<ZPPUBAUDZJBB_SearchClass>(CriteriaOperator.Parse(tmpDcriteria, new object[] { }));
            if (impobject == null)
            {
                //生成作业相应表
                impobject = tmpObjectSpace.CreateObject<ZPPUBAUDZJBB_SearchClass>();
                impobject.End_Year = Year;
                // A new annual object starts at the month it is given on return below (the book's
                // end month for its current year, otherwise 12) before any line is built.
                impobject.End_Month = Year == GVar.SVar.ZPAUDAccountEndYear ? GVar.SVar.ZPAUDAccountEndMonth : (ushort)12;
                impobject.KJQJMode = AuditCutoffMode.年度最后一个会计期;
                ZPPUBMBGroup tmpZPPUBMBGroup = AuditUtils.Get_ZPPUBMBGroup(tmpZPAUDAccountBook);
                impobject.ZPPUBReportTPLMaster = tmpObjectSpace.GetObjectByKey<ZPPUBReportTPLMaster>(tmpZPPUBMBGroup.ZPPUBReportTPLMaster.Oid);
                // The commit has to come before RebuildReportLines, which fetches the object again
                // by Oid in its own unit of work.
                tmpObjectSpace.CommitChanges();

                // Rebuilds the lines from the template master set just above, then runs the two
                // recalculation passes.
                ZPUtilsaudBB.RebuildReportLines(true, impobject);
                bool CalRate_IsShowQM = true;
                 ZPUtilsaudBBCal.ZJBB_DoRecal(EnumYSMode.重新运算, impobject, CalRate_IsShowQM,false );
                 ZPUtilsaudBBCal.ZJBB_DoRecal(EnumYSMode.仅确认期初修改, impobject, CalRate_IsShowQM,false);

            }
            // Runs on every call, for a found object or a new one, so an earlier year always reads
            // month 12 and the book's end year reads its end month; the commit below stores that.
            if (Year == GVar.SVar.ZPAUDAccountEndYear)
            {
                impobject.End_Month = GVar.SVar.ZPAUDAccountEndMonth;
            }
            else
            {
                impobject.End_Month = 12;
            }
            tmpObjectSpace.CommitChanges();
            return impobject;
        }

        /// <summary>
        /// Finds the annual search object (KJQJMode=0) for the current DBCWCX, the current book and
        /// Year in the given session. When there is none, it returns a new object in that session
        /// with only End_Year set; the object is neither filled with lines nor saved here, so the
        /// result is never null.
        /// </summary>
        public static ZPPUBAUDZJBB_SearchClass Get_ZPPUBAUDZJBB_SearchClass(Session impSession, ushort Year)
        {
            ZPPUBAUDZJBB_SearchClass impobject = null;
            //检测总试算版是否存在
            string tmpDcriteria = string.Format("ZPPUBDBCWCX='{0}' && ZPAUDAccountBookOid='{1}'  && End_Year={2} && KJQJMode=0", GVar.SVar.CurrentZPPUBDBCWCXOid, GVar.SVar.CurrentZPAUDAccountBookOid, Year);
            impobject = impSession.FindObject<ZPPUBAUDZJBB_SearchClass>(CriteriaOperator.Parse(tmpDcriteria, new object[] { }));
            if (impobject == null)
            {
                //生成作业相应表
                impobject = new ZPPUBAUDZJBB_SearchClass(impSession);
                impobject.End_Year = Year;
            }
            return impobject;
        }

        public static ZPPUBAUDZJBB_SearchClass Get_ZPPUBAUDZJBB_SearchClass(Session impSession, ushort Year, ushort Month)
        {
            // Matches year and month exactly with no KJQJMode clause, so it can return a search
            // object of any mode, or null when none exists.
            string tmpDcriteria = tmpDcriteria = string.Format("ZPPUBDBCWCX='{0}' && ZPAUDAccountBookOid='{1}'  && End_Year={2} && End_Month={3}", GVar.SVar.CurrentZPPUBDBCWCXOid, GVar.SVar.CurrentZPAUDAccountBookOid, Year, Month);
            return impSession.FindObject<ZPPUBAUDZJBB_SearchClass>(CriteriaOperator.Parse(tmpDcriteria, new object[] { }));
        }

        public static ZPPUBAUDZJBB_SearchClass Get_ZPPUBAUDZJBB_SearchClass(Session impSession, Guid CurrentZPAUDAccountBookOid, ushort Year, ushort Month)
        {
            // Looks first for the annual object of the given book, then falls back to an exact
            // year-and-month match, and returns null when neither exists. Only the book comes from
            // the argument; DBCWCX still comes from GVar.SVar.
            ZPPUBAUDZJBB_SearchClass impobject = null;
            //检测总试算版是否存在
            string tmpDcriteria = string.Format("ZPPUBDBCWCX='{0}' && ZPAUDAccountBookOid='{1}'  && End_Year={2} && KJQJMode=0", GVar.SVar.CurrentZPPUBDBCWCXOid, CurrentZPAUDAccountBookOid, Year);
            impobject = impSession.FindObject<ZPPUBAUDZJBB_SearchClass>(CriteriaOperator.Parse(tmpDcriteria, new object[] { }));
            if (impobject == null)
            {
                tmpDcriteria = string.Format("ZPPUBDBCWCX='{0}' && ZPAUDAccountBookOid='{1}'  && End_Year={2} && End_Month={3}", GVar.SVar.CurrentZPPUBDBCWCXOid, CurrentZPAUDAccountBookOid, Year, Month);
                impobject = impSession.FindObject<ZPPUBAUDZJBB_SearchClass>(CriteriaOperator.Parse(tmpDcriteria, new object[] { }));
            }
            return impobject;

        }


        /// <summary>
        /// 取得行次对象
        /// </summary>
        /// <param name="impFormula">取数模版</param>
        public static decimal GetHYBBValue(string impFormula, EnumBDSDTCal BDSDTCal, string param1, string param2, string param3)
        {
            //公式的格式是这样的，HYBB,代码,行次号，N0|Y0，如，HYBB,BS00,1|N0
            //第三个参数如果有，N0为上年，以此类推，N1为上1年，Y0为本月，以此类推，Y1为上1月
            //如何不带或分离符，则取当前
            if (string.IsNullOrEmpty(impFormula)) { return Decimal.Zero; }
            // Splits the formula on commas: item 0 names the field to read, item 1 the report code
            // and item 2 the line code. Fewer than three items logs a separator message and yields
            // zero.
            List<string> proplist = ZPUtilsCore.ZPStringToListsplit(impFormula, ",").ToList();
            if (proplist.Count < 3) { DevExpress.Persistent.Base.Tracing.Tracer.LogSeparator("无效的取数公式类型:会计报表至少3个参数：数据类型，报表代码，行次号”，公式为:" + impFormula); return Decimal.Zero; }
            string impType = proplist[0];
            string impReportCode = proplist[1];
            string impLineCode = proplist[2];
            // The period starts as CaclEndYear and CaclEndMonth; a CaclEndYear of zero switches
            // both to the book's end year and month.
            ushort tmpYear = GVar.SVar.CaclEndYear;
            ushort tmpMonth = GVar.SVar.CaclEndMonth;
            if (tmpYear == 0) { tmpYear = GVar.SVar.ZPAUDAccountEndYear; tmpMonth = GVar.SVar.ZPAUDAccountEndMonth; }
            Int16 tempInt = 0;
            string tempstr = string.Empty;
            string tempstr2 = string.Empty;

            //取得本期年月
            for (int i = 3; i < proplist.Count; i++)
            {
                string ttt = proplist[i];
                if (!string.IsNullOrEmpty(ttt))
                {
                    if (ttt[0] == 'N')
                    {
                        tempstr = ZPUtilsCore.ZPGetSubString(ttt, 1);
                    }
                    else if (ttt[0] == 'Y')
                    {
                        tempstr2 = ZPUtilsCore.ZPGetSubString(ttt, 1);
                        tempstr2 = tempstr2.Replace(")", "");
                    }

                }
            }

            //取本期年份
            if ((BDSDTCal == EnumBDSDTCal.年月) || (BDSDTCal == EnumBDSDTCal.年))
            {
                // A BDSDTCal of 年月 or 年 takes the year from param1 and ignores any N part.
                tmpYear = (ushort)Convert.ToInt16(param1);       //只能用解析的字符，形参为第几年，BeginDate第几月
            }
            else if (!string.IsNullOrEmpty(tempstr))
            {
                // An N value below 20 is an offset from the starting year, so N-1 gives the year
                // before and N0 keeps the year; a value of 20 or more is used as the year itself.
                tempInt = Convert.ToInt16(tempstr);
                if (tempInt < 20)
                {
                    tmpYear = (ushort)(tmpYear + tempInt);
                }
                else
                {
                    tmpYear = (ushort)tempInt;
                }
            }

            //取本期月份
            if ((BDSDTCal == EnumBDSDTCal.年月) || (BDSDTCal == EnumBDSDTCal.月))
            {
                // A BDSDTCal of 年月 or 月 takes the month from param2 and ignores any Y part.
                tmpMonth = (ushort)Convert.ToInt16(param2);
            }
            else if (!string.IsNullOrEmpty(tempstr2))
            {
                tempInt = Convert.ToInt16(tempstr2);
                // A Y value below 1 is added to the month, so Y-1 on month 5 gives 4 and Y0 keeps
                // 5; Y-1 in month 1 gives month 12 of the year before. A positive value is the month itself.
                if (tempInt < 1)
                {
                    int tmpTotalMonths = tmpYear * 12 + (tmpMonth - 1) + tempInt;
                    tmpYear = (ushort)(tmpTotalMonths / 12);
                    tmpMonth = (ushort)(tmpTotalMonths % 12 + 1);
                }
                else
                {
                    tmpMonth = (ushort)tempInt;
                }
            }
            else //无月份定义且年度未当含年，取年末数
            {
                // With neither a Y part nor a month argument, a year before the book's end year
                // reads month 12, while the end year itself keeps the starting month.
                if (tmpYear < GVar.SVar.ZPAUDAccountEndYear)
                {
                    tmpMonth = 12;
                }
            }

            // The first item is mapped through its description to an EnumAudHYBBZD value, and that
            // value's name is the AuditReport member read at the end.
            EnumAudHYBBZD tmpEnumAudHYBBZD = (EnumAudHYBBZD)ZPUtilsEnum.ZPGetEnumDesToValue(typeof(EnumAudHYBBZD), impType);
            IObjectSpace tmpObjectSpace = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
            ZPPUBMBGroup tmpZPPUBMBGroup = AuditUtils.Get_ZPPUBMBGroup(AuditUtils.Get_ZPAUDAccountBook());
            // The template row is looked up in the current book group's report master by
            // ReportType and Code, both escaped. A missing row shows an error and yields zero.
            string tmpcriteri = string.Format("ZPPUBReportTPLMaster.Oid='{0}' && ReportType='{1}' && Code='{2}' ", tmpZPPUBMBGroup.ZPPUBReportTPLMaster.Oid, EscapeCriteriaValue(impReportCode), EscapeCriteriaValue(impLineCode));
            ZPPUBReportTPL ZPPUBReportTPL = tmpObjectSpace.FindObject<ZPPUBReportTPL>(CriteriaOperator.Parse(tmpcriteri, new object[] { }));
            if (ZPPUBReportTPL == null)
            {
                ZPUtilsCore.ZPShowErrMessage("会计报表项目模版【" + tmpZPPUBMBGroup.ZPPUBReportTPLMaster + "】不存在行次：" + impReportCode + "->" + impLineCode);
                return Decimal.Zero;
            }
            //取看对应的本期数据，非金额型的数据
            tmpcriteri = string.Format("[ZPPUBAUDZJBB_SearchClass.ZPPUBDBCWCX]='{0}' && [ZPPUBAUDZJBB_SearchClass.ZPAUDAccountBookOid]='{1}' && [ZPPUBAUDZJBB_SearchClass.End_Year]={2} && [ZPPUBAUDZJBB_SearchClass.End_Month]={3}  && ZPPUBReportTPL.Oid='{4}'", GVar.SVar.CurrentZPPUBDBCWCXOid, GVar.SVar.CurrentZPAUDAccountBookOid, tmpYear, tmpMonth, ZPPUBReportTPL.Oid);
            AuditReport obj1 = tmpObjectSpace.FindObject<AuditReport>(CriteriaOperator.Parse(tmpcriteri, new object[] { }));
            if (obj1 != null) { return (decimal)obj1.GetMemberValue(tmpEnumAudHYBBZD.ToString()); } else { return Decimal.Zero; }

        }

        public static void ShowPriorYearComparison(ZPPUBAUDZJBB_SearchClass impZPPUBAUDZJBB_SearchClass)
        {
            // Pairs each statement line of a search object with the same line from the previous
            // year and shows them side by side in a list. The previous year comes first from its
            // annual object, which that overload builds when missing, and otherwise from an exact
            // match on the same month. If neither is found, an error message ends the method.
            IObjectSpace tmpObjectSpace = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
            //从上年取上年度的总数表
            ZPPUBAUDZJBB_SearchClass tmpZPPUBAUDZJBB_SearchClass = Get_ZPPUBAUDZJBB_SearchClass(tmpObjectSpace, (ushort)(impZPPUBAUDZJBB_SearchClass.End_Year - 1));
            if (tmpZPPUBAUDZJBB_SearchClass == null)
            {
                tmpZPPUBAUDZJBB_SearchClass = Get_ZPPUBAUDZJBB_SearchClass(((XPObjectSpace)tmpObjectSpace).Session, (ushort)(impZPPUBAUDZJBB_SearchClass.End_Year - 1), impZPPUBAUDZJBB_SearchClass.End_Month);
                if (tmpZPPUBAUDZJBB_SearchClass == null)
                {
                    ZPUtilsCore.ZPShowErrMessage("上年报表未生成！");
                    return;
                }
            }



            // Lines are paired by report type and code joined with a tilde and compared ordinally,
            // so a line found in only one year still gets a row that holds only that year's
            // figures.
            Dictionary<string, PriorYearCompareLine> diction = new Dictionary<string, PriorYearCompareLine>(StringComparer.Ordinal);
            CollectionSource TempCollectionSource = null;
            TempCollectionSource = new CollectionSource(tmpObjectSpace, typeof(PriorYearCompareLine));

            // Pass 1 reads the current object and fills SBNC and NCOK. Pass 2 reads the
            // previous-year object and fills SN_SBQM and SN_QMOK from its SBQM and QMOK.
            for (int i = 1; i <= 2; i++)
            {
                Guid cc11 = impZPPUBAUDZJBB_SearchClass.Oid;
                if (i == 2)
                {
                    cc11 = tmpZPPUBAUDZJBB_SearchClass.Oid;
                }

                // Only lines whose template ReportType is at most 2 are taken, sorted by SeqId and
                // then Code. Rows therefore enter the list in the current year's order, and lines
                // found only in the previous year come after them.
                string tmpcriteria = string.Format("[ZPPUBAUDZJBB_SearchClass]='{0}' && [ZPPUBReportTPL.ReportType]<=2  ", cc11);
                XPCollection<AuditReport> temXPCollection = new XPCollection<AuditReport>(((XPObjectSpace)tmpObjectSpace).Session, CriteriaOperator.Parse(tmpcriteria, new object[] { }));
                SortingCollection csort = new SortingCollection();
                csort.Add(ZPUtilsCore.SeqIdSort());
                csort.Add(new SortProperty("Code", DevExpress.Xpo.DB.SortingDirection.Ascending));
                temXPCollection.Sorting = csort;
                foreach (AuditReport tmp in temXPCollection)
                {
                    if (tmp.ZPPUBReportTPL == null || tmp.ZPPUBReportTPL.Oid == Guid.Empty) { return; }
                    //查看代码是否存在在词典中，不存在则创建
                    string tmpWeiid = tmp.ReportType.ToString() + "~" + tmp.Code;
                    PriorYearCompareLine TempItem = null;
                    if (!diction.ContainsKey(tmpWeiid))
                    {
                        TempItem = tmpObjectSpace.CreateObject<PriorYearCompareLine>();
                        TempItem.ZPPUBReportTPL = tmp.ZPPUBReportTPL;
                        diction.Add(tmpWeiid, TempItem);
                        TempCollectionSource.Add(TempItem);
                    }
                    else
                    {
                        TempItem = diction[tmpWeiid];
                    }

                    //如果存在，直接赋值
                    if (i == 1)
                    {
                        TempItem.SBNC = tmp.SBNC;
                        TempItem.NCOK = tmp.NCOK;
                    }
                    else
                    {
                        TempItem.SN_SBQM = tmp.SBQM;
                        TempItem.SN_QMOK = tmp.QMOK;

                    }
                }
            }
            // The list is read-only and opens in the default target window with ViewWZ set to 窗口;
            // the caption names both periods, the current one first.
            ShowViewParameters dd = new ShowViewParameters();
            dd.CreatedView = ZpmainRemoteClient.ZPApplication.CreateListView("ZPPUBAUDZJBBNCSDBFX_ListView", TempCollectionSource, false);
            dd.CreatedView.Caption = "报表上期数对比分析:" + impZPPUBAUDZJBB_SearchClass.End_Year + "年" + impZPPUBAUDZJBB_SearchClass.End_Month + "月" + tmpZPPUBAUDZJBB_SearchClass.End_Year + "年" + tmpZPPUBAUDZJBB_SearchClass.End_Month + "月";
            ((ListView)dd.CreatedView).Editor.AllowEdit = false;
            dd.TargetWindow = DevExpress.ExpressApp.TargetWindow.Default;
            dd.CreatedView.ViewWZ = EnumViewWZ.窗口;
            ZpmainRemoteClient.ZPApplication.ShowViewStrategy.ShowView(dd, new ShowViewSource(null, null));

        }




    }
}
