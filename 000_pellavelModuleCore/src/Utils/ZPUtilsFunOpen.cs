using DevExpress.ExpressApp;
using pellavel.Module.Public;

namespace pellavel.Module
{
    /// <summary>Views of other functions, opened by their function ids.</summary>
    public static class ZPUtilsFunOpen
    {
        /// <summary>
        /// The account summary (科目汇总查询) of a subject over the years to a month, as the common
        /// functions (KMHZCX) make it; null when no module of this program makes it.
        /// </summary>
        public static View ZPAUD_DisKMHZCX(ZPAUDAccountBook book, string kmmc, ushort beginYear, ushort endYear, ushort month, string filter, bool result)
        {
            object fo = filter;
            object res = result;
            object view = null;
            ZPUtilsFun.ZP_GetObject(EnumDll.ZPCommon, "KMHZCX", book, kmmc, beginYear, endYear, month, ref fo, ref res, ref view);
            return view as View;
        }
    }
}
