using System.ComponentModel;

namespace pellavel.Module
{
    /// <summary>Functional module of a class.</summary>
    public enum EnumMK
    {
        Common = 0,
        /// <summary>Audit projects; its description names their backup folder.</summary>
        [Description("财务项目")]
        ZPCWXMMC = 1,
        /// <summary>The report calculations.</summary>
        报表模型1之计算 = 2,
        MJiance = 3,
        同步管理 = 4,
        AUD_KJSJ = 5,
        et_审计 = 6,
        AudITEMPublicMenu = 7
    }
}
