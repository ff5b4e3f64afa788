using System.ComponentModel;

namespace pellavel.Module
{
    /// <summary>Functional module of a class.</summary>
    public enum EnumMK
    {
        Common = 0,
        /// <summary>Audit projects; its description names their backup folder.</summary>
        [Description("财务项目")]
        ZPCWXMMC = 1
    }
}
