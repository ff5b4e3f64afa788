namespace pellavel.Module
{
    /// <summary>Whether sampling takes every entry of the picked entry's voucher (PZ); otherwise the entry only.</summary>
    public enum EnumAudPZCQMode
    {
        PZ = 1
    }
}
