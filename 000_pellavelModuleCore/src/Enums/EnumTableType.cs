namespace pellavel.Module
{
    /// <summary>Table category of a class.</summary>
    public enum EnumTableType
    {
        PubAudFZ = 0,
        /// <summary>Account-book data: kept in the data store of the current project.</summary>
        AudZTDB = 1,
        /// <summary>Temporary rows worked out for a display, not kept.</summary>
        Class_备份临时表 = 2,
        AudAccountData = 3,
        临时表 = 4,
        关联表 = 5,
        AUDTABLE = 6,
        eMemOnly = 7,
        eMemQuery = 8,
        ZPAUDAccountYear = 9,
        ZPAUDAccountKMKNTZItem = 10,
        PUBTABLE = 11
    }
}
