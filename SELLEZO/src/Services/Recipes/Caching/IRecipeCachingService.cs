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

    /// <summary>
    /// The argument names some callers use, mapped onto IRecipeCachingService.
    /// </summary>
    public static class RecipeCachingServiceExtensions
    {
        /// <summary>
        /// futureMinutes is handed on as the expiry (the service keeps entries for whole days).
        /// With failOnEmpty the server is asked first, so a read right after a change (a new
        /// favourite) shows it; only when that gives nothing is the cached value returned.
        /// </summary>
        public static async Task<T> GetAsync<T>(this IRecipeCachingService service, string serviceName, int futureMinutes = 7, bool failOnEmpty = false,
            RecipeListPostData data = null)
        {
            T result = await service.GetAsync<T>(serviceName, futureMinutes, failOnEmpty, data);
            if (failOnEmpty && result == null)
            {
                result = await service.GetAsync<T>(serviceName, futureMinutes, false, data);
            }
            return result;
        }
    }
}
