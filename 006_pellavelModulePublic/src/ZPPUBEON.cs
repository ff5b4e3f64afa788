/*
 * Enumerations with explicit integer values for audit items, team groups, project transfer and
 * report permission. Get_SHQ_CWCX uses EnumTeamGroup to filter a user's team entries by manuscript
 * source. Many enums leave gaps, such as 0, 2, 4, so the numbers cannot be inferred from member
 * order.
 */
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using DevExpress.Xpo.Metadata;
using DevExpress.ExpressApp;
using DevExpress.ExpressApp.DC;

namespace pellavel.Module.Public
{
    public enum EnumAudCheckToDG
    {
        Auto = 0,
        Check1 = 1,
        Check2 = 2,
        Check3 = 3,
        Check4 = 4,
        Check5 = 5,
        Check6 = 6,
        Check7 = 7,
        Check8 = 8,
        No = 9
    }

    /// <summary>
    /// The members are separate codes, not combinable bits. NewCost | RiskFlag gives 6, which is
    /// Verification, not NewCostRisk (12).
    /// </summary>
    public enum AuditSubjectFlags
    {
        No = 0,
        NewCost = 2,
        RiskFlag = 4,
        Verification = 6,
        NewCostRisk = 12,
        NewCostVerification = 16,
        RiskVerification = 18,
        NewCostRiskVerification = 20
    }


    public enum EnumAudFXDJ
    {
        Level0 = 0,
        LevelA = 4,
        LevelB = 8,
        LevelC = 12,
        LevelD = 16,
    }

    public enum AuditVoucherKind
    {
        Kind1 = 0,
        Kind2 = 1,
        Kind3 = 2,
    }

    public enum AuditConsolidationFlag
    {
        No = 0,
        NoConsolidation = 2,
        Yes = 4
    }

    /// <summary>
    /// 零时组 is declared first but holds 11, after Nature10; declaration order does not set the
    /// values.
    /// </summary>
    public enum EnumAudRYXZ
    {
        零时组 = 11,
        Nature0 = 0,
        Nature1 = 1,
        Nature2 = 2,
        Nature3 = 3,
        Nature4 = 4,
        Nature5 = 5,
        Nature6 = 6,
        Nature7 = 7,
        Nature8 = 8,
        Nature9 = 9,
        Nature10 = 10
    }

    public enum ProjectTransferLinkType
    {
        Auto = 0,
        Direct = 4,
    }

    public enum EnumJSPTSelXM
    {
        ProjectTemplate = 0,
        ProjectCode = 4,
    }

    public enum ProjectTransferAction
    {
        ImportItems = 0,
        ExportItems = 4
    }

    /// <summary>
    /// ALL satisfies both the PG filter (Default or ALL) and the Auto filter (SubTeam or ALL) in
    /// Get_SHQ_CWCX.
    /// </summary>
    public enum EnumTeamGroup
    {
        Default = 0,
        SubTeam = 2,
        ALL = 8
    }


    /// <summary>
    /// OnlyBR is 3, so the step between members is not uniform; compare by member, not by
    /// arithmetic on the values.
    /// </summary>
    public enum ProjectReportPermission
    {
        YES = 0,
        Submitted = 2,
        OnlyBR = 3,
        NO = 4
    }


    public enum ProjectMajorSource
    {
        ConstructionFund = 0,
        ProjectPlan = 4,
        OtherProject = 8
    }

    public enum EnumXMNBLY
    {
        SGAdd = 0,
        Planned = 2,
        Plan = 4,
        Payment = 8,
    }
}
