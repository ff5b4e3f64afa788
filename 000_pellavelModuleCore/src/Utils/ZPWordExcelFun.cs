using System;
using System.Globalization;
using System.Text;
using DevExpress.ExpressApp.Xpo;
using DevExpress.Xpo;
using pellavel.Module.Public;

namespace pellavel.Module
{
    /// <summary>
    /// The formulas of reports and working papers: "@账户(期末借方,1001|1002,N2023,Y12)",
    /// "@现金流量(101,N-1)" and sums of them, evaluated against the current book.
    /// </summary>
    public static class ZPWordExcelFun
    {
        public static decimal GetBDSValue(string formula, EnumBDSDTCal periodCal)
        {
            return GetBDSValue(formula, periodCal, "", "");
        }

        public static decimal GetBDSValue(string formula, EnumBDSDTCal periodCal, string year)
        {
            return GetBDSValue(formula, periodCal, year, "");
        }

        /// <summary>
        /// The value of a formula. Each @function(arguments) is replaced by its value and the
        /// arithmetic around them is worked out. The year of a function is the year parameter when
        /// the mode takes the year from it (年月, 年), else its N argument (under 20: added to the
        /// calculation year), else the calculation year; the month likewise (Y argument: under 1
        /// added to the calculation month; a past year without a month reads month 12). 0 when the
        /// formula cannot be worked out.
        /// </summary>
        public static decimal GetBDSValue(string formula, EnumBDSDTCal periodCal, string year, string month)
        {
            if (string.IsNullOrEmpty(formula))
            {
                return 0;
            }
            StringBuilder expression = new StringBuilder();
            int i = 0;
            while (i < formula.Length)
            {
                int at = formula.IndexOf('@', i);
                int open = at < 0 ? -1 : formula.IndexOf('(', at);
                int close = open < 0 ? -1 : formula.IndexOf(')', open);
                if (close < 0)
                {
                    expression.Append(formula.Substring(i));
                    break;
                }
                expression.Append(formula, i, at - i);
                string name = formula.Substring(at + 1, open - at - 1).Trim();
                string args = formula.Substring(open + 1, close - open - 1);
                decimal value = FunctionValue(name, args, periodCal, year, month);
                expression.Append("(").Append(value.ToString(CultureInfo.InvariantCulture)).Append(")");
                i = close + 1;
            }
            try
            {
                return Convert.ToDecimal(ZPUtilsCore.GetExcelEval(expression.ToString()), CultureInfo.InvariantCulture);
            }
            catch (Exception e)
            {
                DevExpress.Persistent.Base.Tracing.Tracer.LogSeparator("无效的取数公式：" + formula + "：" + e.Message);
                return 0;
            }
        }

        static decimal FunctionValue(string name, string args, EnumBDSDTCal periodCal, string year, string month)
        {
            if (name == "现金流量")
            {
                object result = null, r2 = null, r3 = null, r4 = null, r5 = null;
                ZPUtilsFun.ZP_GetObject(EnumDll.ModulepubBB, "GetXJLLValue", args, periodCal, year, month, "", ref result, ref r2, ref r3, ref r4, ref r5);
                return ZPUtils.ZPStrToDecimal(ZPUtilsCore.ZPObjToString(result));
            }
            if (name == "账户")
            {
                return AccountValue(args.Split(','), periodCal, year, month);
            }
            DevExpress.Persistent.Base.Tracing.Tracer.LogSeparator("无效的取数公式类型：@" + name);
            return 0;
        }

        /// <summary>@账户(column, subjects, N.., Y..): a balance or movement of the subjects of the current book.</summary>
        static decimal AccountValue(string[] args, EnumBDSDTCal periodCal, string yearParam, string monthParam)
        {
            if (args.Length < 2 || GVar.SVar.CurrentZPAUDAccountBookOid == Guid.Empty)
            {
                return 0;
            }
            int baseYear = GVar.SVar.CaclEndYear;
            int baseMonth = GVar.SVar.CaclEndMonth;
            if (baseYear == 0)
            {
                baseYear = GVar.SVar.ZPAUDAccountEndYear;
                baseMonth = GVar.SVar.ZPAUDAccountEndMonth;
            }
            string n = null;
            string y = null;
            for (int k = 2; k < args.Length; k++)
            {
                string a = args[k].Trim();
                if (a.StartsWith("N"))
                {
                    n = a.Substring(1);
                }
                else if (a.StartsWith("Y"))
                {
                    y = a.Substring(1);
                }
            }
            int year = baseYear;
            if (!string.IsNullOrEmpty(yearParam) && (periodCal == EnumBDSDTCal.年月 || periodCal == EnumBDSDTCal.年))
            {
                year = Convert.ToInt32(yearParam);
            }
            else if (!string.IsNullOrEmpty(n))
            {
                int v = Convert.ToInt32(n);
                year = v < 20 ? baseYear + v : v;
            }
            int month = baseMonth;
            if (!string.IsNullOrEmpty(monthParam) && (periodCal == EnumBDSDTCal.年月 || periodCal == EnumBDSDTCal.月))
            {
                month = Convert.ToInt32(monthParam);
            }
            else if (!string.IsNullOrEmpty(y))
            {
                int v = Convert.ToInt32(y);
                month = v < 1 ? baseMonth + v : v;
            }
            else if (year < GVar.SVar.ZPAUDAccountEndYear)
            {
                month = 12;
            }
            month = Math.Max(1, Math.Min(12, month));
            string column = args[0].Trim();
            Session session = ((XPObjectSpace)ZpmainRemoteClient.ZPApplication.CreateObjectSpace()).Session;
            decimal sum = 0;
            foreach (ZPAUDVoucherSubject s in ZPUtilsAudCX.MatchSubjects(session, GVar.SVar.CurrentZPAUDAccountBookOid.ToString(), (ushort)year, args[1]))
            {
                sum += SubjectValue(s, column, month);
            }
            return sum;
        }

        /// <summary>A subject's column at a month; balances are debit-positive, so a credit column is the balance negated.</summary>
        static decimal SubjectValue(ZPAUDVoucherSubject s, string column, int month)
        {
            Func<string, decimal> v = member => (decimal)s.GetMemberValue(member);
            decimal sign = column.EndsWith("贷方") ? -1 : 1;
            switch (column)
            {
                case "期初借方":
                case "期初贷方":
                    return sign * (month == 1 ? s.YE0 : v("YE" + (month - 1)));
                case "期末借方":
                case "期末贷方":
                    return sign * v("YE" + month);
                case "年初借方":
                case "年初贷方":
                    return sign * s.YE0;
                case "年借":
                case "年贷":
                    decimal total = 0;
                    for (int m = 1; m <= month; m++)
                    {
                        total += v((column == "年借" ? "J" : "D") + m);
                    }
                    return total;
                case "月借":
                    return v("J" + month);
                case "月贷":
                    return v("D" + month);
            }
            DevExpress.Persistent.Base.Tracing.Tracer.LogSeparator("无效的账户取数项：" + column);
            return 0;
        }

        /// <summary>
        /// The text a one-value working-paper formula gives. A system field ("@系统字段(编制人)",
        /// also "@底稿字段(…)") gives that field's text for the current paper, project and book
        /// (ZPExcelDGBGFun.Get_DGBG_ZDSYS_Value, dates in the date form asked), or the text in its
        /// brackets when it names no field; any other formula the value of its functions
        /// (GetBDSValue) to two decimals. The other arguments carry options these formulas do not use.
        /// </summary>
        public static string GetBDSText(string bds, EnumExcelMakeModel makeModel, EnumDateGS dateForm, EnumBDSDTCal periodCal,
            string s1, string s2, string s3, string s4, string s5, object owner, string s6, string s7, string s8, string s9)
        {
            string text = (bds ?? "").Trim();
            int open = text.IndexOf('(');
            string kind = open < 0 ? "" : text.Substring(0, open).Trim();
            if ((kind == "@系统字段" || kind == "@底稿字段") && text.EndsWith(")"))
            {
                return SystemFieldText(text.Substring(open + 1, text.Length - open - 2).Trim(), makeModel, dateForm);
            }
            return GetBDSValue(bds, periodCal).ToString("N2", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The text of a system field: the preparer, reviewers and their dates from the current
        /// paper, the project and unit names from the current project and book, the cut-off date and
        /// period from the audit period; the field's own name when none of these gives it.
        /// </summary>
        static string SystemFieldText(string field, EnumExcelMakeModel makeModel, EnumDateGS dateForm)
        {
            Session session = ((XPObjectSpace)ZpmainRemoteClient.ZPApplication.CreateObjectSpace()).Session;
            pellavel.Module.audDB.ZPPUBAUDGZDG paper = session.GetObjectByKey<pellavel.Module.audDB.ZPPUBAUDGZDG>(GVar.SVar.CurrentZPPUBAUDGZDGOid);
            AuditProject project = AuditUtils.GetCurrentProject(session);
            ZPAUDAccountBook book = AuditUtils.Get_ZPAUDAccountBook(session);
            ZPPUBParaOther para = new ZPPUBParaOther(session);
            para.XAFDGBGMode = EnumXAFDGBGMode.xafbcnr;
            para.PLBGBZXXBZ = paper != null;
            para.PLBGXMMCBZ = project != null;
            para.PLBGXMMC = project == null ? "" : project.Name;
            para.PLBGZTMCBZ = book != null;
            para.PLBGZTMC = book == null ? "" : book.Name;
            para.PLBGJZRQBZ = GVar.SVar.ZPAUDAccountEndYear > 0 && GVar.SVar.ZPAUDAccountEndMonth >= 1 && GVar.SVar.ZPAUDAccountEndMonth <= 12;
            if (para.PLBGJZRQBZ)
            {
                DateTime end = new DateTime(GVar.SVar.ZPAUDAccountEndYear, GVar.SVar.ZPAUDAccountEndMonth, 1).AddMonths(1).AddDays(-1);
                para.PLBGJZRQ = ZPUtilsDate.ZPOFFDateToStr(end, dateForm);
            }
            bool found = false;
            string text = pellavel.Module.pub.ZPExcelDGBGFun.Get_DGBG_ZDSYS_Value(makeModel, dateForm,
                DevExpress.ExpressApp.XafTypesInfo.Instance.FindTypeInfo(typeof(pellavel.Module.audDB.ZPPUBAUDGZDG)), paper, field, para, ref found);
            return found ? text : field;
        }

        public static string GetBDSText(string bds, EnumExcelMakeModel makeModel, EnumDateGS dateForm, EnumBDSDTCal periodCal,
            string s1, string s2, string s3, string s4, string s5, object owner, string s6, string s7, string s8, string s9, int mode)
        {
            return GetBDSText(bds, makeModel, dateForm, periodCal, s1, s2, s3, s4, s5, owner, s6, s7, s8, s9);
        }

        public static string GetBDSText(string bds, EnumExcelMakeModel makeModel, EnumDateGS dateForm, EnumBDSDTCal periodCal,
            string s1, string s2, string s3, string s4, string s5, object owner, string s6, string s7, string s8, string s9, EnumBDS_TZTP mode)
        {
            return GetBDSText(bds, makeModel, dateForm, periodCal, s1, s2, s3, s4, s5, owner, s6, s7, s8, s9);
        }
    }
}
