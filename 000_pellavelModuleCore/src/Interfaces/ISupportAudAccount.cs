namespace pellavel.Module
{
    /// <summary>Marker: rows of an account book's ledger data.</summary>
    public interface ISupportAudAccount
    {
    }
}
