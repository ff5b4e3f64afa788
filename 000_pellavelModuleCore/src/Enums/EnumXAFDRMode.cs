namespace pellavel.Module
{
    /// <summary>Kinds of import (导入).</summary>
    public enum EnumXAFDRMode
    {
        ZPPUBDBCWCX = 1
    }
}
