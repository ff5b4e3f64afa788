namespace pellavel.Module
{
    /// <summary>How subject totals of a group are read; 无 reads the book alone.</summary>
    public enum JtczMode
    {
        无 = 0
    }
}
