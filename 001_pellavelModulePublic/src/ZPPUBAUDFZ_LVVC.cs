/*
 * Adds toolbar actions to the ZPPUBAUDFZ_ListView_BN list view. Most actions hand the work to
 * ZPUtilsFun calls, with a flag, the view or an object space as arguments. Two actions do their
 * work here. The workpaper read loads the current account's workpaper records and processes the
 * ExcelTXT ones that have a file. The numbering action recalculates every listed item, adds group
 * rows for missing parent template items, marks parents of items with data as YES, and assigns
 * hierarchical FZXH numbers in code order. OnActivated shows or hides six of the seven actions
 * together.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.ExpressApp;
using DevExpress.Xpo;
using DevExpress.ExpressApp.Actions;
using DevExpress.ExpressApp.Xpo;
using DevExpress.Data.Filtering;
using pellavel.Module.audDB;
using ZPRIASKD;

namespace pellavel.Module.Public
{
    public class ZPPUBAUDFZ_LVVC : ViewController
    {
        SimpleAction ZPPUBAUDFZ_SimpleAction;
        SimpleAction ZPPUBAUDFZ_ReSC_SimpleAction;
        SimpleAction ZPPUBAUDReadBM_SimpleAction;
        SimpleAction ZPPUBAUDFZ_SCXH_SimpleAction;
        SimpleAction ZPPUBAUDFZ_DelTable_SimpleAction;
        SimpleAction ZPPUBAUDFZ_GLF_SimpleAction;
        SimpleAction ZPPUBAUDFZ_FZTW_SimpleAction;
        public ZPPUBAUDFZ_LVVC()
        {
            // Every action is created in the controller's Container and registered right after
            // configuration. Execute handlers are wired before registration, so they are in place
            // once the view activates.
            ZPPUBAUDReadBM_SimpleAction = new SimpleAction(this.Container);
            ZPPUBAUDReadBM_SimpleAction.Caption = "获取底稿附注数据";
            ZPPUBAUDReadBM_SimpleAction.Category = "ZPTool2";
            ZPPUBAUDReadBM_SimpleAction.Id = "ZPPUBAUDReadBM_SimpleAction";
            ZPPUBAUDReadBM_SimpleAction.ImageName = "1";
            ZPPUBAUDReadBM_SimpleAction.ToolTip = "一般情况下，底稿附注数据自动生成的，你确认获取底稿附注数据？";
            ZPPUBAUDReadBM_SimpleAction.PaintStyle = DevExpress.ExpressApp.Templates.ActionItemPaintStyle.CaptionAndImage;
            ZPPUBAUDReadBM_SimpleAction.Execute += new SimpleActionExecuteEventHandler(ZPPUBAUDReadBM_SimpleAction_Execute);
            this.RegisterActions(ZPPUBAUDReadBM_SimpleAction);
            ZPPUBAUDFZ_SCXH_SimpleAction = new SimpleAction(this.Container);
            ZPPUBAUDFZ_SCXH_SimpleAction.Caption = "自动生成序号";
            ZPPUBAUDFZ_SCXH_SimpleAction.Category = "ZPTool4";
            ZPPUBAUDFZ_SCXH_SimpleAction.Id = "ZPPUBAUDFZ_SCXH_SimpleAction";
            ZPPUBAUDFZ_SCXH_SimpleAction.ImageName = "2";
            ZPPUBAUDFZ_SCXH_SimpleAction.ToolTip = "此操作将覆盖已经生成的序号";
            ZPPUBAUDFZ_SCXH_SimpleAction.PaintStyle = DevExpress.ExpressApp.Templates.ActionItemPaintStyle.CaptionAndImage;
            ZPPUBAUDFZ_SCXH_SimpleAction.Execute += new SimpleActionExecuteEventHandler(ZPPUBAUDFZ_SCXH_SimpleAction_Execute);
            this.RegisterActions(ZPPUBAUDFZ_SCXH_SimpleAction);
            ZPPUBAUDFZ_SimpleAction = new SimpleAction(this.Container);
            ZPPUBAUDFZ_SimpleAction.Caption = "生成正式附注";
            ZPPUBAUDFZ_SimpleAction.Category = "ZPTool4";
            ZPPUBAUDFZ_SimpleAction.Id = "ZPPUBAUDFZ_SimpleAction";
            ZPPUBAUDFZ_SimpleAction.ImageName = "3";
            ZPPUBAUDFZ_SimpleAction.PaintStyle = DevExpress.ExpressApp.Templates.ActionItemPaintStyle.CaptionAndImage;
            ZPPUBAUDFZ_SimpleAction.Execute += new SimpleActionExecuteEventHandler(ZPPUBAUDFZ_SimpleAction_Execute);
            this.RegisterActions(ZPPUBAUDFZ_SimpleAction);
            ZPPUBAUDFZ_ReSC_SimpleAction = new SimpleAction(this.Container);
            ZPPUBAUDFZ_ReSC_SimpleAction.Caption = "重新生成正式附注";
            ZPPUBAUDFZ_ReSC_SimpleAction.Category = "ZPTool4";
            ZPPUBAUDFZ_ReSC_SimpleAction.Id = "ZPPUBAUDFZ_ReSC_SimpleAction";
            ZPPUBAUDFZ_ReSC_SimpleAction.ConfirmationMessage = "你确认执行全部附注数据重新取数操作吗？";
            ZPPUBAUDFZ_ReSC_SimpleAction.ImageName = "Word";
            ZPPUBAUDFZ_ReSC_SimpleAction.PaintStyle = DevExpress.ExpressApp.Templates.ActionItemPaintStyle.CaptionAndImage;
            ZPPUBAUDFZ_ReSC_SimpleAction.Execute += new SimpleActionExecuteEventHandler(ZPPUBAUDFZ_ReSC_SimpleAction_Execute);
            this.RegisterActions(ZPPUBAUDFZ_ReSC_SimpleAction);
            //----添加删除没有数据的表格
            ZPPUBAUDFZ_DelTable_SimpleAction = new SimpleAction(this.Container);
            ZPPUBAUDFZ_DelTable_SimpleAction.Caption = "删除没有数据的表格";
            ZPPUBAUDFZ_DelTable_SimpleAction.Category = "ZPTool5";
            ZPPUBAUDFZ_DelTable_SimpleAction.Id = "ZPPUBAUDFZ_DelTable_SimpleAction";
            ZPPUBAUDFZ_DelTable_SimpleAction.ConfirmationMessage = "你确认执行本操作吗？";
            ZPPUBAUDFZ_DelTable_SimpleAction.ToolTip = "先生成正式附注，然后删除正式附注Word文档中没有数据的表格";
            ZPPUBAUDFZ_DelTable_SimpleAction.ImageName = "4";
            ZPPUBAUDFZ_DelTable_SimpleAction.PaintStyle = DevExpress.ExpressApp.Templates.ActionItemPaintStyle.CaptionAndImage;
            ZPPUBAUDFZ_DelTable_SimpleAction.Execute += new SimpleActionExecuteEventHandler(ZPPUBAUDFZ_DelTable_SimpleAction_Execute);
            this.RegisterActions(ZPPUBAUDFZ_DelTable_SimpleAction);
            ZPPUBAUDFZ_FZTW_SimpleAction = new SimpleAction(this.Container);
            ZPPUBAUDFZ_FZTW_SimpleAction.Caption = "附注头尾";
            ZPPUBAUDFZ_FZTW_SimpleAction.Category = "ZPTool5";
            ZPPUBAUDFZ_FZTW_SimpleAction.Id = "ZPPUBAUDFZ_FZTW_SimpleAction";
            ZPPUBAUDFZ_FZTW_SimpleAction.ImageName = "BO_Sale_Item";
            ZPPUBAUDFZ_FZTW_SimpleAction.ToolTip = "附注头尾集中设置";
            ZPPUBAUDFZ_FZTW_SimpleAction.PaintStyle = DevExpress.ExpressApp.Templates.ActionItemPaintStyle.CaptionAndImage;
            ZPPUBAUDFZ_FZTW_SimpleAction.Execute += new SimpleActionExecuteEventHandler(ZPPUBAUDFZ_FZTW_SimpleAction_Execute);
            this.RegisterActions(ZPPUBAUDFZ_FZTW_SimpleAction);
            ZPPUBAUDFZ_GLF_SimpleAction = new SimpleAction(this.Container);
            ZPPUBAUDFZ_GLF_SimpleAction.Caption = "关联方交易";
            ZPPUBAUDFZ_GLF_SimpleAction.Category = "ZPTool5";
            ZPPUBAUDFZ_GLF_SimpleAction.Id = "ZPPUBAUDFZ_GLF_SimpleAction";
            ZPPUBAUDFZ_GLF_SimpleAction.ImageName = "BO_Sale_Item";
            ZPPUBAUDFZ_GLF_SimpleAction.ToolTip = "关联方交易及合并上报(合并报表用)";
            ZPPUBAUDFZ_GLF_SimpleAction.PaintStyle = DevExpress.ExpressApp.Templates.ActionItemPaintStyle.CaptionAndImage;
            ZPPUBAUDFZ_GLF_SimpleAction.Execute += new SimpleActionExecuteEventHandler(ZPPUBAUDFZ_GLF_SimpleAction_Execute);
            this.RegisterActions(ZPPUBAUDFZ_GLF_SimpleAction);

            // The controller activates only for the list view with this exact id. Other ZPPUBAUDFZ
            // list views, such as the header/footer one, get none of these actions.
            this.TargetViewType = ViewType.ListView;
            this.TypeOfView = typeof(ListView);
            this.TargetViewId = "ZPPUBAUDFZ_ListView_BN";

        }
        protected override void OnActivated()
        {
            base.OnActivated();
            //经过权限调整，某些界面的操作应不可见,以直接判断界面导航，不用view是否可见来判断（视图组成可能需要使用）
            Boolean f = !ZPUtilsCore.Test_QueryView(View);

            ZPPUBAUDReadBM_SimpleAction.Active.SetItemValue("ZPEnaled", f);
            ZPPUBAUDFZ_SCXH_SimpleAction.Active.SetItemValue("ZPEnaled", f);
            ZPPUBAUDFZ_SimpleAction.Active.SetItemValue("ZPEnaled", f);
            ZPPUBAUDFZ_ReSC_SimpleAction.Active.SetItemValue("ZPEnaled", f);
            ZPPUBAUDFZ_DelTable_SimpleAction.Active.SetItemValue("ZPEnaled", f);
            ZPPUBAUDFZ_GLF_SimpleAction.Active.SetItemValue("ZPEnaled", f);
        }
        void ZPPUBAUDFZ_FZTW_SimpleAction_Execute(object sender, SimpleActionExecuteEventArgs e)
        {

            // Uses a separate object space for the list it opens. mZJBBOid is filled by reference
            // and must be non-null when it reaches ToString below.
            IObjectSpace os = Application.CreateObjectSpace();
            Object mZJBBOid = null;
            ZPUtilsFun.ZP_GetObject(EnumDll._97, "GetZJBBOid", os, ref mZJBBOid);
            //显示
            Type mObjectType = typeof(ZPPUBAUDFZ);
            // The period Oid is quoted into a criteria string, so the opened list shows only items
            // whose ZPPUBAUDZJBB_SearchClass matches the current period.
            string mAddStr = " ZPPUBAUDZJBB_SearchClass='" + mZJBBOid.ToString() + "'";
            XafUtils.ShowListObject(os, mObjectType, "ZPPUBAUDFZ_ListView_TW", mAddStr,false,true);
        }
        void ZPPUBAUDFZ_SimpleAction_Execute(object sender, SimpleActionExecuteEventArgs e)
        {
            ZPPUBAUDFZ_Pro(false);
        }
        void ZPPUBAUDFZ_ReSC_SimpleAction_Execute(object sender, SimpleActionExecuteEventArgs e)
        {
            ZPPUBAUDFZ_Pro(true);
        }
        /// <summary>
        /// The regenerate action passes true and the generate action passes false; the same
        /// external routine does the work in both cases.
        /// </summary>
        private void ZPPUBAUDFZ_Pro(Boolean recal)
        {
            ZPUtilsFun.ZP_GetObject(EnumDll._104, "FZDGSC_Pro", recal);

        }
        void ZPPUBAUDReadBM_SimpleAction_Execute(object sender, SimpleActionExecuteEventArgs e)
        {
            // The base criteria selects the current account. When Test_ZPPUBGZDGSaveYearBZ is
            // true, a Year filter for the audit end year is appended with &&.
            string criteria = ZPUtilsAudCX.ZPGetCurCwcxAcccriteria();
            if (ZPUtilsAudALL.Test_ZPPUBGZDGSaveYearBZ())
            {
                criteria = criteria + string.Format(" &&  Year={0}  ", GVar.SVar.ZPAUDAccountEndYear);
            }
            IObjectSpace os = Application.CreateObjectSpace();
            XPCollection<ZPPUBAUDGZDG> xpc = new XPCollection<ZPPUBAUDGZDG>(((XPObjectSpace)os).Session, CriteriaOperator.Parse(criteria));

            Int32 cnt = 0;
            foreach (ZPPUBAUDGZDG obj in xpc)
            {
                //过滤加模板格式底稿也属于结构生成底稿而非txt文件生成，用目标表对象和文件都有为模板格式定义）
                if (obj.SelDocType == EnumDocType.ExcelTXT && obj.File != null)
                {
                    // Only ExcelTXT records that have a file are passed on, and only those are
                    // counted in cnt.
                    ZPUtilsFun.ZP_GetObject(EnumDll._104, "Excel_GZDG_HTSC", os,obj,obj.Name,false);
                    cnt++;
                }
            }
            ((ILogOut)Application).StopDisplayMsg();
            // When no record was processed, nothing is committed and no success message appears.
            if (cnt > 0)
            {
                View.ObjectSpace.CommitChanges();
                View.ObjectSpace.Refresh();
                ZPUtilsCore.ShowSuccMsg("批量获取底稿附注数据完成,本次底稿生成数：" + cnt.ToString());
            }
        }
        /// <summary>
        /// Renumbers every item in the view. The current object supplies only the period Oid given
        /// to newly created group rows, so with no current object the action returns before doing
        /// anything.
        /// </summary>
        void ZPPUBAUDFZ_SCXH_SimpleAction_Execute(object sender, SimpleActionExecuteEventArgs e)
        {
            ZPPUBAUDFZ obj = (ZPPUBAUDFZ)ZPUtilsCore.CurrentObj(View); ;
            if (ZPUtilsCore.ZPTestObjNull(obj))
            {
                return;
            }
            Guid mZJBBOid = obj.ZPPUBAUDZJBB_SearchClass;

            // Keyed by Code and string-sorted, so a code comes before the longer codes that begin
            // with it, for example 01, 0101, 010101, 0102, 02. A duplicate Code keeps the first
            // object found.
            SortedDictionary<string, ZPPUBAUDFZ> tierList = new SortedDictionary<string, ZPPUBAUDFZ>();
            //---取出层次字典
            IObjectSpace os= ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
            // Loads the view's objects into the new object space's session, so every change below
            // is committed by os rather than by the view's object space.
            XPCollection xpc = ZPUtilsSession.XPCollectionNewSession(((XPObjectSpace)os).Session, View, null);
            string tagrrt;
            foreach (ZPPUBAUDFZ tempObj in xpc)
            {
                // Every FZXH is cleared first. Items that are not numbered later therefore read
                // through to their template item's number.
                tempObj.FZXH = "";
                if (tempObj.ZPPUBFZTPLitem != null && tempObj.ZPPUBFZTPLitem.Oid != Guid.Empty && !string.IsNullOrEmpty(tempObj.Code) && !string.IsNullOrEmpty(tempObj.Code.Trim()) && !tierList.ContainsKey(tempObj.Code))
                {
                    tierList.Add(tempObj.Code, tempObj);
                }
            }
            // The second pass refreshes ItemsCount on each item and fills in group rows. Rows
            // created here are added only to tierList, not to xpc, so this loop does not visit
            // them.
            foreach (ZPPUBAUDFZ tempObj in xpc)
            {
                if (tempObj.ZPPUBFZTPLitem != null && tempObj.ZPPUBFZTPLitem.Oid != Guid.Empty)
                {
                    //--里外明细
                    tempObj.MastercalculatePro();
                    //--添加分组项目
                    if (tempObj.ZPPUBFZTPLitem.Parent != null)
                    {
                        tagrrt = tempObj.ZPPUBFZTPLitem.Parent.Code;
                        if (!string.IsNullOrEmpty(tagrrt) && !tierList.ContainsKey(tagrrt))
                        {
                            // A parent template code with no row yet gets a new item in os, bound
                            // to the same period and to the parent template item fetched inside
                            // os.
                            ZPPUBAUDFZ tagObj = os.CreateObject<ZPPUBAUDFZ>();
                            tagObj.ZPPUBAUDZJBB_SearchClass = mZJBBOid;
                            tagObj.ZPPUBFZTPLitem = os.GetObjectByKey<ZPPUBFZTPLitem>(tempObj.ZPPUBFZTPLitem.Parent.Oid);
                            tierList.Add(tagrrt, tagObj);
                        }
                    }
                    // An item with data marks its 2- and 4-character prefixes YES when those rows
                    // exist. For example, code 010203 marks 01 and 0102.
                    if (tempObj.ItemsCount > 0)
                    {
                        //----二层自己
                        if (tempObj.Code.Length > 2)
                        {
                            tagrrt = ZPUtilsCore.ZPGetSubString(tempObj.Code, 0, 2);
                            if (tierList.ContainsKey(tagrrt))
                            {
                                obj = tierList[tagrrt];
                                obj.AudFZRDG = EnumAudFZRDG.YES;
                            }
                        }
                        //----four层
                        if (tempObj.Code.Length > 4)
                        {
                            tagrrt = ZPUtilsCore.ZPGetSubString(tempObj.Code, 0, 4);
                            if (tierList.ContainsKey(tagrrt))
                            {
                                obj = tierList[tagrrt];
                                obj.AudFZRDG = EnumAudFZRDG.YES;
                            }
                        }
                    }
                }
            }
            // Numbering state for the third pass: one counter per level, plus the last group and
            // detail segments seen, which decide when a new number starts.
            string GroupStr = "";
            string tagStr = "";
            Int32 groptt = 0;
            Int32 tagtt = 0;
            Int32 detailtt = 0;
            // Only entries whose AudFZRDG reads YES get a number. Skipped entries do not advance
            // any counter.
            foreach (KeyValuePair<string, ZPPUBAUDFZ> i in tierList)
            {
                obj = i.Value;
                if (obj.AudFZRDG == EnumAudFZRDG.YES)
                {
                    string objcode = i.Key;
                    string mart = "";
                    // A 2-character code is a top-level row. It gets the next Chinese numeral in
                    // parentheses and resets both lower counters and both remembered segments.
                    if (objcode.Length == 2)
                    {
                        groptt++;
                        NumFormat nf = new NumFormat();
                        mart = "(" + nf.NumToXHChn(groptt.ToString()) + ")";
                        obj.FZXH = mart;
                        tagtt = 0;
                        detailtt = 0;
                        GroupStr = "";
                        tagStr = "";
                    }
                    else
                    {
                        // A code whose second segment differs from the last one seen starts a new
                        // group and gets "(n)". For example, 0101 gets "(1)" and 0102 gets "(2)".
                        string mstr = ZPUtilsCore.ZPGetSubString(objcode, 2, 2);
                        if (!string.IsNullOrEmpty(mstr) && GroupStr != mstr)
                        {
                            tagtt++;
                            mart = "(" + tagtt.ToString() + ")";
                            obj.FZXH = mart;
                            GroupStr = mstr;
                            detailtt = 0;
                            tagStr = "";
                        }
                        else
                        {
                            // Within the same group, a new third segment gets "n)". For example,
                            // 010101 gets "1)" and 010102 gets "2)". A longer code whose group
                            // segment is new takes the group number "(n)" instead.
                            mstr = ZPUtilsCore.ZPGetSubString(objcode, 4, 2);
                            if (!string.IsNullOrEmpty(mstr) && tagStr != mstr)
                            {
                                detailtt++;
                                mart = detailtt.ToString() + ")";
                                obj.FZXH = mart;
                                tagStr = mstr;
                            }
                        }
                    }
                }
            }
            // The numbers and the new group rows are saved through os. The view's object space is
            // then refreshed so the list shows them.
            os.CommitChanges();
            View.ObjectSpace.Refresh();
        }
        private void ZPPUBAUDFZ_DelTable_SimpleAction_Execute(object sender, SimpleActionExecuteEventArgs e)
        {
            // Passes the whole view to the external routine.
            ZPUtilsFun.ZP_GetObject(EnumDll._104, "FZ_DelTable_Pro", View);

        }
        private void ZPPUBAUDFZ_GLF_SimpleAction_Execute(object sender, SimpleActionExecuteEventArgs e)
        {
            // Runs the externally registered function identified by this string.
            ZPUtilsFun.RunFunAll("423b8f9a-4cc6-4cd9-b5b0-7a9edd038757");
        }


    }
}
