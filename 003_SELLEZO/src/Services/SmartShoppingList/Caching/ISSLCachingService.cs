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
        /// Unlike GetAsync, this takes an itemToCache of type T before the optional arguments.
        /// </summary>
        Task<List<T>> GetCollectionAsync<T>(string serviceName, T itemToCache, int expiryInDays = 7, bool forceRefresh = false, params string[] serviceParams);
        /// <summary>
        /// The order is kept as a list of Guid ids, where list position gives the sort order.
        /// </summary>
        void CacheShoppingListSortOrder(List<Guid> orderedListIds);
        void CacheFilterAndSortData(string key, FilterAndSort filterAndSortData);
        void CacheShowCouponsState(string key, bool isShowCouponEnable);
        void AddOrUpdateListModifiedDateInCache(string listId, DateTime modifiedDate);
        void UpdateProductQuantityInCache(ProductDisplay productDisplay);
    }
}
