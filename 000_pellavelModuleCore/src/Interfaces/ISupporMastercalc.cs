namespace pellavel.Module
{
    /// <summary>Marker: a master that recomputes its totals from its detail rows (its own MastercalculatePro).</summary>
    public interface ISupporMastercalc
    {
    }
}
