using System;
using DevExpress.Data.Filtering;
using DevExpress.ExpressApp;

namespace pellavel.Module
{
    /// <summary>
    /// The module of the product's core, which the modules of this program name as required. Of its
    /// work this program holds the logon: the user running the program is the current user (made
    /// on first start, an administrator when no other user exists yet), with his parameters.
    /// </summary>
    public sealed class pellavelCoreModule : ModuleBase
    {
        public override void Setup(XafApplication application)
        {
            base.Setup(application);
            IObjectSpace os = application.CreateObjectSpace();
            string name = Environment.UserName;
            ZPPUBMyUser user = os.FindObject<ZPPUBMyUser>(new BinaryOperator("UserName", name));
            if (user == null)
            {
                bool first = os.FindObject<ZPPUBMyUser>(null) == null;
                user = os.CreateObject<ZPPUBMyUser>();
                user.UserName = name;
                user.FullName = name;
                user.IsAdmin = first;
                os.CommitChanges();
            }
            SecuritySystem.CurrentUserId = user.Oid;
            SecuritySystem.CurrentUserName = user.UserName;
            GVar.SVar.UserMACBS = name + "@" + Environment.MachineName;
            GlobalAuditVars.SVar = new GlobalAuditVars();
            ZPUtilsCore.Get_ZPPUBParaUser(null);
        }
    }
}
