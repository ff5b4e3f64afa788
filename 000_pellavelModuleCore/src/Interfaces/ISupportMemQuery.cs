namespace pellavel.Module
{
    /// <summary>A search class that works out its results in memory.</summary>
    public interface ISupportMemQuery
    {
        bool DoSearch();
    }
}
