/*
 * Lists server database kinds; Sqlserver is 0, the value of any unset field.
 */
namespace pellavel.Module
{
    /// <summary>Kind of server database.</summary>
    public enum EnumSrvDbType
    {
        Sqlserver = 0,
        SqliteDin = 1,
        MysqlYun = 2,
        MysqlNetServer = 3,
        PgSqlYun = 4,
        MySql = 5
    }
}
