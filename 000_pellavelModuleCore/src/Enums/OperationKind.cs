namespace pellavel.Module
{
    /// <summary>What the user is working on: an audit (pellavel) or a payment inquiry (CWJK).</summary>
    public enum OperationKind
    {
        pellavel = 0,
        CWJK = 1
    }
}
