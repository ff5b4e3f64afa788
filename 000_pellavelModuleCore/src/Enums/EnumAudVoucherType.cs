namespace pellavel.Module
{
    /// <summary>The kind of a cash voucher: collection, payment, deposit, transfer between deposits.</summary>
    public enum EnumAudVoucherType
    {
        CollectionExtract = 1,
        PayoutExtract = 2,
        Deposit = 3,
        DepositTran = 4
    }
}
