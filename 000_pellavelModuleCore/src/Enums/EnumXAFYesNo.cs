/*
 * Yes/no with Chinese aliases: 否 equals No (0), 是 equals Yes (1).
 */
namespace pellavel.Module
{
    /// <summary>Yes/no.</summary>
    public enum EnumXAFYesNo
    {
        No = 0,
        Yes = 1,
        否 = No,
        是 = Yes
    }
}
