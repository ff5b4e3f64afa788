using System;
using DevExpress.Data.Filtering;
using DevExpress.ExpressApp;

namespace pellavel.Module
{
    /// <summary>
    /// The module of the product's core, which the modules of this program name as required. Of its
    /// work this program holds the logon: the user running the program is the current user (made
    /// on first start, an administrator when no other user exists yet), with his parameters; and
    /// the built-in records that the code loads by fixed keys, made when absent.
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
            // The built-in fetch templates that formulas load by their fixed keys.
            foreach (EnumXAFFixGuid fix in Enum.GetValues(typeof(EnumXAFFixGuid)))
            {
                Guid key = new Guid(ZPUtils.Get_XAFFixGuid(fix));
                if (os.GetObjectByKey<ZPPUBQSGSMb>(key) == null)
                {
                    ZPPUBQSGSMb template = os.CreateObject<ZPPUBQSGSMb>();
                    template.Oid = key;
                    template.Name = fix.ToString();
                    os.CommitChanges();
                }
            }
            SecuritySystem.CurrentUserId = user.Oid;
            SecuritySystem.CurrentUserName = user.UserName;
            GVar.SVar.UserMACBS = name + "@" + Environment.MachineName;
            GlobalAuditVars.SVar = new GlobalAuditVars();
            ZPUtilsCore.Get_ZPPUBParaUser(null);
        }
    }
}
