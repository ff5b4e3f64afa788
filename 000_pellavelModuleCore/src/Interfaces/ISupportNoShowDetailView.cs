namespace pellavel.Module
{
    /// <summary>Marker: rows are edited in the list, no detail view is opened.</summary>
    public interface ISupportNoShowDetailView
    {
    }
}
