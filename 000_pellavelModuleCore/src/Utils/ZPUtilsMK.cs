namespace pellavel.Module
{
    /// <summary>Settings that depend on the edition.</summary>
    public static class ZPUtilsMK
    {
        /// <summary>The industry of the current book (tax edition), as the audit projects module gives it.</summary>
        public static string Get_TaxHY()
        {
            object result = null;
            ZPUtilsFun.ZP_GetObject(EnumDll.zaud, "Get_TaxHY", ref result);
            return ZPUtilsCore.ZPObjToString(result);
        }
    }
}
