using System.ComponentModel;

namespace pellavel.Module
{
    /// <summary>The column of a report line that a report formula reads; the name is the line's member, the description the formula's word for it.</summary>
    public enum EnumAudHYBBZD
    {
        [Description("年初未审数")]
        NCWS = 0,
        [Description("期末未审数")]
        QMWS = 1,
        [Description("年初报表数")]
        SBNC = 2,
        [Description("期末报表数")]
        SBQM = 3,
        [Description("年初审定数")]
        NCOK = 4,
        [Description("期末审定数")]
        QMOK = 5,
        [Description("本期数")]
        BY = 6
    }
}
