namespace pellavel.Module
{
    /// <summary>How a text of SQL commands is run.</summary>
    public enum EnumCmdSqlType
    {
        空格分隔执行 = 2
    }
}
