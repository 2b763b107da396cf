/*
 * Serves recipe data from a MonkeyCache SQLite barrel, fetching from the IRecipeService obtained
 * through DependencyService only when the device is online and the entry has expired or a refresh
 * is forced. Each request is stored under a key built from the service name, its string parameters
 * and, for list queries, fields of the post data. GetAsync handles single objects chosen by
 * service name, and GetCollectionAsync handles lists. A separate per-member entry holds the
 * category sort choice.
 */
using MonkeyCache.SQLite;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

using SELLEZO.Helpers;
using SELLEZO.Models.Recipes;

using Plugin.Connectivity;

[assembly: Xamarin.Forms.Dependency(typeof(SELLEZO.Services.Recipes.Caching.RecipeCachingService))]
namespace SELLEZO.Services.Recipes.Caching
{
    public class RecipeCachingService : IRecipeCachingService
    {
        /// <summary>
        /// Resolved once when the instance is built; GetCollectionAsync resolves it again if it is
        /// null, GetAsync does not.
        /// </summary>
        IRecipeService recipeService = DependencyService.Get<IRecipeService>();

        /// <summary>
        /// Returns the cached or freshly fetched value, or default(T) when a step throws;
        /// expiryInDays sets how long a new result is kept.
        /// </summary>
        public async Task<T> GetAsync<T>(string serviceName, int expiryInDays = 7, bool forceRefresh = false, RecipeListPostData recipeListPostData=null , params string[] serviceParams)
        {
            T objectData = default(T);
            bool updateCache = true;
            try
            {
                // MonkeyCache needs an application id before Barrel.Current is used, so the
                // package name is set on each call.
                Barrel.ApplicationId = AppInfo.PackageName;
                string serviceKey = GetServiceKey(serviceName, serviceParams);
                if (recipeListPostData != null)
                {
                    // A query for one recipe (or for the recipes similar to it) is kept apart
                    // from the plain lists.
                    serviceKey += recipeListPostData.RecipeID;
                    // Example: ListRecipe with RecipeID 42, one category 7, SortOrder 1 and offset
                    // 20 gives the key ListRecipe427120; with no categories the category part is
                    // dropped, and with a null filter or several categories only the recipe id is
                    // added.
                    if (recipeListPostData.CategoryFilter?.Count == 1)
                    {
                        serviceKey = serviceKey + recipeListPostData.CategoryFilter[0] + recipeListPostData.SortOrder + recipeListPostData.PaginationOffset;
                    }
                    else if (recipeListPostData.CategoryFilter?.Count == 0)
                    {
                        serviceKey = serviceKey + recipeListPostData.SortOrder + recipeListPostData.PaginationOffset;
                    }
                }

                // Offline, the cache is read whatever its expiry; online, it is read only while
                // the entry is unexpired and no refresh is forced.
                if (!CrossConnectivity.Current.IsConnected || (!Barrel.Current.IsExpired(serviceKey) && !forceRefresh))
                {
                    // Several categories never reach the cache: they get an empty RecipeListResult
                    // here, and the write below skips them too.
                    if (recipeListPostData?.CategoryFilter?.Count > 1)
                        return (T)Convert.ChangeType(new RecipeListResult(), typeof(T));

                    return await Task.FromResult(Barrel.Current.Get<T>(serviceKey));
                }

                switch (serviceName)
                {
                    case "ListRecipe":
                        var items = await recipeService.GetRecipes(recipeListPostData);
                        // Convert.ChangeType returns the object unchanged when T is its own type;
                        // a null result stays null and turns updateCache off.
                        objectData = (T)Convert.ChangeType(items, typeof(T));
                        updateCache = objectData != null;
                        break;
                    case "ListRecipeOfTheMonth":
                        var items1 = await recipeService.GetRecipeOfTheMonth();
                        objectData = (T)Convert.ChangeType(items1, typeof(T));
                        updateCache = objectData != null;
                        break;
                    case "ListRecipeFavorites":
                        var items2 = await recipeService.GetFavorites(recipeListPostData);
                        objectData = (T)Convert.ChangeType(items2, typeof(T));
                        updateCache = objectData != null;
                        break;
                    case "ListSimilarRecipes":
                        var items3 = await recipeService.GetSimilarRecipes(recipeListPostData);
                        objectData = (T)Convert.ChangeType(items3, typeof(T));
                        updateCache = objectData != null;
                        break;
                    case "RecipeCategory":
                        var items4 = await recipeService.GetCategory();

                        objectData = (T)Convert.ChangeType(items4, typeof(T));
                        updateCache = objectData != null;
                        break;
                    case "RecipeApplicationSettings":
                        var items5 = await recipeService.GetRecipeApplicationSetting();
                        objectData = (T)Convert.ChangeType(items5, typeof(T));
                        updateCache = objectData != null;
                        break;
                    default:
                        break;
                }

                if (updateCache && !(recipeListPostData?.CategoryFilter?.Count > 1))
                    Barrel.Current.Add<T>(key: serviceKey, data: objectData, expireIn: TimeSpan.FromDays(expiryInDays));
            }
            catch (Exception ex)
            {

                // The error is reported and swallowed; the caller gets objectData as it stood,
                // default(T) if the failure came before a fetch finished.
                Helpers.ErrorHelper.ReportError(ex, false);
            }
            return objectData;
        }

        /// <summary>
        /// Uses the same cache rule as GetAsync; for steps and ingredients serviceParams[0] is the
        /// recipe id, so it must be present.
        /// </summary>
        public async Task<List<T>> GetCollectionAsync<T>(string serviceName, int expiryInDays = 7, bool forceRefresh = false, params string[] serviceParams)
        {
            var collection = new List<T>();
            Barrel.ApplicationId = AppInfo.PackageName;
            string serviceKey = GetServiceKey(serviceName, serviceParams);
            bool updateCron = true;

            if(recipeService == null)
            {
                recipeService = DependencyService.Get<IRecipeService>();
            }


            try
            {
                if (!CrossConnectivity.Current.IsConnected || (!Barrel.Current.IsExpired(serviceKey) && !forceRefresh))
                    return Barrel.Current.Get<List<T>>(serviceKey);

                switch (serviceName)
                {
                    case "RecipeCategoryType":
                        var items1 = await recipeService.GetCategoryType();

                        // A null from the service becomes an empty list, and an empty list is not
                        // written to the cache.
                        collection = (items1 ?? new List<CategoryType>()) as List<T>;
                        updateCron = collection.Count > 0;
                        break;
                    case "RecipeSteps":
                        var items2 = await recipeService.GetRecipeSteps(serviceParams[0]);

                        collection = (items2 ?? new List<Steps>()) as List<T>;
                        updateCron = collection.Count > 0;
                        break;
                    case "RecipeIngredients":
                        var items3 = await recipeService.GetRecipeIngredients(serviceParams[0]);

                        collection = (items3 ?? new List<Ingredients>()) as List<T>;
                        updateCron = collection.Count > 0;
                        break;
                }

                if (updateCron)
                    Barrel.Current.Add<List<T>>(serviceKey, collection, TimeSpan.FromDays(expiryInDays));
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex, false);
            }
            return collection;
        }

        public void CacheSortData(RecipeCategorySort sortData)
        {
            try
            {
                // The member id in the key gives each signed-in member a separate sort choice,
                // kept for 365 days.
                string key = "RecipeCategorySort" + CustomerInfoHelper.Instance.GetCustomerMemberId();
                Barrel.Current.Add<RecipeCategorySort>(key: key, data: sortData, expireIn: TimeSpan.FromDays(365));
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex, false);
            }
        }

        public RecipeCategorySort GetRecipeCategorySort()
        {
            string key = "RecipeCategorySort" + CustomerInfoHelper.Instance.GetCustomerMemberId();
            if (Barrel.Current.Exists(key))
                return Barrel.Current.Get<RecipeCategorySort>(key);
            return null;
        }

        #region Private Methods
        /// <summary>
        /// Appends each parameter with no separator, so RecipeSteps with "12" gives RecipeSteps12;
        /// null or empty parameters leave just the name.
        /// </summary>
        private string GetServiceKey(string serviceName, string[] serviceParams)
        {
            string serviceKey = serviceName;

            if (serviceParams != null && serviceParams.Length > 0)
                for (int i = 0; i < serviceParams.Length; i++)
                {
                    serviceKey += serviceParams[i];
                }
            return serviceKey;
        }
        #endregion
    }
}
