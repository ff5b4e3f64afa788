namespace pellavel.Module
{
    /// <summary>EnumJTCZFS4: the values the code names.</summary>
    public enum EnumJTCZFS4
    {

    }
}
