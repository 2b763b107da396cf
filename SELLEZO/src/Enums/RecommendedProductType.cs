namespace SELLEZO.Enums
{
    /// <summary>
    /// Two recommendation groups, BuyItAgain and PickedForYou; BuyItAgain is the default.
    /// </summary>
    public enum RecommendedProductType
    {
        BuyItAgain,
        PickedForYou
    }
}
