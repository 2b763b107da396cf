/*
 * Describes one product image: the product code it belongs to, its URL, two numeric IDs and an
 * image name.
 */
namespace SELLEZO.Models.SmartShoppingList
{
    public class ProductImages
    {
        public int ProductWDCode { get; set; }
        public string URL { get; set; }
        public int AssetClassId { get; set; }
        public int SpecId { get; set; }
        public string SyndigoImageName { get; set; }
    }
}
