using System.Collections.Generic;
using System.Threading.Tasks;
using SELLEZO.Models.Recipes;

namespace SELLEZO.Services.Recipes.Caching
{
    public interface IRecipeCachingService
    {
        void CacheSortData(RecipeCategorySort filterAndSortData);
        RecipeCategorySort GetRecipeCategorySort();
        /// <summary>
        /// Expiry defaults to 7 days. Any serviceParams follow the optional arguments, e.g.
        /// GetAsync&lt;T&gt;(name, 7, false, null, "a").
        /// </summary>
        Task<T> GetAsync<T>(string serviceName, int expiryInDays = 7, bool forceRefresh = false, RecipeListPostData recipeListPostData = null, params string[] serviceParams);
        Task<List<T>> GetCollectionAsync<T>(string serviceName, int expiryInDays = 7, bool forceRefresh = false, params string[] serviceParams);
    }
}
