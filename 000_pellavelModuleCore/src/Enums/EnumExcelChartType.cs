namespace pellavel.Module
{
    /// <summary>EnumExcelChartType: the values the code names.</summary>
    public enum EnumExcelChartType
    {
        Pie3D = 0,
        Pie3D_Row = 1,
        BarClustered = 2,
        BarClustered_Row = 3,
        Line = 4
    }
}
