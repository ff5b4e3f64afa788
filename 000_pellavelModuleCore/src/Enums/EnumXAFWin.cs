/*
 * Lists the ways an object is shown, numbered from 1, so zero names no member.
 */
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
        ExcelBarPopup = 8,
        ExcelBarEdit = 9,
        None = 10,
        Open = 11,
        View = 12,
        bak = 13,
        /// <summary>
        /// win takes Win's value, 15, and no member is 14.
        /// </summary>
        win = Win,
        Win = 15,
        WindowedModel = 16,
        任意终端 = 17,
        PopupWin = 18
    }
}
