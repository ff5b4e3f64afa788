namespace pellavel.Module
{
    /// <summary>Which actions a user is shown.</summary>
    public enum EnumDisAction
    {
        Management = 1
    }
}
