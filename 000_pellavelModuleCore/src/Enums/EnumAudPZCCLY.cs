namespace pellavel.Module
{
    /// <summary>The screen a sampling run came from.</summary>
    public enum EnumAudPZCCLY
    {
        ZPPUBAUDCJGJList = 0,
        ZPAUDVoucherMaster = 1,
        ZPAUD_MXZListView = 2,
        ZPAUD_VouItemCX = 3
    }
}
