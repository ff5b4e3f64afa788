/*
 * Handles the toolbar actions of the account-book tools list view, where each handler reads the
 * single selected ZPAUDAccountBook, usually makes it the current audit book through
 * AuditUtils.Set_AudInfo, and then calls a named routine through ZPUtilsFun. The one choice action
 * dispatches on the string Data of the picked item, and the designer part declares those items and
 * wires every Execute event here. The YSSJ action's visibility is decided on activation, and the
 * audit info is refreshed on deactivation so a book chosen here is picked up elsewhere.
 */
#region

using System;
using System.Collections.Generic;
using DevExpress.ExpressApp;
using DevExpress.ExpressApp.Actions;
using DevExpress.ExpressApp.Templates;
using DevExpress.ExpressApp.Xpo;
using DevExpress.Xpo;
using pellavel.Module.FIN;
using pellavel.Module.PUB;

#endregion

// ReSharper disable once CheckNamespace
namespace pellavel.Module.Public {
    public partial class ZPAUDAccountBookSelVC : ViewController {
        /// <summary>
        /// InitializeComponent must run first because it creates the components container and the
        /// actions that RegisterActions then registers with this controller.
        /// </summary>
        public ZPAUDAccountBookSelVC() {
            InitializeComponent();
            RegisterActions(components);
        }

        protected override void OnActivated() {
            base.OnActivated();
            // The action is shown only when all three checks hold: the YSSJ version, a view id
            // without "_CWJK", and a passing view test.
            bool _bYSSJEnabled = ZpmainRemoteClient.XTVersion == EnumVersion.YSSJ && !View.Id.Contains("_CWJK")
                && ZPUtilsView.Test_ViewYW_CS(View);
            // Only the "ZPEnaled" key is set, so any other key in the Active list can still hide
            // the action.
            ZPAUDAccountBookSelVC_YSSJ_SimpleAction.Active.SetItemValue("ZPEnaled", _bYSSJEnabled);
        }

        /// <summary>
        /// Audit info is refreshed before base deactivation, so a book chosen in this view is
        /// reloaded once the view closes.
        /// </summary>
        protected override void OnDeactivated() {
            AuditUtils.Refresh_AudInfo();
            base.OnDeactivated();
        }

        private void ZPAUDAccountBookSelVC_SimpleAction_Execute(object sender, SimpleActionExecuteEventArgs e) {
            //普通用户只能设置被授权的账套
            if (!ZPUtilsCore.IsAdmin()) {
                AuditProject _SrvDBCWCXCurr1 = AuditUtils.GetCurrentProject(null);
                // A non-admin is blocked only if a current project exists and its data mode is
                // MysqlZB or above; with no current project the selection goes ahead.
                if ((_SrvDBCWCXCurr1 != null)
                    && (AuditUtils.Get_SrvDataZHMode(_SrvDBCWCXCurr1) >= EnumDataZHMode.MysqlZB)) {
                    ZPUtilsCore.ShowErrMsg("你没有操作权限!");
                    return;
                }
            }
            ZPAUDAccountBook _ZPAUDAccountBooknew = (ZPAUDAccountBook)ZPUtilsCore.CurrentObj(View);
            if (ZPUtilsCore.ZPTestObjNull(_ZPAUDAccountBooknew)) {
                return;
            }
            // The true flag is passed here on every selection, unlike the choice handler, which
            // passes false when the book is already current.
            AuditUtils.Set_AudInfo(_ZPAUDAccountBooknew, true);
            ZPUtilsCore.ShowSuccMsg("选择此账套：" + _ZPAUDAccountBooknew + "操作完成！");
        }

        private void ZPAUDAccountBookSelVC_YSSJ_SimpleAction_Execute(object sender, SimpleActionExecuteEventArgs e) {
            ZPAUDAccountBook _ZPAUDAccountBooknew = (ZPAUDAccountBook)ZPUtilsCore.CurrentObj(View);
            if (ZPUtilsCore.ZPTestObjNull(_ZPAUDAccountBooknew)) {
                return;
            }
            AuditUtils.Set_AudInfo(_ZPAUDAccountBooknew, true);
            // The book must be made current before this function runs.
            ZPUtilsFun.RunFunAll("a79f58cb-bf19-4e0c-ba5f-abf673e37d77");
        }

        /// <summary>
        /// The Data string of the chosen item picks the branch; an item with null Data does
        /// nothing.
        /// </summary>
        private void ZPAUDAccountBookSelVC_QXKN_SimpleAction_Execute(object sender,
            SingleChoiceActionExecuteEventArgs e) {
            object _myOid = e.SelectedChoiceActionItem.Data;
            if (_myOid == null) {
                return;
            }
            string _strOid = _myOid.ToString();
            // This branch runs before the selection check, so it works with no book selected.
            if (_strOid == "7.4") //查看工作总体情况统计(税审)
            {
                ZPUtilsFun.ZP_GetObject(EnumDll.pub, "TJ_SWGZQK");
                return;
            }
            ZPAUDAccountBook _ZPAUDAccountBooknew = (ZPAUDAccountBook)ZPUtilsCore.CurrentObj( View);
            if (ZPUtilsCore.ZPTestObjNull(_ZPAUDAccountBooknew)) {
                return;
            }
            // Options "4" and "5" run a bulk pass over every account book and never change the
            // current book, because they return before Set_AudInfo.
            if (_strOid == "4" || _strOid == "5") {
                List<ZPAUDAccountBook> _AudAccountBooks = new List<ZPAUDAccountBook>();
                // A separate object space is used, so the edits are committed there and the list
                // view's own space is refreshed afterwards.
                IObjectSpace _xpoOS = Application.CreateObjectSpace();
                foreach (ZPAUDAccountBook _ZPAUDAccountBookNew in new XPCollection<ZPAUDAccountBook>(((XPObjectSpace)_xpoOS).Session)) {
                    // With "4", only books whose CreateCompanyName is null or empty are kept; "5"
                    // keeps every book and overwrites its existing assignment.
                    if (_strOid == "4" && string.IsNullOrEmpty(_ZPAUDAccountBookNew.CreateCompanyName)) {
                        _AudAccountBooks.Add(_ZPAUDAccountBookNew);
                    }
                    else if (_strOid == "5") {
                        _AudAccountBooks.Add(_ZPAUDAccountBookNew);
                    }
                }
                XPCollection<ZPPUBCompany> _xpCols1 = new XPCollection<ZPPUBCompany>(((XPObjectSpace)_xpoOS).Session);
                foreach (ZPAUDAccountBook _accountBookcheck in _AudAccountBooks) {
                    bool _bflge = false;
                    ZPPUBCompany _Company1 = null;
                    // The loop does not stop at the first hit, so when several company names occur
                    // in the book name, the last matching company in the collection wins.
                    foreach (ZPPUBCompany _Company in _xpCols1) {
                        if (!string.IsNullOrEmpty(_Company.Name) && _accountBookcheck.Name.Contains(_Company.Name)) {
                            _bflge = true;
                            _Company1 = _Company;
                        }
                    }
                    // DisName is tried only if no Name matched, and ShortName only if neither
                    // matched; a book with no match at all keeps its old company.
                    if (!_bflge) {
                        foreach (ZPPUBCompany _Company in _xpCols1) {
                            if (!string.IsNullOrEmpty(_Company.DisName) && _accountBookcheck.Name.Contains(_Company.DisName)) {
                                _bflge = true;
                                _Company1 = _Company;
                            }
                        }
                    }
                    if (!_bflge) {
                        foreach (ZPPUBCompany _Company in _xpCols1) {
                            if (!string.IsNullOrEmpty(_Company.ShortName) && _accountBookcheck.Name.Contains(_Company.ShortName)) {
                                _bflge = true;
                                _Company1 = _Company;
                            }
                        }
                    }
                    if (_bflge) {
                        _accountBookcheck.CreateCompany = _Company1.Oid;
                        _accountBookcheck.CreateCompanyName = _Company1.Name;
                    }
                }
                // Commit must come before Refresh, or the view would reload the values that are
                // not yet saved.
                _xpoOS.CommitChanges();
                View.ObjectSpace.Refresh();
                return;
            }
            // With no current book the true flag is passed; with the same Oid it is false, and
            // with a different Oid it is true.
            if (GVar.SVar.CurrentZPAUDAccountBookOid == Guid.Empty) {
                AuditUtils.Set_AudInfo(_ZPAUDAccountBooknew, true);
            }
            else { //判断OID是否相同，相同则不处理，不同则设置
                if (GVar.SVar.CurrentZPAUDAccountBookOid.ToString() == _ZPAUDAccountBooknew.Oid.ToString()) {
                    AuditUtils.Set_AudInfo(_ZPAUDAccountBooknew, false);
                }
                else {
                    AuditUtils.Set_AudInfo(_ZPAUDAccountBooknew, true);
                }
            }

            if (_strOid == "PZHDR") {
                // The selection is read again and null-checked before the routine receives it.
                ZPAUDAccountBook _ZPAUDAccountBooknew1 = (ZPAUDAccountBook)ZPUtilsCore.CurrentObj(View);
                if (ZPUtilsCore.ZPTestObjNull(_ZPAUDAccountBooknew1)) {
                    return;
                }
                ZPUtilsFun.ZP_GetObject(EnumDll.audMB, "PZHDR", _ZPAUDAccountBooknew1);
            }
            else if (_strOid == "REZTXX") {
                ZPAUDAccountBook _ZPAUDAccountBooknew1 = (ZPAUDAccountBook)ZPUtilsCore.CurrentObj(View);
                if (ZPUtilsCore.ZPTestObjNull(_ZPAUDAccountBooknew1)) {
                    return;
                }
                ZPUtilsFun.ZP_GetObject(EnumDll.pub, "SetQYXX_Pro", _ZPAUDAccountBooknew1);
                AuditUtils.Refresh_AudInfo();
            }
            else if (_strOid == "REJZ") {
                ZPAUDAccountBook _accountYearInfo = (ZPAUDAccountBook)ZPUtilsCore.CurrentObj(View);
                if (ZPUtilsCore.ZPTestObjNull(_accountYearInfo)) {
                    return;
                }
                // Rebooking runs once for each year from CreateYear through CurYear inclusive,
                // each over months 1 to 12; for example, CreateYear 2019 and CurYear 2021 give
                // three calls. If CreateYear is greater than CurYear, there are no calls, but
                // SetQYXX_Pro still runs.
                for (ushort YEAR = _accountYearInfo.CreateYear; YEAR <= _accountYearInfo.CurYear; YEAR++) {
                    ZPUtilsFun.ZP_GetObjectM(EnumDll.audYW, "REJZ_Pro", this.Application,
                        _accountYearInfo.Oid.ToString(), YEAR, (ushort)1, (ushort)12, _accountYearInfo.KMDCHZBZ,
                        _accountYearInfo.KMEJYJBZ, _accountYearInfo.BHWB);
                }
                ZPUtilsFun.ZP_GetObject(EnumDll.pub, "SetQYXX_Pro", _accountYearInfo);
            }
            else if (_strOid == "QXKMKN") {
                ZPUtilsFun.ZP_GetObject(EnumDll.audTZ, "KMTZ_QX", _ZPAUDAccountBooknew);
                ZPUtilsDialogC.ShowSuccMsg();
            }
            else if (_strOid == "QXHSKN") {
                ZPUtilsFun.ZP_GetObject(EnumDll.audTZ, "HSTZ_QX", _ZPAUDAccountBooknew);
                ZPUtilsDialogC.ShowSuccMsg();
            }
            else if (_strOid == "3") {
                ZPUtilsFun.ZP_GetObject(EnumDll.pub, "TJTDCF_Pro", _ZPAUDAccountBooknew);
                ZPUtilsCore.ShowSuccMsg();
            }
            else if (_strOid == "6") {
                ZPUtilsFun.ZP_GetObject(EnumDll.audGZT, "ZJBB_DNFX", true);
                XafUtils.ShowListObject(ZPUtilsEnum.ZPGetClassType(EnumClass.ZPAUDDNFXCAPCS));
            }
            else if (_strOid == "7") {
                ZPUtilsFun.ZP_GetObject(EnumDll.audGZT, "ZBFX_DB_DNFX", true, true);
                XafUtils.ShowListObject(ZPUtilsEnum.ZPGetClassType(EnumClass.ZPAUDDNFXZBFXPCS));
            }
            else if (_strOid == "15") {
                ZPUtilsFun.ZP_GetObject(EnumDll.audFZLWJL, "ZLFX_All_Pro");
                XafUtils.ShowListObject(ZPUtilsEnum.ZPGetClassType(EnumClass.ZPAUDDNFXZLFXPC));
            }
            else if (_strOid == "8") {
                XafUtils.ShowListObject(ZPUtilsEnum.ZPGetClassType(EnumClass.ZPAUDDNFXZBFXPCS));
            }
            else if (_strOid == "9") {
                XafUtils.ShowListObject(ZPUtilsEnum.ZPGetClassType_Add(EnumClass.ZPAUDZNCZJG));
            }
            else if (_strOid == "10") {
                XafUtils.ShowListObject(ZPUtilsEnum.ZPGetClassType_Add(EnumClass.ZPAUDZBFXJL));
            }
        }
        /// <summary>
        /// The book is made current before the work records are fetched, with both the current
        /// database Oid and the book's own Oid.
        /// </summary>
        private void ZPAUDAccountBookSelVC_GZJL_SimpleAction_Execute(object sender, SimpleActionExecuteEventArgs e) {
            ZPAUDAccountBook _ZPAUDAccountBooknew =(ZPAUDAccountBook) ZPUtilsCore.CurrentObj(View);
            if (ZPUtilsCore.ZPTestObjNull(_ZPAUDAccountBooknew)) {
                return;
            }
            AuditUtils.Set_AudInfo(_ZPAUDAccountBooknew, true);
            ZPUtilsFun.ZP_GetObject(EnumDll.audZT, "All_Book_GZJL",
                GVar.SVar.CurrentZPPUBDBCWCXOid,
                _ZPAUDAccountBooknew.Oid);
        }
    }
}
