using pellavel.Module.Public;

namespace pellavel.Module
{
    /// <summary>
    /// Objects of the audit session kept at hand: the current account book and project as last
    /// read. One instance, SVar.
    /// </summary>
    public class GlobalAuditVars
    {
        public static GlobalAuditVars SVar = new GlobalAuditVars();

        public ZPAUDAccountBook JYZPAUDAccountBook;
        public AuditProject JYZPPUBDBCWCX;
    }
}
