namespace pellavel.Module
{
    /// <summary>The basis of statistical sampling: KKCDZK reads the L, A and B columns of the tables, any other the M, C and D columns.</summary>
    public enum SamplingBasis
    {
        KKCDZK = 0
    }
}
