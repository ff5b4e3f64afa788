/*
 * Runs multi-year audit analyses for the current audit account book, over a year window that goes
 * up to the account end year and covers at most six years. RunBookAnalysis works through each year
 * in turn. It finds or creates that year's report search object, along with one report line per
 * template line. It commits, runs the recalculation passes, and then runs report calculations for
 * report types Z and X. RunMultiYearIndicatorAnalysis also works year by year. It finds or creates
 * one result record per indicator master and fills it from a fresh indicator search. It can also
 * trigger a per-year call in the ZBAnalysis module. Both methods read the year range from
 * GVar.SVar and use their own object space.
 */
using System;
using DevExpress.Xpo;
using System.Collections.Generic;
using DevExpress.ExpressApp;
using DevExpress.ExpressApp.Xpo;
using DevExpress.Persistent.Base;
using DevExpress.Data.Filtering;
using System.Windows.Forms;
using pellavel.Module.Public;


namespace pellavel.Module.pub
{
    public class ZPUtilsaudBBFX
    {
        public static void RunBookAnalysis(bool year5)
        {
            ushort FirstYear = GVar.SVar.ZPAUDAccountBeginYear;
            ushort LastYear = GVar.SVar.ZPAUDAccountEndYear;

            // When year5 is false the window is only the last year.
            if (!year5)
            {
                FirstYear = LastYear;
            }

            // The window is capped at six years. For example, begin 10 and end 18 gives a first
            // year of 13, so the loop runs over 13 to 18.
            if (LastYear > FirstYear + 5) FirstYear = (ushort)(LastYear - 5);
            IObjectSpace impOS = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
            ZPAUDAccountBook curZPAUDAccountBook = AuditUtils.Get_ZPAUDAccountBook(null);



            // Only search objects with KMJQMode 0 for the current account condition are reused.
            // They are keyed by end year, and when two share a year the first one read is kept.
            string CriteriaString = ZPUtilsAudALL.Get_Current_CWCX_Account_TJ() + " && KJQJMode=0 ";
            XPCollection<ZPPUBAUDZJBB_SearchClass> AudZJYHSPBSCs = new XPCollection<ZPPUBAUDZJBB_SearchClass>(((XPObjectSpace)impOS).Session, CriteriaOperator.Parse(CriteriaString), new SortProperty[0]);
            Dictionary<string, ZPPUBAUDZJBB_SearchClass> dirZPPUBAUDZJBB_SearchClass = new Dictionary<string, ZPPUBAUDZJBB_SearchClass>(StringComparer.Ordinal);

            string impKey = string.Empty;
            foreach (ZPPUBAUDZJBB_SearchClass AudZJYHSPBSC in AudZJYHSPBSCs)
            {
                impKey=AudZJYHSPBSC.End_Year.ToString();
                if (!dirZPPUBAUDZJBB_SearchClass.ContainsKey(impKey))
                {
                    dirZPPUBAUDZJBB_SearchClass.Add(impKey, AudZJYHSPBSC);
                }
            }

            // Loads the template lines of the template master that belongs to the account book's
            // template group. Each newly created year gets one report line per template line.
            CriteriaString = "ZPPUBReportTPLMaster.Oid='" + ((ZPLiteBase)AuditUtils.Get_ZPPUBMBGroup(curZPAUDAccountBook).ZPPUBReportTPLMaster).Oid.ToString()  + "'";
            XPCollection<ZPPUBReportTPL> ZPPUBReportTPLs;
            ZPPUBReportTPLs = new XPCollection<ZPPUBReportTPL>(((XPObjectSpace)impOS).Session, CriteriaOperator.Parse(CriteriaString), null);

            ZPPUBAUDZJBB_SearchClass curZPPUBAUDZJBB_SearchClass=null;

            for (ushort year = FirstYear ; year <= LastYear; year++)
            {
                impKey=year.ToString();

                // For a year with no search object, one is created. Its end month is 12, or the
                // configured end month when the year is the account end year. The new object is
                // added to the dictionary so later lookups find it.
                if (!dirZPPUBAUDZJBB_SearchClass.ContainsKey(impKey))//还没有的新建对象
                {
                    curZPPUBAUDZJBB_SearchClass = impOS.CreateObject<ZPPUBAUDZJBB_SearchClass>();
                    curZPPUBAUDZJBB_SearchClass.End_Year = year;
                    curZPPUBAUDZJBB_SearchClass.End_Month = 12;
                    if (GVar.SVar.ZPAUDAccountEndYear == year)
                    {
                        curZPPUBAUDZJBB_SearchClass.End_Month = GVar.SVar.ZPAUDAccountEndMonth;
                    }
                    curZPPUBAUDZJBB_SearchClass.KJQJMode = AuditCutoffMode.年度最后一个会计期;
                    curZPPUBAUDZJBB_SearchClass.ZPPUBReportTPLMaster = impOS.GetObjectByKey<ZPPUBReportTPLMaster>(((ZPLiteBase)AuditUtils.Get_ZPPUBMBGroup(curZPAUDAccountBook).ZPPUBReportTPLMaster).Oid);
                    foreach (ZPPUBReportTPL curZPPUBReportTPL in ZPPUBReportTPLs)
                    {
                        AuditReport curZPPUBAUDZJBB = impOS.CreateObject<AuditReport>();
                        curZPPUBAUDZJBB.ZPPUBReportTPL = curZPPUBReportTPL;
                        curZPPUBAUDZJBB.Kmmc = curZPPUBReportTPL.Kmmc;
                        curZPPUBAUDZJBB.HYPJZ = curZPPUBReportTPL.HYPJZ;
                        curZPPUBAUDZJBB.ZPPUBAUDZJBB_SearchClass = curZPPUBAUDZJBB_SearchClass;
                    }
                    dirZPPUBAUDZJBB_SearchClass.Add(impKey, curZPPUBAUDZJBB_SearchClass);
                }
                else
                {
                    curZPPUBAUDZJBB_SearchClass = dirZPPUBAUDZJBB_SearchClass[impKey];
                }

                // Saves the year's new search object and report lines before the recalculation
                // calls run on it.
                impOS.CommitChanges();

                bool SNCQMbz = ZpmainRemoteClient.sys_ZPPUBSignClass.ISSBNCQM;
                // The 仅确认期初修改 recalculation is issued twice in a row, after the 重新运算 pass.
                ZPUtilsaudBBCal.ZJBB_DoRecal(EnumYSMode.重新运算, curZPPUBAUDZJBB_SearchClass, SNCQMbz, false);
                ZPUtilsaudBBCal.ZJBB_DoRecal(EnumYSMode.仅确认期初修改, curZPPUBAUDZJBB_SearchClass, SNCQMbz, false);
                ZPUtilsaudBBCal.ZJBB_DoRecal(EnumYSMode.仅确认期初修改, curZPPUBAUDZJBB_SearchClass, SNCQMbz, false);

                // Two passes: WCqs 1 computes report type Z and WCqs 2 computes type X. The
                // criteria limit each pass to this year's search object and to template lines of
                // that type.
                for (ushort WCqs = 1; WCqs <= 2; WCqs++)
                {
                    EnumReportType curRType = EnumReportType.Z;
                    if (WCqs == 2) curRType = EnumReportType.X;
                    CriteriaString = string.Format("[ZPPUBAUDZJBB_SearchClass]='{0}' && [ZPPUBReportTPL.ReportType]='{1}' ", curZPPUBAUDZJBB_SearchClass.Oid, curRType.ToString());
                    ZPUtilsaudBB.ReportZYXcal(false, null, curRType, curZPPUBAUDZJBB_SearchClass.Oid, CriteriaString, true);
                }
            }



        }

        public static void RunMultiYearIndicatorAnalysis(bool year5,bool znczbz)
        {
            ushort FirstYear = GVar.SVar.ZPAUDAccountBeginYear;
            ushort LastYear = GVar.SVar.ZPAUDAccountEndYear;

            if (!year5)
            {
                FirstYear = LastYear;
            }

            // Same six-year cap as RunBookAnalysis.
            if (LastYear > FirstYear + 5) FirstYear = (ushort)(LastYear - 5);


            IObjectSpace impOS = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
            ZPAUDAccountBook curZPAUDAccountBook = AuditUtils.Get_ZPAUDAccountBook(null);

            string CriteriaString = ZPUtilsAudALL.Get_Current_CWCX_Account_TJ() ;
            XPCollection<ZPPUBAUDZBFX_DB> AudZBFX_DBs = new XPCollection<ZPPUBAUDZBFX_DB>(((XPObjectSpace)impOS).Session, CriteriaOperator.Parse(CriteriaString), new SortProperty[0]);
            Dictionary<string, ZPPUBAUDZBFX_DB> dirZPPUBAUDZBFX_DB = new Dictionary<string, ZPPUBAUDZBFX_DB>(StringComparer.Ordinal);


        
            string impKey = string.Empty;
            foreach (ZPPUBAUDZBFX_DB AudZBFX_DB in AudZBFX_DBs)
            {
                // Records without an indicator master are left out of the lookup. The key is the
                // year text followed by the master Oid, so each year and master pair maps to one
                // record.
                if (AudZBFX_DB.ZPPUBZBFXMaster == null) continue;
                impKey=AudZBFX_DB.Year.ToString()+AudZBFX_DB.ZPPUBZBFXMaster.Oid.ToString();
                if (!dirZPPUBAUDZBFX_DB.ContainsKey(impKey))
                {
                    dirZPPUBAUDZBFX_DB.Add(impKey, AudZBFX_DB);
                }
            }

            // By default every indicator master is used. In the Tax version the masters are
            // limited to those whose AudHY matches the tax industry list as a prefix.
            string hySQL= "1=1";
            if (ZpmainRemoteClient.XTVersion == EnumVersion.Tax)
            {
                //税局，按HY的限制
                hySQL = ZPUtils.ZPStringToCriteria(ZPUtilsMK.Get_TaxHY(), "AudHY", EnumLikeType.StartStar);
            }


            XPCollection<  ZPPUBZBFXMaster> ZPPUBZBFXMasters = new XPCollection<ZPPUBZBFXMaster>(((XPObjectSpace)impOS).Session, CriteriaOperator.Parse(hySQL), new SortProperty[0]);


            ZPPUBAUDZBFX_DB curZPPUBAUDZBFX_DB = null;

            ZPUtilsCore.DisplayMsg("正在执行多年指标分析:" + FirstYear + "->" + LastYear);

            for (ushort year = FirstYear; year <= LastYear; year++)
            {

                // The end month is 12, except in the account book's audit end year, where the
                // book's audit end month is used.
                ushort endmonth = 12;
                if (year == curZPAUDAccountBook.AuditEndYear)
                    endmonth = curZPAUDAccountBook.AuditEndMonth;


                foreach (ZPPUBZBFXMaster curZPPUBZBFXMaster in ZPPUBZBFXMasters)
                {
                    impKey = year.ToString() + curZPPUBZBFXMaster.Oid.ToString();

                    if (!dirZPPUBAUDZBFX_DB.ContainsKey(impKey))//还没有的新建对象
                    {
                        curZPPUBAUDZBFX_DB = impOS.CreateObject<ZPPUBAUDZBFX_DB>();
                        curZPPUBAUDZBFX_DB.Year = year;
                        curZPPUBAUDZBFX_DB.ZPPUBZBFXMaster = curZPPUBZBFXMaster;
                        dirZPPUBAUDZBFX_DB.Add(impKey, curZPPUBAUDZBFX_DB);
                    }
                    else
                    {
                        curZPPUBAUDZBFX_DB = dirZPPUBAUDZBFX_DB[impKey];
                    }
                    // A new yearly search object is built for each year and master, covering month
                    // 1 to endmonth. Its DoSearch result values are copied onto the stored record.
                    ZPPUBAUDZBFX_SearchClass AudZBFX_SearchClass = impOS.CreateObject<ZPPUBAUDZBFX_SearchClass>();
                    AudZBFX_SearchClass.ZPPUBZBFXMaster = curZPPUBZBFXMaster;
                    AudZBFX_SearchClass.Begin_Year = year;
                    AudZBFX_SearchClass.End_Year = year;
                    AudZBFX_SearchClass.Begin_Month = 1;
                    AudZBFX_SearchClass.End_Month = endmonth;
                    AudZBFX_SearchClass.ZBFXNY = EnumAudZBFXNY.Year;
                    AudZBFX_SearchClass.HTYX = true;
                    AudZBFX_SearchClass.DoSearch();

                    curZPPUBAUDZBFX_DB.BCXValue = AudZBFX_SearchClass.BCXValue;
                    curZPPUBAUDZBFX_DB.XTAudGZD = AudZBFX_SearchClass.AudGZD;

                    curZPPUBAUDZBFX_DB.CreateDate = DateTime.Now;
                    // Commits after each indicator, so the records computed so far are saved one
                    // by one.
                    impOS.CommitChanges();


                }

                // When znczbz is set, the ZBAnalysis module's CWJK_ZNCZ is invoked once per year
                // for the period from month 1 to endmonth.
                if (znczbz)//自动生成财务检查
                {
                    ZPUtilsFun.ZP_GetObjectM(EnumDll.ZBAnalysis, "CWJK_ZNCZ", curZPAUDAccountBook, year, Convert.ToUInt16(1),year, endmonth, true,Guid.Empty);
                }
            }
            ZPUtilsCore.StopDisplayMsg();
        }
    }
}
