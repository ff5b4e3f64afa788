/*
 * Ties the shared non-persistent detail view controller base to the multi-book comparison search
 * class, adding nothing of its own.
 */
namespace pellavel.Module.pub {
    using DevExpress.ExpressApp.Actions;
    using DevExpress.ExpressApp.Editors;
    using DevExpress.ExpressApp.Layout;
    using DevExpress.Utils;
    using System.Reflection;

    public class ZPAUD_DZTDB_SearchClassVC : ZPPUBShowNonPersistentDetailViewBaseVC<ZPAUD_DZTDB_SearchClass> {
    }
}
