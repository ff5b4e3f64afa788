/*
 * Declares EnumWZSJBBZD: ten named values, numbered 0 to 9 in the order they are listed.
 */
namespace pellavel.Module
{
    /// <summary>EnumWZSJBBZD: the values the code names.</summary>
    public enum EnumWZSJBBZD
    {
        /// <summary>
        /// Being zero, this is the value an unset member of this enum type holds.
        /// </summary>
        KCCGFZYP_MC = 0,
        WZXH = 1,
        CKBH = 2,
        PH = 3,
        SDSQSHTZ = 4,
        CGXM_MC = 5,
        WZJE_BQ = 6,
        CGPH_A = 7,
        CGBH_A = 8,
        WZJE_LJ = 9
    }
}
