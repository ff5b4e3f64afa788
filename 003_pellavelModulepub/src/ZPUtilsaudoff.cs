/*
 * Builds or refreshes the ZPPUBAUDFZ working paper for the current account book and opens it in
 * Word for editing. The account book's template group must name a template item; that item is
 * marked as the notes template and committed. ZP_GetObjectM then creates or finds the working
 * paper. Only when it is new, or when recal is set, the paper is regenerated from the year's
 * ZPPUBAUDFZ records.
 */
using System;
using pellavel.Module.audDB;
using pellavel.Module.Public;
using System.Reflection;

using DevExpress.ExpressApp;
using DevExpress.Persistent.Base;
using DevExpress.ExpressApp.Model;
using DevExpress.ExpressApp.Xpo;
using DevExpress.ExpressApp.Editors;
using DevExpress.Xpo;
using DevExpress.Data.Filtering;
using DevExpress.ExpressApp.Actions;
using DevExpress.Persistent.Validation;
using DevExpress.ExpressApp.Win.Layout;
using DevExpress.ExpressApp.Win;
using DevExpress.ExpressApp.Win.Editors;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

using Microsoft.Office.Interop.Word;
using DevExpress.ExpressApp.DC;
using DevExpress.Xpo.Metadata;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.ExpressApp.Win.Controls;
using System.IO;
using System.Windows.Forms;
using ZP.Utils;
using ZP.zpWorkFlow;

namespace pellavel.Module.pub
{
    public class ZPUtilsaudoff
    {
        public static void ZPPUBAUDFZ_Pro(bool recal)
        {
            IObjectSpace os = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();

            ZPPUBMBGroup s_ZPPUBMBGroup = AuditUtils.Get_ZPPUBMBGroup(AuditUtils.Get_ZPAUDAccountBook());

            bool gzdg_exit = true;
            // An empty Guid means the group has no template item set, which is treated the same as
            // an item that cannot be found.
            if (s_ZPPUBMBGroup.ZPPUBGZDGTPLItemFZ != Guid.Empty)
            {
                ZPPUBGZDGTPLItem tplitem = os.GetObjectByKey<ZPPUBGZDGTPLItem>(s_ZPPUBMBGroup.ZPPUBGZDGTPLItemFZ);
                if (tplitem == null) { gzdg_exit = false; }
                else { tplitem.ExlTemplate = EnumExlTemplate.附注格式模版; }
            }
            else { gzdg_exit = false; }
            if (!gzdg_exit) { ZPUtilsCore.ZPShowErrMessage("请先执行【工作模版组合】，选择“附注格式模版”"); return; }

            os.CommitChanges();

            object missingo = false; object newTagObj = null;
            // missingo and newTagObj are filled by reference: the first with the working paper,
            // the second with whether it was newly created.
            ZPUtilsFun.ZP_GetObjectM((EnumDll)99, "MakeGZDGOid", s_ZPPUBMBGroup.ZPPUBGZDGTPLItemFZ.ToString(), EnumAudDGJZRQ.年末, GVar.SVar.ZPAUDAccountEndYear, GVar.SVar.ZPAUDAccountEndMonth, EnumXAFWin.任意终端, false, true, ref missingo, ref newTagObj);
            ZPPUBAUDGZDG gzdg = missingo as ZPPUBAUDGZDG;
            if (gzdg == null) { ZPUtilsCore.ZPShowErrMessage("无法生成附注底稿"); return; }
            bool NewTag = (bool)newTagObj;
            // The returned object is brought into this object space so its File and later edits
            // use the same session.
            gzdg = os.GetObject<ZPPUBAUDGZDG>(gzdg);
            ZPPUBDocFileData file = gzdg.File;

            if (NewTag || recal)
            {
                // The static dictionary is cleared so records from an earlier run do not leak into
                // this one. Records with empty codes are skipped, and for duplicate codes only the
                // first is kept.
                ZPWordExcelSYJ.plObjectDictionary.Clear();
                Guid mZJBBOid = ZPUtilsFunOpen.Get_ZJBB(os, GVar.SVar.ZPAUDAccountEndYear);
                string szWhere = "[ZPPUBAUDZJBB_SearchClass]='" + mZJBBOid + "'";
                foreach (ZPPUBAUDFZ fz in new XPCollection<ZPPUBAUDFZ>(((XPObjectSpace)os).Session, CriteriaOperator.Parse(szWhere)))
                {
                    if (!string.IsNullOrEmpty(fz.Code) && !ZPWordExcelSYJ.plObjectDictionary.ContainsKey(fz.Code)) { ZPWordExcelSYJ.plObjectDictionary.Add(fz.Code, fz); }
                }
                // With no records for the year, nothing is regenerated and the editor is not
                // opened.
                if (ZPWordExcelSYJ.plObjectDictionary.Count == 0) { ZPUtilsCore.ShowErrMsg("还未生成任何附注！"); return; }

                ZPASPWordDGFun.ZPWord_HTSC(os, file, EnumExcelMakeModel.附注工作底稿);

                // Re-read by key after regeneration so the editor opens the updated working paper.
                gzdg = os.GetObjectByKey<ZPPUBAUDGZDG>(gzdg.Oid);
                ZPUtilsDGFile.Doc_Edit(gzdg, EnumDocProMode.编辑模式, EnumXAFWin.Win);
            }
            else { ZPUtilsDGFile.Doc_Edit(gzdg, EnumDocProMode.编辑模式, EnumXAFWin.Win); }
        }
    }
}
