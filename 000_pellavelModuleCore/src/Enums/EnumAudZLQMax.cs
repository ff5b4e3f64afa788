namespace pellavel.Module
{
    /// <summary>The rank (1 to 20) of a line among the largest of a statement; NOSEG for no rank.</summary>
    public enum EnumAudZLQMax
    {
        NOSEG = 0
    }
}
