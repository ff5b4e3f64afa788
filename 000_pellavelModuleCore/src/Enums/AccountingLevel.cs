namespace pellavel.Module
{
    /// <summary>The accounting standard of a book; from 小企业会计准则 on, the statements use the income and expenditure wording.</summary>
    public enum AccountingLevel
    {
        企业会计准则 = 0,
        小企业会计准则 = 1
    }
}
