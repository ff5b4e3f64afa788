namespace pellavel.Module
{
    /// <summary>How batch editing treats a member.</summary>
    public enum EnumPledType
    {
        Save = 0,
        AudBYLRFLXZ = 1
    }
}
