/*
 * Shopping list item fields, also the base of CreateItemInShoppingList. Both itemQuantity and
 * quantity exist as separate ints.
 */
namespace SELLEZO.Models.Coupons.ShoppingList
{
    public class UpdateItemInShoppingList
    {
        public string listId { get; set; }
        public string itemId { get; set; }
        /// <summary>
        /// Defaults to false, and both quantity fields default to 0, when not set.
        /// </summary>
        public bool pending { get; set; }
        public int itemQuantity { get; set; }
        public string category { get; set; }
        public string source { get; set; }
        public string name { get; set; }
        public string crossout { get; set; }
        public int quantity { get; set; }
        public string offerId { get; set; }
        public string offerCode { get; set; }
        public string storeCodes { get; set; }
    }
}
