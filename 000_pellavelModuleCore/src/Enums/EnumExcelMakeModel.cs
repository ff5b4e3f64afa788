namespace pellavel.Module
{
    /// <summary>How a working paper or report is made; the consolidated models come last.</summary>
    public enum EnumExcelMakeModel
    {
        Default = 0,
        /// <summary>Missing data is told to the user.</summary>
        ShowMessage = 1,
        /// <summary>The data is shown in a view instead of being returned.</summary>
        ShowObject = 2,
        CHMBHBBB = 10,
        CSHBHBBB = 11
    }
}
