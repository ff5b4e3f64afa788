namespace pellavel.Module
{
    /// <summary>Groups of the account-book data tables (those kept in a project's own data store).</summary>
    public enum EnumAudTableLX
    {
        审计账套DB相关 = 0,
        审计账套DB相关日志 = 1,
        PubData = 2
    }
}
