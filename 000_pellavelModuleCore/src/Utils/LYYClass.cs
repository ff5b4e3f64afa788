namespace pellavel.Module
{
    /// <summary>Check items kept by the common functions (ZPCommon), not part of this program.</summary>
    public static class LYYClass
    {
        /// <summary>Adds the common check items; answered by the common functions' module, which this program does not hold.</summary>
        public static void LYY_AddCheckItem()
        {
            ZPUtilsFun.ZP_GetObject(EnumDll.ZPCommon, "LYY_AddCheckItem");
        }
    }
}
