namespace pellavel.Module
{
    /// <summary>The system flag of a record; a search made for vouchers that already exist.</summary>
    public enum EnumZPPUBSYSFlag
    {
        ExistInOldVoucher = 1
    }
}
