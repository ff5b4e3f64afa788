namespace pellavel.Module
{
    /// <summary>Stage of an audit project; stages are ordered.</summary>
    public enum ProjectStage
    {
        审定正式底稿和附件 = 8,
        GD = 10
    }
}
