/*
 * Request identifying a shopping list and item, plus the caller's email, transaction id and app
 * code and version.
 */
namespace SELLEZO.Models.Coupons.ShoppingList
{
    public class DeleteAllItemsInShoppingList
    {
        public string transactionID { get; set; }
        public string emailAddress { get; set; }
        public string appCode { get; set; }
        public string appVer { get; set; }
        public string listId { get; set; }
        public string itemId { get; set; }

    }
}
