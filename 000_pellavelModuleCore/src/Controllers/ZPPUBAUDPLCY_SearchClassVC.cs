using DevExpress.ExpressApp;
using DevExpress.ExpressApp.Actions;
using DevExpress.ExpressApp.Xpo;
using Audit.Module.Public;
using pellavel.Module.Public;

namespace pellavel.Module
{
    /// <summary>
    /// The batch-sampling screen (批量抽查) of the voucher-sampling module (zperpaudPZCCModule): its
    /// action samples the current book's entries by the screen's conditions and shows the sampled list.
    /// </summary>
    public class ZPPUBAUDPLCY_SearchClassVC : ViewController
    {
        private SimpleAction ZPPUBAUDPLCY_SearchClassVC_CY_SimpleAction;

        public ZPPUBAUDPLCY_SearchClassVC()
        {
            this.ZPPUBAUDPLCY_SearchClassVC_CY_SimpleAction = new SimpleAction(this.Container);
            this.ZPPUBAUDPLCY_SearchClassVC_CY_SimpleAction.Caption = "抽样";
            this.ZPPUBAUDPLCY_SearchClassVC_CY_SimpleAction.Category = "ZPTool2";
            this.ZPPUBAUDPLCY_SearchClassVC_CY_SimpleAction.Id = "ZPPUBAUDPLCY_SearchClassVC_CY_SimpleAction";
            this.ZPPUBAUDPLCY_SearchClassVC_CY_SimpleAction.ImageName = "检查";
            this.ZPPUBAUDPLCY_SearchClassVC_CY_SimpleAction.PaintStyle = DevExpress.ExpressApp.Templates.ActionItemPaintStyle.CaptionAndImage;
            this.ZPPUBAUDPLCY_SearchClassVC_CY_SimpleAction.Execute += new SimpleActionExecuteEventHandler(this.ZPPUBAUDPLCY_SearchClassVC_CY_SimpleAction_Execute);
            RegisterActions(this.ZPPUBAUDPLCY_SearchClassVC_CY_SimpleAction);

            TargetObjectType = typeof(ZPPUBAUDPLCY_SearchClass);
            this.TargetViewType = ViewType.DetailView;
            this.TypeOfView = typeof(DetailView);
        }

        private void ZPPUBAUDPLCY_SearchClassVC_CY_SimpleAction_Execute(object sender, SimpleActionExecuteEventArgs e)
        {
            ZPPUBAUDPLCY_SearchClass curObj = (ZPPUBAUDPLCY_SearchClass)this.View.CurrentObject;
            ZPAUDAccountBook curZPAUDAccountBook = AuditUtils.Get_ZPAUDAccountBook(null);
            if (ZPUtilsAudALL.ZPAUDAccountBookNullTest(curZPAUDAccountBook))
            {
                return;
            }
            IObjectSpace objSpace = this.Application.CreateObjectSpace();

            // The run's records are numbered on after the highest one of the book, so they are the
            // ones above it.
            string cxTJCriteria = ZPUtilsAudCX.ZPGetCwcxAcccriteria(curZPAUDAccountBook);
            uint maxSeqId = (uint)ZPUtilsSession.GetMaxValue(((XPObjectSpace)objSpace).Session, typeof(SampledVoucher), "SeqId", cxTJCriteria);

            // The screen's sampling level goes on under its own name and is kept with the run; the
            // run is a new one, as from the run list, in the book's audit year.
            if (!AuditVoucherSampling.PerformVoucherSampling((EnumAudPZCYType)curObj.AudPLPZCCFS, EnumAudPZCCLY.ZPPUBAUDCJGJList, curZPAUDAccountBook, curObj, curObj.KMCode, null, curZPAUDAccountBook.AuditEndYear, 0))
            {
                ZPUtilsCore.ZPShowErrMessage("本次没有抽取到凭证");
                return;
            }
            XafUtils.ShowListObject(objSpace, typeof(SampledVoucher), "SampledVoucher_ListView", cxTJCriteria + " && SeqId>" + maxSeqId);
        }
    }
}
