namespace pellavel.Module
{
    /// <summary>Texts of periods.</summary>
    public static class ZPUtilsDate
    {
        /// <summary>"2023年12月".</summary>
        public static string ZPYearMonthStr(ushort year, ushort month)
        {
            return year + "年" + month + "月";
        }

        /// <summary>"2023年1月-2023年12月".</summary>
        public static string ZPYearMonthStr(ushort beginYear, ushort beginMonth, ushort endYear, ushort endMonth)
        {
            return ZPYearMonthStr(beginYear, beginMonth) + "-" + ZPYearMonthStr(endYear, endMonth);
        }
    }
}
