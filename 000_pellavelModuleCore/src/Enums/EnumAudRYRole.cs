namespace pellavel.Module
{
    /// <summary>The role of a member in a project team. ProRole0 is the value of a row whose role is not set.</summary>
    public enum EnumAudRYRole
    {
        ProRole0 = 0,
        无权限 = 1,
        组长 = 2,
        组员 = 3,
        联系人 = 4,
        CWZJINiGao = 5,
        CWZJINi = 6,
        CWFGFZR = 7,
        CWZZFZR = 8,
        FZ = 9,
        CWZJI = 10
    }
}
