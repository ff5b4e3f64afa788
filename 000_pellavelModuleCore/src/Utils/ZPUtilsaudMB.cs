using DevExpress.ExpressApp;

namespace pellavel.Module
{
    /// <summary>The work template group in use.</summary>
    public static class ZPUtilsaudMB
    {
        /// <summary>Makes the group the one in use (none for null).</summary>
        public static void ZPPUBMBGroup_Set(IObjectSpace os, ZPPUBMBGroup group, bool showMsg, bool refresh)
        {
            GVar.SVar.CurrentZPPUBMBGroupOid = group == null ? System.Guid.Empty : group.Oid;
        }
    }
}
