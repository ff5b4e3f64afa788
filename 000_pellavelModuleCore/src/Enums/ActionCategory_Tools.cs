namespace pellavel.Module
{
    /// <summary>Tool bar categories that actions are placed in.</summary>
    public enum ActionCategory_Tools
    {
        ZPTool5 = 5,
        ZPToolPop10 = 10
    }
}
