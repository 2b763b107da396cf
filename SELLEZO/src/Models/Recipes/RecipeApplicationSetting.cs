/*
 * Stores the home-page category count as text, defaulting to "4", and parses it to an int;
 * non-numeric text gives 0.
 */
namespace SELLEZO.Models.Recipes
{
    public class RecipeApplicationSetting
    {
        public string NumberOfCategories { get; set; } = "4";

        public int NumCategoriesToShowRecipeHomepage
        {
            get
            {
                int.TryParse(NumberOfCategories, out int num);
                return num;
            }
        }
    }
}
