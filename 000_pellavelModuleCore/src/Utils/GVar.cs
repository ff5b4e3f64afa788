using System;

namespace pellavel.Module
{
    /// <summary>
    /// The session's globals: the current project, account book and audit period, and the flags
    /// that long jobs set. One instance, SVar.
    /// </summary>
    public class GVar
    {
        public static GVar SVar = new GVar();

        public Guid CurrentZPPUBDBCWCXOid;
        public Guid CurrentZPAUDAccountBookOid;
        public ushort ZPAUDAccountEndYear;
        /// <summary>Set while data is imported in bulk; detail rows then skip their master recount.</summary>
        public bool IsDbDr;
        /// <summary>The notes template item shown when a body-row list has no master note.</summary>
        public Guid XTTMPOid;
    }
}
