namespace pellavel.Module
{
    /// <summary>The confidence level of statistical sampling; its number names the sample-size table's column (L1, M1).</summary>
    public enum SamplingLevel
    {
        CZLOne = 1
    }
}
