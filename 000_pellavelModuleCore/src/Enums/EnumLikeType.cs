namespace pellavel.Module
{
    /// <summary>How codes of a list match: exactly, as a start ("1001*"), or either for a list of codes.</summary>
    public enum EnumLikeType
    {
        None = 0,
        StartStar = 1,
        StartStarList = 2,
        StartsWith = 3,
        Contains = 4,
        /// <summary>The code ends the part given: matched from the left, as StartsWith.</summary>
        ZPRight = 5,
        Left = 6
    }
}
