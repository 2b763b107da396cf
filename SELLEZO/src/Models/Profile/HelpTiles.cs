/*
 * One help tile: image, title, description and an action string.
 */
namespace SELLEZO.Models.Profile
{
    public class HelpTiles
    {
        public string Image { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string Action { get; set; }
    }
}
