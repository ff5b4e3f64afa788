namespace pellavel.Module
{
    /// <summary>
    /// What a named block of a working paper holds. Each kind goes by three names: the
    /// spreadsheet-editor save code, the Office save code and the alias dialog (module function
    /// "Alias9") name it differently. The note kinds come last: a kind at or after 附注单位 is saved
    /// into the notes.
    /// </summary>
    public enum EnumAudShtAlias
    {
        /// <summary>A value taken from the paper (alias mode "DYG").</summary>
        工作底稿取值 = 0,
        DYG = 0,
        对照稿 = 0,
        /// <summary>A value saved to an indicator item (alias mode "ZB").</summary>
        保存数值 = 1,
        TZHZBB = 1,
        借贷方 = 1,
        /// <summary>A note's unit text (alias mode "DYGFZ").</summary>
        附注单位 = 10,
        ZYWXSX = 10,
        核销对照稿 = 10,
        /// <summary>A note's disclosure-difference text (alias mode "DYGFZW").</summary>
        披露差异单位 = 11,
        MDNXSM = 11,
        化学FZ = 11,
        /// <summary>A note's body rows (alias mode "FZRange").</summary>
        三级明细账体系 = 12,
        ZPPUBFZTPLitem = 12,
        FZRange = 12
    }
}
