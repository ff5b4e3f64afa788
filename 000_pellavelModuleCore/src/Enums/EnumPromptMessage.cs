namespace pellavel.Module
{
    /// <summary>How a longer message is shown: as a text, or as information.</summary>
    public enum EnumPromptMessage
    {
        FromText = 0,
        Info = 1,
        成功 = 2,
        Error = 3,
        Warning = 4,
        \u6EAF\u6E90\u89E3\u6790\u5185\u7F6E\u516C\u5F0F\u9519\u8BEF = 5,
        TiShi = 6
    }
}
