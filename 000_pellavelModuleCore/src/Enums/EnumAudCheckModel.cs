namespace pellavel.Module
{
    /// <summary>The auxiliary check dimensions (核算项目) an account book can use.</summary>
    public enum EnumAudCheckModel
    {
        Check1 = 1,
        Check2 = 2,
        Check3 = 3,
        Check4 = 4,
        Check5 = 5,
        Check6 = 6,
        Check7 = 7,
        Check8 = 8,
        Check9 = 9,
        Check10 = 10,
        Check11 = 11,
        Check12 = 12,
        Check13 = 13,
        Check14 = 14,
        Check15 = 15,
        Check16 = 16,
        Check17 = 17,
        Check18 = 18,
        Check19 = 19,
        Check20 = 20,
        Check21 = 21,
        Check22 = 22,
        Check23 = 23,
        Check24 = 24,
        Check25 = 25,
        Check26 = 26,
        Check27 = 27,
        Check28 = 28,
        Check29 = 29,
        Check30 = 30,
        Check31 = 31,
        Check32 = 32,
        Check33 = 33,
        Check34 = 34,
        Check35 = 35,
        Check36 = 36,
        Check37 = 37,
        Check38 = 38,
        Check39 = 39,
        Check40 = 40,
        /// <summary>Counterparties (往来): the first check model.</summary>
        往来核算 = Check1,
        /// <summary>The check model the ledger verification names when it merges counterparties.</summary>
        AudCheckModelSJJY = 0
    }
}
