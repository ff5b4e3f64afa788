namespace pellavel.Module
{
    /// <summary>A master that recomputes its totals from its detail rows.</summary>
    public interface ISupporMastercalc
    {
        void MastercalculatePro();
    }
}
