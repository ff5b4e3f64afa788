namespace pellavel.Module
{
    /// <summary>Rights given by roles.</summary>
    public static class ZPUtilsQX
    {
        /// <summary>The approval level the current user's roles give. Users hold no roles in this program: none.</summary>
        public static AccessLevel Get_SHQ_Role()
        {
            return AccessLevel.NoLaunch;
        }

        /// <summary>Whether the current user's roles let them edit others' records. Users hold no roles in this program: no.</summary>
        public static bool HavePermissionEditFile()
        {
            return false;
        }
    }
}
