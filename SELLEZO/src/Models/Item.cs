/*
 * A plain item with an identifier, text and description.
 */
namespace SELLEZO.Models
{
    public class Item
    {
        public string Id { get; set; }
        public string Text { get; set; }
        public string Description { get; set; }
    }
}
