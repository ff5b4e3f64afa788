namespace pellavel.Module
{
    /// <summary>The approval level a user has on the current project; a higher value is a higher level (Department is the highest, which admins get).</summary>
    public enum AccessLevel
    {
        NoLaunch = 0,
        阅账 = 1,
        Check = 2,
        Group = 3,
        Company = 4,
        Center = 5,
        Department = 6
    }
}
