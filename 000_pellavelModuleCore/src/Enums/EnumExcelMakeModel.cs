namespace pellavel.Module
{
    /// <summary>How a working paper or report is made; the consolidated models come last.</summary>
    public enum EnumExcelMakeModel
    {
        Default = 0,
        /// <summary>Missing data is told to the user.</summary>
        ShowMessage = 1,
        /// <summary>The data is shown in a view instead of being returned.</summary>
        ShowObject = 2,
        /// <summary>Made without keeping a backup; from here on, a missing parameter is an error.</summary>
        WithoutBackUp = 3,
        /// <summary>The result is shown in a popup for a look.</summary>
        OverView = 4,
        CHMBHBBB = 10,
        CSHBHBBB = 11,
        Null = 12,
        OffExcelEditor = 13,
        OffExcelEditor_HB = 14,
        目前工作表 = 15,
        DGZDG_Word_Qc = 16,
        DGZDG_Word_Selected = 17,
        DGZDG_WordMb_Selected = 18,
        DGZDG_WordHBMbPrt_Selected = 19,
        DGZDG_WordHBMbPrt = 20,
        单元格取数1 = 21,
        或者通过用户名访问模版名称 = 22,
        ByCell = 23,
        TaoDa = 24,
        PartSelText = 25,
        PartSelStage = 26,
        PartStage = 27,
        PartText = 28,
        检查 = 29,
        模拟生成 = 30,
        BiaoTiChuLiHou = 31,
        AccidMAKE2DocX_PRJ = 32,
        ZPPUBGZDGTPLBaseClass = 33,
        QCBD = 附注工作底稿,
        QCCZ = ZCFZBBBH_JZIEBG,
        None = 36,
        ZCFZBBBH = 附注工作底稿,
        ZCFZBBBH_JZIEBG = 38,
        ToExecl三方协议 = 39,
        ToExcel制作1 = 40,
        ToExcel制作2 = 41,
        附注工作底稿 = 42,
        TheExData = 43,
        Excel_HZGLSyj = 44,
        UIPut = 45,
        UIPut_Sel = 46
    }
}
