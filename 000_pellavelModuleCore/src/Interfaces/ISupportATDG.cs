namespace pellavel.Module
{
    /// <summary>Marker: a row that describes itself for a working paper (its own Get_pzflstr and Get_kmstr).</summary>
    public interface ISupportATDG
    {
    }
}
