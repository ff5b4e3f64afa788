namespace pellavel.Module
{
    /// <summary>Enums whose item captions are user defined.</summary>
    public enum EnumZDYCaption
    {
        AudCheckModel = 0
    }
}
