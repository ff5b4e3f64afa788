/*
 * Resolves the text for one FzCode and statement type. In the CHMBHBBB and CSHBHBBB Excel modes,
 * the audHB library answers through ZPUtilsFun.ZP_GetObject. In the other modes, the method finds
 * the matching ZPPUBAUDFZ record of the current ZJBB and picks one of its fields. The result is an
 * empty string whenever nothing is found.
 */
using System;


using DevExpress.ExpressApp;
using DevExpress.ExpressApp.Xpo;


using DevExpress.Xpo;
using DevExpress.Data.Filtering;
using DevExpress.Persistent.Base;
using DevExpress.Xpo.Metadata;


using System.Windows.Forms;
using DevExpress.EasyTest.Framework;

using zpBillFactory;
using zpBillFactory.BaseFun;

namespace pellavel.Module.Public {
    public class AuditFzUtils {
        public static string Get_FZTFZW_Value(EnumAudQSMBBDSLX AudQSMBBDSLX, string FzCode, EnumExcelMakeModel ExcelMakeModel) {
            string tmp = "";
            if (ExcelMakeModel == Module.EnumExcelMakeModel.CHMBHBBB || ExcelMakeModel == Module.EnumExcelMakeModel.CSHBHBBB) {
                Object Value = null;
                // The audHB call fills Value by reference. A null leaves tmp empty.
                ZPUtilsFun.ZP_GetObject(EnumDll.audHB, "Get_HBBB_FZTFZW", AudQSMBBDSLX, FzCode, ref Value);
                if (Value != null) {
                    tmp = (string)Value;
                }
            } else {
                IObjectSpace objSpace = ZpmainRemoteClient.ZPApplication.CreateObjectSpace();
                object OidZJBB = null;
                // The audBS library supplies the ZJBB Oid. The search then keeps only that
                // record's ZPPUBAUDFZ rows whose template item Code equals FzCode.
                ZPUtilsFun.ZP_GetObject(EnumDll.audBS, "GetZJBBOid", objSpace, ref OidZJBB);
                string criteria = "[ZPPUBAUDZJBB_SearchClass]=? && [ZPPUBFZTPLitem.Code]=?";
                ZPPUBAUDFZ ZPPUBAUDFZ = objSpace.FindObject<ZPPUBAUDFZ>(CriteriaOperator.Parse(criteria, OidZJBB.ToString(), FzCode));
                if (ZPPUBAUDFZ != null) {
                    // 现金流量表 always yields an empty string, even when a record exists. Any
                    // statement type not named here falls through to FZW.
                    if (AudQSMBBDSLX == EnumAudQSMBBDSLX.资产负债表) {
                        tmp = ZPPUBAUDFZ.FZT;
                    } else if (AudQSMBBDSLX == EnumAudQSMBBDSLX.所有者权益变动表) {
                        tmp = ZPPUBAUDFZ.FZXH;
                    } else if (AudQSMBBDSLX == EnumAudQSMBBDSLX.现金流量表) {
                        tmp = "";
                    } else {
                        tmp = ZPPUBAUDFZ.FZW;
                    }
                }
            }
            return tmp;
        }
    }


}
