/*
 * Describes a recipe as returned in a recipe list, with timing, servings, nutrition, feature and
 * favorite flags, categories, images, banners and like counts. It also defines the page wrapper
 * that carries a total count and a result count.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace SELLEZO.Models.Recipes
{
    public class Recipe
    {
        public string RecipeId { get; set; }
        public string RecipeName { get; set; }
        public bool IsActive { get; set; }
        public string DateAdded { get; set; }
        /// <summary>
        /// The three time values are strings here, whereas the list request sends TotalTimeMins as
        /// an integer.
        /// </summary>
        public string PrepareTimeMins { get; set; }
        public string CookTimeMins { get; set; }
        public string TotalTimeMins { get; set; }
        public int Servings { get; set; }
        public string NutritionInfo { get; set; }
        public bool IsFeaturedRecipe { get; set; }
        public string SetDateFeaturedRecipe { get; set; }
        public bool RecipeFavorite { get; set; }
        /// <summary>
        /// Nullable, unlike RecipeFavorite, so it has an unset state besides true and false.
        /// </summary>
        public bool? RecipeLike { get; set; }
        public List<RecipeCategory> RecipeCategories { get; set; }
        public List<RecipeImage> RecipeImages { get; set; }
        public List<RecipeBanner> RecipeBanners { get; set; }
        public int Likes { get; set; }
        public int Dislikes { get; set; }
        public int PercentageLike { get; set; }
    }
    public class RecipeListResult
    {
        public int TotalCount { get; set; }
        public int ResultCount { get; set; }
        public List<Recipe> Recipes { get; set; }
    }
}
