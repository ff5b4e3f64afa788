namespace pellavel.Module
{
    /// <summary>The class-view functions of the menu that the ledger verification answers.</summary>
    public enum EnumXAFOtherViewFun
    {
        None = 0,
        XAF_Fun_audSJJY_AccYear = 1,
        XAF_Fun_audSJJY_BalAnaly_SaleCost_Chart = 2,
        XAF_Fun_audSJJY_AccKM_DZ = 3,
        XAF_Fun_audSJJY_AccHS_DZ = 4
    }
}
