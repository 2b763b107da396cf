/*
 * One FAQ link entry with a title, image and action string.
 */
namespace SELLEZO.Models.Profile
{
    public class FAQLinks
    {
        public string Title { get; set; }
        public string Image { get; set; }
        public string Action { get; set; }

    }
}
