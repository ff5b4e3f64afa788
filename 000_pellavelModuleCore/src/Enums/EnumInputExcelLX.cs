namespace pellavel.Module
{
    /// <summary>The kind of an Excel import, which keeps its own import settings.</summary>
    public enum EnumInputExcelLX
    {
        aud_CXImpSet = 1,
        科目年初 = 2,
        核算年初 = 3
    }
}
