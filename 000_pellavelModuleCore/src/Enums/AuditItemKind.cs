namespace pellavel.Module
{
    /// <summary>
    /// The kind of a sampled record (抽查归集类型); 0 marks a record that is ignored. The records of
    /// OS sampling are split into those of the audit period and those after it (T). The working
    /// papers' custom data tables read the debit and credit records.
    /// </summary>
    public enum AuditItemKind
    {
        AudPZCYIgnore = 0,
        PZFLXYZY = 1,
        OSPZFLXYZY = 2,
        OSPZFLXYZYT = 3,
        所有借方记录 = 4,
        贷方记录 = 5,
        借方记录 = 6
    }
}
