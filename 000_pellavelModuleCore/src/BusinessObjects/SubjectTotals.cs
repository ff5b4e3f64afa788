namespace pellavel.Module
{
    /// <summary>The year's debits (本年借方) and credits (本年贷方) of some subjects.</summary>
    public class SubjectTotals
    {
        public decimal BNZJ;
        public decimal BNJS;
    }
}
