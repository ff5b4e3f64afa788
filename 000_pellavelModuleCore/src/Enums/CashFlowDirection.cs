namespace pellavel.Module
{
    /// <summary>The direction of a cash-flow analysis: cash coming in (debits of the cash accounts) or going out.</summary>
    public enum CashFlowDirection
    {
        In = 1,
        Out = -1
    }
}
