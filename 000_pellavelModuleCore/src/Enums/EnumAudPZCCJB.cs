namespace pellavel.Module
{
    /// <summary>EnumAudPZCCJB: the values the code names.</summary>
    public enum EnumAudPZCCJB
    {
        二级科目 = 0,
        三级科目 = 1
    }
}
