namespace pellavel.Module
{
    /// <summary>The grade a line reaches against its performance-evaluation benchmark.</summary>
    public enum EnumJXPJJL
    {
        空 = 0,
        优秀 = 1,
        良好 = 2,
        平均 = 3,
        较低 = 4,
        较差 = 5
    }
}
