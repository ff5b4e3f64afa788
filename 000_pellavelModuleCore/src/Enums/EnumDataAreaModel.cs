namespace pellavel.Module
{
    /// <summary>How data access is limited; under JXGLEdit a user needs a valid team row of the project.</summary>
    public enum EnumDataAreaModel
    {
        JXGLEdit = 1
    }
}
