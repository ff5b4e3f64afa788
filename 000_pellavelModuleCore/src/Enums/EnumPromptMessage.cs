namespace pellavel.Module
{
    /// <summary>How a longer message is shown: as a text, or as information.</summary>
    public enum EnumPromptMessage
    {
        FromText = 0,
        Info = 1,
        成功 = 2
    }
}
