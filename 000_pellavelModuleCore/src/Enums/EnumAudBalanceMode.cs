namespace pellavel.Module
{
    /// <summary>Kind of a balance row: the subject balance itself, or taken from the balance table.</summary>
    public enum EnumAudBalanceMode
    {
        科目余额 = 0,
        引用余额表 = 1
    }
}
