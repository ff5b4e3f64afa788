/*
 * No is 0, the default of an unset field; Yes is 1.
 */
namespace pellavel.Module
{
    /// <summary>Yes/no.</summary>
    public enum EnumYesNo
    {
        No = 0,
        Yes = 1
    }
}
