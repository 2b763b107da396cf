namespace SELLEZO.Enums
{
    /// <summary>
    /// Sizes numbered 1 to 10; each thumbnail is its size plus 5, for example Medium 2 and
    /// Thumb_Medium 7.
    /// </summary>
    public enum SpecId
    {
        Small = 1,
        Medium = 2,
        Large = 3,
        XLarge = 4,
        XXLarge = 5,
        Thumb_Small = 6,
        Thumb_Medium = 7,
        Thumb_Large = 8,
        Thumb_XLarge = 9,
        Thumb_XXLarge = 10
    }
}
