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

        /// <summary>The current user's parameters (ZPPUBParaUser).</summary>
        public Guid CurrentZPPUBParaUserOid;
        /// <summary>The user and machine, as a key of the user's exchange records.</summary>
        public string UserMACBS = "";
        /// <summary>How data access is limited for the current user.</summary>
        public EnumDataAreaModel HaveDataAreaModel;

        /// <summary>Names of the current project and account book, as shown in the status line.</summary>
        public string CWXMName = "";
        public string CWbookName = "";
        /// <summary>The current project's period method, group method and stage.</summary>
        public string QJFS;
        public EnumJTCZFS JTCZFS;
        public ProjectStage XMZYXMJD;
        /// <summary>What the user works on: an audit or a payment inquiry.</summary>
        public OperationKind DQCZ;
        /// <summary>True while the account-book data is read from the main database, not a project's own store.</summary>
        public bool IsMainDb = true;

        /// <summary>The account book whose data is being read (the current one, or one read for a while).</summary>
        public Guid CurTmpZPAUDAccountBookOid;
        public ushort ZPAUDAccountBeginYear;
        public ushort ZPAUDAccountBeginMonth;
        public ushort ZPAUDAccountEndMonth;
        /// <summary>The current book keeps original vouchers.</summary>
        public bool isYSPZ;
        /// <summary>The current book's voucher number fields, "PJH~a|PJH1~b|".</summary>
        public string PJHStr = "";
        /// <summary>Only posted vouchers are read.</summary>
        public bool PostBZCX;
        /// <summary>The current working paper.</summary>
        public Guid CurrentZPPUBAUDGZDGOid;
        /// <summary>The confirmation or substitute-procedure unit (函证) a working paper is being made for.</summary>
        public Guid CurrentZPPUBAUDHZGLOid;
        /// <summary>The consolidated-report working paper being worked on.</summary>
        public Guid CurrentZPPUBHBBBGZDGOid;
        /// <summary>The current user's approval level on the current project.</summary>
        public AccessLevel CWCX_XAFSHQX;
        /// <summary>The current user's team role codes on the current project, "X" and the level digits; cleared when the book changes.</summary>
        public string Get_DJFH_CWCX = "";
        /// <summary>Where the current working papers come from.</summary>
        public EnumATLY CurManuscSrc;
        /// <summary>The period report formulas are worked out for (0: the book's end period).</summary>
        public ushort CaclBeginYear;
        public ushort CaclBeginMonth;
        public ushort CaclEndYear;
        public ushort CaclEndMonth;
        /// <summary>The check codes (核算项目) the current report set is limited to, as criteria; empty for none.</summary>
        public string HSHZ = "";
        /// <summary>The account name of the ledger-detail screen last shown; sampling from it files the records under it.</summary>
        public string mxzTJKMMC;
    }
}
