/*
 * Declares one enum without explicit values: members number from 0 in order, so inserting or
 * reordering one shifts every later member's value.
 */
namespace pellavel.Module
{
    /// <summary>Classes of other modules that are reached by name.</summary>
    public enum EnumClass
    {
        ZPAUDAccountBookFXHZ_AUD,
        ZPAUDAccountBookFXHZ_AUD_ALL,
        pellavelZPAUDAccountBookFXHZ_AUD,
        ZPAUDDNFXCAPCS,
        ZPAUDDNFXZBFXPCS,
        ZPAUDDNFXZLFXPC,
        ZPAUDZBFXJL,
        ZPAUDZNCZJG,
        ZPPUBAUDSJCXMaster,
        ZPAUDHZGL,
        ZPAUDCHJJ,
        ZPPUBZHGLWZCXXFile_WZComponent,
        ZPPUBZHGLWZCXXJ_WZComponent,
        ZPPUBHBBBGZDG,
        /// <summary>
        /// Value 14, the last.
        /// </summary>
        ZPPUBFXPGZHXHFP
    }
}
