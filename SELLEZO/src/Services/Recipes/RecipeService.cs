/*
 * Wraps the RecipeServices REST client and is registered with DependencyService so the caching
 * service can resolve it. Category, category type, steps, ingredients and settings calls turn a
 * null reply into an empty result. The list, favourite and recipe-of-the-month calls pass a null
 * through. The two save calls report and swallow exceptions.
 */
using System;
using System.Collections.Generic;

using static SELLEZO.Services.OffersServices;
using SELLEZO.Models.Recipes;
using System.Threading.Tasks;

[assembly: Xamarin.Forms.Dependency(typeof(SELLEZO.Services.Recipes.RecipeService))]
namespace SELLEZO.Services.Recipes
{
    public class RecipeService : IRecipeService
    {
        /// <summary>
        /// RecipeServices comes in through the static import of OffersServices, and one instance
        /// serves every call on this object.
        /// </summary>
        RecipeServices restService = new RecipeServices();
        public async Task<RecipeListResult> GetRecipes(RecipeListPostData recipeListPostData)
        {
            var result = await restService.GetRecipes(recipeListPostData);
            return result;
        }

        public async Task<RecipeCategoryListResult> GetCategory()
        {
            var result = await restService.GetCategory();
            // An empty Items list lets callers iterate without a null check on either level.
            return result ?? new RecipeCategoryListResult{Items=new List<RecipeCategory>()};
        }

        public async Task<List<CategoryType>> GetCategoryType()
        {
            var result = await restService.GetCategoryType();
            // Only the Items list of the reply is returned; a null reply gives an empty list.
            return result == null ? new List<CategoryType>() : result.Items;
        }

        public async Task<List<Steps>> GetRecipeSteps(string recipeId)
        {
            var result = await restService.GetRecipeSteps(recipeId);
            return result == null ? new List<Steps>() : result.Items;
        }
        public async Task<List<Ingredients>> GetRecipeIngredients(string recipeId)
        {
            var result = await restService.GetRecipeIngredients(recipeId);
            return result == null ? new List<Ingredients>() : result.Items;
        }
        /// <summary>
        /// A null here goes back unchanged, and the caching service then leaves it out of the
        /// cache.
        /// </summary>
        public async Task<Recipe> GetRecipeOfTheMonth()
        {
            var result = await restService.GetRecipeOfTheMonth();
            return result;
        }
        public async Task<RecipeListResult> GetFavorites(RecipeListPostData recipeListPostData)
        {
            var result = await restService.GetRecipeFavorites(recipeListPostData);
            return result;
        }

        public async Task<RecipeListResult> GetSimilarRecipes(RecipeListPostData recipeListPostData)
        {
            var result = await restService.GetSimilarRecipes(recipeListPostData);
            return result;
        }
        public async Task<bool> SaveRecipeLikes(string recipeId, bool isLike)
        {
            try
            {
                // A thrown call is reported and turns into false, the same value as a refused
                // save.
                var result = await restService.SaveRecipeLikes(recipeId, isLike);
                return result;
            }
            catch (Exception ex)
            {
                Helpers.ErrorHelper.ReportError(ex, false);
            }
            return false;
        }

        /// <summary>
        /// Returns null when the request throws; otherwise whatever string the backend sent. The
        /// favourite is saved for the signed-in member unless the caller named one.
        /// </summary>
        public async Task<string> SaveFavorites(SaveRecipeFavorites recipeFavorites)
        {
            string result = null;
            try
            {
                // The assignment writes into the caller's object, so it still holds the member id
                // after the call.
                recipeFavorites.MemberID ??= Helpers.CustomerInfoHelper.Instance.GetCustomerMemberId();
                result=await restService.SaveRecipeFavorites(recipeFavorites);
            }
            catch (Exception ex)
            {
                Helpers.ErrorHelper.ReportError(ex, false);
            }
            return result;
        }

        public async Task<RecipeApplicationSetting> GetRecipeApplicationSetting()
        {
            var result = await restService.GetRecipeApplicationSetting();
            // A null reply becomes a settings object with default values, so GetAsync always
            // stores it.
            return result ?? new RecipeApplicationSetting{};
        }
    }
}
