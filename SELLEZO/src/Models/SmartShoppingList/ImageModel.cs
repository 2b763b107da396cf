namespace SELLEZO.Models.SmartShoppingList
{
    /// <summary>
    /// One image of a product's image carousel.
    /// </summary>
    public class ImageModel
    {
        public string ImageUrl { get; set; }
    }
}
