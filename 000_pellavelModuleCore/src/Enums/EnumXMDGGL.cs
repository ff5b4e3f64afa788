namespace pellavel.Module
{
    /// <summary>How a project's working papers are kept: per project (the default) or per account book (帐簿).</summary>
    public enum EnumXMDGGL
    {
        帐簿 = 1,
        历年无暂估统管 = 2
    }
}
