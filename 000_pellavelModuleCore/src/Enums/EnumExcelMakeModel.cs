namespace pellavel.Module
{
    /// <summary>How a working paper or report is made; the consolidated models come last.</summary>
    public enum EnumExcelMakeModel
    {
        Default = 0,
        CHMBHBBB = 10,
        CSHBHBBB = 11
    }
}
