namespace SELLEZO.Helpers
{
    /// <summary>
    /// The default value is Add, not None, because Add is declared first with value 0.
    /// </summary>
    public enum WalletItemAction
    {
        /// <summary>
        /// The Add action.
        /// The action for Marking coupon as Redeem or newly added.
        /// </summary>
        Add,
        /// <summary>
        /// The Remove action.
        /// The action for removing coupon from Redeem or newly added.
        /// </summary>
        Remove,
        /// <summary>
        /// The None action.
        /// </summary>
        None
    }
}
