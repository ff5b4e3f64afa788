namespace pellavel.Module
{
    /// <summary>Where an adjusting entry comes from.</summary>
    public enum EnumAUDTZFLLY
    {
        QCZBCY = 1,
        QMZBCY = 2
    }
}
