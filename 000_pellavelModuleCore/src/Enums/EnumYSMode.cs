namespace pellavel.Module
{
    /// <summary>How a report set is recalculated: fetched anew from the ledger, or only its adjustments and check lines worked out again.</summary>
    public enum EnumYSMode
    {
        重新运算 = 0,
        仅确认期初修改 = 1
    }
}
