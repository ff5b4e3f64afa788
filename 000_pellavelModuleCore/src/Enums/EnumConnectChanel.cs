namespace pellavel.Module
{
    /// <summary>How the client reaches the project databases: directly (无) or through the server.</summary>
    public enum EnumConnectChanel
    {
        无 = 0,
        服务端传输_SqliteDB = 1
    }
}
