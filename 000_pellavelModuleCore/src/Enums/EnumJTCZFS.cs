namespace pellavel.Module
{
    /// <summary>How a group's papers are worked on.</summary>
    public enum EnumJTCZFS
    {
        底稿审计追溯 = 1
    }
}
