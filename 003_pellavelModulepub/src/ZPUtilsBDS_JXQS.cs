/*
 * Parses a cell's custom fetch expression of the form @prefix(arg1,arg2,...) into a
 * ZPPUBQSGSBDS_JX object created in the caller's object space, and offers a filter that passes on
 * only some template kinds. ZPPUBQSGSBDS_JX_Pro reads the prefix and cuts it and the brackets
 * away. It lifts a &FJTJ…#FJTJ section out as extra criteria, then splits the arguments on commas
 * or semicolons. The four fixed prefixes bind templates loaded by GUID, and any other prefix takes
 * the first argument as a template name. Arguments are then read twice, once by position and once
 * by a five-character key. CWKM_SJY calls the parser with messages off and drops results whose
 * template kind is excluded; nothing is committed here.
 */
using System;
using System.Collections.Generic;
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
    /// Holds only static helpers, and the object space passed in owns every object they create or
    /// load.
    /// </summary>
    public class ZPUtilsBDS_JXQS
    {
        #region  ---------------------从数据源取数的表达式处理module级的，实际可以用zpaudoff级的解决掉，这里不改了，有点重复（请优先使用zpaudoff级的！）

        /// <summary>
        /// Returns the parsed object only when a template was bound and its AudQSMBLX is none of
        /// the eleven excluded values, so note, business-number and own-system formulas all give
        /// null here. Parse failures also give null, with no message because showErrBZ is false,
        /// and so does an expression without @ or (, since the parser then never assigns
        /// ZPPUBQSGSMb.
        /// </summary>
        public static ZPPUBQSGSBDS_JX CWKM_SJY(IObjectSpace tmpObjectSpace, string CellBds)
        {
            ZPPUBQSGSBDS_JX bdsjx = ZPPUBQSGSBDS_JX_Pro(tmpObjectSpace, CellBds, false);
            if (bdsjx != null)
            {
                if (bdsjx.ZPPUBQSGSMb != null)
                {
                    if (bdsjx.ZPPUBQSGSMb.AudQSMBLX != EnumAudQSMBLX.附注公式
                        && bdsjx.ZPPUBQSGSMb.AudQSMBLX != EnumAudQSMBLX.统计 && bdsjx.ZPPUBQSGSMb.AudQSMBLX != EnumAudQSMBLX.账龄分析 //账龄分析要过滤出来
                        && bdsjx.ZPPUBQSGSMb.AudQSMBLX != EnumAudQSMBLX.月度发生活动 && bdsjx.ZPPUBQSGSMb.AudQSMBLX != EnumAudQSMBLX.生命周期
                        && bdsjx.ZPPUBQSGSMb.AudQSMBLX != EnumAudQSMBLX.公式五列 && bdsjx.ZPPUBQSGSMb.AudQSMBLX != EnumAudQSMBLX.年度之间明细
                        && bdsjx.ZPPUBQSGSMb.AudQSMBLX != EnumAudQSMBLX.附注体 && bdsjx.ZPPUBQSGSMb.AudQSMBLX != EnumAudQSMBLX.附注组 && bdsjx.ZPPUBQSGSMb.AudQSMBLX != EnumAudQSMBLX.业务数 && bdsjx.ZPPUBQSGSMb.AudQSMBLX != EnumAudQSMBLX.本系统公式
                        )
                    {
                        return bdsjx;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 解析自定义取数公式
        /// 表达式形如：@XXXXXX(参数1,参数2, 。。。)
        /// </summary>
        /// <param name="tmpObjectSpace"></param>
        /// <param name="CellBds">传递过来的表达式</param>
        /// <param name="showErrBZ">是否提示错误信息</param>
        /// <returns></returns>
        public static ZPPUBQSGSBDS_JX ZPPUBQSGSBDS_JX_Pro(IObjectSpace tmpObjectSpace, string CellBds, bool showErrBZ)
        {
            // The result object lives in the caller's object space, and BDS keeps the untouched
            // expression even when parsing stops early.
            ZPPUBQSGSBDS_JX bdsjx = tmpObjectSpace.CreateObject<ZPPUBQSGSBDS_JX>();
            bdsjx.BDS = CellBds;
            // Without @ or ( the object comes back with only BDS set, not null, so this case
            // differs from the later failures, which all return null.
            if (string.IsNullOrEmpty(CellBds) || !CellBds.Contains("@") || !CellBds.Contains("("))
            {
                return bdsjx;
            }
            CellBds = CellBds.Trim();
            #region 取得账龄和其他参数
            ZPPUBQSGSMb zpquery;
            // The prefix is taken from the trimmed text as the first seven units counted by
            // ZPGetSubString, and it is compared below with tokens such as @附注体 to pick the
            // branch.
            string SJYLX = ZPUtilsCore.ZPGetSubString(CellBds, 0, 7);
            // Appending a missing closing bracket makes the cut below remove a bracket from the
            // end rather than the last character of the final argument.
            if (!CellBds.EndsWith(")"))
            {
                CellBds = CellBds + ")";
            }
            // Keeps what lies between the prefix plus opening bracket (positions 0 to 7) and the
            // final closing bracket, which is the raw argument list.
            CellBds = ZPUtilsCore.ZPGetSubString(CellBds, 8, ZPUtilsCore.ZPGetLength(CellBds) - 9);
            // An expression with empty brackets leaves nothing here, and this failure returns null
            // rather than a partly filled object.
            if (string.IsNullOrEmpty(CellBds))
            {
                if (showErrBZ)
                {
                    ZPUtilsCore.ShowErrMsg("取数表达式为空!");
                }
                return null;
            }
            string TmpStr2 = string.Empty;
            // The text between the &FJTJ and #FJTJ markers comes back through TmpStr2 and is kept
            // as OtherCriteria, and the returned string is what gets split into arguments below.
            CellBds = ZPUtils.ZPGetMSStrFromTOClear(CellBds, "&FJTJ", "#FJTJ", ref TmpStr2);
            bdsjx.OtherCriteria = TmpStr2;
            //#FJTJ--附注体,附注组,业务数,本系统取数时用,直接用sql占位符时用的
            bdsjx.WZ = 2;//默认给2，1是第2个参数是其他内容而不是科目名称，3是科目编码和其他内容都有
            #endregion
            // Either separator is accepted, and because splitting happens after the &FJTJ step,
            // commas inside text that step took out do not become arguments.
            CellBds = CellBds.Replace(";", ",");
            List<string> li = new List<string>(ZPUtilsCore.ZPStringToListsplit(CellBds, ","));
            if (SJYLX == "@附注体" || SJYLX == "@附注组")
            {
                // Both note prefixes share one fixed template fetched by key, and its AudQSMBLX is
                // then overwritten on that loaded object. Nothing here commits that change, so the
                // same template serves either kind.
                zpquery = tmpObjectSpace.GetObjectByKey<ZPPUBQSGSMb>(new Guid(ZPUtils.Get_XAFFixGuid(EnumXAFFixGuid.附注取数模版公式)));
                if (SJYLX == "@附注体")
                {
                    zpquery.AudQSMBLX = EnumAudQSMBLX.附注体;
                }
                else
                {
                    zpquery.AudQSMBLX = EnumAudQSMBLX.附注组;
                }
                bdsjx.ZPPUBQSGSMb = zpquery;
                bdsjx.MBSeqID = zpquery.MBSeqID;
                //附注相关SelKmdm存的是附注块的编码
                if (li.Count < 1)
                {
                    if (showErrBZ)
                    {
                        ZPUtilsCore.ShowErrMsg("表达式至少应该有1个参数:" + CellBds);
                    }
                    return null;
                }
                try
                {
                    // A numeric second argument becomes QYYLRow and switches WZ to 1. A
                    // non-numeric or out-of-Int16 value throws into the empty catch, which leaves
                    // WZ at 2 and QYYLRow unset. For example, arguments B01,3 give SelKmdm B01,
                    // QYYLRow 3 and WZ 1.
                    bdsjx.SelKmdm = li[0].Trim();
                    if (li.Count > 1)
                    {
                        bdsjx.QYYLRow = Convert.ToInt16(li[1]);
                        bdsjx.WZ = 1;
                    }
                }
                catch { }

            }
            else if (SJYLX == "@业务数" || SJYLX == "@本系统")
            {
                // Each prefix loads its own fixed template by key and stamps the matching
                // AudQSMBLX on it.
                if (SJYLX == "@业务数")
                {
                    zpquery = tmpObjectSpace.GetObjectByKey<ZPPUBQSGSMb>(new Guid(ZPUtils.Get_XAFFixGuid(EnumXAFFixGuid.业务数表取数公式)));
                    zpquery.AudQSMBLX = EnumAudQSMBLX.业务数;
                }
                else
                {
                    zpquery = tmpObjectSpace.GetObjectByKey<ZPPUBQSGSMb>(new Guid(ZPUtils.Get_XAFFixGuid(EnumXAFFixGuid.本系统表取数公式)));
                    zpquery.AudQSMBLX = EnumAudQSMBLX.本系统公式;
                }
                bdsjx.ZPPUBQSGSMb = zpquery;
                bdsjx.MBSeqID = zpquery.MBSeqID;
                if (li.Count < 1)
                {
                    if (showErrBZ)
                    {
                        ZPUtilsCore.ShowErrMsg("表达式至少应该有1个参数:" + CellBds);
                    }
                    return null;
                }
                // SelKmdm is set outside the try, so it survives a bad row value in the second
                // argument.
                bdsjx.SelKmdm = li[0].Trim();
                try
                {
                    if (li.Count > 1)
                    {
                        bdsjx.QYYLRow = Convert.ToInt16(li[1]);
                        bdsjx.WZ = 1;
                    }
                }
                catch { }
                if (li.Count > 2)//最大凭证数 本系统专用的
                {
                    try
                    {
                        // A third argument that converts to Int16 becomes MaxJLS, and anything
                        // else is silently ignored.
                        bdsjx.MaxJLS = Convert.ToInt16(li[2]);
                    }
                    catch { }
                }

                if (li.Count > 1)
                {
                    // Each entry from the second on is matched on its first five characters, and
                    // the rest is the value. &SJLY maps its value to MakeFS through the enum
                    // description lookup, and &DIST sets DisTitle to 否 only if its value contains
                    // 否. These keyed entries were also tried positionally above, where they simply
                    // fail conversion.
                    for (int i = 1; i < li.Count; i++)
                    {
                        string stritem = li[i];
                        if (stritem.Length >= 5)
                        {
                            string stritem2 = stritem.Substring(5);
                            if (stritem.StartsWith("&SJLY"))
                            {
                                bdsjx.MakeFS = (EnumMakeFS)ZPUtilsEnum.ZPGetEnumDesToValue(typeof(EnumMakeFS), stritem2);
                            }
                            if (stritem.StartsWith("&DIST") && stritem2.Contains("否"))
                            {
                                bdsjx.DisTitle = EnumXAFYesNo.否;
                            }
                        }
                    }
                }
            }
            else//公式名称和科目编码
            {
                // The first argument is the template name, matched exactly against Name, and a
                // miss returns null.
                string mbname = li[0].Trim();
                string sqlstr;
                sqlstr = "[Name]=?";
                zpquery = tmpObjectSpace.FindObject<ZPPUBQSGSMb>(CriteriaOperator.Parse(sqlstr, mbname));
                if (zpquery == null)
                {
                    if (showErrBZ)
                    {
                        ZPUtilsCore.ShowErrMsg("不存在数据源模版名称：" + mbname);
                    }
                    return null;
                }
                bdsjx.ZPPUBQSGSMb = zpquery;
                bdsjx.MBSeqID = zpquery.MBSeqID;
                if (li.Count > 1)
                {
                    // With two or more arguments, SelKmdm starts empty and takes the second
                    // argument only when it is not empty and does not begin with $, & or #. With a
                    // single argument, SelKmdm is left as it was.
                    bdsjx.SelKmdm = "";//默认的科目编码从空开始
                    string tmkmdm1 = li[1].Trim();
                    if (!string.IsNullOrEmpty(tmkmdm1)
                        && !tmkmdm1.StartsWith("$")
                        && !tmkmdm1.StartsWith("&")
                        && !tmkmdm1.StartsWith("#")
                        )
                    {
                        bdsjx.SelKmdm = li[1].Trim();
                    }
                }
                try
                {
                    // The third argument is kept as OtherNR. If a fourth argument is numeric it
                    // becomes the row and WZ becomes 3; otherwise a numeric third argument is the
                    // row and WZ stays 2. For example, T,1001,abc,5 gives OtherNR abc, QYYLRow 5
                    // and WZ 3, while T,1001,5,x gives QYYLRow 5 and WZ 2. One catch covers the
                    // whole block, so a value beyond Int16 skips the assignments after it.
                    if (li.Count > 2)
                    {
                        bdsjx.OtherNR = li[2];//第二个参数有可能是数字，有其他内容表达式了
                        if (li.Count > 3)
                        {
                            if (ZPUtilsCore.IsNumber(li[3]))
                            {
                                bdsjx.QYYLRow = Convert.ToInt16(li[3]);
                                bdsjx.WZ = 3;//第二参数科目编码可能为空，但是第三参数有可能其他内容
                            }
                            else
                            {
                                if (ZPUtilsCore.IsNumber(li[2]))
                                {
                                    bdsjx.QYYLRow = Convert.ToInt16(li[2]);
                                }
                            }
                        }
                        else
                        {
                            if (ZPUtilsCore.IsNumber(li[2]))
                            {
                                bdsjx.QYYLRow = Convert.ToInt16(li[2]);
                            }
                        }
                    }
                }
                catch { }
                //提高取数效率，取一级为空的MaxJLS
                if (li.Count > 3 && !CellBds.Contains("$MJLS"))
                {
                    // With WZ 3, a numeric fifth argument is the limit, and with exactly four
                    // arguments the third is used instead. So T,1001,5,100 gives QYYLRow 100, WZ 3
                    // and MaxJLS 5.
                    if (bdsjx.WZ == 3)
                    {
                        if (li.Count > 4)
                        {
                            if (ZPUtilsCore.IsNumber(li[4]))
                            {
                                try
                                {
                                    bdsjx.MaxJLS = Convert.ToInt16(li[4]);
                                }
                                catch { }
                            }
                        }
                        else
                        {
                            if (ZPUtilsCore.IsNumber(li[2]))
                            {
                                try
                                {
                                    bdsjx.MaxJLS = Convert.ToInt16(li[2]);
                                }
                                catch { }
                            }
                        }
                    }
                    else if (bdsjx.WZ == 2)
                    {
                        //直接取两个列的
                        try
                        {
                            // WZ is still 2 here only when the fourth argument did not pass
                            // IsNumber, and its Int16 conversion is tried regardless inside the
                            // empty catch.
                            bdsjx.MaxJLS = Convert.ToInt16(li[3]);
                        }
                        catch { }
                    }
                }
                if (li.Count > 4)
                {
                    try
                    {
                        // A fifth argument is also tried as MaxSeqId whatever WZ is, so with WZ 3
                        // one value can set both MaxJLS and MaxSeqId.
                        bdsjx.MaxSeqId = Convert.ToInt16(li[4]);
                    }
                    catch { }
                }
                if (li.Count > 1)
                {
                    // Most keyed values go through ZPGetEnumDesToValue to turn a description into
                    // the enum, while ZTBS, NOPZZY, PZZY, DFKMCode, ZPAUDJTCWDWMaster and BBMC
                    // keep the raw text, so &ZTBSabc sets ZTBS to abc. Each key is checked on its
                    // own, so for a repeated key the later entry wins, and a keyed $MJLS overrides
                    // any positional MaxJLS.
                    for (int i = 1; i < li.Count; i++)
                    {
                        string stritem = li[i];
                        if (stritem.Length >= 5)
                        {
                            string stritem2 = stritem.Substring(5);
                            if (stritem2.Contains(")"))
                            {
                                stritem2 = stritem2.Replace(")", "");
                            }
                            if (stritem.StartsWith("$MJLS"))
                            {
                                try
                                {
                                    bdsjx.MaxJLS = Convert.ToInt16(stritem2);
                                }
                                catch { }
                            }
                            if (stritem.StartsWith("&GLFT"))
                            {
                                bdsjx.AudGLFTJ = (EnumAudGLFTJ)ZPUtilsEnum.ZPGetEnumDesToValue(typeof(EnumAudGLFTJ), stritem2);
                            }
                            if (stritem.StartsWith("&FXKZ"))
                            {
                                bdsjx.AUDZLFXFXKZTJ = (EnumAUDZLFXFXKZTJ)ZPUtilsEnum.ZPGetEnumDesToValue(typeof(EnumAUDZLFXFXKZTJ), stritem2);
                            }
                            if (stritem.StartsWith("#KMYE"))
                            {
                                bdsjx.AUDSortType = (EnumAUDSortType)ZPUtilsEnum.ZPGetEnumDesToValue(typeof(EnumAUDSortType), stritem2);
                            }
                            if (stritem.StartsWith("&KJQJ"))//会计区间
                            {
                                bdsjx.AudKMQSNIAN = (EnumXAFFunNianType)ZPUtilsEnum.ZPGetEnumDesToValue(typeof(EnumXAFFunNianType), stritem2);
                            }
                            //账龄分析取数才会有的参数
                            if (stritem.StartsWith("$ZLKJ"))
                            {
                                bdsjx.AudZLFXTJKJ = (EnumAudZLFXTJKJ)ZPUtilsEnum.ZPGetEnumDesToValue(typeof(EnumAudZLFXTJKJ), stritem2);
                            }
                            if (stritem.StartsWith("$ZLJT"))
                            {
                                bdsjx.AudZLJTTJ = (EnumAudZLJTTJ)ZPUtilsEnum.ZPGetEnumDesToValue(typeof(EnumAudZLJTTJ), stritem2);
                            }
                            if (stritem.StartsWith("&ZTBS"))
                            {
                                bdsjx.ZTBS = stritem2;
                            }
                            if (stritem.StartsWith("&KMFW"))
                            {
                                bdsjx.AudKMFW = (EnumAudKMFW)ZPUtilsEnum.ZPGetEnumDesToValue(typeof(EnumAudKMFW), stritem2);
                            }
                            if (stritem.StartsWith("&JELX"))
                            {
                                bdsjx.AudJDY = (EnumAudJDY)ZPUtilsEnum.ZPGetEnumDesToValue(typeof(EnumAudJDY), stritem2);
                            }
                            // $BHWB acts as a flag, so its presence alone sets BHWB whatever
                            // follows it.
                            if (stritem.StartsWith("$BHWB"))
                            {
                                bdsjx.BHWB = true;
                            }
                            if (stritem.StartsWith("$ZYNO"))
                            {
                                bdsjx.NOPZZY = stritem2;
                            }
                            if (stritem.StartsWith("$ZYOK"))
                            {
                                bdsjx.PZZY = stritem2;
                            }
                            if (stritem.StartsWith("&DFKM"))
                            {
                                bdsjx.DFKMCode = stritem2;
                            }
                            if (stritem.StartsWith("&DWKJ"))
                            {
                                bdsjx.ZPAUDJTCWDWMaster = stritem2;
                            }
                            if (stritem.StartsWith("&BBMC"))
                            {
                                bdsjx.BBMC = stritem2;
                            }
                            if (stritem.StartsWith("&FLCX"))
                            {
                                bdsjx.AUDTZFLCX = (EnumAUDTZFLCX)ZPUtilsEnum.ZPGetEnumDesToValue(typeof(EnumAUDTZFLCX), stritem2);
                            }
                            if (stritem.StartsWith("&JTCZ"))
                            {
                                bdsjx.JTCZFS = (EnumJTCZFS4)ZPUtilsEnum.ZPGetEnumDesToValue(typeof(EnumJTCZFS4), stritem2);
                            }
                            if (stritem.StartsWith("&KMJB"))
                            {
                                bdsjx.SubJectLevelAll = (EnumAudSubJectLevelAll)ZPUtilsEnum.ZPGetEnumDesToValue(typeof(EnumAudSubJectLevelAll), stritem2);
                            }
                            if (stritem.StartsWith("&CCJB"))
                            {
                                bdsjx.AudPZCCJB = (EnumAudPZCCJB)ZPUtilsEnum.ZPGetEnumDesToValue(typeof(EnumAudPZCCJB), stritem2);
                            }
                            if (stritem.StartsWith("&JEDW"))
                            {
                                bdsjx.JEDW = (EnumJEDW)ZPUtilsEnum.ZPGetEnumDesToValue(typeof(EnumJEDW), stritem2);
                            }
                            if (stritem.StartsWith("&TZHZ"))
                            {
                                bdsjx.AUDTZHZBBType = (EnumAUDTZHZBBType)ZPUtilsEnum.ZPGetEnumDesToValue(typeof(EnumAUDTZHZBBType), stritem2);
                            }
                        }
                    }
                }

                // A 试算平衡表 template always ends with AudKMQSNIAN set to 余额统计单项, which overrides any
                // &KJQJ option parsed above.
                if (zpquery.AudQSMBLX == EnumAudQSMBLX.试算平衡表)
                {
                    bdsjx.AudKMQSNIAN = EnumXAFFunNianType.余额统计单项;
                }
            }
            // On success the filled object is returned, still uncommitted in the caller's object
            // space.
            return bdsjx;
        }
        #endregion
    }
}
