namespace pellavel.Module
{
    /// <summary>The auxiliary check dimensions (核算项目) an account book can use.</summary>
    public enum EnumAudCheckModel
    {
        Check1 = 1,
        Check2 = 2,
        Check3 = 3,
        Check4 = 4,
        Check5 = 5,
        Check6 = 6,
        Check7 = 7,
        Check8 = 8
    }
}
