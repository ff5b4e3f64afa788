using System.ComponentModel;

namespace pellavel.Module
{
    /// <summary>Messages shown to the user; the text of each is its description.</summary>
    public enum EnumXXX
    {
        [Description("账套使用未注册授权或已经到期")]
        ZK004 = 4,
        [Description("此功能需要服务器授权")]
        GetSvrCore1AudOnly = 5,
        [Description("此功能只对已注册授权的总账会计与项目管理员开放")]
        总账会计与项目管理员 = 6,
        [Description("权限不足，不能执行此功能")]
        InsufficientPermission = 9001,
        [Description("此功能未授权")]
        eFunMK = 9002,
        [Description("授权数量已满")]
        eLimit = 9003
    }
}
