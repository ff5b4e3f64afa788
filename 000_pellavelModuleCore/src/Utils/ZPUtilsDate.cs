/*
 * Builds period and date texts: year-month strings, dates in several numeric forms, and dates in
 * Chinese numerals. Baodate2Chinese spells the year digit by digit and hands the month and day to
 * Small. Baodate2Chinese is an instance method, reached through Instance.
 */
using System;
namespace pellavel.Module
{
    /// <summary>Texts of periods.</summary>
    public class ZPUtilsDate
    {
        /// <summary>The instance for the date texts that are asked of an object.</summary>
        public static readonly ZPUtilsDate Instance = new ZPUtilsDate();

        /// <summary>"2023年12月".</summary>
        public static string ZPYearMonthStr(ushort year, ushort month)
        {
            // Numbers are not zero-padded, so year 2023 and month 3 give "2023年3月".
            return year + "年" + month + "月";
        }

        /// <summary>"2023年1月-2023年12月".</summary>
        public static string ZPYearMonthStr(ushort beginYear, ushort beginMonth, ushort endYear, ushort endMonth)
        {
            return ZPYearMonthStr(beginYear, beginMonth) + "-" + ZPYearMonthStr(endYear, endMonth);
        }

        /// <summary>A date as text in a form: CHN "2023年12月31日", yyyymmdd "20231231", otherwise "2023-12-31".</summary>
        public static string ZPOFFDateToStr(DateTime date, EnumDateGS form)
        {
            switch (form)
            {
                case EnumDateGS.CHN:
                // Both of these values fall through to the same Chinese form.
                case EnumDateGS.返回判断:
                    return date.Year + "年" + date.Month + "月" + date.Day + "日";
                case EnumDateGS.yyyymmdd:
                    // MM is the month here; mm would be minutes.
                    return date.ToString("yyyyMMdd");
                default:
                    return date.ToString("yyyy-MM-dd");
            }
        }

        /// <summary>A date written out in Chinese numerals: "二〇二三年十二月三十一日".</summary>
        public string Baodate2Chinese(DateTime date)
        {
            // Indexed by digit value, so digits[0] is zero and digits[9] is nine.
            const string digits = "\u3007\u4E00\u4E8C\u4E09\u56DB\u4E94\u516D\u4E03\u516B\u4E5D";
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            // DateTime years run from 1 to 9999, so there is no sign; 2023 gives four characters.
            foreach (char c in date.Year.ToString())
            {
                sb.Append(digits[c - '0']);
            }
            return sb + "年" + Small(date.Month, digits) + "月" + Small(date.Day, digits) + "日";
        }

        static string Small(int n, string digits)
        {
            if (n < 10)
            {
                return digits[n].ToString();
            }
            // Worked cases: 31 gives digits[3] + tens sign + digits[1]; 12 gives tens sign +
            // digits[2]; 10 gives the tens sign alone.
            return (n / 10 > 1 ? digits[n / 10].ToString() : "") + "\u5341" + (n % 10 > 0 ? digits[n % 10].ToString() : "");
        }
    }
}
