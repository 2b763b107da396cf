using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SELLEZO.Models.SmartShoppingList;

namespace SELLEZO.Services.SmartShoppingList.Caching
{
    public interface ISSLCachingService
    {
        /// <summary>
        /// Expiry defaults to 7 days; serviceParams come after the optional arguments.
        /// </summary>
        Task<T> GetAsync<T>(string serviceName, int expiryInDays = 7, bool forceRefresh = false, params string[] serviceParams);
        /// <summary>
        /// Unlike GetAsync, this takes an itemToCache of type T (default none) before the other
        /// optional arguments.
        /// </summary>
        Task<List<T>> GetCollectionAsync<T>(string serviceName, T itemToCache = default, int expiryInDays = 7, bool forceRefresh = false, params string[] serviceParams);
        /// <summary>
        /// The order is kept as a list of Guid ids, where list position gives the sort order.
        /// </summary>
        void CacheShoppingListSortOrder(List<Guid> orderedListIds);
        void CacheFilterAndSortData(string key, FilterAndSort filterAndSortData);
        void CacheShowCouponsState(string key, bool isShowCouponEnable);
        void AddOrUpdateListModifiedDateInCache(string listId, DateTime modifiedDate);
        void UpdateProductQuantityInCache(ProductDisplay productDisplay);
    }

    /// <summary>
    /// Other argument names some callers use, mapped onto ISSLCachingService.
    /// </summary>
    public static class SSLCachingServiceExtensions
    {
        /// <summary>
        /// refreshCache forces a refresh like forceRefresh, and so does IsCachingEnabled false.
        /// memberId (or params) is the parameter appended to the cache key.
        /// </summary>
        public static Task<List<T>> GetCollectionAsync<T>(this ISSLCachingService service, string serviceName, T itemToCache = default, int expiryInDays = 7,
            bool refreshCache = false, string memberId = null, bool forceRefresh = false, bool IsCachingEnabled = true, string @params = null)
        {
            string keyParam = memberId ?? @params;
            return service.GetCollectionAsync(serviceName, itemToCache, expiryInDays, refreshCache || forceRefresh || !IsCachingEnabled,
                keyParam == null ? new string[0] : new[] { keyParam });
        }

        /// <summary>
        /// forceExpire forces a refresh like forceRefresh; memberId (or baseString) is the
        /// parameter appended to the cache key.
        /// </summary>
        public static Task<T> GetAsync<T>(this ISSLCachingService service, string serviceName, int expiryInDays = 7, bool forceExpire = false,
            string memberId = null, string baseString = null)
        {
            string keyParam = memberId ?? baseString;
            return service.GetAsync<T>(serviceName, expiryInDays, forceExpire, keyParam == null ? new string[0] : new[] { keyParam });
        }
    }
}
