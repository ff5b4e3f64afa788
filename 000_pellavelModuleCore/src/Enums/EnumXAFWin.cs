namespace pellavel.Module
{
    /// <summary>How an object is shown.</summary>
    public enum EnumXAFWin
    {
        DetailObjects = 1,
        Listwin = 2,
        Editwin = 3,
        DV = 4,
        ListView = 5,
        Excel = 6,
        x800x600 = 7,
        PopupWin = 8
    }
}
