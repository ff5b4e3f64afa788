namespace ZPRIASKD
{
    /// <summary>
    /// Number formats for headings.
    /// </summary>
    public class NumFormat
    {
        static readonly string[] Digits = { "零", "一", "二", "三", "四", "五", "六", "七", "八", "九" };
        static readonly string[] Units = { "", "十", "百", "千" };

        /// <summary>
        /// The Chinese numeral of a whole number below ten thousand, as used in heading numbers:
        /// "2" gives "二", "10" gives "十", "21" gives "二十一", "105" gives "一百零五".
        /// Text that is not such a number comes back unchanged.
        /// </summary>
        public string NumToXHChn(string num)
        {
            int n;
            if (!int.TryParse(num, out n) || n < 0 || n > 9999)
            {
                return num;
            }
            if (n == 0)
            {
                return Digits[0];
            }
            string s = "";
            bool zero = false;
            for (int i = 3; i >= 0; i--)
            {
                int p = 1;
                for (int k = 0; k < i; k++)
                {
                    p *= 10;
                }
                int d = n / p % 10;
                if (d == 0)
                {
                    zero = s.Length > 0;
                    continue;
                }
                if (zero)
                {
                    s += Digits[0];
                    zero = false;
                }
                s += (d == 1 && i == 1 && s.Length == 0 ? "" : Digits[d]) + Units[i];
            }
            return s;
        }
    }
}
