namespace pellavel.Module
{
    /// <summary>Functions that the application server grants.</summary>
    public static class ZPUtilsOther
    {
        /// <summary>Whether the server grants the function of the given number: no function is granted to an installation that is not registered.</summary>
        public static bool GetSvrCore1_FunRand(int funNo)
        {
            return false;
        }
    }
}
