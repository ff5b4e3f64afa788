/*
 * Fills a set of static, shared fields that tell a caller which object collection to read and
 * which worksheet column each member goes into. Excel_QUTC_MakePro is the entry point. It resets
 * the shared column maps and grouping counters and works out the year/month range. It then
 * branches on the template kind (AudQSMBLX) to get the data. Most branches call
 * ZPUtilsFun.ZP_GetObject or ZP_GetObjectM with a module enum and a method-name string and read
 * results back through boxed ref arguments. A few branches build an XPO criteria string
 * themselves. Each branch stores its collection in curXPBaseCollection and the item type in
 * collectclassInfo, and fills ColFieldDictionary and ColDisCaptionDictionary itself or through one
 * of the two helper methods. ColFieldDictionary_Pro reads curXPBaseCollection, so it must run
 * after that field is assigned, as the one branch that calls it does.
 */
using SpreadsheetGear;
using System;
using pellavel.Module.audDB;
using pellavel.Module.Public;
using System.Collections.Generic;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using DevExpress.Data.Filtering;
using DevExpress.ExpressApp;
using DevExpress.ExpressApp.Xpo;
using DevExpress.ExpressApp.DC;
namespace pellavel.Module.pub
{
    /// <summary>
    /// All members are static, so there is one set of results per process and each call of
    /// Excel_QUTC_MakePro overwrites what the previous call left; callers must read the fields
    /// right after the call that filled them.
    /// </summary>
    public class ZPWordExcelSYJ
    {
        /// <summary>
        /// Collection produced by the last Excel_QUTC_MakePro run. It is set to null at the start
        /// of each run, and any early return before a branch assigns it leaves it null, so readers
        /// must check for null before enumerating it.
        /// </summary>
        public static XPBaseCollection curXPBaseCollection = null;
        /// <summary>
        /// XAF type info for the objects in curXPBaseCollection, used by
        /// ColFieldDictionary_Pro-style lookups of member names. Unlike curXPBaseCollection it is
        /// not reset at the start of Excel_QUTC_MakePro, so after an early return it can still hold
        /// the type from an earlier run.
        /// </summary>
        public static ITypeInfo collectclassInfo = null;
        /// <summary>
        /// Keys are compared with StringComparer.Ordinal, so lookups are case-sensitive and
        /// culture-independent.
        /// </summary>
        public static Dictionary<string, object> plObjectDictionary = new Dictionary<string, object>(StringComparer.Ordinal);
        /// <summary>
        /// Maps a worksheet column number to the member name to read from each object in
        /// curXPBaseCollection. Keys are unique; every filler in this class checks ContainsKey
        /// before Add, so the first field placed in a column keeps it and later ones are dropped.
        /// </summary>
        public static Dictionary<int, string> ColFieldDictionary = new Dictionary<int, string>();
        /// <summary>
        /// Cleared or replaced together with the other two maps whenever they are rebuilt.
        /// </summary>
        public static Dictionary<int, string> QYColFieldDictionary = new Dictionary<int, string>();
        /// <summary>
        /// Maps a worksheet column number to a header caption. It is filled alongside
        /// ColFieldDictionary but not for every column: in ZPPUBFZTPLitem_ColField_Pro mode 1 the
        /// Name column gets no caption, and in the 辅助核算 branch captions are added only when
        /// DisTitle is 否.
        /// </summary>
        public static Dictionary<int, string> ColDisCaptionDictionary = new Dictionary<int, string>();
        /// <summary>
        /// GroupCount, Group2QSSeqID and Group2QSCol are reset to 1, 0 and 0 at the start of each
        /// Excel_QUTC_MakePro run; the FJQS_AUDHYBB and FJQS_HBBBHYBB branches pass the first two
        /// to the callee by ref and store the values it returns.
        /// </summary>
        public static int GroupCount=1;
        public static int Group2QSSeqID=0;
        public static int Group2QSCol=0;
        /// <summary>
        /// Passed to the FJQS_AUDHYBB call; it starts as 本期期末 and this class never assigns it, so
        /// any other value has to be set by a caller beforehand.
        /// </summary>
        public static EnumAudDGJZRQ curAudDGJZRQ = EnumAudDGJZRQ.本期期末;
        #region ZPPUBWNCXTableItem 对应 字段类型

        /// <summary>
        /// Builds the column maps from the rows of a ZPPUBFZTPLitem template. Mode 1 puts Name at
        /// beginCol and each row at ExcelCol + beginCol. Any other mode puts four fixed fields with
        /// captions at beginCol to beginCol+3. Mode 2 also shifts each row by 3 more columns, so
        /// with beginCol 1 a row with ExcelCol 2 lands in column 1+2+3=6. Other mode values get the
        /// fixed columns but no shift.
        /// </summary>
        public static void ZPPUBFZTPLitem_ColField_Pro(ZPPUBFZTPLitem curZPPUBFZTPLitem,int beginCol,int mode)
        {
            // A null template returns before the clears below, so the maps keep whatever the
            // caller had in them.
            if (curZPPUBFZTPLitem == null)
            {
                return;
            }
            // The three maps are cleared here because this method rebuilds them from nothing;
            // anything a caller added earlier is lost.
            ColFieldDictionary.Clear();
            ColDisCaptionDictionary.Clear();
            QYColFieldDictionary.Clear();
            int col=0;
            // Sorting the ZPPUBFZTPLThrees collection by ExcelCol ascending makes the loop visit
            // rows in column order, so when two rows share an ExcelCol the one that sorts first
            // claims the column. The Sorting is assigned on the template's own collection and
            // stays in effect for other readers of it.
            SortingCollection sc = new SortingCollection();
            sc.Add(new SortProperty("ExcelCol", DevExpress.Xpo.DB.SortingDirection.Ascending));
            curZPPUBFZTPLitem.ZPPUBFZTPLThrees.Sorting = sc;
            if (mode == 1)
            {
                // Mode 1 maps only the Name member at the start column and adds no caption for it.
                ColFieldDictionary.Add(beginCol   , "Name");
            }
            else
            {
                ColFieldDictionary.Add(beginCol , "ZPPUBHBBBDWFZ");
                ColDisCaptionDictionary.Add(beginCol, "上报单位");

                ColFieldDictionary.Add(beginCol + 1 , "SeqId");
                ColDisCaptionDictionary.Add(beginCol + 1, "行号");

                ColFieldDictionary.Add(beginCol + 2 , "TJKJ");
                ColDisCaptionDictionary.Add(beginCol + 2, "统计口径");

                ColFieldDictionary.Add(beginCol + 3 , "Name");
                ColDisCaptionDictionary.Add(beginCol + 3, "上报单位");
            }
            // Each template row becomes one data column whose field name is derived from its
            // ExcelCol and column type.
            foreach (ZPPUBFZTPLThree TString in curZPPUBFZTPLitem.ZPPUBFZTPLThrees)
            {
                // Only rows with ExcelCol from 2 to 40 are mapped; ExcelCol 1 and anything outside
                // that range are ignored. In mode 1 with beginCol 1, ExcelCol 2 maps to column 3.
                if (TString.ExcelCol >= 2 && TString.ExcelCol <= 40)
                {
                    col = TString.ExcelCol + beginCol;
                    if (mode == 2)
                    {
                        col = col + 3;
                    }
                    // Skips the row if its column is already taken by a fixed column or an earlier
                    // row, so the earlier mapping wins.
                    if (!ColFieldDictionary.ContainsKey(col))
                    {
                        string colName = "Name";
                        // The field name is "S" for the three movement types (发生净额, 贷方发生, 借方发生)
                        // and "J" for every other type, followed by ExcelCol minus 1. A 借方发生 row
                        // with ExcelCol 5 reads member S4; any other type with ExcelCol 5 reads
                        // J4.
                        if (TString.FZColType == EnumFZColType.发生净额 || TString.FZColType == EnumFZColType.贷方发生 || TString.FZColType == EnumFZColType.借方发生)
                        {
                            colName = "S" + (TString.ExcelCol - 1).ToString();
                        }
                        else
                        {
                            colName = "J" + (TString.ExcelCol - 1).ToString();
                        }
                        ColFieldDictionary.Add(col, colName);
                        // The header caption is the row's Name, stored under the same column as
                        // the field.
                        ColDisCaptionDictionary.Add(col, TString.Name);
                    }
                }
            }
        }
         /// <summary>
         /// Adds entries to ColFieldDictionary from the items of the binding's ZPPUBQSGSMb template
         /// without clearing it first. Each item's ZPPUBWNCXTableItemName is resolved to a member
         /// name of the class behind curXPBaseCollection. That field must already be set:
         /// GetObjectClassInfo is called on it directly and a null reference throws.
         /// </summary>
         public static void ColFieldDictionary_Pro(ZPPUBQSGSBDS_JX curZPPUBQSGSBDS_JX)
        {
            // Member names are looked up in the XAF type info of the collection's persistent
            // class, found by its full name.
            ITypeInfo classInfo = XafTypesInfo.Instance.FindTypeInfo(curXPBaseCollection.GetObjectClassInfo().FullName);
            ZPPUBQSGSMb curZPPUBQSGSMb = curZPPUBQSGSBDS_JX.ZPPUBQSGSMb;
            // The running column starts at the binding's Col as stored. Unlike the local col in
            // Excel_QUTC_MakePro, it is not raised to at least 1.
            int col = curZPPUBQSGSBDS_JX.Col;
            // Items are sorted by ExcelCol ascending so both loops below see them in column order;
            // this matters for the 连续 arithmetic, which assumes ExcelCol grows from one item to
            // the next.
            SortingCollection sc = new SortingCollection();
            sc.Add(new SortProperty("ExcelCol", DevExpress.Xpo.DB.SortingDirection.Ascending));
            curZPPUBQSGSBDS_JX.ZPPUBQSGSMb.ZPPUBQSGSMbItems.Sorting = sc;
            // -1 means no named item has been placed yet in 连续 mode; afterwards it holds the
            // ExcelCol of the previous named item.
            int benginCol = -1;
            bool DFKMMC = false;
            // Looks for any item whose table-item name starts with "DFKMMC " (including the
            // trailing space); finding one stops the scan.
            foreach (ZPPUBQSGSMbItem TMb in curZPPUBQSGSBDS_JX.ZPPUBQSGSMb.ZPPUBQSGSMbItems)
            {
                if (!string.IsNullOrEmpty(TMb.ZPPUBWNCXTableItemName) && TMb.ZPPUBWNCXTableItemName.StartsWith("DFKMMC "))
                {
                    DFKMMC = true;
                    break;
                }
            }
            // After this block DFKMMC is true only when the user parameter PZCCDFKM is 否 and no
            // item named a DFKMMC field. In that case KMDMName columns are redirected to DFKMMC
            // further down. If an item already names DFKMMC, or PZCCDFKM is anything other than 否,
            // no redirect happens.
            if (ZPUtilsCore.Get_ZPPUBParaUser().PZCCDFKM == EnumXAFYesNo.否 && !DFKMMC)
            {
                DFKMMC = true;
            }
            else
            {
                DFKMMC = false;
            }
            foreach (ZPPUBQSGSMbItem TMb in curZPPUBQSGSBDS_JX.ZPPUBQSGSMb.ZPPUBQSGSMbItems)
            {
                // An item without a table-item name maps nothing but still advances the running
                // column, leaving a gap. In 按具体填写模式 the next named item sets its column from
                // ExcelCol anyway, so the gap only affects the other layouts.
                if (string.IsNullOrEmpty(TMb.ZPPUBWNCXTableItemName))
                {
                    col++;
                }
                else
                {
                    // 按具体填写模式 places each named item exactly at its own ExcelCol, ignoring the
                    // running column.
                    if (curZPPUBQSGSBDS_JX.ZPPUBQSGSMb.AudSJYColDY == EnumAudSJYColDY.按具体填写模式)
                    {
                        col = (int)TMb.ExcelCol;
                    }
                    else if( curZPPUBQSGSBDS_JX.ZPPUBQSGSMb.AudSJYColDY == EnumAudSJYColDY.连续)
                    {
                        // Worked example for 连续 with ExcelCols 3, 4 and 7. The first item takes
                        // column 3 and the running column becomes 4. The second takes 4+4-3-1=4, and
                        // the running column becomes 5. The third takes 5+7-4-1=7.
                        if (benginCol == -1)
                        {
                            // The first named item in 连续 mode starts at its own ExcelCol.
                            col = (int)TMb.ExcelCol;
                        }
                        else
                        {
                            // Later items keep the ExcelCol distance to the previous named item,
                            // added to the running column after its increment at the end of the
                            // loop. Equal ExcelCols give col − 1, which is the column just used,
                            // so the duplicate is dropped by the ContainsKey check below.
                            col = col + (int)TMb.ExcelCol - benginCol - 1;
                        }
                        // Remembers this item's ExcelCol as the base for the next item's distance.
                        benginCol = (int)TMb.ExcelCol;
                    }
                    // A column already mapped, by this method or by whatever filled the map
                    // before, keeps its first field; the running column still advances below.
                    if (!ColFieldDictionary.ContainsKey(col))
                    {
                        string colField = string.Empty;
                        if (string.IsNullOrEmpty(TMb.ZPPUBWNCXTableItemName))
                        {
                            ZPUtilsCore.ZPShowErrMessage("Guid错误！请重新选择“数据源返回栏目”："+curZPPUBQSGSBDS_JX.ZPPUBQSGSMb);
                            return;
                        }
                        if (!string.IsNullOrEmpty(TMb.ZPPUBWNCXTableItemName))
                        {
                            // Turns the stored table-item name into the actual member name on the
                            // collection's class; an empty result leaves the column unmapped
                            // further down.
                            colField = ZPUtilsXPO.Get_ZPPUBWNCXTableItem_MemberName(classInfo, TMb.ZPPUBWNCXTableItemName);
                        }
                        if (DFKMMC)
                        {
                            // The redirect applies only to these five template kinds, the same
                            // kinds whose branch in Excel_QUTC_MakePro calls this method; for any
                            // other kind DFKMMC has no effect.
                            if (curZPPUBQSGSMb.AudQSMBLX == EnumAudQSMBLX.款项往来余额分析表 || curZPPUBQSGSMb.AudQSMBLX == EnumAudQSMBLX.款项结余金额核销分析表 || curZPPUBQSGSMb.AudQSMBLX == EnumAudQSMBLX.款项发生额分析表 || curZPPUBQSGSMb.AudQSMBLX == EnumAudQSMBLX.VBA自定义取数表格1 || curZPPUBQSGSMb.AudQSMBLX == EnumAudQSMBLX.习题)
                            {
                                if (colField.Equals("KMDMName"))
                                {
                                    colField = "DFKMMC";
                                }
                            }
                        }
                        // A member name that could not be resolved leaves the column empty rather
                        // than adding an empty key value.
                        if(!string.IsNullOrEmpty(colField))
                        {
                            ColFieldDictionary.Add(col, colField);
                        }
                    }
                    // In layouts other than the two named ones, columns are simply consecutive
                    // from the binding's Col. With Col 3 and items [A, unnamed, B], A goes to 3,
                    // column 4 stays empty and B goes to 5.
                    col++;
                }
            }
        }
        #endregion
        #region 底稿取数
      
        /// <summary>
        /// Entry point for filling a worksheet from one data-source binding. It sets up the shared
        /// state, then picks a branch by the template kind. Each branch leaves curXPBaseCollection,
        /// collectclassInfo and usually the column maps ready for the caller. With ExcelMakeModel
        /// equal to ShowObject, several branches open a view of the data instead and return without
        /// setting the collection. Where a branch compares the model with ShowMessage, values below
        /// ShowMessage return silently rather than showing an error. Exceptions are caught at the
        /// end and reported together with the binding's formula.
        /// </summary>
        public static void Excel_QUTC_MakePro(IObjectSpace tmpObjectSpace, ZPPUBQSGSBDS_JX curZPPUBQSGSBDS_JX, EnumExcelMakeModel ExcelMakeModel)
        {
            #region 参数
            // The starting column comes from the binding. Values below 1, including 0 for an unset
            // column, are raised to 1 so that column numbers passed on are always positive.
            int col = 0;
            ZPPUBQSGSMb tmbZPPUBQSGSMb = curZPPUBQSGSBDS_JX.ZPPUBQSGSMb;
            col = curZPPUBQSGSBDS_JX.Col;
            if (col < 1)
            {
                col = 1;
            }
            int curCol = 0;
            // SelKmdm is trimmed before use, so it must not be null. Empty after trimming means no
            // subject code was chosen, which many branches treat as a missing parameter.
            string selKMDM = curZPPUBQSGSBDS_JX.SelKmdm.Trim();
            string Criteria = string.Empty;
            // New dictionary instances are created for each run. Any map a caller kept from a
            // previous run is not changed by this one, and branches that assign maps returned by a
            // callee replace these instances outright.
            ColFieldDictionary = new Dictionary<int, string>();
            QYColFieldDictionary = new Dictionary<int, string>();
            ColDisCaptionDictionary = new Dictionary<int, string>();
            ColFieldDictionary.Clear();
            ColDisCaptionDictionary.Clear();
            QYColFieldDictionary.Clear();
            // Cleared so that a branch that returns before assigning it leaves null rather than
            // the previous run's collection.
            curXPBaseCollection = null;
            // Default account book for the 底稿审计追溯 filter; the 款项 branch may replace it with the
            // book found for the binding's ZTBS.
            Guid curm_AccountBookOid = GVar.SVar.CurrentZPAUDAccountBookOid;
            // The period starts from the global calculation range. GetXAFCWCXNian then adjusts all
            // four values by ref in RuleMode according to the binding's AudKMQSNIAN setting.
            EnumXAFNianMode tModelNianMode = EnumXAFNianMode.RuleMode;
            ushort BeginYear = GVar.SVar.CaclBeginYear;
            ushort BeginMonth = GVar.SVar.CaclBeginMonth;
            ushort EndYear = GVar.SVar.CaclEndYear;
            ushort EndMonth = GVar.SVar.CaclEndMonth;

            ZPUtilsShare.GetXAFCWCXNian(tModelNianMode, curZPPUBQSGSBDS_JX.AudKMQSNIAN, ref BeginYear, ref BeginMonth, ref EndYear, ref EndMonth);
            // Month clamps: a BeginMonth of 0 becomes 1, and an EndMonth of 0 or anything above 12
            // becomes 12, so an end month of 13 is read as 12. BeginMonth has no upper clamp.
            if (BeginMonth < 1)
            {
                BeginMonth = 1;
            }
            if (EndMonth < 1 || EndMonth > 12)
            {
                EndMonth = 12;
            }
            // The effective period is written back onto the binding so that later code reading
            // BeginNian, BeginMonth, EndNian and EndMonth sees the range actually used.
            curZPPUBQSGSBDS_JX.BeginNian = BeginYear;
            curZPPUBQSGSBDS_JX.BeginMonth = BeginMonth;
            curZPPUBQSGSBDS_JX.EndNian = EndYear;
            curZPPUBQSGSBDS_JX.EndMonth = EndMonth;
            // Grouping state is reset before any branch runs; only the FJQS_AUDHYBB and 穿行测试
            // branches change it again.
            GroupCount = 1;
            Group2QSSeqID = 0;
            Group2QSCol = 0;
            #endregion
            // Everything below runs inside one try block. A failing call or an invalid cast from
            // an object result stops the run at that point, and any shared fields assigned before
            // the failure keep their new values.
            try
            {
                // Typical branch shape: ZP_GetObject or ZP_GetObjectM is called with a module
                // enum, a method-name string and that method's arguments, and the results come
                // back through ref object parameters. The first result is the collection and the
                // second its XAF type info. A null first result means there is nothing to fill,
                // and the method returns with curXPBaseCollection still null.
                if (tmbZPPUBQSGSMb.AudQSMBLX == EnumAudQSMBLX.投出差异表)
                {
                    object oCollectResult1 = null;
                    object oCollectResult2 = null;
                    ZPUtilsFun.ZP_GetObject(EnumDll.TCCC, "FJQS_TCCCGJ", tmpObjectSpace, EndYear, ExcelMakeModel,selKMDM, curZPPUBQSGSBDS_JX.OtherNR, ref oCollectResult1, ref oCollectResult2);
                    if (oCollectResult1 == null)
                    {
                        return;
                    }
                    curXPBaseCollection = (XPBaseCollection)oCollectResult1;
                    collectclassInfo = (ITypeInfo)oCollectResult2;
                    // In 底稿审计追溯 mode the start column is given to the TCTEXT member; in other
                    // modes this branch leaves the column map empty.
                    if (GVar.SVar.JTCZFS == EnumJTCZFS.底稿审计追溯)
                    {
                        ColFieldDictionary.Add(col, "TCTEXT");
                    }
                }
                else if (tmbZPPUBQSGSMb.AudQSMBLX == EnumAudQSMBLX.投出投资分类表)
                {
                    object oCollectResult1 = null;
                    object oCollectResult2 = null;
                    ZPUtilsFun.ZP_GetObject(EnumDll.AudTZ, "FJQS_TCTZFL", tmpObjectSpace, EndYear, ExcelMakeModel, selKMDM, ref oCollectResult1, ref oCollectResult2);
                    if (oCollectResult1 == null)
                    {
                        return;
                    }
                    curXPBaseCollection = (XPBaseCollection)oCollectResult1;
                    collectclassInfo = (ITypeInfo)oCollectResult2;
                    if (GVar.SVar.JTCZFS == EnumJTCZFS.底稿审计追溯)
                    {
                        ColFieldDictionary.Add(col, "TCTEXT");
                    }
                }
                else if (tmbZPPUBQSGSMb.AudQSMBLX == EnumAudQSMBLX.投资分类清单)
                {
                    object oCollectResult1 = null;
                    object oCollectResult2 = null;
                    // This call passes the binding itself rather than the year, so the callee
                    // reads its settings from the binding.
                    ZPUtilsFun.ZP_GetObject(EnumDll.AudTZ, "FJQS_TZFLQD", tmpObjectSpace, ExcelMakeModel, selKMDM, curZPPUBQSGSBDS_JX, ref oCollectResult1, ref oCollectResult2);
                    if (oCollectResult1 == null)
                    {
                        return;
                    }
                    curXPBaseCollection = (XPBaseCollection)oCollectResult1;
                    collectclassInfo = (ITypeInfo)oCollectResult2;
                }
                else if (tmbZPPUBQSGSMb.AudQSMBLX == EnumAudQSMBLX.科目台账汇总分析表)
                {
                    object CollectResult1 = null;
                    object CollectResult2 = null;
                    // The binding is handed over as a boxed ref argument so the callee can both
                    // read it and write back through the same slot.
                    object PZQD = curZPPUBQSGSBDS_JX;
                    ZPUtilsFun.ZP_GetObjectM(EnumDll.KMTZ, "FJQS_KMTZHZFX", tmpObjectSpace, BeginYear, BeginMonth, EndYear, EndMonth, ExcelMakeModel, selKMDM, tmbZPPUBQSGSMb,
                       ref CollectResult1, ref CollectResult2, ref PZQD);
                    if (CollectResult1 == null)
                    {
                        return;
                    }
                    curXPBaseCollection = (XPBaseCollection)CollectResult1;
                    collectclassInfo = (ITypeInfo)CollectResult2;
                }
                else if (tmbZPPUBQSGSMb.AudQSMBLX == EnumAudQSMBLX.科目台账汇总分析表_虚拟)
                {
                    object CollectResult1 = null;
                    object CollectResult2 = null;
                    object PZQD = curZPPUBQSGSBDS_JX;
                    // Same call shape as the branch above, but it targets FJQS_KMTZHZFXSY, with
                    // the full begin/end period.
                    ZPUtilsFun.ZP_GetObjectM(EnumDll.KMTZ, "FJQS_KMTZHZFXSY", tmpObjectSpace, BeginYear, BeginMonth, EndYear, EndMonth, ExcelMakeModel, selKMDM, tmbZPPUBQSGSMb,
                       ref CollectResult1, ref CollectResult2, ref PZQD);
                    if (CollectResult1 == null)
                    {
                        return;
                    }
                    curXPBaseCollection = (XPBaseCollection)CollectResult1;
                    collectclassInfo = (ITypeInfo)CollectResult2;
                }
                else if (tmbZPPUBQSGSMb.AudQSMBLX == EnumAudQSMBLX.科目台账单年汇总表)
                {
                    object oCollectResult1 = null;
                    object oCollectResult2 = null;
                    // The single-year variants pass only the end year and month, not the begin
                    // values.
                    ZPUtilsFun.ZP_GetObjectM(EnumDll.KMTZ, "FJQS_KMTZHZDNFX", tmpObjectSpace, EndYear, EndMonth, ExcelMakeModel, selKMDM, tmbZPPUBQSGSMb, curZPPUBQSGSBDS_JX,
                        ref oCollectResult1, ref oCollectResult2);
                    if (oCollectResult1 == null)
                    {
                        return;
                    }
                    curXPBaseCollection = (XPBaseCollection)oCollectResult1;
                    collectclassInfo = (ITypeInfo)oCollectResult2;
                }
                else if (tmbZPPUBQSGSMb.AudQSMBLX == EnumAudQSMBLX.科目台账单年汇总表_虚拟)
                {
                    object oCollectResult1 = null;
                    object oCollectResult2 = null;
                    ZPUtilsFun.ZP_GetObjectM(EnumDll.KMTZ, "FJQS_KMTZHZDNFXSY", tmpObjectSpace, EndYear, EndMonth, ExcelMakeModel, selKMDM, tmbZPPUBQSGSMb, curZPPUBQSGSBDS_JX,
                        ref oCollectResult1, ref oCollectResult2);
                    if (oCollectResult1 == null)
                    {
                        return;
                    }
                    curXPBaseCollection = (XPBaseCollection)oCollectResult1;
                    collectclassInfo = (ITypeInfo)oCollectResult2;
                }
                else if (tmbZPPUBQSGSMb.AudQSMBLX == EnumAudQSMBLX.审定试算表)
                {
                    object oCollectResult1 = null;
                    object oCollectResult2 = null;
                    // The 审定试算表 branch passes the end year, subject code and binding to
                    // FJQS_AUDTZHZ in the AudTZ module.
                    ZPUtilsFun.ZP_GetObject(EnumDll.AudTZ, "FJQS_AUDTZHZ", tmpObjectSpace, EndYear, ExcelMakeModel, selKMDM, curZPPUBQSGSBDS_JX,
                        ref oCollectResult1, ref oCollectResult2);
                    if (oCollectResult1 == null)
                    {
                        return;
                    }
                    curXPBaseCollection = (XPBaseCollection)oCollectResult1;
                    collectclassInfo = (ITypeInfo)oCollectResult2;
                }
                else if (tmbZPPUBQSGSMb.AudQSMBLX == EnumAudQSMBLX.重大事项函证结果汇总表)
                {
                    object oCollectResult1 = null;
                    object oCollectResult2 = null;
                    // The template's AudIPO setting is passed on, so the same call serves
                    // templates that differ only in that flag.
                    ZPUtilsFun.ZP_GetObject(EnumDll.ZLHZ, "FJQS_ZLQJHZFX", tmpObjectSpace, EndYear, ExcelMakeModel, selKMDM, tmbZPPUBQSGSMb.AudIPO,
                        ref oCollectResult1, ref oCollectResult2);
                    if (oCollectResult1 == null)
                    {
                        return;
                    }
                    curXPBaseCollection = (XPBaseCollection)oCollectResult1;
                    collectclassInfo = (ITypeInfo)oCollectResult2;
                }
                else if (tmbZPPUBQSGSMb.AudQSMBLX == EnumAudQSMBLX.银行账户函证结果汇总表 || tmbZPPUBQSGSMb.AudQSMBLX == EnumAudQSMBLX.银行账户完整性核对表 || tmbZPPUBQSGSMb.AudQSMBLX == EnumAudQSMBLX.融资借款函证结果汇总表)
                {
                    object oCollectResult1 = null;
                    object oCollectResult2 = null;
                    // Three template kinds share FJQS_ZLTZHZFX; the kind itself is passed as an
                    // argument so the callee can tell them apart.
                    ZPUtilsFun.ZP_GetObjectM(EnumDll.ZLHZ, "FJQS_ZLTZHZFX", tmpObjectSpace, EndYear, ExcelMakeModel, selKMDM, tmbZPPUBQSGSMb.AudIPO, tmbZPPUBQSGSMb.AudQSMBLX, curZPPUBQSGSBDS_JX,
                        ref oCollectResult1, ref oCollectResult2);
                    if (oCollectResult1 == null)
                    {
                        return;
                    }
                    curXPBaseCollection = (XPBaseCollection)oCollectResult1;
                    collectclassInfo = (ITypeInfo)oCollectResult2;
                }
                else if (tmbZPPUBQSGSMb.AudQSMBLX == EnumAudQSMBLX.其他函证结果汇总表)
                {
                    object oCollectResult1 = null;
                    object oCollectResult2 = null;
                    // 其他函证结果汇总表 uses FJQS_ZLTZHZFX4, with the same inputs as above apart from the
                    // template kind.
                    ZPUtilsFun.ZP_GetObjectM(EnumDll.ZLHZ, "FJQS_ZLTZHZFX4", tmpObjectSpace, EndYear, ExcelMakeModel, selKMDM, tmbZPPUBQSGSMb.AudIPO, curZPPUBQSGSBDS_JX,
                        ref oCollectResult1, ref oCollectResult2);
                    if (oCollectResult1 == null)
                    {
                        return;
                    }
                    curXPBaseCollection = (XPBaseCollection)oCollectResult1;
                    collectclassInfo = (ITypeInfo)oCollectResult2;
                }
                else if (tmbZPPUBQSGSMb.AudQSMBLX == EnumAudQSMBLX.科目金额分析表)
                {
                    object CollectResult1 = null;
                    object CollectResult2 = null;
                    // The KMFX module provides both the amount analysis and, in the next branch,
                    // the period-on-period analysis, each taking the template and binding.
                    ZPUtilsFun.ZP_GetObjectM(EnumDll.KMFX, "FJQS_KMJGF", tmpObjectSpace, EndYear, EndMonth, ExcelMakeModel, selKMDM, tmbZPPUBQSGSMb, curZPPUBQSGSBDS_JX,
                       ref CollectResult1, ref CollectResult2);
                    if (CollectResult1 == null)
                    {
                        return;
                    }
                    curXPBaseCollection = (XPBaseCollection)CollectResult1;
                    collectclassInfo = (ITypeInfo)CollectResult2;

                }
                else if (tmbZPPUBQSGSMb.AudQSMBLX == EnumAudQSMBLX.科目时年波动分析表)
                {
                    object CollectResult1 = null;
                    object CollectResult2 = null;
                    ZPUtilsFun.ZP_GetObjectM(EnumDll.KMFX, "FJQS_KMSNBJFX", tmpObjectSpace, EndYear, EndMonth, ExcelMakeModel, selKMDM, tmbZPPUBQSGSMb, curZPPUBQSGSBDS_JX,
                       ref CollectResult1, ref CollectResult2);
                    if (CollectResult1 == null)
                    {
                        return;
                    }
                    curXPBaseCollection = (XPBaseCollection)CollectResult1;
                    collectclassInfo = (ITypeInfo)CollectResult2;

                }
                else if (tmbZPPUBQSGSMb.AudQSMBLX == EnumAudQSMBLX.科目波动账户分析表)
                {
                    object CollectResult1 = null;
                    object CollectResult2 = null;
                    // This branch goes to the KMTZ module rather than KMFX, with the same argument
                    // list as the two KMFX branches above.
                    ZPUtilsFun.ZP_GetObjectM(EnumDll.KMTZ, "FJQS_KMSNYHXFX", tmpObjectSpace, EndYear, EndMonth, ExcelMakeModel, selKMDM, tmbZPPUBQSGSMb, curZPPUBQSGSBDS_JX,
                       ref CollectResult1, ref CollectResult2);
                    if (CollectResult1 == null)
                    {
                        return;
                    }
                    curXPBaseCollection = (XPBaseCollection)CollectResult1;
                    collectclassInfo = (ITypeInfo)CollectResult2;

                }
                else if (tmbZPPUBQSGSMb.AudQSMBLX == EnumAudQSMBLX.科目期间页合性分析表)
                {
                    object CollectResult1 = null;
                    object CollectResult2 = null;
                    object CollectResult3 = null;
                    object CollectResult4 = null;
                    // The start column is passed so the callee can lay out its own columns; four
                    // results come back and only the collection and type info are stored.
                    ZPUtilsFun.ZP_GetObjectM(EnumDll.KMTZ, "FJQS_KMQJYHXFX", tmpObjectSpace, EndYear, EndMonth, ExcelMakeModel, selKMDM, tmbZPPUBQSGSMb, col, curZPPUBQSGSBDS_JX,
                       ref CollectResult1, ref CollectResult2, ref CollectResult3, ref CollectResult4);
                    if (CollectResult1 == null)
                    {
                        return;
                    }
                    curXPBaseCollection = (XPBaseCollection)CollectResult1;
                    collectclassInfo = (ITypeInfo)CollectResult2;
                }
                else if (tmbZPPUBQSGSMb.AudQSMBLX == EnumAudQSMBLX.科目年度核销分析表)
                {
                    object CollectResult1 = null;
                    object CollectResult2 = null;
                    object oColFieldDictionary = null;
                    object oColDisCaptionDictionary = null;
                    // The callee returns its own column and caption maps, which replace the shared
                    // dictionaries outright. Casting a null object result gives a null dictionary
                    // rather than throwing.
                    ZPUtilsFun.ZP_GetObjectM(EnumDll.KMTZ, "FJQS_KMSNKHXFX", tmpObjectSpace, EndYear, EndMonth, ExcelMakeModel, selKMDM, tmbZPPUBQSGSMb, col, curZPPUBQSGSBDS_JX,
                       ref CollectResult1, ref CollectResult2, ref oColFieldDictionary, ref oColDisCaptionDictionary);
                    if (CollectResult1 == null)
                    {
                        return;
                    }
                    curXPBaseCollection = (XPBaseCollection)CollectResult1;
                    collectclassInfo = (ITypeInfo)CollectResult2;
                    ColFieldDictionary = (Dictionary<int, string>)oColFieldDictionary;
                    ColDisCaptionDictionary = (Dictionary<int, string>)oColDisCaptionDictionary;
                }
                else if (tmbZPPUBQSGSMb.AudQSMBLX == EnumAudQSMBLX.科目联查分析表)
                {
                    object CollectResult1 = null;
                    object CollectResult2 = null;
                    object oColFieldDictionary = null;
                    object oColDisCaptionDictionary = null;

                    // 科目联查分析表 goes to the JTKM module and passes the binding before the start
                    // column.
                    ZPUtilsFun.ZP_GetObjectM(EnumDll.JTKM, "FJQS_JTKMHXFX", tmpObjectSpace, EndYear, EndMonth, ExcelMakeModel, selKMDM, curZPPUBQSGSBDS_JX, col,
                        ref CollectResult1, ref CollectResult2, ref oColFieldDictionary, ref oColDisCaptionDictionary);
                    if (CollectResult1 == null)
                    {
                        return;
                    }
                    curXPBaseCollection = (XPBaseCollection)CollectResult1;
                    collectclassInfo = (ITypeInfo)CollectResult2;
                    // The returned maps are used only when the template's columns are not in
                    // 按具体填写模式. Otherwise the shared maps stay as the empty instances created at
                    // the start of the run.
                    if (tmbZPPUBQSGSMb.AudSJYColDY != EnumAudSJYColDY.按具体填写模式)
                    {
                        ColFieldDictionary = (Dictionary<int, string>)oColFieldDictionary;
                        ColDisCaptionDictionary = (Dictionary<int, string>)oColDisCaptionDictionary;
                    }
                }

                else if (tmbZPPUBQSGSMb.AudQSMBLX == EnumAudQSMBLX.常规报表)
                {
                    #region

                    object CollectResult1 = null;
                    object CollectResult2 = null;
                    object oColFieldDictionary = null;
                    object oColDisCaptionDictionary = null;

                    // 常规报表 passes the full period and start column and takes both maps from the
                    // callee.
                    ZPUtilsFun.ZP_GetObjectM(EnumDll.AudBB, "FJQS_AUDZBFX", tmpObjectSpace, BeginYear, BeginMonth, EndYear, EndMonth, ExcelMakeModel, selKMDM, col, ref CollectResult1, ref CollectResult2, ref oColFieldDictionary, ref oColDisCaptionDictionary);
                    if (CollectResult1 == null)
                    {
                        return;
                    }
                    curXPBaseCollection = (XPBaseCollection)CollectResult1;
                    collectclassInfo = (ITypeInfo)CollectResult2;
                    ColFieldDictionary = (Dictionary<int, string>)oColFieldDictionary;
                    ColDisCaptionDictionary = (Dictionary<int, string>)oColDisCaptionDictionary;
                    #endregion
                }
                else if (tmbZPPUBQSGSMb.AudQSMBLX == EnumAudQSMBLX.科目同期汇总表)
                {
                    object oCollectResult1 = null;
                    object oCollectResult2 = null;

                    // The binding's ZTBS and SubJectLevelAll settings are passed along with the
                    // period and subject code.
                    ZPUtilsFun.ZP_GetObjectM(EnumDll.KMHZ, "FJQS_KMHZCX", tmpObjectSpace, BeginYear, EndYear, EndMonth, ExcelMakeModel, selKMDM, curZPPUBQSGSBDS_JX.ZTBS, curZPPUBQSGSBDS_JX.SubJectLevelAll,
                        ref oCollectResult1, ref oCollectResult2);
                    if (oCollectResult1 == null)
                    {
                        return;
                    }
                    curXPBaseCollection = (XPBaseCollection)oCollectResult1;
                    collectclassInfo = (ITypeInfo)oCollectResult2;
                }
                else if (tmbZPPUBQSGSMb.AudQSMBLX == EnumAudQSMBLX.科目分类汇总表_TK)
                {


                    // This kind does not go through a module call. A search object is created in
                    // the object space, its period and flags are set, and its own DoSearch runs.
                    // The object is created before the subject check, so it already exists in the
                    // object space when that check returns.
                    ZPAUD_KMFZHSHZFX_SearchClass curObject = (ZPAUD_KMFZHSHZFX_SearchClass)tmpObjectSpace.CreateObject(typeof(ZPAUD_KMFZHSHZFX_SearchClass));
                    curObject.ZPPUBSYSFlag = 1;
                    curObject.HTYX = true;
                    curObject.End_Year = EndYear;
                    curObject.End_Month = EndMonth;
                    // Without a subject code nothing is searched; below ShowMessage the method
                    // returns silently, otherwise it shows an error first.
                    if (string.IsNullOrEmpty(selKMDM))
                    {
                        if (ExcelMakeModel < EnumExcelMakeModel.ShowMessage)
                        {
                            return;
                        }
                        ZPUtilsCore.ZPShowErrMessage("必须先选择“科目”参数!");
                        return;
                    }
                    curObject.KMCode = selKMDM;
                    // DoSearch fills SearchClassResult, which is then used as the collection.
                    curObject.DoSearch();
                   
                    // ShowObject opens the search object in a window and leaves
                    // curXPBaseCollection null.
                    if (ExcelMakeModel == EnumExcelMakeModel.ShowObject)
                    {
                        XafUtils.ShowObject(tmpObjectSpace, curObject, EnumXAFWin.WindowedModel);
                        return;
                    }
                    else
                    {
                        curXPBaseCollection = curObject.SearchClassResult;
                        // The type info is that of the result rows (ZPAUD_KMFZHSHZFX), not of the
                        // search class, because the caller reads members from the rows.
                        collectclassInfo = XafTypesInfo.Instance.FindTypeInfo(typeof(ZPAUD_KMFZHSHZFX));
                    }
                   
                }
                else if (tmbZPPUBQSGSMb.AudQSMBLX == EnumAudQSMBLX.科目分类明细表_TK)
                {
                    // Same pattern as the summary branch above, using the detail search class and
                    // its row type ZPAUD_KMFZHSQD.
                    ZPAUD_KMFZHSQD_SearchClass curObject = (ZPAUD_KMFZHSQD_SearchClass)tmpObjectSpace.CreateObject(typeof(ZPAUD_KMFZHSQD_SearchClass));
                    curObject.ZPPUBSYSFlag = 1;
                    curObject.HTYX = true;
                    curObject.End_Year = EndYear;
                    curObject.End_Month = EndMonth;
                    if (string.IsNullOrEmpty(selKMDM))
                    {
                        if (ExcelMakeModel < EnumExcelMakeModel.ShowMessage)
                        {
                            return;
                        }
                        ZPUtilsCore.ZPShowErrMessage("必须先选择“科目”参数!");
                        return;
                    }
                    curObject.KMCode = selKMDM;
                    curObject.DoSearch();

               
                    if (ExcelMakeModel == EnumExcelMakeModel.ShowObject)
                    {
                        XafUtils.ShowObject(tmpObjectSpace, curObject, EnumXAFWin.WindowedModel);
                        return;
                        
                    }
                    else
                    {
                        curXPBaseCollection = curObject.SearchClassResult;
                        collectclassInfo = XafTypesInfo.Instance.FindTypeInfo(typeof(ZPAUD_KMFZHSQD));
                    }
                    
                }
                else if (tmbZPPUBQSGSMb.AudQSMBLX == EnumAudQSMBLX.科目往来汇总表)
                {
                    object oCollectResult1 = null;
                    object oCollectResult2 = null;
                    // 科目往来汇总表 and 科目税项汇总表 below pass the begin year with the end year and month,
                    // but not the begin month.
                    ZPUtilsFun.ZP_GetObjectM(EnumDll.KMHZ, "FJQS_KMWBHZCX", tmpObjectSpace, BeginYear, EndYear, EndMonth, ExcelMakeModel, selKMDM,
                        ref oCollectResult1, ref oCollectResult2);
                    if (oCollectResult1 == null)
                    {
                        return;
                    }
                    curXPBaseCollection = (XPBaseCollection)oCollectResult1;
                    collectclassInfo = (ITypeInfo)oCollectResult2;
                }
                else if (tmbZPPUBQSGSMb.AudQSMBLX == EnumAudQSMBLX.科目税项汇总表)
                {
                    object oCollectResult1 = null;
                    object oCollectResult2 = null;
                    ZPUtilsFun.ZP_GetObjectM(EnumDll.KMHZ, "FJQS_KMSLHZCX", tmpObjectSpace, BeginYear, EndYear, EndMonth, ExcelMakeModel, selKMDM,
                        ref oCollectResult1, ref oCollectResult2);
                    if (oCollectResult1 == null)
                    {
                        return;
                    }
                    curXPBaseCollection = (XPBaseCollection)oCollectResult1;
                    collectclassInfo = (ITypeInfo)oCollectResult2;
                }
                else if (tmbZPPUBQSGSMb.AudQSMBLX == EnumAudQSMBLX.科目折法分类统计表)
                {
                    object oCollectResult1 = null;
                    object oCollectResult2 = null;
                    // The KMZF call takes the full begin/end period and the subject code.
                    ZPUtilsFun.ZP_GetObjectM(EnumDll.KMZF, "FJQS_KMZFLCX", tmpObjectSpace, BeginYear, BeginMonth, EndYear, EndMonth, ExcelMakeModel, selKMDM,
                        ref oCollectResult1, ref oCollectResult2);
                    if (oCollectResult1 == null)
                    {
                        return;
                    }
                    curXPBaseCollection = (XPBaseCollection)oCollectResult1;
                    collectclassInfo = (ITypeInfo)oCollectResult2;
                }

                else if (tmbZPPUBQSGSMb.AudQSMBLX >= EnumAudQSMBLX.单科目专题分析_余额表现金流量 && tmbZPPUBQSGSMb.AudQSMBLX <= EnumAudQSMBLX.单科目专题分析_资金流入帐)
                {
                    #region FJQS_DKMZTFXQS
                    object CollectResult1 = null;
                    object CollectResult2 = null;
                    ZPUtilsFun.ZP_GetObjectM(EnumDll.KMFX, "FJQS_DKMZTFXQS", tmpObjectSpace, BeginYear, EndYear, EndMonth, ExcelMakeModel, selKMDM, tmbZPPUBQSGSMb, curZPPUBQSGSBDS_JX,
                        ref CollectResult1, ref CollectResult2);
                    if (CollectResult1 == null)
                    {
                        return;
                    }
                    curXPBaseCollection = (XPBaseCollection)CollectResult1;
                    collectclassInfo = (ITypeInfo)CollectResult2;

                    #endregion
                }
                else if (tmbZPPUBQSGSMb.AudQSMBLX == EnumAudQSMBLX.科目余额表 || tmbZPPUBQSGSMb.AudQSMBLX == EnumAudQSMBLX.科目余额表_V || tmbZPPUBQSGSMb.AudQSMBLX == EnumAudQSMBLX.科目余额表_Z)
                {
                    #region FJQS_KMBNYUE
                    object oCollectResult1 = null;
                    object oCollectResult2 = null;
                    object PZQD = null;
                    ZPUtilsFun.ZP_GetObjectM(EnumDll.KMTZ, "FJQS_KMBNYUE", tmpObjectSpace, BeginYear, BeginMonth, EndYear, EndMonth, ExcelMakeModel, tmbZPPUBQSGSMb, curZPPUBQSGSBDS_JX,
                       ref oCollectResult1, ref oCollectResult2);
                    if (oCollectResult1 == null)
                    {
                        return;
                    }
                    curXPBaseCollection = (XPBaseCollection)oCollectResult1;
                    collectclassInfo = (ITypeInfo)oCollectResult2;
                    ColFieldDictionary = (Dictionary<int, string>)PZQD;
                    #endregion
                }
                else if (tmbZPPUBQSGSMb.AudQSMBLX == EnumAudQSMBLX.单科目期间试算表)
                {
                    #region FJQS_KMQJHZFX
                    object oCollectResult1 = null;
                    object oCollectResult2 = null;
                    // 单科目期间试算表, 科目停用期间试算表 and 科目累计汇总表 below all use the KMFX module with the full
                    // period; the last two also pass the binding.
                    ZPUtilsFun.ZP_GetObjectM(EnumDll.KMFX, "FJQS_KMQJHZFX", tmpObjectSpace, BeginYear, BeginMonth, EndYear, EndMonth, ExcelMakeModel, selKMDM,
                        ref oCollectResult1, ref oCollectResult2);
                    if (oCollectResult1 == null)
                    {
                        return;
                    }
                    curXPBaseCollection = (XPBaseCollection)oCollectResult1;
                    collectclassInfo = (ITypeInfo)oCollectResult2;
                    #endregion
                }
                else if (tmbZPPUBQSGSMb.AudQSMBLX == EnumAudQSMBLX.科目停用期间试算表)
                {
                    #region FJQS_KXMMQJHZFX
                    object oCollectResult1 = null;
                    object oCollectResult2 = null;
                    ZPUtilsFun.ZP_GetObjectM(EnumDll.KMFX, "FJQS_KXMMQJHZFX", tmpObjectSpace, BeginYear, BeginMonth, EndYear, EndMonth, ExcelMakeModel, selKMDM, curZPPUBQSGSBDS_JX,
                        ref oCollectResult1,ref oCollectResult2);
                    if (oCollectResult1 == null)
                    {
                        return;
                    }
                    curXPBaseCollection = (XPBaseCollection)oCollectResult1;
                    collectclassInfo = (ITypeInfo)oCollectResult2;
                    #endregion
                }
                else if (tmbZPPUBQSGSMb.AudQSMBLX == EnumAudQSMBLX.科目累计汇总表)
                {
                    #region FJQS_KMLCHZFX
                    object oCollectResult1 = null;
                    object oCollectResult2 = null;
                    ZPUtilsFun.ZP_GetObjectM(EnumDll.KMFX, "FJQS_KMLCHZFX", tmpObjectSpace, BeginYear, BeginMonth, EndYear, EndMonth, ExcelMakeModel, selKMDM, curZPPUBQSGSBDS_JX,
                        ref oCollectResult1, ref oCollectResult2);
                    if (oCollectResult1 == null)
                    {
                        return;
                    }
                    curXPBaseCollection = (XPBaseCollection)oCollectResult1;
                    collectclassInfo = (ITypeInfo)oCollectResult2;
                    #endregion
                }
                else if (tmbZPPUBQSGSMb.AudQSMBLX == EnumAudQSMBLX.科目调账分析表)
                {
                    #region FJQS_AUDHZDN
                    // This report needs a 函证 object selected in the global state. With none
                    // selected the method returns, silently below ShowMessage and with a message
                    // otherwise.
                    if (GVar.SVar.CurrentZPPUBAUDHZGLOid == Guid.Empty)
                    {
                        if (ExcelMakeModel < EnumExcelMakeModel.ShowMessage)
                        {
                            return;
                        }
                        else
                        {
                            ZPUtilsCore.ZPShowErrMessage("还未选择：“函证或替代测试对象”，请先在“工作记录-函证管理”中选择");
                            return;
                        }

                    }
                    object oCollectResult1 = null;
                    object oCollectResult2 = null;
                    // The AudTZ call gets the begin year with the end year and month, but no
                    // subject code.
                    ZPUtilsFun.ZP_GetObject(EnumDll.AudTZ, "FJQS_AUDHZDN", tmpObjectSpace, BeginYear, EndYear, EndMonth, ExcelMakeModel,
                        ref oCollectResult1, ref oCollectResult2);
                    if (oCollectResult1 == null)
                    {
                        return;
                    }
                    curXPBaseCollection = (XPBaseCollection)oCollectResult1;
                    collectclassInfo = (ITypeInfo)oCollectResult2;
                    #endregion
                }
                else if (tmbZPPUBQSGSMb.AudQSMBLX == EnumAudQSMBLX.单科目函证控制汇总表)
                {
                    #region FJQS_AUDHZGL
                    // 单科目函证控制汇总表 needs a subject code and passes it with the end year only.
                    if (string.IsNullOrEmpty(selKMDM))
                    {
                        if (ExcelMakeModel < EnumExcelMakeModel.ShowMessage)
                        {
                            return;
                        }
                        else
                        {
                            ZPUtilsCore.ZPShowErrMessage("必须先选择“科目”参数!");
                            return;
                        }
                    }
                    object oCollectResult1 = null;
                    object oCollectResult2 = null;


                    ZPUtilsFun.ZP_GetObject(EnumDll.AudHZ, "FJQS_AUDHZGL", tmpObjectSpace, EndYear, ExcelMakeModel, selKMDM,
                        ref oCollectResult1, ref oCollectResult2);
                    if (oCollectResult1 == null)
                    {
                        return;
                    }
                    curXPBaseCollection = (XPBaseCollection)oCollectResult1;
                    collectclassInfo = (ITypeInfo)oCollectResult2;
                    #endregion
                }
                else if (tmbZPPUBQSGSMb.AudQSMBLX == EnumAudQSMBLX.函证结果对比分析明细表)
                {
                    #region FJQS_AUDHZDHB
                    // This branch uses the same global 函证 selection check as 科目调账分析表 before
                    // calling FJQS_AUDHZDHB.
                    if (GVar.SVar.CurrentZPPUBAUDHZGLOid == Guid.Empty)
                    {
                        if (ExcelMakeModel < EnumExcelMakeModel.ShowMessage)
                        {
                            return;
                        }
                        else
                        {
                            ZPUtilsCore.ZPShowErrMessage("还未选择：“函证或替代测试对象”，请先在“工作记录-函证管理”中选择");
                            return;
                        }

                    }
                    object oCollectResult1 = null;
                    object oCollectResult2 = null;
                    ZPUtilsFun.ZP_GetObject(EnumDll.AudHZ, "FJQS_AUDHZDHB", tmpObjectSpace, EndYear, ExcelMakeModel,
                        ref oCollectResult1, ref oCollectResult2);
                    if (oCollectResult1 == null)
                    {
                        return;
                    }
                    curXPBaseCollection = (XPBaseCollection)oCollectResult1;
                    collectclassInfo = (ITypeInfo)oCollectResult2;
                    #endregion
                }
                else if (tmbZPPUBQSGSMb.AudQSMBLX == EnumAudQSMBLX.年底均量分析表)
                {
                    #region FJQS_AUDNDJL
                    object oCollectResult1 = null;
                    object oCollectResult2 = null;
                    // 年底均量分析表 and 固定资产管理表单 both pass only the model and binding, so the callee
                    // takes the period and filters from the binding.
                    ZPUtilsFun.ZP_GetObject(EnumDll.KMZF, "FJQS_AUDNDJL", tmpObjectSpace, ExcelMakeModel, curZPPUBQSGSBDS_JX,
                        ref oCollectResult1, ref oCollectResult2);
                    if (oCollectResult1 == null)
                    {
                        return;
                    }
                    curXPBaseCollection = (XPBaseCollection)oCollectResult1;
                    collectclassInfo = (ITypeInfo)oCollectResult2;
                    #endregion
                }
                else if (tmbZPPUBQSGSMb.AudQSMBLX == EnumAudQSMBLX.固定资产管理表单)
                {
                    #region FJQS_AUDGDZC
                    object oCollectResult1 = null;
                    object oCollectResult2 = null;
                    ZPUtilsFun.ZP_GetObject(EnumDll.KMZF, "FJQS_AUDGDZC", tmpObjectSpace, ExcelMakeModel, curZPPUBQSGSBDS_JX,
                        ref oCollectResult1, ref oCollectResult2);
                    if (oCollectResult1 == null)
                    {
                        return;
                    }
                    curXPBaseCollection = (XPBaseCollection)oCollectResult1;
                    collectclassInfo = (ITypeInfo)oCollectResult2;
                    #endregion
                }
                else if (tmbZPPUBQSGSMb.AudQSMBLX == EnumAudQSMBLX.单科目明细月度表 || tmbZPPUBQSGSMb.AudQSMBLX == EnumAudQSMBLX.单科目明细全年表 || tmbZPPUBQSGSMb.AudQSMBLX == EnumAudQSMBLX.单科目明细序时表_TK)
                {
                    #region 
                    // The guard is the global 函证 selection, not selKMDM. The template kind is
                    // passed on so one callee, FJQS_AUDPZTD, serves all three kinds.
                    if (GVar.SVar.CurrentZPPUBAUDHZGLOid == Guid.Empty)
                    {
                        if (ExcelMakeModel < EnumExcelMakeModel.ShowMessage)
                        {
                            return;
                        }
                        else
                        {
                            ZPUtilsCore.ZPShowErrMessage("必须先选择“科目”参数!");
                            return;
                        }

                    }
                    object oCollectResult1 = null;
                    object oCollectResult2 = null;
                    ZPUtilsFun.ZP_GetObject(EnumDll.AudHZ, "FJQS_AUDPZTD", tmpObjectSpace, tmbZPPUBQSGSMb.AudQSMBLX, ExcelMakeModel,
                        ref oCollectResult1, ref oCollectResult2);
                    if (oCollectResult1 == null)
                    {
                        return;
                    }
                    curXPBaseCollection = (XPBaseCollection)oCollectResult1;
                    collectclassInfo = (ITypeInfo)oCollectResult2;
                    #endregion
                }
                else if (tmbZPPUBQSGSMb.AudQSMBLX == EnumAudQSMBLX.款项往来余额分析表 || tmbZPPUBQSGSMb.AudQSMBLX == EnumAudQSMBLX.款项结余金额核销分析表 || tmbZPPUBQSGSMb.AudQSMBLX == EnumAudQSMBLX.款项发生额分析表 || tmbZPPUBQSGSMb.AudQSMBLX == EnumAudQSMBLX.VBA自定义取数表格1 || tmbZPPUBQSGSMb.AudQSMBLX == EnumAudQSMBLX.习题)
                {
                    #region 

                    // These five kinds query sampled vouchers directly. Unlike most branches, a
                    // missing subject code here always shows the error, whatever ExcelMakeModel
                    // is.
                    if (string.IsNullOrEmpty(selKMDM))
                    {
                        ZPUtilsCore.ZPShowErrMessage("必须先选择“科目”参数!");
                        return;
                    }
                    // Chooses which subject-name member the code filter applies to: TJKMMC by
                    // default, TJKMMC2 or TJKMMC3 when the binding asks for second- or third-level
                    // subjects.
                    string selKMDM3 = "TJKMMC";
                    if (curZPPUBQSGSBDS_JX.AudPZCCJB == EnumAudPZCCJB.二级科目)
                    {
                        selKMDM3 = "TJKMMC2";
                    }
                    else if (curZPPUBQSGSBDS_JX.AudPZCCJB == EnumAudPZCCJB.三级科目)
                    {
                        selKMDM3 = "TJKMMC3";
                    }
                    // Turns the chosen code text into a StartsWith criterion on that member, so a
                    // code selects every subject beneath it.
                    string selKMDM2 = ZPUtils.ZPStringToCriteria(selKMDM, "[" + selKMDM3 + "]", EnumLikeType.StartsWith);
                    // Record kind filter: VBA自定义取数表格1 reads 贷方记录, 习题 reads 借方记录, and the other
                    // three kinds read 所有借方记录.
                    AuditItemKind AudPZCCGJLX = AuditItemKind.所有借方记录;
                    if (tmbZPPUBQSGSMb.AudQSMBLX == EnumAudQSMBLX.VBA自定义取数表格1)
                    {
                        AudPZCCGJLX = AuditItemKind.贷方记录;
                    }
                    else if (tmbZPPUBQSGSMb.AudQSMBLX == EnumAudQSMBLX.习题)
                    {
                        AudPZCCGJLX = AuditItemKind.借方记录;
                    }
                    if (!string.IsNullOrEmpty(curZPPUBQSGSBDS_JX.ZTBS))
                    {
                        // When the binding names an account book by ZTBS, that book's Oid replaces
                        // the global one. Single quotes are doubled to keep the value inside the
                        // criteria string literal, and if no book matches the global Oid stays.
                        object oClass = ZPUtilsCore.ZPGetDefaultObj(typeof(ZPAUDAccountBook), ((XPObjectSpace)tmpObjectSpace).Session, "ZTBS='" + curZPPUBQSGSBDS_JX.ZTBS.Replace("'", "''") + "'");
                        if (oClass != null)
                        {
                            curm_AccountBookOid = ((ZPAUDAccountBook)oClass).Oid;
                        }
                    }
                    // Base filter: the current ZPPUBDBCWCX, the record kind written as its integer
                    // value, and the subject criterion.
                    Criteria = string.Format("[ZPPUBDBCWCX]='{0}' && AudPZCCGJLX={1} && {2} ", GVar.SVar.CurrentZPPUBDBCWCXOid, ((int)AudPZCCGJLX).ToString(), selKMDM2);
                    // The account-book filter is added only in 底稿审计追溯 mode; otherwise vouchers
                    // from every book of the current ZPPUBDBCWCX match.
                    if (GVar.SVar.JTCZFS == EnumJTCZFS.底稿审计追溯)
                    {
                        Criteria = Criteria + string.Format(" && [ZPAUDAccountBookOid]='{0}' ", curm_AccountBookOid);
                    }
                    // When year-tagged saving is on, only rows whose SSYear equals the end year
                    // are kept.
                    if (ZPUtilsAudALL.Test_ZPPUBGZDGSaveYearBZ())
                    {
                        Criteria = Criteria + string.Format(" &&  SSYear={0}", EndYear);
                    }
                    // Every kind except 款项往来余额分析表 also requires a subject code on the row.
                    if (tmbZPPUBQSGSMb.AudQSMBLX != EnumAudQSMBLX.款项往来余额分析表)
                    {
                        Criteria = Criteria + " && KMDMCode Is Not Null";
                    }
                    // 款项结余金额核销分析表 keeps rows with a non-zero JEJF, and 款项发生额分析表 keeps rows with a
                    // non-zero JEDF.
                    if (tmbZPPUBQSGSMb.AudQSMBLX == EnumAudQSMBLX.款项结余金额核销分析表)
                    {
                        Criteria = Criteria + " && JEJF != 0";
                    }
                    else if (tmbZPPUBQSGSMb.AudQSMBLX == EnumAudQSMBLX.款项发生额分析表)
                    {
                        Criteria = Criteria + " && JEDF != 0";
                    }
                    if (ExcelMakeModel == EnumExcelMakeModel.ShowObject)
                    {
                        // ShowObject opens the filtered list view and returns before any column
                        // mapping.
                        XafUtils.ShowListObject(tmpObjectSpace, typeof(SampledVoucher), "ZPPUBAUDPZCC_ListView_CTCX", Criteria,true,false);
                        return;
                    }
                    else
                    {
                        // The collection is built over the object space's Session and sorted by
                        // Year, Month, PZH and then SeqId, so rows reach the sheet in voucher
                        // order.
                        curXPBaseCollection = new XPCollection<SampledVoucher>(((XPObjectSpace)tmpObjectSpace).Session, CriteriaOperator.Parse(Criteria));
                        SortingCollection newSort = new SortingCollection();
                        newSort.Add(new SortProperty("Year", DevExpress.Xpo.DB.SortingDirection.Ascending));
                        newSort.Add(new SortProperty("Month", DevExpress.Xpo.DB.SortingDirection.Ascending));
                        newSort.Add(new SortProperty("PZH", DevExpress.Xpo.DB.SortingDirection.Ascending));
                        newSort.Add(ZPUtilsCore.SeqIdSort());
                        curXPBaseCollection.Sorting = newSort;
                        collectclassInfo = XafTypesInfo.Instance.FindTypeInfo(typeof(SampledVoucher));

                    }
                    // Runs after curXPBaseCollection is assigned because ColFieldDictionary_Pro
                    // reads its class to resolve member names; it adds to the empty map created at
                    // the start.
                    ColFieldDictionary_Pro(curZPPUBQSGSBDS_JX);
                    #endregion
                }
                else if (tmbZPPUBQSGSMb.AudQSMBLX == EnumAudQSMBLX.已编制底稿导航表)
                {
                    #region
                    // 已编制底稿导航表 needs a subject code and passes it to the AudSJ module.
                    if (string.IsNullOrEmpty(selKMDM))
                    {
                        if (ExcelMakeModel < EnumExcelMakeModel.ShowMessage)
                        {
                            return;
                        }
                        else
                        {
                            ZPUtilsCore.ZPShowErrMessage("必须先选择“科目”参数!");
                            return;
                        }

                    }
                    object oCollectResult1 = null;
                    object oCollectResult2 = null;

                    ZPUtilsFun.ZP_GetObject(EnumDll.AudSJ, "FJQS_AUDSJCX", tmpObjectSpace, ExcelMakeModel, selKMDM,
                        ref oCollectResult1, ref oCollectResult2);
                    if (oCollectResult1 == null)
                    {
                        return;
                    }
                    curXPBaseCollection = (XPBaseCollection)oCollectResult1;
                    collectclassInfo = (ITypeInfo)oCollectResult2;
                    #endregion
                }
                else if (tmbZPPUBQSGSMb.AudQSMBLX == EnumAudQSMBLX.风险评估汇总表)
                {
                    if (string.IsNullOrEmpty(selKMDM))
                    {
                        if (ExcelMakeModel < EnumExcelMakeModel.ShowMessage)
                        {
                            return;
                        }
                        else
                        {
                            ZPUtilsCore.ZPShowErrMessage("必须先选择“科目”参数!");
                            return;
                        }

                    }
                    // Risk results are matched by the current ZPPUBDBCWCX, the current account
                    // book and a StartsWith filter on the subject template item name.
                    string subjectCriteria = ZPUtils.ZPStringToCriteria(selKMDM, "[ZPPUBSubjectTPLItem.Name]", EnumLikeType.StartsWith);
                    Criteria = string.Format("[ZPPUBDBCWCX]='{0}' && [ZPAUDAccountBookOid]='{1}' && {2} ",
                        GVar.SVar.CurrentZPPUBDBCWCXOid, GVar.SVar.CurrentZPAUDAccountBookOid, subjectCriteria);

                    // The risk class is resolved at run time; a null type means it is not loaded,
                    // and the run stops with a message.
                    Type curType = ZPUtilsEnum.ZPGetClassType_Add(EnumClass.ZPPUBFXPGZHXHFP);
                    if (curType == null)
                    {
                        ZPUtilsCore.ZPShowErrMessage("没有加载风险评估类!");
                        return;
                    }
                    // A single matching result object must exist before anything is read. When
                    // none is found, the message names the subject code, and below ShowMessage the
                    // method returns silently.
                    object curObj = tmpObjectSpace.FindObject(curType, CriteriaOperator.Parse(Criteria));
                    if (curObj == null)
                    {
                        if (ExcelMakeModel < EnumExcelMakeModel.ShowMessage)
                        {
                            return;
                        }
                        else
                        {

                            ZPUtilsCore.ZPShowErrMessage("还没有生成风险评估结果数据：" + selKMDM);
                            return;
                        }
                    }
                    // ShowObject lists the matching risk results instead of filling a sheet.
                    if (ExcelMakeModel == EnumExcelMakeModel.ShowObject)
                    {
                        XafUtils.ShowListObject(tmpObjectSpace, ZPUtilsEnum.ZPGetClassType_Add(EnumClass.ZPPUBFXPGZHXHFP),"ZPPUBFXPGZHXHFP_ListView_CTCX",Criteria,true,false);
                        return;

                    }
                    object oCollectResult1 = null;
                    object oCollectResult2 = null;
                    // The found object, not the criteria, is passed to AUDFXPG, which returns the
                    // collection built from it.
                    ZPUtilsFun.ZP_GetObject(EnumDll.FXPG, "AUDFXPG", curObj, ref oCollectResult1, ref oCollectResult2);

                    if (oCollectResult1 == null)
                    {
                        return;
                    }
                    curXPBaseCollection = (XPBaseCollection)oCollectResult1;
                    collectclassInfo = (ITypeInfo)oCollectResult2;

                }
                else if (tmbZPPUBQSGSMb.AudQSMBLX == EnumAudQSMBLX.风险评估底稿)
                {
                    if (string.IsNullOrEmpty(selKMDM))
                    {
                        if (ExcelMakeModel < EnumExcelMakeModel.ShowMessage)
                        {
                            return;
                        }
                        else
                        {
                            ZPUtilsCore.ZPShowErrMessage("必须先选择“科目”参数!");
                            return;
                        }
                    }
                    // The maps are cleared here and then replaced below by the ones AUDFXPGXM
                    // returns.
                    ColFieldDictionary.Clear();
                    ColDisCaptionDictionary.Clear();
                    QYColFieldDictionary.Clear();
                    object oCollectResult1 = null;
                    object oCollectResult2 = null;
                    object oColFieldDictionary = null;
                    object oColDisCaptionDictionary = null;

                    ZPUtilsFun.ZP_GetObjectM(EnumDll.FXPG, "AUDFXPGXM", tmpObjectSpace, EndYear, selKMDM, ExcelMakeModel, col, null, null,
                        ref oCollectResult1, ref oCollectResult2, ref oColFieldDictionary, ref oColDisCaptionDictionary);

                    if (oCollectResult1 == null)
                    {
                        return;
                    }
                    curXPBaseCollection = (XPBaseCollection)oCollectResult1;
                    collectclassInfo = (ITypeInfo)oCollectResult2;

                    ColFieldDictionary = (Dictionary<int, string>)oColFieldDictionary;
                    ColDisCaptionDictionary = (Dictionary<int, string>)oColDisCaptionDictionary;
                }
                else if (tmbZPPUBQSGSMb.AudQSMBLX == EnumAudQSMBLX.未审计期初余额查询)
                {
                    // Starts from the current-context criteria from ZPUtilsAudCX and requires
                    // WTFL. A subject code of "XXXX" or an empty one means no WTFL.Code filter.
                    Criteria = ZPUtilsAudCX.ZPGetCurCwcxcriteria() + " && [WTFL] Is Not Null";
                    if (!string.IsNullOrEmpty(selKMDM) && !selKMDM.Equals("XXXX"))
                    {
                        Criteria = Criteria + " && WTFL.Code='" + selKMDM.Replace("'", "''") + "'";
                    }
                    if (ZPUtilsAudALL.Test_ZPPUBGZDGSaveYearBZ())
                    {
                        Criteria = Criteria + string.Format(" &&  SSYear={0}", EndYear);
                    }
                    if (!string.IsNullOrEmpty(curZPPUBQSGSBDS_JX.OtherCriteria))
                    {
                        // OtherCriteria from the binding is appended as raw criteria text inside
                        // parentheses, so it must be valid criteria syntax or Parse throws and the
                        // catch reports it.
                        Criteria = Criteria + " && (" + curZPPUBQSGSBDS_JX.OtherCriteria + ")";
                    }
                    if (ExcelMakeModel == EnumExcelMakeModel.ShowObject)
                    {
                        XafUtils.ShowListObject(tmpObjectSpace, typeof(ZPPUBAUDGZDG), "ZPPUBAUDGZDG_ListView_NCKF",Criteria, true, false);
                        return;
                    }
                    else
                    {

                        // Rows of ZPPUBAUDGZDG are loaded unsorted; the column maps stay as the
                        // empty instances created at the start.
                        curXPBaseCollection = new XPCollection<ZPPUBAUDGZDG>(((XPObjectSpace)tmpObjectSpace).Session, CriteriaOperator.Parse(Criteria));
                        collectclassInfo = XafTypesInfo.Instance.FindTypeInfo(typeof(ZPPUBAUDGZDG));
                    }
                }
                else if (tmbZPPUBQSGSMb.AudQSMBLX == EnumAudQSMBLX.预估事项及其他工作记录查询 || tmbZPPUBQSGSMb.AudQSMBLX == EnumAudQSMBLX.报表勾稽关系及影响 )
                {
                    #region FJQS_AUDHYBB
                    object oCollectResult1 = null;
                    object oCollectResult2 = null;
                    // The counters are boxed so the callee can update them by ref. The (int) casts
                    // below need the callee to leave int values; anything else throws an invalid
                    // cast, which the catch reports.
                    object oGroup2QSSeqID = Group2QSSeqID;
                    object oGroupCount = GroupCount;
                    ZPUtilsFun.ZP_GetObjectM(EnumDll.AudBB, "FJQS_AUDHYBB", tmpObjectSpace, EndYear, EndMonth, ExcelMakeModel, tmbZPPUBQSGSMb, curZPPUBQSGSBDS_JX, curAudDGJZRQ,
                        ref oCollectResult1, ref oCollectResult2, ref oGroup2QSSeqID, ref oGroupCount);
                    if (oCollectResult1 == null)
                    {
                        return;
                    }
                    curXPBaseCollection = (XPBaseCollection)oCollectResult1;
                    collectclassInfo = (ITypeInfo)oCollectResult2;
                    Group2QSSeqID = (int)oGroup2QSSeqID;
                    GroupCount = (int)oGroupCount;
                    #endregion
                }
                else if (tmbZPPUBQSGSMb.AudQSMBLX == EnumAudQSMBLX.比较财务报表)
                {
                    #region 
                    object oCollectResult1 = null;
                    object oCollectResult2 = null;
                    object oCollectResult3 = null;
                    object oCollectResult4 = null;
                    // Four results come back: collection, type info, column map and caption map,
                    // and the last two replace the shared maps.
                    ZPUtilsFun.ZP_GetObjectM(EnumDll.AudBB, "FJQS_AUDBBDNFX", tmpObjectSpace, EndYear, EndMonth, ExcelMakeModel, tmbZPPUBQSGSMb, curZPPUBQSGSBDS_JX, col,
                        ref oCollectResult1, ref oCollectResult2, ref oCollectResult3, ref oCollectResult4);
                    if (oCollectResult1 == null)
                    {
                        return;
                    }
                    curXPBaseCollection = (XPBaseCollection)oCollectResult1;
                    collectclassInfo = (ITypeInfo)oCollectResult2;
                    ColFieldDictionary = (Dictionary<int, string>)oCollectResult3;
                    ColDisCaptionDictionary = (Dictionary<int, string>)oCollectResult4;
                    #endregion
                }

                else if (tmbZPPUBQSGSMb.AudQSMBLX == EnumAudQSMBLX.常规查询项目)
                {
                    #region
                    // Requires a selected entry for 常规查询项目 in the view dictionary; the call that
                    // follows uses no subject code.
                    if (ZPUtilsRunPara.Get_DictViewXXCT_Guid(EnumViewXXCT.常规查询项目.ToString(), EnumViewXXCT.常规查询项目) == Guid.Empty)
                    {
                        if (ExcelMakeModel < EnumExcelMakeModel.ShowMessage)
                        {
                            return;
                        }
                        else
                        {
                            ZPUtilsCore.ZPShowErrMessage("必须先选择“科目”参数!");
                            return;
                        }
                    }
                    object oCollectResult1 = null;
                    object oCollectResult2 = null;

                    ZPUtilsFun.ZP_GetObject(EnumDll.CHJJ, "FJQS_AUDCHJJ", tmpObjectSpace, ExcelMakeModel, ref oCollectResult1, ref oCollectResult2);
                    if (oCollectResult1 == null)
                    {
                        return;
                    }
                    curXPBaseCollection = (XPBaseCollection)oCollectResult1;
                    collectclassInfo = (ITypeInfo)oCollectResult2;
                    #endregion
                }
                else if (tmbZPPUBQSGSMb.AudQSMBLX == EnumAudQSMBLX.凭证查询)
                {
                    #region
                    object oCollectResult1 = null;
                    object oCollectResult2 = null;
                    
                    ZPUtilsFun.ZP_GetObjectM(EnumDll.AudPZ, "FJQS_AUDPZCX", tmpObjectSpace, BeginYear, BeginMonth, EndYear, EndMonth, ExcelMakeModel, selKMDM, curZPPUBQSGSBDS_JX,
                        ref oCollectResult1, ref oCollectResult2);
                    if (oCollectResult1 == null)
                    {
                        return;
                    }
                    curXPBaseCollection = (XPBaseCollection)oCollectResult1;
                    collectclassInfo = (ITypeInfo)oCollectResult2;
                    #endregion
                }
                else if (tmbZPPUBQSGSMb.AudQSMBLX == EnumAudQSMBLX.审计抽样)
                {
                    #region
                    if (string.IsNullOrEmpty(selKMDM))
                    {
                        if (ExcelMakeModel < EnumExcelMakeModel.ShowMessage)
                        {
                            return;
                        }
                        else
                        {
                            ZPUtilsCore.ZPShowErrMessage("必须先选择“科目”参数!");
                            return;
                        }

                    }
                    // When no ZPPUBNKCPTree entry is selected, the run stops only below
                    // ShowMessage; at ShowMessage and above it goes on to the AUDNKCP call.
                    if (ZPUtilsRunPara.Get_DictViewXXCT_Guid("ZPPUBNKCPTree", EnumViewXXCT.审计抽样) == Guid.Empty && ExcelMakeModel < EnumExcelMakeModel.ShowMessage)
                    {
                        return;
                    }
                    object oCollectResult1 = null;
                    object oCollectResult2 = null;
                    ZPUtilsFun.ZP_GetObject(EnumDll.NKCP, "AUDNKCP", selKMDM, tmpObjectSpace, ExcelMakeModel,
                        ref oCollectResult1, ref oCollectResult2);
                    if (oCollectResult1 == null)
                    {
                        return;
                    }
                    curXPBaseCollection = (XPBaseCollection)oCollectResult1;
                    collectclassInfo = (ITypeInfo)oCollectResult2;
                    #endregion
                }
                else if (tmbZPPUBQSGSMb.AudQSMBLX == EnumAudQSMBLX.审计检查)
                {
                    #region
                    if (string.IsNullOrEmpty(selKMDM))
                    {
                        if (ExcelMakeModel < EnumExcelMakeModel.ShowMessage)
                        {
                            return;
                        }
                        else
                        {
                            ZPUtilsCore.ZPShowErrMessage("必须先选择“科目”参数!");
                            return;
                        }

                    }
                    // 审计检查 returns silently when nothing is selected, whatever ExcelMakeModel is.
                    if (ZPUtilsRunPara.Get_DictViewXXCT_Guid(EnumViewXXCT.审计检查.ToString(), EnumViewXXCT.审计检查) == Guid.Empty)
                    {
                        return;
                    }

                    object oCollectResult1 = null;
                    object oCollectResult2 = null;
                    ZPUtilsFun.ZP_GetObject(EnumDll.NKCP, "AUDSJJD", selKMDM, tmpObjectSpace, ExcelMakeModel,
                        ref oCollectResult1, ref oCollectResult2);
                    if (oCollectResult1 == null)
                    {
                        return;
                    }
                    curXPBaseCollection = (XPBaseCollection)oCollectResult1;
                    collectclassInfo = (ITypeInfo)oCollectResult2;
                    #endregion
                }
                else if (tmbZPPUBQSGSMb.AudQSMBLX == EnumAudQSMBLX.审计指标)
                {
                    #region
                    // 审计指标 likewise returns silently without a selection in 审计指标特性目录.
                    if (ZPUtilsRunPara.Get_DictViewXXCT_Guid(EnumViewXXCT.审计指标特性目录.ToString(), EnumViewXXCT.审计指标特性目录) == Guid.Empty)
                    {
                        return;
                    }

                    object oCollectResult1 = null;
                    object oCollectResult2 = null;
                    ZPUtilsFun.ZP_GetObject(EnumDll.PDFML, "FJQS_PDFML", selKMDM, tmpObjectSpace, ExcelMakeModel,
                        ref oCollectResult1, ref oCollectResult2);
                    if (oCollectResult1 == null)
                    {
                        return;
                    }
                    curXPBaseCollection = (XPBaseCollection)oCollectResult1;
                    collectclassInfo = (ITypeInfo)oCollectResult2;
                    #endregion
                }
                else if (tmbZPPUBQSGSMb.AudQSMBLX == EnumAudQSMBLX.内控穿行测试 || tmbZPPUBQSGSMb.AudQSMBLX == EnumAudQSMBLX.业务穿行测试)
                {
                    #region FJQS_HBBBHYBB

                    // The 穿行测试 branch clears the maps and then takes the callee's maps and group
                    // counters. It passes three null inputs and reads back six of the eight ref
                    // results.
                    ColFieldDictionary.Clear();
                    ColDisCaptionDictionary.Clear();
                    QYColFieldDictionary.Clear();
                    object EndNian = null;
                    object curGroupList = null;
                    object curGroupList2 = null;
                    object oCollectResult1 = null;
                    object oCollectResult2 = null;
                    object oGroup2QSSeqID = Group2QSSeqID;
                    object oGroupCount = GroupCount;
                    object oColFieldDictionary = null;
                    object oColDisCaptionDictionary = null;
                    object oGroup2QSCol = null;
                    object oGroupList = null;
                    ZPUtilsFun.ZP_GetObjectM(EnumDll.HBBB, "FJQS_HBBBHYBB", tmpObjectSpace, col, ExcelMakeModel, tmbZPPUBQSGSMb, curZPPUBQSGSBDS_JX, EndNian, curGroupList, curGroupList2,
                        ref oCollectResult1, ref oCollectResult2, ref oGroup2QSSeqID, ref oGroupCount, ref oColFieldDictionary, ref oColDisCaptionDictionary, ref oGroup2QSCol, ref oGroupList);
                    if (oCollectResult1 == null)
                    {
                        return;
                    }
                    curXPBaseCollection = (XPBaseCollection)oCollectResult1;
                    collectclassInfo = (ITypeInfo)oCollectResult2;
                    Group2QSSeqID = (int)oGroup2QSSeqID;
                    GroupCount = (int)oGroupCount;
                    ColFieldDictionary = (Dictionary<int, string>)oColFieldDictionary;
                    ColDisCaptionDictionary = (Dictionary<int, string>)oColDisCaptionDictionary;


                    #endregion
                }
                else if (tmbZPPUBQSGSMb.AudQSMBLX == EnumAudQSMBLX.底稿专用表 || tmbZPPUBQSGSMb.AudQSMBLX == EnumAudQSMBLX.比较底稿)
                {

                    if (string.IsNullOrEmpty(selKMDM))
                    {
                        if (ExcelMakeModel < EnumExcelMakeModel.ShowMessage)
                        {
                            return;
                        }
                        else
                        {
                            ZPUtilsCore.ZPShowErrMessage("必须先选择“科目”参数!");
                            return;
                        }

                    }
                    ZPPUBFZTPLitem curZPPUBFZTPLitem = null;
                    // In NewWorkBook mode the HBBB module supplies the collection, type info and
                    // template item: FJQS_HBBBDGMDW for 比较底稿, FJQS_HBBBDG otherwise.
                    if (ZPUtils.ExcelBarMode == EnumExcelBarMode.NewWorkBook)
                    {
                        ColFieldDictionary.Clear();
                        ColDisCaptionDictionary.Clear();
                        QYColFieldDictionary.Clear();
                        #region
                        object CollectResult1 = null;
                        object CollectResult2 = null;
                        object CollectResult3 = null;
                        if (tmbZPPUBQSGSMb.AudQSMBLX == EnumAudQSMBLX.比较底稿)
                        {
                            ZPUtilsFun.ZP_GetObject(EnumDll.HBBB, "FJQS_HBBBDGMDW", selKMDM, ExcelMakeModel, tmpObjectSpace,
                                ref CollectResult1, ref CollectResult2, ref CollectResult3);
                        }
                        else
                        {
                            ZPUtilsFun.ZP_GetObject(EnumDll.HBBB, "FJQS_HBBBDG", selKMDM, ExcelMakeModel, tmpObjectSpace,
                                ref CollectResult1, ref CollectResult2, ref CollectResult3);
                        }
                        if (CollectResult1 == null)
                        {
                            return;
                        }
                        curXPBaseCollection = (XPBaseCollection)CollectResult1;
                        collectclassInfo = (ITypeInfo)CollectResult2;
                        curZPPUBFZTPLitem = (ZPPUBFZTPLitem)CollectResult3;
                        // Without a template item no column map can be built, so the run stops,
                        // even though curXPBaseCollection is already set.
                        if (curZPPUBFZTPLitem == null)
                        {
                            return;
                        }
                        // 比较底稿 uses mode 2, which adds the four fixed columns and shifts template
                        // rows by three; 底稿专用表 uses mode 1.
                        if (tmbZPPUBQSGSMb.AudQSMBLX == EnumAudQSMBLX.比较底稿)
                        {
                            ZPPUBFZTPLitem_ColField_Pro(curZPPUBFZTPLitem, col, 2);
                        }
                        else
                        {
                            ZPPUBFZTPLitem_ColField_Pro(curZPPUBFZTPLitem, col, 1);
                        }


                        #endregion
                    }
                    else
                    {
                        // Outside NewWorkBook mode the note for the subject code is looked up
                        // under the ZJBB record for the end year. Its template's Oid is stored in
                        // GVar.SVar.XTTMPOid for later use.
                        Guid ZJBBOid = ZPUtilsFunOpen.Get_ZJBB(tmpObjectSpace, EndYear);
                        Criteria = string.Format("[ZPPUBAUDZJBB_SearchClass]='{0}' && [ZPPUBFZTPLitem.Code]='{1}'", ZJBBOid, selKMDM.Replace("'", "''"));
                        ZPPUBAUDFZ curZPPUBAUDFZ = tmpObjectSpace.FindObject<ZPPUBAUDFZ>(CriteriaOperator.Parse(Criteria));
                        if ((curZPPUBAUDFZ == null))
                        {
                            // When the note has not been generated, only ShowObject mode shows the
                            // message; every mode returns.
                            if (ExcelMakeModel == EnumExcelMakeModel.ShowObject)
                            {
                                ZPUtilsCore.ShowErrMsg("还未生成对应附注;" + selKMDM);
                            }
                            return;
                        }
                        GVar.SVar.XTTMPOid = curZPPUBAUDFZ.ZPPUBFZTPLitem.Oid;
                        curZPPUBFZTPLitem = curZPPUBAUDFZ.ZPPUBFZTPLitem;
                        // The map is built in mode 1 here before ShowObject is checked, so it is
                        // filled even when a list view is opened instead.
                        ZPPUBFZTPLitem_ColField_Pro(curZPPUBFZTPLitem, col, 1);
                        Criteria = string.Format("[ZPPUBAUDFZ.ZPPUBAUDZJBB_SearchClass]='{0}' && [ZPPUBAUDFZ.ZPPUBFZTPLitem.Code]='{1}'", ZJBBOid, selKMDM.Replace("'", "''"));
                        if (ExcelMakeModel == EnumExcelMakeModel.ShowObject)
                        {
                            XafUtils.ShowListObject(tmpObjectSpace, typeof(ZPPUBAUDFZThree), "ZPPUBAUDFZThree_ListView", Criteria,true,false);
                            return;
                        }
                        else
                        {
                            // Rows of the note are loaded through the ZPPUBAUDFZ reference and
                            // sorted by SeqId so they keep the note's order.
                            curXPBaseCollection = new XPCollection<ZPPUBAUDFZThree>(((XPObjectSpace)tmpObjectSpace).Session, CriteriaOperator.Parse(Criteria));

                            SortingCollection seqIDSort = new SortingCollection();
                            seqIDSort.Add(ZPUtilsCore.SeqIdSort());
                            curXPBaseCollection.Sorting = seqIDSort;
                            collectclassInfo = XafTypesInfo.Instance.FindTypeInfo(typeof(ZPPUBAUDFZThree));
                        }
                    }
                    // HJBZ defaults to true and then takes the template item's own flag when an
                    // item was found.
                    curZPPUBQSGSBDS_JX.HJBZ = true;
                    if (curZPPUBFZTPLitem != null)
                    {
                        curZPPUBQSGSBDS_JX.HJBZ = curZPPUBFZTPLitem.HJBZ;
                    }
                }
                else if (tmbZPPUBQSGSMb.AudQSMBLX == EnumAudQSMBLX.辅助核算余额查询 || tmbZPPUBQSGSMb.AudQSMBLX == EnumAudQSMBLX.辅助核算序时账簿)
                {
                    #region
                    if (string.IsNullOrEmpty(selKMDM))
                    {
                        if (ExcelMakeModel < EnumExcelMakeModel.ShowMessage)
                        {
                            return;
                        }
                        else
                        {
                            ZPUtilsCore.ZPShowErrMessage("必须先选择“科目”参数!");
                            return;
                        }

                    }
                    // For these kinds the subject field holds the Oid of a ZPPUBWNCXFA scheme, not
                    // a subject code.
                    Criteria = string.Format("Oid='{0}'", selKMDM.Replace("'", "''"));
                    ZPPUBWNCXFA curZPPUBWNCXFA = tmpObjectSpace.FindObject<ZPPUBWNCXFA>(CriteriaOperator.Parse(Criteria));
                    if ((curZPPUBWNCXFA == null))
                    {
                        if (ExcelMakeModel < EnumExcelMakeModel.ShowMessage)
                        {
                            return;
                        }
                        else
                        {
                            ZPUtilsCore.ZPShowErrMessage("不存在业务审计方案：" + curZPPUBQSGSBDS_JX.BDS);
                            return;
                        }
                    }
                    // A scheme whose ObjectType is not resolved is handled by kind: 辅助核算序时账簿 tries
                    // to resolve the type from ObjectTypeName and carries on, while 辅助核算余额查询 stops
                    // with a message.
                    if (curZPPUBWNCXFA.ObjectType == null)
                    {
                        if (tmbZPPUBQSGSMb.AudQSMBLX == EnumAudQSMBLX.辅助核算序时账簿)
                        {
                            ZPUtilsEnum.ZPGetStrType_Pro(curZPPUBWNCXFA.ObjectTypeName);
                        }
                        else
                        {
                            ZPUtilsCore.ZPShowErrMessage("没有找到此类型信息(接口没有重新编译或者dll没有为最新版本)：" );
                            return;
                        }
                    }
                    object newObject = null;
                    // The balance query first runs the test pass, choosing the mode from MakeFS:
                    // 按已试算 uses VoucherNO, 按未过账试算 uses 过账按日期取未审计数, and any other value uses
                    // 按日期取未审计数. The boxed result is cast to bool, so a false result stops the run
                    // and a null one throws into the catch.
                    if (tmbZPPUBQSGSMb.AudQSMBLX == EnumAudQSMBLX.辅助核算余额查询)
                    {
                        if (curZPPUBQSGSBDS_JX.MakeFS == EnumMakeFS.按已试算)
                        {
                            ZPUtilsFun.ZP_GetObject(EnumDll.ZBTest, "Run_ZBTest", EnumMakeMode.VoucherNO, curZPPUBWNCXFA, ref newObject);
                            if (!(bool)newObject)
                            {
                                return;
                            }
                        }
                        else if (curZPPUBQSGSBDS_JX.MakeFS == EnumMakeFS.按未过账试算)
                        {
                            ZPUtilsFun.ZP_GetObject(EnumDll.ZBTest, "Run_ZBTest", EnumMakeMode.过账按日期取未审计数, curZPPUBWNCXFA, ref newObject);
                            if (!(bool)newObject)
                            {
                                return;
                            }
                        }
                        else
                        {
                            ZPUtilsFun.ZP_GetObject(EnumDll.ZBTest, "Run_ZBTest", EnumMakeMode.按日期取未审计数, curZPPUBWNCXFA, ref newObject);
                            if (!(bool)newObject)
                            {
                                return;
                            }
                        }
                    }
                    object CollectResult1 = null;
                    object CollectResult2 = null;
                    // ShowObject builds view parameters from the scheme and shows them through the
                    // application's view strategy, then returns without setting the collection.
                    if (ExcelMakeModel == EnumExcelMakeModel.ShowObject)
                    {
                        DevExpress.ExpressApp.ShowViewParameters showViewParameters = new DevExpress.ExpressApp.ShowViewParameters();
                        ZPUtilsFun.ZP_GetObject(EnumDll.WNCX, "Run_ZPPUBWNCXFA", EnumWNCXZXType.细节, curZPPUBWNCXFA, curZPPUBQSGSBDS_JX.OtherCriteria, showViewParameters);
                        ZpmainRemoteClient.ZPApplication.ShowViewStrategy.ShowView(showViewParameters, new DevExpress.ExpressApp.ShowViewSource(null, null));
                        return;
                    }
                    else if (curZPPUBWNCXFA.FXType == EnumWNCXFXType.细节余额表)
                    {
                       ZPUtilsCore.ZPShowErrMessage("底稿取数不支持“明细查询方案”：" + curZPPUBQSGSBDS_JX.BDS);
                       return;
                    }
                    else if (curZPPUBWNCXFA.FXType == EnumWNCXFXType.编程实现)
                    {

                        ZPUtilsCore.ZPShowErrMessage("底稿取数不支持“编程实现(返回对象)方案”：" + curZPPUBQSGSBDS_JX.BDS);
                        return;



                    }
                    else
                    {
                        object CollectResult4 = null;
                        
                            // Run_ZPPUBWNCXFA_Pro returns three things in this order: the scheme's
                            // result-column definitions, the data collection, and its type info.
                            ZPUtilsFun.ZP_GetObject(EnumDll.WNCX, "Run_ZPPUBWNCXFA_Pro", EnumWNCXZXType.底稿取数, curZPPUBWNCXFA, curZPPUBQSGSBDS_JX.OtherCriteria, null, ref CollectResult1, ref CollectResult2, ref CollectResult4);
                            if (CollectResult1 == null)
                            {
                                return;
                            }
                        
                        XPCollection<ZPPUBWNCXTMPDBThree> ZPPUBWNCXTMPDBThreeCollection = (XPCollection<ZPPUBWNCXTMPDBThree>)CollectResult1;
                        curXPBaseCollection = (XPBaseCollection)CollectResult2;
                        collectclassInfo = (ITypeInfo)CollectResult4;
                        if (ZPPUBWNCXTMPDBThreeCollection == null)
                        {
                            return;
                        }

                        // The type info returned by the call is replaced with that of
                        // ZPPUBWNCXTMPDB, so member lookups use that class.
                        collectclassInfo = XafTypesInfo.Instance.FindTypeInfo(typeof(ZPPUBWNCXTMPDB));
                        // A scheme with no result columns is reported as needing them, and the run
                        // stops. By this point curXPBaseCollection is already assigned.
                        if (ZPPUBWNCXTMPDBThreeCollection.Count == 0)
                        {
                            ZPUtilsCore.ZPShowErrMessage("业务审计方案需设置返回结果栏目：" + curZPPUBQSGSBDS_JX.BDS);
                            return;
                        }
                        if (ZPPUBWNCXTMPDBThreeCollection.Count > 0)
                        {
                            int index = 0;
                            // Columns whose VisiBZ is anything other than 是 are mapped. A non-zero
                            // ExcelCol is used as given; otherwise the next sequential slot from
                            // col is used. The index advances only for columns without an explicit
                            // number, so with col 2 and columns [0, 7, 0] the fields land in 2, 7
                            // and 3.
                            foreach (ZPPUBWNCXTMPDBThree TMPDBth in ZPPUBWNCXTMPDBThreeCollection)
                            {
                                if (TMPDBth.VisiBZ != EnumXAFYesNo.是)
                                {
                                    if (TMPDBth.ExcelCol != 0)
                                    {
                                        curCol = (int)TMPDBth.ExcelCol;
                                    }
                                    else
                                    {
                                        curCol = index + col;
                                        index++;
                                    }

                                    if (!ColFieldDictionary.ContainsKey(curCol))
                                    {
                                        ColFieldDictionary.Add(curCol, TMPDBth.FieldName);
                                        // Captions are recorded only when DisTitle is 否; with any
                                        // other value the sheet gets fields but no header captions
                                        // from this branch.
                                        if(curZPPUBQSGSBDS_JX.DisTitle == EnumXAFYesNo.否)
                                        {
                                            ColDisCaptionDictionary.Add(curCol, TMPDBth.Name);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    #endregion
                }
                else if (tmbZPPUBQSGSMb.AudQSMBLX == EnumAudQSMBLX.估价函证结果分析表
               )
                {
                    #region
                    if (string.IsNullOrEmpty(selKMDM))
                    {
                        if (ExcelMakeModel < EnumExcelMakeModel.ShowMessage)
                        {
                            return;
                        }
                        else
                        {
                            ZPUtilsCore.ZPShowErrMessage("必须先选择“科目”参数!");
                            return;
                        }

                    }
                    Criteria = string.Empty;
                    // Here the subject field carries the description text of an EnumJQYSQSLX
                    // value, which is converted back to the enum to choose the filter.
                    EnumJQYSQSLX curEnumJQYSQSLX = (EnumJQYSQSLX)ZPUtilsEnum.ZPGetEnumDesToValue(typeof(EnumJQYSQSLX), selKMDM);
                    // Table 4A, 4P and 4L filter on the JQYS Oid returned by GetJQYSOid; tables
                    // 3基础 and 3通知 filter on the current ZPPUBDBCWCX; other tables start with no
                    // filter.
                    if (curEnumJQYSQSLX == EnumJQYSQSLX.表4A应收预付汇总 || curEnumJQYSQSLX == EnumJQYSQSLX.表4P应收预付项目 || curEnumJQYSQSLX == EnumJQYSQSLX.表4L应收预付库龄)
                    {
                        object JQYSOid = string.Empty;
                        ZPUtilsFun.ZP_GetObject(EnumDll.GJFZ, "GetJQYSOid", tmpObjectSpace, ref JQYSOid);
                        Criteria = "ZPPUBJQYSOld='" + JQYSOid + "'";
                    }
                    else if (curEnumJQYSQSLX == EnumJQYSQSLX.表3基础 || curEnumJQYSQSLX == EnumJQYSQSLX.表3通知)
                    {
                        Criteria = string.Format("ZPPUBJQYSOld.ZPPUBDBCWCX='{0}' ", GVar.SVar.CurrentZPPUBDBCWCXOid);
                    }
                    // For 4P, 4L, 3基础, 3通知 and 6, ZPAndStrCriteria adds a condition that YSKMDM is
                    // '00' to the filter.
                    switch (curEnumJQYSQSLX)
                    {
                        case EnumJQYSQSLX.表4P应收预付项目:
                        case EnumJQYSQSLX.表4L应收预付库龄:
                        case EnumJQYSQSLX.表3基础:
                        case EnumJQYSQSLX.表3通知:
                        case EnumJQYSQSLX.表6:
                            Criteria = ZPUtilsFilter.ZPAndStrCriteria(Criteria, "  [ZPPUBJQYSKMLitem.YSKMDM]='00'");
                            break;
                        default:
                            break;
                    }
                    if (!string.IsNullOrEmpty(curZPPUBQSGSBDS_JX.OtherCriteria))
                    {
                        // The binding's OtherCriteria is combined with the filter built so far
                        // through ZPAndStrCriteria.
                        Criteria = ZPUtilsFilter.ZPAndStrCriteria(Criteria, curZPPUBQSGSBDS_JX.OtherCriteria);
                    }
                    object oCollectResult1 = null;
                    object oCollectResult2 = null;
                    // The composed criteria string is passed to the GJFZ module together with the
                    // model and object space, and the collection comes back as usual.
                    ZPUtilsFun.ZP_GetObject(EnumDll.GJFZ, Criteria, ExcelMakeModel, tmpObjectSpace,
                        ref oCollectResult1, ref oCollectResult2);

                    if (oCollectResult1 == null)
                    {
                        return;
                    }
                    curXPBaseCollection = (XPBaseCollection)oCollectResult1;
                    collectclassInfo = (ITypeInfo)oCollectResult2;
                    #endregion
                }
            }
            catch (Exception ex)
            {
                // Any exception from a branch ends here. It is shown with the binding's BDS
                // formula and message and not rethrown, so the caller gets no signal beyond the
                // shared fields, which may be null or partly set.
                ZPUtilsCore.ZPShowErrMessage("数据源公式：" + curZPPUBQSGSBDS_JX.BDS + "设置错误：" + ex.Message);
            }
        }
        #endregion

    }
}
