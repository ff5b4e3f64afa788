namespace pellavel.Module
{
    /// <summary>Marker: lists linked to this object are refreshed when it changes.</summary>
    public interface ISupportRefreshLinkListView
    {
    }
}
