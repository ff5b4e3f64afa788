namespace pellavel.Module
{
    /// <summary>A detail row that brings its master up to date after an edit.</summary>
    public interface ISupportUpdateMasterMember
    {
        void UpdateMasterMember();
    }
}
