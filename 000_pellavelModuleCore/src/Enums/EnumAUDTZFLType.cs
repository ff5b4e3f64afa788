namespace pellavel.Module
{
    /// <summary>
    /// The kind of an adjusting entry, which decides the adjustment column of the report lines it
    /// reaches: the opening and closing book/report differences (账表差异), the depreciation and the
    /// long-term prepaid expense amortisation, at the year's start and end.
    /// </summary>
    public enum EnumAUDTZFLType
    {
        QCZBCY = 1,
        QMZBCY = 2,
        固定资产折旧摊销 = 3,
        本年计提折旧Z = 4,
        长期待摊费用S = 5,
        本年计提长期待摊费用摊销L = 6
    }
}
