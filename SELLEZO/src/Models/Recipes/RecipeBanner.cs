/*
 * Links a recipe ID to a numeric banner ID.
 */
namespace SELLEZO.Models.Recipes
{
    public class RecipeBanner
    {
        public string RecipeID { get; set; }
        public int BannerID { get; set; }
    }
}
