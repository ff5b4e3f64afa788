/*
 * Provides entry points for cell formulas and working-paper sheets, and each call opens its own
 * object space from ZpmainRemoteClient.ZPApplication. ZPPUBQSGSBDS_JYPro sends data-source
 * expressions to ZPWordExcelFun for text. Every other formula is parsed by ZPUtilsBDS_JXQS and run
 * through ZPWordExcelSYJ, which stores the result instead of returning it. The other two helpers
 * toggle a sheet's lock and open the working-paper list, filtered by the current ids and year held
 * in GVar.
 */
using pellavel.Module.Public;
using System.Data.SqlClient;
using SpreadsheetGear;
using DevExpress.Xpo;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraNavBar;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Layout;

using DevExpress.XtraEditors.Repository;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.Utils;
using DevExpress.WebClientUIControl.Utils;
using DevExpress.Xpo.DB;
using DevExpress.ExpressApp;
using DevExpress.ExpressApp.Utils;
using DevExpress.Xpo.DB.Exceptions;
using DevExpress.ExpressApp.Xpo;
using zpData.Module.Win;
using zpLibCs;
using zpData.Module;
using pellavel.Module.audBase;
using pellavel.Module.audDB;
using pellavel.Module.audMB;
using pellavel.Module.audFZ;
using pellavel.Module.audFZMB;
using pellavel.Data;
using zpVReport;
using DevExpress.Data.Filtering;
using DevExpress.XtraCharts;
using zpData;
using pellavel.Module.audZT;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.XtraReports;
using DevExpress.XtraReports.UI;
using DevExpress.XtraPrinting;

namespace pellavel.Module.pub
{
    /// <summary>
    /// 一些实用的公共函数
    /// </summary>
    public class ZPUtilsOffpub
    {


        /// <summary>
        ///  取数的专用公式，通过传递过来的需要取数的信息计算，
        ///  数据源公式返回计算值，其他情况返回空串
        /// </summary>
        /// <returns></returns>
        public static string ZPPUBQSGSBDS_JYPro(string CellBds)
        {
            ZPUtilsShare.CaclYear_From_Set();
            if (XafUtils.Test_BdsSJY(CellBds))
            {
                return ZPWordExcelFun.GetBDSText(CellBds, EnumExcelMakeModel.单元格取数1, EnumDateGS.标准, EnumBDSDTCal.替换原单元格, string.Empty, string.Empty
                   , string.Empty, string.Empty, string.Empty, null, string.Empty, string.Empty, string.Empty, string.Empty);
            }
            else
            {
                IObjectSpace tmpObjectSpace = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
                // Parsing here shows errors to the user. A null result skips the run, and the
                // method still returns an empty string.
                ZPPUBQSGSBDS_JX bdsjx = ZPUtilsBDS_JXQS.ZPPUBQSGSBDS_JX_Pro(tmpObjectSpace, CellBds, true);
                if (bdsjx != null)
                {
                    ZPWordExcelSYJ.Excel_QUTC_MakePro(tmpObjectSpace, bdsjx, EnumExcelMakeModel.或者通过用户名访问模版名称);
                    return "";//统一不获取返回值，结果保存到sjy中去方便异步调用
                }
            }
            return "";
        }

        #region ------------从ZPDXDZWBZL上面来看的专用语句


        /// <summary>
        /// 切换工作底稿表页的锁定状态
        /// </summary>
        /// <param name="srcOid"></param>
        /// <param name="curSheetName"></param>
        public static void ZPPUBAUDGZDG_LOCK(string srcOid, string curSheetName)
        {
            IObjectSpace tmpObjectSp = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();

            string sqlstrZ = "Oid=?";
            ZPPUBAUDGZDG zpm = tmpObjectSp.FindObject<ZPPUBAUDGZDG>(CriteriaOperator.Parse(sqlstrZ, srcOid));
            if (zpm == null)
            {
                return;
            }
            string sqlstr = "[ZPPUBAUDGZDG]=? && SheetName=?";
            // The sheet record is matched on both the paper's Oid and the sheet name. With no
            // match nothing changes and no message appears, as when the paper itself is missing.
            ZPPUBAUDGZDGSheet tmpLock = tmpObjectSp.FindObject<ZPPUBAUDGZDGSheet>(CriteriaOperator.Parse(sqlstr, (zpm).Oid, curSheetName));
            if (tmpLock != null)
            {
                // Only 锁定 turns into 普通, and any other state becomes 锁定.
                if (tmpLock.XAFLock == EnumXAFLock.锁定)
                {
                    tmpLock.XAFLock = EnumXAFLock.普通;
                }
                else
                {
                    tmpLock.XAFLock = EnumXAFLock.锁定;
                }
                // Committing before the message means the message reports the state that was just
                // saved.
                tmpObjectSp.CommitChanges();
                if (tmpLock.XAFLock == EnumXAFLock.锁定)
                {
                    ZPUtilsCore.ShowSuccMsg(curSheetName + "锁定完成");
                }
                else
                {
                    ZPUtilsCore.ShowSuccMsg(curSheetName + "解锁完成");
                }
            }
        }

        /// <summary>
        /// 单元格模式查看查询表，根据账套和年度过滤显示工作底稿列表
        /// </summary>
        public static void View_QTDG()
        {
            IObjectSpace os = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();

            // The criteria text is built by formatting the current global values straight in, with
            // the oids inside quotes and the year as a bare number.
            string tmpCriteria = string.Format("ZPPUBDBCWCX='{0}'", GVar.SVar.CurrentZPPUBDBCWCXOid);
            // The account-book filter is left off only for projects whose XMDGGL is 历年无暂估统管, so
            // those list papers from every book under the same ZPPUBDBCWCX.
            if (AuditUtils.GetCurrentProject(null).XMDGGL != EnumXMDGGL.历年无暂估统管)
            {
                tmpCriteria += string.Format(" &&  ZPAUDAccountBookOid='{0}'  ", GVar.SVar.CurrentZPAUDAccountBookOid);
            }
            // The year filter is added only when Test_ZPPUBGZDGSaveYearBZ returns true.
            if (ZPUtilsAudALL.Test_ZPPUBGZDGSaveYearBZ())
            {
                tmpCriteria += string.Format(" &&  Year={0}  ", GVar.SVar.ZPAUDAccountEndYear);
            }
            XafUtils.ShowListObject(os, typeof(ZPPUBAUDGZDG), "ZPPUBAUDGZDG_ListView", tmpCriteria, true, false);
        }

        #endregion
    }
}
