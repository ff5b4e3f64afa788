namespace pellavel.Module
{
    /// <summary>EnumMakeFS: the values the code names.</summary>
    public enum EnumMakeFS
    {
        按已试算 = 0,
        按未过账试算 = 1
    }
}
