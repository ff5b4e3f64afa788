namespace pellavel.Module
{
    /// <summary>The installation's own edition.</summary>
    public static class ZPUtilsSelfA
    {
        /// <summary>Whether the installation runs as a trial (试用版): an installation that is not registered does.</summary>
        public static bool Test_SYB()
        {
            return true;
        }
    }
}
