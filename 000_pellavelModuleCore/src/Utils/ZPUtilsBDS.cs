using System;
using DevExpress.ExpressApp;

namespace pellavel.Module
{
    /// <summary>Settings that working-paper formulas carry for the formulas after them.</summary>
    public static class ZPUtilsBDS
    {
        /// <summary>
        /// A confirmation-unit formula ("@函证或替代单位:name  [oid]") makes that unit the current
        /// one (GVar.SVar.CurrentZPPUBAUDHZGLOid) for the rest of the document; other formulas
        /// change nothing.
        /// </summary>
        public static void HZGL_CHJJ_SetPro(IObjectSpace os, string bds, EnumExcelMakeModel makeModel)
        {
            if (string.IsNullOrEmpty(bds) || !bds.Contains("@函证或替代单位"))
            {
                return;
            }
            Guid oid;
            if (Guid.TryParse(ZPUtilsCore.ZPGetMSStrFromTO(bds, "[", "]").Trim(), out oid))
            {
                GVar.SVar.CurrentZPPUBAUDHZGLOid = oid;
            }
        }
    }
}
