namespace pellavel.Module
{
    /// <summary>Marker: rows can be imported from Excel.</summary>
    public interface ISupportExcelDR
    {
    }
}
