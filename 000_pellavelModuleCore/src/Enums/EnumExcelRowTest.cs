namespace pellavel.Module
{
    /// <summary>EnumExcelRowTest: the values the code names.</summary>
    public enum EnumExcelRowTest
    {
        wz = 0,
        hz = 1,
        compute = 2
    }
}
