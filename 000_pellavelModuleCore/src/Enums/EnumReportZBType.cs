namespace pellavel.Module
{
    /// <summary>The kind of an indicator line of a report template.</summary>
    public enum EnumReportZBType
    {
        经营状态 = 4
    }
}
