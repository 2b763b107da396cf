/*
 * Async recipe operations: listing recipes, favorites and similar recipes from a
 * RecipeListPostData, reading categories, category types, steps, ingredients, the recipe of the
 * month and application settings, and saving favorites and likes.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using SELLEZO.Models.Recipes;

namespace SELLEZO.Services.Recipes
{
    public interface IRecipeService
    {
        Task<RecipeListResult> GetRecipes(RecipeListPostData recipeListPostData);
        Task<RecipeCategoryListResult> GetCategory();
        Task<List<CategoryType>> GetCategoryType();
        Task<List<Steps>> GetRecipeSteps(string recipeId);
        Task<List<Ingredients>> GetRecipeIngredients(string recipeId);
        Task<Recipe> GetRecipeOfTheMonth();
        Task<RecipeListResult> GetFavorites(RecipeListPostData recipeListPostData);
        Task<RecipeListResult> GetSimilarRecipes(RecipeListPostData recipeListPostData);
        /// <summary>
        /// Returns a string, while SaveRecipeLikes returns a bool.
        /// </summary>
        Task<string> SaveFavorites(SaveRecipeFavorites recipeFavorites);
        Task<bool> SaveRecipeLikes(string recipeId, bool isLike);
        Task<RecipeApplicationSetting> GetRecipeApplicationSetting();
    }
}
