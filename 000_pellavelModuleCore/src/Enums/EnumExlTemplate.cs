namespace pellavel.Module
{
    /// <summary>EnumExlTemplate: the values the code names.</summary>
    public enum EnumExlTemplate
    {
        自适应 = 0,
        默认 = 1,
        Model\u9644\u6CE8\u683C\u5F0F\u6A21\u7248 = 附注格式模版,
        ZJBBZJYEBD = 3,
        附注格式模版 = 4
    }
}
