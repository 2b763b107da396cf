/*
 * Caches the smart-shopping-list data in a MonkeyCache SQLite barrel and decides per call whether
 * to serve it from the barrel or fetch it again. GetCollectionAsync is the main path. When the
 * device is online and the entry is expired or a refresh is forced, it calls the list-organizer
 * service (or RestServices for categories) and writes the result back under a key built by
 * GetServiceKey. Otherwise it returns the barrel copy. Shopping lists are reordered by the saved
 * "ListOrder" ids every time they are returned, and each fresh fetch also rebuilds the per-member
 * "ListModifiedDates" dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using MonkeyCache.SQLite;
using Plugin.Connectivity;
using SELLEZO.Helpers;
using SELLEZO.Models.ListStarters;
using SELLEZO.Models.SmartShoppingList;
using SELLEZO.Models.SmartShoppingList.ProductSearch;
using SELLEZO.Services.SmartShoppingList.ShoppingListService;
using Xamarin.Essentials;
using Xamarin.Forms;

[assembly: Xamarin.Forms.Dependency(typeof(SELLEZO.Services.SmartShoppingList.Caching.SSLCachingService))]
namespace SELLEZO.Services.SmartShoppingList.Caching
{
    /// <summary>
    /// Registered through the Xamarin.Forms Dependency attribute above, so callers reach it via
    /// DependencyService. Its only per-instance state is the lazily resolved organizer service and
    /// the two fetch counters.
    /// </summary>
    public class SSLCachingService : ISSLCachingService
    {
        /// <summary>
        /// Resolved on the first GetCollectionAsync call and reused for every later one.
        /// </summary>
        ISSLListOrganizerService sslOrganizerService;
        /// <summary>
        /// Shopping-list fetches are numbered as they start. A fetch that ends after a later one
        /// has been stored is stale: the stored lists are returned instead and nothing is stored.
        /// </summary>
        int shoppingListsFetchStarted, shoppingListsFetchStored;
        /// <summary>
        /// Parameterless so DependencyService can construct it.
        /// </summary>
        public SSLCachingService()
        {
        }
        /// <summary>
        /// Get an object or list of objects from the cache
        /// </summary>
        /// <typeparam name="T">Type of object/list of objects to get</typeparam>
        /// <param name="serviceName">Name of the service whose cached object/list of objects to get</param>
        /// <param name="expiryInDays">Time in days within which the existing (if any) data with same key will be cleared </param>
        /// <param name="forceRefresh">A boolean indicating whether to force refresh</param>
        /// <param name="serviceParams">Optional parameters appended to the cache key</param>
        /// <returns>An object or list of objects</returns>
        public Task<T> GetAsync<T>(string serviceName, int expiryInDays = 7, bool forceRefresh = false, params string[] serviceParams)
        {
            // Returned unchanged, as default(T), on the fetch branch and whenever the try block
            // throws.
            T result = default;
            try
            {
                // MonkeyCache needs ApplicationId set before Barrel.Current is used, so every
                // public entry point that reads the barrel sets it first.
                Barrel.ApplicationId = AppInfo.PackageName;
                string serviceKey = GetServiceKey(serviceName, serviceParams);
                // "FilterAndSort", "ListModifiedDates" and "ShowCoupons" are written by their own
                // Cache/AddOrUpdate methods, so they always take the read branch regardless of
                // connectivity or expiry.
                if (CrossConnectivity.Current.IsConnected && (Barrel.Current.IsExpired(serviceKey) || forceRefresh)
                    && !serviceName.Equals("FilterAndSort") && !serviceName.Equals("ListModifiedDates") && !serviceName.Equals("ShowCoupons"))
                {
                    // The barrel entry is overwritten with default(T) under a fresh expiry, and
                    // default(T) is what the method returns.
                    Barrel.Current.Add(serviceKey, result, TimeSpan.FromDays(expiryInDays));
                }
                else
                {
                    // Served whenever the device is offline, the entry is still fresh, or the name
                    // is one of the three excluded ones.
                    return Task.FromResult(Barrel.Current.Get<T>(serviceKey));
                }
            }
            catch (Exception ex)
            {
                // Errors are reported and swallowed, so callers get default(T) rather than an
                // exception.
                ErrorHelper.ReportError(ex, false, string.Empty, string.Empty, false, "GetAsync");
            }
            return Task.FromResult(result);
        }

        /// <summary>
        /// Get a collection of objects from APIs
        /// </summary>
        /// <typeparam name="T">Type of object/list of objects to get</typeparam>
        /// <param name="serviceName">Name of the service to call to get the object/list of objects</param>
        /// <param name="itemToCache">Item of the list to cache</param>
        /// <param name="expiryInDays">Time in days within which the existing (if any) data with same key will be cleared </param>
        /// <param name="forceRefresh">A boolean indicating whether to force refresh</param>
        /// <param name="serviceParams">Optional parameters for API calls</param>
        /// <returns>List of objects</returns>
        public async Task<List<T>> GetCollectionAsync<T>(string serviceName, T itemToCache = default, int expiryInDays = 7, bool forceRefresh = false, params string[] serviceParams)
        {
            List<T> collection = new List<T>();
            Barrel.ApplicationId = AppInfo.PackageName;
            // Must match the key used on read; for example, "GetListStarterDetails" with parameter
            // "42" becomes "GetListStarterDetails42".
            string serviceKey = GetServiceKey(serviceName, serviceParams);
            bool addToCache = true;
            if (sslOrganizerService == null)
            {
                sslOrganizerService = DependencyService.Get<ISSLListOrganizerService>();
            }
            try
            {
                // Only this branch touches the network. An offline device or an unexpired entry
                // falls through to the barrel read below.
                if (CrossConnectivity.Current.IsConnected && (Barrel.Current.IsExpired(serviceKey) || forceRefresh))
                {
                    switch (serviceName)
                    {
                        case "GetShoppingLists":
                            // Each shopping-list fetch takes a unique, increasing number before
                            // awaiting, even when several fetches run at once.
                            int fetch = System.Threading.Interlocked.Increment(ref shoppingListsFetchStarted);
                            List<ShoppingList> sslLists = await sslOrganizerService.GetShoppingLists();
                            // Example: fetch 1 starts, fetch 2 starts and stores (stored = 2),
                            // then fetch 1 returns. Since 1 < 2, its older result is dropped and
                            // the cached lists are returned instead.
                            if (fetch < shoppingListsFetchStored)
                            {
                                return GetShoppingListsFromCache<T>(serviceKey);
                            }
                            if (sslLists != null)
                            {
                                // Recorded before storing so that any earlier fetch finishing
                                // later sees itself as stale.
                                shoppingListsFetchStored = fetch;
                                List<ShoppingList> orderedLists = GetOrderedShoppingList(sslLists);
                                // The "as" cast yields null unless T is ShoppingList. Callers must
                                // ask for GetCollectionAsync<ShoppingList> for this name.
                                collection = orderedLists as List<T>;
                                // The modified-dates dictionary is keyed per member. It is created
                                // on first sight and otherwise reconciled with the freshly fetched
                                // lists.
                                var listModifiedDates = Barrel.Current.Get<Dictionary<string, DateTime>>($"ListModifiedDates{CustomerInfoHelper.Instance.GetCustomerMemberId()}");
                                if (listModifiedDates == null)
                                {
                                    CreateListModifiedDates(sslLists);
                                }
                                else
                                {
                                    UpdateModifiedDates(listModifiedDates, sslLists);
                                }
                            }
                            else
                            {
                                // A null service result leaves the cache untouched and serves the
                                // last stored lists, reordered.
                                return GetShoppingListsFromCache<T>(serviceKey);
                            }
                            break;
                        case "GetCategories":
                            // Categories come from RestServices, not from the organizer service.
                            RestServices restServices = new RestServices();
                            List<Category> categories = await restServices.GetCategories();
                            collection = categories as List<T>;
                            break;
                        case "GetSearches":
                            // The existing recent searches are read from the same key that will be
                            // overwritten at the end of this branch.
                            var recentSearches = Barrel.Current.Get<List<T>>(serviceKey) as List<RecentSearch>;
                            // The new search is placed first and any older entry with the same
                            // term is removed. Example: cached ["milk","bread"] plus new "bread"
                            // gives ["bread","milk"].
                            if (itemToCache != null)
                            {
                                var searchText = (itemToCache as RecentSearch).SearchTerm;
                                if (recentSearches != null && recentSearches.Any(x => x.SearchTerm.Equals(searchText)))
                                {
                                    recentSearches.RemoveAll(x => x.SearchTerm.Equals(searchText));
                                }
                                collection.Add(itemToCache);
                            }
                            // With no itemToCache, the cached searches are simply rewritten with a
                            // renewed expiry.
                            if (recentSearches != null)
                            {
                                collection.AddRange(recentSearches as List<T>);
                            }
                            break;
                        case "GetFavorites":
                            List<Favorite> favorites = await sslOrganizerService.GetFavorites();
                            collection = favorites as List<T>;
                            break;
                        case "GetSSLSettings":
                            List<SSLSettings> sslSettings = await sslOrganizerService.GetSSLSettings();
                            collection = sslSettings as List<T>;
                            // Empty results are not cached, so the old entry stays expired and the
                            // next call fetches again. This pattern repeats in the following
                            // cases.
                            addToCache = collection.Count > 0;
                            break;
                        case "GetSSLPriceTypes":
                            List<PriceType> priceTypes = await sslOrganizerService.GetSSLPriceTypes();
                            collection = priceTypes as List<T>;
                            addToCache = collection.Count > 0;
                            break;
                        case "GetMyUsuals":
                            List<ProductResult> myUsuals = await sslOrganizerService.GetMyUsuals();
                            collection = myUsuals as List<T>;
                            addToCache = collection.Count > 0;
                            break;
                        case "GetMyDeals":
                            List<ProductResult> myDeals = await sslOrganizerService.GetMyDeals();
                            collection = myDeals as List<T>;
                            addToCache = collection.Count > 0;
                            break;
                        case "GetListStarter":
                            List<ListStarter> listStarters = await sslOrganizerService.GetListStarters();
                            collection = listStarters as List<T>;
                            addToCache = collection.Count > 0;
                            break;
                        case "GetListStarterDetails":
                            string listStarterId = string.Empty;
                            // Without a parameter the id stays empty and is still passed to the
                            // service.
                            if (serviceParams != null && serviceParams[0] != null)
                            {
                                listStarterId = serviceParams[0];
                            }
                            List<Product> listStarterProducts = await sslOrganizerService.GetListStarterDetails(listStarterId);
                            collection = listStarterProducts as List<T>;
                            addToCache = collection.Count > 0;
                            break;
                        case "GetProductComplements":
                            // -1 is sent when no product id parameter is given. A non-numeric
                            // parameter makes int.Parse throw, which the catch below reports.
                            int productId = -1;
                            if (serviceParams != null && serviceParams[0] != null)
                            {
                                productId = int.Parse(serviceParams[0]);
                            }
                            List<ProductResult> productComplements = await sslOrganizerService.GetProductComplements(productId);
                            collection = productComplements as List<T>;
                            addToCache = collection.Count > 0;
                            break;
                        case "GetRewardsPromotions":
                            var promoBanners = await sslOrganizerService.GetCustomerRewardPromotions();
                            collection = promoBanners as List<T>;
                            addToCache = collection.Count > 0;
                            break;
                    }
                    // Also true for names no case handles, which store an empty list under the
                    // key.
                    if (addToCache)
                    {
                        Barrel.Current.Add(serviceKey, collection, TimeSpan.FromDays(expiryInDays));
                    }
                }
                else
                {
                    // Shopping lists read from cache still go through the saved ordering, as fresh
                    // ones do.
                    if(serviceName == "GetShoppingLists")
                    {
                        return GetShoppingListsFromCache<T>(serviceKey);
                    }
                    return Barrel.Current.Get<List<T>>(serviceKey);
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex, false, string.Empty, string.Empty, false, "GetCollectionAsync");
            }
            // After a caught exception this is whatever collection held when the failure happened:
            // the initial empty list or an already assigned result.
            return collection;
        }

        /// <summary>
        /// Stored under a fixed "ListOrder" key that is not member-specific, with a one-year
        /// expiry. GetOrderedShoppingList reads it on every shopping-list return.
        /// </summary>
        public void CacheShoppingListSortOrder(List<Guid> orderedListIds)
        {
            try
            {
                Barrel.Current.Add("ListOrder", orderedListIds, TimeSpan.FromDays(365));
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex, false, string.Empty, string.Empty, false, "CacheShoppingListSortOrder");
            }
        }

        public void CacheFilterAndSortData(string key, FilterAndSort filterAndSortData)
        {
            try
            {
                // The member id is appended to the caller's key, so each member keeps separate
                // filter settings. GetAsync serves "FilterAndSort" only from the barrel.
                Barrel.Current.Add(key + CustomerInfoHelper.Instance.GetCustomerMemberId(), filterAndSortData, TimeSpan.FromDays(365));
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex, false, string.Empty, string.Empty, false, "CacheFilterAndSortData");
            }
        }
        public void CacheShowCouponsState(string key, bool isShowCouponEnable)
        {
            try
            {
                // The flag is stored as its string form ("True"/"False"), so readers must fetch it
                // as a string.
                Barrel.Current.Add(key + CustomerInfoHelper.Instance.GetCustomerMemberId(), isShowCouponEnable.ToString(), TimeSpan.FromDays(365));
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex, false, string.Empty, string.Empty, false, "CacheShowCouponsState");
            }
        }
        /// <summary>
        /// Upserts a single list's modified date. The whole per-member dictionary is read, changed
        /// and written back with a ten-year expiry.
        /// </summary>
        public void AddOrUpdateListModifiedDateInCache(string listId, DateTime modifiedDate)
        {
            try
            {
                var listModifiedDates = Barrel.Current.Get<Dictionary<string, DateTime>>($"ListModifiedDates{CustomerInfoHelper.Instance.GetCustomerMemberId()}");
                if (listModifiedDates == null)
                {
                    // A missing dictionary starts empty, so the first call creates the cache
                    // entry.
                    listModifiedDates = new Dictionary<string, DateTime>();
                }
                if (listModifiedDates.ContainsKey(listId))
                {
                    listModifiedDates[listId] = modifiedDate;
                }
                else
                {
                    listModifiedDates.Add(listId, modifiedDate);
                }
                Barrel.Current.Add($"ListModifiedDates{CustomerInfoHelper.Instance.GetCustomerMemberId()}", listModifiedDates, TimeSpan.FromDays(3650));
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex, false, string.Empty, string.Empty, false, "AddOrUpdateListModifiedDateInCache");
            }
        }

        /// <summary>
        /// If nothing is cached, Get yields null and GetOrderedShoppingList passes that null
        /// straight through.
        /// </summary>
        List<T> GetShoppingListsFromCache<T>(string serviceKey)
        {
            var sslLists = Barrel.Current.Get<List<T>>(serviceKey) as List<ShoppingList>;
            List<ShoppingList> orderedLists = GetOrderedShoppingList(sslLists);
            return orderedLists as List<T>;
        }

        /// <summary>
        /// Parameters are appended in order with no separator; null or empty parameters leave just
        /// the service name.
        /// </summary>
        string GetServiceKey(string serviceName, string[] serviceParams)
        {
            string serviceKey = serviceName;
            if (serviceParams != null && serviceParams.Length > 0)
            {
                for (int i = 0; i < serviceParams.Length; i++)
                {
                    serviceKey = serviceKey + serviceParams[i];
                }
            }
            return serviceKey;
        }

        /// <summary>
        /// Returns lists in the saved "ListOrder" sequence, followed by any lists not in that order
        /// in their original sequence.
        /// </summary>
        List<ShoppingList> GetOrderedShoppingList(List<ShoppingList> shoppingLists)
        {
            List<Guid> orderedIds = null;
            List<ShoppingList> orderedLists = new List<ShoppingList>();
            if (Barrel.Current.Exists("ListOrder"))
            {
                orderedIds = Barrel.Current.Get<List<Guid>>("ListOrder");
            }
            // Example: saved order [B, A] with lists [A, B, C] gives [B, A, C]. Saved ids with no
            // matching list are skipped.
            if (orderedIds?.Count > 0 && shoppingLists?.Count > 0)
            {
                foreach (var id in orderedIds)
                {
                    var listFromOrder = shoppingLists.FirstOrDefault(x => x.Id.Equals(id));
                    if (listFromOrder != null)
                    {
                        orderedLists.Add(listFromOrder);
                    }
                }
                orderedLists.AddRange(shoppingLists.Where(x => !orderedIds.Any(y => y.Equals(x.Id))));
            }
            else
            {
                // With no saved order or no lists, the same list instance (possibly null) is
                // returned unordered.
                orderedLists = shoppingLists;
            }
            return orderedLists;
        }

        /// <summary>
        /// Builds the dictionary from scratch the first time fresh lists arrive for a member.
        /// </summary>
        void CreateListModifiedDates(List<ShoppingList> shoppingLists)
        {
            try
            {
                var listModifiedDates = new Dictionary<string, DateTime>();
                foreach (var shoppingList in shoppingLists)
                {
                    // Uses Dictionary.Add, so two lists sharing an id throw. The catch below then
                    // reports it and nothing is stored.
                    AddListToListModifiedDateCollection(listModifiedDates, shoppingList);
                }
                Barrel.Current.Add($"ListModifiedDates{CustomerInfoHelper.Instance.GetCustomerMemberId()}", listModifiedDates, TimeSpan.FromDays(3650));
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex, false, string.Empty, string.Empty, false, "CreateListModifiedDates");
            }
        }

        /// <summary>
        /// Records the later of the list's own date (updated if set, else created) and its newest
        /// product's date, keyed by the list id string.
        /// </summary>
        void AddListToListModifiedDateCollection(Dictionary<string, DateTime> listModifiedDates, ShoppingList shoppingList)
        {
            var hasShoppingListBeenUpdated = shoppingList.UpdatedDate.HasValue ? shoppingList.UpdatedDate.Value : shoppingList.CreatedDate;
            DateTimeOffset lastItemUpdateDate;
            // Products are ranked by updated date, falling back to created date, so the first one
            // is the most recently touched.
            var lastItem = shoppingList.Products.OrderByDescending(x => x.UpdatedDate ?? x.CreatedDate).FirstOrDefault();
            lastItemUpdateDate = lastItem?.UpdatedDate.HasValue ?? false ? lastItem.UpdatedDate.Value : lastItem?.CreatedDate ?? default;
            // An empty list (no products) leaves lastItemUpdateDate at default, so the list's own
            // date is used.
            if (lastItemUpdateDate != default && lastItemUpdateDate > hasShoppingListBeenUpdated)
            {
                listModifiedDates.Add(shoppingList.Id.ToString(), lastItemUpdateDate.DateTime);
            }
            else
            {
                listModifiedDates.Add(shoppingList.Id.ToString(), hasShoppingListBeenUpdated.DateTime);
            }
        }

        /// <summary>
        /// Keeps existing entries as they are, adds entries for new lists, and drops entries for
        /// lists no longer returned.
        /// </summary>
        void UpdateModifiedDates(Dictionary<string, DateTime> listModifiedDates, List<ShoppingList> shoppingLists)
        {
            try
            {
                foreach (var shoppingList in shoppingLists)
                {
                    // Already known lists keep their stored date, which
                    // AddOrUpdateListModifiedDateInCache may have set more precisely.
                    if (!listModifiedDates.ContainsKey(shoppingList.Id.ToString()))
                    {
                        AddListToListModifiedDateCollection(listModifiedDates, shoppingList);
                    }
                }
                // Collected into a separate list first because the dictionary cannot be modified
                // while it is being enumerated.
                var listIds = listModifiedDates.Where(x => !shoppingLists.Any(y => y.Id.ToString().Equals(x.Key)))?.Select(x => x.Key)?.ToList();
                if (listIds?.Count > 0)
                {
                    foreach (var listId in listIds)
                    {
                        listModifiedDates.Remove(listId);
                    }
                }
                Barrel.Current.Add($"ListModifiedDates{CustomerInfoHelper.Instance.GetCustomerMemberId()}", listModifiedDates, TimeSpan.FromDays(3650));
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex, false, string.Empty, string.Empty, false, "UpdateModifiedDates");
            }
        }
        /// <summary>
        /// Changes one product's quantity directly in the cached shopping lists, without a network
        /// call.
        /// </summary>
        public void UpdateProductQuantityInCache(ProductDisplay productDisplay)
        {
            try
            {
                // The same key GetCollectionAsync builds for "GetShoppingLists" when the member id
                // is its only parameter.
                string key = $"GetShoppingLists{CustomerInfoHelper.Instance.GetCustomerMemberId()}";
                var categories = Barrel.Current.Get<List<ShoppingList>>(key);
                if (categories?.Count > 0)
                {
                    Product updatedProduct;
                    // Ad hoc products are searched in AdhocProducts, all others in Products. Both
                    // are matched by list id and then product id.
                    if (productDisplay.IsAdhoc)
                    {
                        updatedProduct = categories.FirstOrDefault(x => x.Id == productDisplay.ShoppingListId)?.AdhocProducts?.FirstOrDefault(y => y.ProductId == productDisplay.ProductId);

                    }
                    else
                    {
                        updatedProduct = categories.FirstOrDefault(x => x.Id == productDisplay.ShoppingListId)?.Products?.FirstOrDefault(y => y.ProductId == productDisplay.ProductId);
                    }
                    if (updatedProduct != null)
                    {
                        updatedProduct.Quantity = productDisplay.Quantity;
                        // Rewriting the entry resets its expiry to seven days, which delays the
                        // next shopping-list fetch in GetCollectionAsync.
                        Barrel.Current.Add(key, categories, TimeSpan.FromDays(7));
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex, false, string.Empty, string.Empty, false, "UpdateProductQuantityInCache");
            }
        }
    }
}
