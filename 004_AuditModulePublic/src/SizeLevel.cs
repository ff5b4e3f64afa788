/*
 * Names five size levels, each with an explicitly set integer value.
 */
namespace Audit.Module.Public
{
    /// <summary>
    /// Values are not consecutive, and default(SizeLevel) is Empty because it is zero.
    /// </summary>
    public enum SizeLevel { Empty = 0, Small = 4, Medium = 8, Large = 10, Maximum = 12 }
}
