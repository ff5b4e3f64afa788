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
        /// <summary>Made without keeping a backup; from here on, a missing parameter is an error.</summary>
        WithoutBackUp = 3,
        /// <summary>The result is shown in a popup for a look.</summary>
        OverView = 4,
        CHMBHBBB = 10,
        CSHBHBBB = 11
    }
}
