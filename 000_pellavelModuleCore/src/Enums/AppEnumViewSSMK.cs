namespace pellavel.Module
{
    /// <summary>The module a navigation view belongs to, which decides what must be chosen before it opens.</summary>
    public enum AppEnumViewSSMK
    {
        账套视图 = 1,
        项目账套对照统计表 = 2,
        科目核算项目模块 = 3,
        项目视图 = 4,
        临管选择 = 5
    }
}
