namespace pellavel.Module
{
    /// <summary>The debit/credit side a query keeps.</summary>
    public enum EnumAudJDFXCX
    {
        AudJDFXJF = 0,
        AudJDFXDF = 1,
        F_借方 = 2,
        F_贷方 = 3
    }
}
