namespace pellavel.Module
{
    /// <summary>Settings of the audit work.</summary>
    public static class ZPUtilsAudALL
    {
        /// <summary>True when working papers are saved per year (the user's parameter 底稿按年度保存).</summary>
        public static bool Test_ZPPUBGZDGSaveYearBZ()
        {
            return ZPUtilsCore.Get_ZPPUBParaUser().GZDGSaveYearBZ;
        }

        /// <summary>The criteria of the objects of the current project and account book.</summary>
        public static string Get_Current_CWCX_Account_TJ()
        {
            return ZPUtilsAudCX.ZPGetCurCwcxAcccriteria();
        }
    }
}
