namespace pellavel.Module
{
    /// <summary>
    /// The accounting standard of a book (the report module once called it AccountingLevel). The
    /// ledger checks take the subject classes from it; from 小企业会计准则 on, the statements use the
    /// income and expenditure wording.
    /// </summary>
    public enum EnumKJZD
    {
        /// <summary>Not yet looked up.</summary>
        KMKJ = 0,
        企业会计准则 = 1,
        /// <summary>Not recognised: classes as the enterprise chart (3;4 equity, 5 cost, 6 profit and loss).</summary>
        AUD_NULL = 2,
        /// <summary>Old industry chart: 3 equity, 4 cost, 5 profit and loss.</summary>
        KJZZ_OLD = 3,
        /// <summary>Enterprise chart: 3;4 equity, 5 cost, 6 profit and loss.</summary>
        KJZC00_OLD = 4,
        小企业会计准则 = 5,
        /// <summary>Income and expenditure chart: 3 net assets, 4 income, 5 expenditure.</summary>
        KJZD2007X = 6
    }
}
