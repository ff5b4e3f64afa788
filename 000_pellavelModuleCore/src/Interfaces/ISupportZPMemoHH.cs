namespace pellavel.Module
{
    /// <summary>Marker: the class has multi-line memo members.</summary>
    public interface ISupportZPMemoHH
    {
    }
}
