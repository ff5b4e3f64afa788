namespace pellavel.Module
{
    /// <summary>The user's last choice of project: None, or a project chosen from a team (SelectedXM).</summary>
    public enum EnumXAFLastCZMode
    {
        None = 0,
        SelectedXM = 1
    }
}
