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

        /// <summary>Whether a trial (试用) installation may not read the period: it may read none, as it is not registered.</summary>
        public static bool Test_SYB_Aud(ushort endYear, ushort endMonth)
        {
            ZPUtilsCore.ZPShowErrMessage(ZPUtilsCore.ZPGetEnumXXX(EnumXXX.ZK004));
            return true;
        }
    }
}
