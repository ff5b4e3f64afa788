using DevExpress.ExpressApp;
using pellavel.Module.Public;

namespace pellavel.Module
{
    /// <summary>The work template group in use.</summary>
    public static class ZPUtilsaudMB
    {
        /// <summary>
        /// Makes the group the one the current book uses (none for null): the book's ZPPUBMBGroup,
        /// which AuditUtils.Get_ZPPUBMBGroup reads, is set in the object space and committed.
        /// </summary>
        public static void ZPPUBMBGroup_Set(IObjectSpace os, ZPPUBMBGroup group, bool showMsg, bool refresh)
        {
            ZPAUDAccountBook book = os.GetObjectByKey<ZPAUDAccountBook>(GVar.SVar.CurrentZPAUDAccountBookOid);
            if (book == null)
            {
                return;
            }
            book.ZPPUBMBGroup = group == null ? System.Guid.Empty : group.Oid;
            book.ZPPUBMBGroupName = group == null ? null : group.Name;
            os.CommitChanges();
            if (showMsg)
            {
                ZPUtilsCore.ShowSuccMsg();
            }
        }
    }
}
