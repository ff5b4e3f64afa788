namespace pellavel.Module
{
    /// <summary>A row that describes itself for a working paper: its entry text and its subject text.</summary>
    public interface ISupportATDG
    {
        string Get_pzflstr();
        string Get_kmstr();
    }
}
