namespace pellavel.Module
{
    /// <summary>Rating of a team member's work.</summary>
    public enum EnumPJ
    {
        优秀 = 1,
        良好 = 2,
        一般 = 3,
        合格 = 4
    }
}
