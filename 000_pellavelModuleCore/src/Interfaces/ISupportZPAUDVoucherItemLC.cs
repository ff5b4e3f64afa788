namespace pellavel.Module
{
    /// <summary>Marker: a row that leads to its voucher (drill-down by PZ_LCTJ).</summary>
    public interface ISupportZPAUDVoucherItemLC
    {
    }
}
