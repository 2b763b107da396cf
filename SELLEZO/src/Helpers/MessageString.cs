namespace SELLEZO.Helpers
{
    /// <summary>
    /// MessagingCenter message names shared by pages and view models.
    /// </summary>
    public static class MessageString
    {
        public const string RefreshMySelectedShoppingListMessengerString = "RefreshSelectedShoppingList";
        public const string UpdatedLastModifyShoppingListMessengerString = "UpdatedLastModifyShoppingList";
        public const string UpdateProduct = "UpdateProduct";
        public const string OnBackImageMessengerString = "OnBackImage";
    }
}
