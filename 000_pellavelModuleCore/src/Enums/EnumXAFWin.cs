namespace pellavel.Module
{
    /// <summary>How an object is shown.</summary>
    public enum EnumXAFWin
    {
        DetailObjects = 1
    }
}
