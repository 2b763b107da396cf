namespace SELLEZO.Models.Tutorial
{
    /// <summary>
    /// One page of a tutorial: an image with its title and text.
    /// </summary>
    public class TutorialContent
    {
        public string Image { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
    }
}
