namespace pellavel.Module
{
    /// <summary>The installation's own registration.</summary>
    public static class ZPUtilsSelfW
    {
        /// <summary>The registered functions, one character each ("1" granted, "0" not): none is granted to an installation that is not registered.</summary>
        public static string SysSQM
        {
            get { return new string('0', 64); }
        }
    }
}
