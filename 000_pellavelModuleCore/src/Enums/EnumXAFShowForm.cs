namespace pellavel.Module
{
    /// <summary>How a job shows its result: not at all, in a detail view, in a window, as a document.</summary>
    public enum EnumXAFShowForm
    {
        默认 = 0,
        XAFShowWindows = 1,
        Doc = 2,
        /// <summary>The result is shown in a detail view (the module's "yes").</summary>
        XAFShowDetailView = 4,
        yes = XAFShowDetailView,
        /// <summary>A popup window.</summary>
        XAFShowPopup = 7
    }
}
