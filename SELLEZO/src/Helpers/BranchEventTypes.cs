namespace SELLEZO.Helpers
{
    /// <summary>
    /// Event kinds: login, registration, ad view and two activation types.
    /// </summary>
    public enum BranchEventTypes
    {
        Login,
        CompleteRegistration,
        ViewAd,
        CouponActivation,
        MysteryBonusActivation
    }
}
