/*
 * Wraps the shopping-list REST calls for lists, products, favorites, search, list starters and
 * reward promotions, adding analytics events and a cache timestamp around them. Most methods that
 * change data first build a dictionary of event fields plus the customer's crc, member and store
 * IDs from CustomerInfoHelper. They send it through FirebaseEventHelper inside a try/catch that
 * only reports errors, then await the matching RestServices call. When a change to a list or its
 * products succeeds, UpdateListModifiedDateInCache records the current time for that list in the
 * shared ISSLCachingService. Read-only methods pass straight through to RestServices, some
 * replacing null results with empty lists.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SELLEZO.Models.ListStarters;
using SELLEZO.Models.Rewards;
using SELLEZO.Models.SmartShoppingList;
using SELLEZO.Models.SmartShoppingList.ProductSearch;
using SELLEZO.Data;
using SELLEZO.Services.SmartShoppingList.Caching;
using Xamarin.Forms;
using SELLEZO.Enums;
using SELLEZO.Helpers;
using System.Linq;

[assembly: Xamarin.Forms.Dependency(typeof(SELLEZO.Services.SmartShoppingList.ShoppingListService.SSLListOrganizerService))]
namespace SELLEZO.Services.SmartShoppingList.ShoppingListService
{
	/// <summary>
	/// The assembly attribute above registers this class with Xamarin.Forms DependencyService, so
	/// it can be resolved through DependencyService.Get as an ISSLListOrganizerService.
	/// </summary>
	public class SSLListOrganizerService : ISSLListOrganizerService
	{
		/// <summary>
		/// Each instance owns its own RestServices, and every network call in this class goes
		/// through it.
		/// </summary>
		RestServices restService = new RestServices();
		/// <summary>
		/// Resolved once when the instance is constructed and read only by
		/// UpdateListModifiedDateInCache.
		/// </summary>
		private ISSLCachingService sslCachingService = DependencyService.Get<ISSLCachingService>();
		public async Task<List<ShoppingList>> GetShoppingLists()
		{
				// The fetch sits outside the try, so any exception from RestServices reaches the
				// caller; only the analytics step below is guarded.
				List<ShoppingList> shoppingLists = await restService.GetShoppingLists();
				try
				{
					// A null result skips the screen-view event and is returned as null; an empty
					// list still sends the event, with quantityOfLists "0".
					if (shoppingLists is not null)
					{
						var data = new Dictionary<string, string>
						{
							{ "quantityOfLists", shoppingLists.Count.ToString() },
							{ "crc_ID", CustomerInfoHelper.Instance.GetCustomerCRCNumber() },
							{ "member_ID", CustomerInfoHelper.Instance.GetCustomerMemberId() },
							{ "store_ID", CustomerInfoHelper.Instance.GetCustomerStoreId() }
						};

						FirebaseEventHelper.SendAnalytics(FirebaseEvent.SL_ScreenView, data);
					}
				}
			catch (Exception ex)
			{
				// Analytics errors are reported and swallowed, so the fetched lists are still
				// returned.
				ErrorHelper.ReportError(ex, false, attributeName: "GetShoppingLists");
			}
			return shoppingLists;
		}

		public async Task<bool> CreateShoppingList(ShoppingList shoppingList)
		{
			try
			{

				// The add-list event is sent before the REST call, so it is recorded even when
				// creation then fails, and list_ID is whatever Id the model holds before the
				// server sees it.
				var data = new Dictionary<string, string>
				{
					{"listname", shoppingList.Name},
					{ "list_ID", shoppingList.Id.ToString() },
					{ "crc_ID", CustomerInfoHelper.Instance.GetCustomerCRCNumber() },
					{ "member_ID", CustomerInfoHelper.Instance.GetCustomerMemberId() },
					{ "store_ID", CustomerInfoHelper.Instance.GetCustomerStoreId() }
				};

				FirebaseEventHelper.SendAnalytics(FirebaseEvent.SL_AddList, data);
			}
			catch (Exception ex)
			{
				ErrorHelper.ReportError(ex, false, attributeName: "CreateShoppingList");
			}

			// Unlike the update methods, creation writes no modified date to the cache.
			return await restService.CreateShoppingList(shoppingList);
		}

		public async Task<bool> DeleteShoppingList(string shoppingListId)
		{
			try
			{
				var data = new Dictionary<string, string>
				{
					{ "list_ID", shoppingListId },
					{ "crc_ID", CustomerInfoHelper.Instance.GetCustomerCRCNumber() },
					{ "member_ID", CustomerInfoHelper.Instance.GetCustomerMemberId() },
					{ "store_ID", CustomerInfoHelper.Instance.GetCustomerStoreId() }
				};

				// Only the ID is passed in, so this event carries no list name.
				FirebaseEventHelper.SendAnalytics(FirebaseEvent.SL_DeleteList, data);
			}
			catch (Exception ex)
			{
				ErrorHelper.ReportError(ex, false, attributeName: "DeleteShoppingList");
			}

			// The delete result is returned without touching the cached modified date.
			return await restService.DeleteShoppingList(shoppingListId);
		}

		/// <summary>
		/// Rename overload: the event records both the new name and existingShoppingListName,
		/// tagged with type "Name Edit".
		/// </summary>
		public async Task<bool> UpdateShoppingList(ShoppingList shoppingList, string existingShoppingListName)
		{
			var success = false;

            try
            {
				var data = new Dictionary<string, string>
				{
					{ "type", "Name Edit" },
					{ "listname", shoppingList.Name},
					{ "oldlistname", existingShoppingListName},
					{ "list_ID", shoppingList.Id.ToString() },
					{ "crc_ID", CustomerInfoHelper.Instance.GetCustomerCRCNumber() },
					{ "member_ID", CustomerInfoHelper.Instance.GetCustomerMemberId() },
					{ "store_ID", CustomerInfoHelper.Instance.GetCustomerStoreId() }
				};

				FirebaseEventHelper.SendAnalytics(FirebaseEvent.SL_UpdateList, data);
			}
			catch (Exception ex)
			{
				ErrorHelper.ReportError(ex, false, attributeName: "UpdateShoppingList");
			}
			// The REST update runs whether or not the event was sent, and only a true result
			// stamps the list's modified date.
			success = await restService.UpdateShoppingList(shoppingList);
			UpdateListModifiedDateInCache(shoppingList.Id.ToString(), success);

			return success;
		}

		/// <summary>
		/// Overload without the old name; it sends the same SL_UpdateList event, carrying the list
		/// ID but no list names.
		/// </summary>
		public async Task<bool> UpdateShoppingList(ShoppingList shoppingList)
		{				
			var success = false;

			try
			{
				var data = new Dictionary<string, string>
				{
					{ "type", "ProductAdd" },
					{"list_ID", shoppingList.Id.ToString()},
					{ "crc_ID", CustomerInfoHelper.Instance.GetCustomerCRCNumber() },
					{ "member_ID", CustomerInfoHelper.Instance.GetCustomerMemberId() },
					{ "store_ID", CustomerInfoHelper.Instance.GetCustomerStoreId() }
				};

				FirebaseEventHelper.SendAnalytics(FirebaseEvent.SL_UpdateList, data);
			}
			catch (Exception ex)
			{
				ErrorHelper.ReportError(ex, false, attributeName: "UpdateShoppingList");
			}
			success = await restService.UpdateShoppingList(shoppingList);
			UpdateListModifiedDateInCache(shoppingList.Id.ToString(), success);

			return success;
		}

		/// <summary>
		/// Shared by every method that changes a list or its products. A true result sets that
		/// list's cache entry to DateTime.Now (local time), and false leaves the earlier value. For
		/// example, a failed AddProduct keeps the timestamp from the last successful change.
		/// </summary>
		private void UpdateListModifiedDateInCache(string shoppingListId, bool success)
        {
			if (success)
			{
				sslCachingService.AddOrUpdateListModifiedDateInCache(shoppingListId, DateTime.Now);
			}
		}

        /// <summary>
        /// Sends the whole products list in one REST call keyed by the list ID; the event carries
        /// the list name but no fields for individual products.
        /// </summary>
        public async Task<bool> AddMultipleProductsToShoppingList(ShoppingList shoppingList, List<Product> products)
		{
			var success = false;
			try
			{
				var data = new Dictionary<string, string>
				{
					{ "type", "ProductAdd" },
					{ "listname", shoppingList.Name },
					{"list_ID", shoppingList.Id.ToString()},
					{ "crc_ID", CustomerInfoHelper.Instance.GetCustomerCRCNumber() },
					{ "member_ID", CustomerInfoHelper.Instance.GetCustomerMemberId() },
					{ "store_ID", CustomerInfoHelper.Instance.GetCustomerStoreId() }
				};

				FirebaseEventHelper.SendAnalytics(FirebaseEvent.SL_UpdateList, data);
			}
			catch (Exception ex)
			{
				ErrorHelper.ReportError(ex, false, attributeName: "AddMultipleProductsToShoppingList");
			}

			// A null shoppingList throws inside the analytics try and is only reported there, but
			// then throws again on shoppingList.Id here, and that exception reaches the caller.
			success = await restService.AddMultipleProductsToShoppingList(shoppingList.Id.ToString(), products);
			UpdateListModifiedDateInCache(shoppingList.Id.ToString(), success);

			return success;
		}

		/// <summary>
		/// Same flow and event payload as AddMultipleProductsToShoppingList, but calls the REST
		/// update method for the products.
		/// </summary>
		public async Task<bool> UpdateMultipleProductsToShoppingList(ShoppingList shoppingList, List<Product> products)
		{
			var success = false;
			try
			{
				var data = new Dictionary<string, string>
				{
					{ "type", "ProductAdd" },
					{ "listname", shoppingList.Name },
					{"list_ID", shoppingList.Id.ToString()},
					{ "crc_ID", CustomerInfoHelper.Instance.GetCustomerCRCNumber() },
					{ "member_ID", CustomerInfoHelper.Instance.GetCustomerMemberId() },
					{ "store_ID", CustomerInfoHelper.Instance.GetCustomerStoreId() }
				};

				FirebaseEventHelper.SendAnalytics(FirebaseEvent.SL_UpdateList, data);
			}
			catch (Exception ex)
			{
				ErrorHelper.ReportError(ex, false, attributeName: "UpdateMultipleProductsToShoppingList");
			}
			success = await restService.UpdateMultipleProductsToShoppingList(shoppingList.Id.ToString(), products);
			UpdateListModifiedDateInCache(shoppingList.Id.ToString(), success);

			return success;
		}

		/// <summary>
		/// Pure pass-through, with no analytics and no cache stamp.
		/// </summary>
		public async Task<bool> Sync()
		{
			return await restService.Sync();
		}

		/// <summary>
		/// ProductUpdateAnalyticsSend picks the event from type. The list is stamped only if
		/// RestServices returns true, and a failed event never blocks the update.
		/// </summary>
		public async Task<bool> UpdateProduct(string shopingListId, Product product, string oldValue, ProductUpdateType type)
		{
			var success = false;
			try
			{
				ProductUpdateAnalyticsSend(product, oldValue, type);
			}
			catch (Exception ex)
			{
				ErrorHelper.ReportError(ex, false, attributeName: "UpdateProduct");
			}
			success = await restService.UpdateProduct(shopingListId, product);
			UpdateListModifiedDateInCache(shopingListId, success);

			return success;
		}

		/// <summary>
		/// Each handled ProductUpdateType maps to one event name and payload, and any other value
		/// falls to default and sends nothing. oldValue is read only for Category, Quantity and
		/// AddNote. Exceptions here, such as from a null product, are caught by UpdateProduct's
		/// try.
		/// </summary>
		private void ProductUpdateAnalyticsSend(Product product, string oldValue, ProductUpdateType type)
		{
			switch (type)
			{
				case ProductUpdateType.Generic:
					var data0 = new Dictionary<string, string>
					{
						{ "product_Name", product.EnrichedDescription},
						{ "crc_ID", CustomerInfoHelper.Instance.GetCustomerCRCNumber() },
						{ "member_ID", CustomerInfoHelper.Instance.GetCustomerMemberId() },
						{ "store_ID", CustomerInfoHelper.Instance.GetCustomerStoreId() }
					};

					FirebaseEventHelper.SendAnalytics(FirebaseEvent.SL_ProductUpdate, data0);
					return;
				// Category changes name the product by TagLine1 rather than EnrichedDescription,
				// and pair CatDesc with the previous category passed in oldValue.
				case ProductUpdateType.Category:

					var data1 = new Dictionary<string, string>
						{
							{ "product_Name", product.TagLine1},
							{ "product_Category", product.CatDesc},
							{ "oldproduct_Category", oldValue},
							{ "product_AdHoc", product.IsAdhoc.ToString()},
							{ "crc_ID", CustomerInfoHelper.Instance.GetCustomerCRCNumber() },
							{ "member_ID", CustomerInfoHelper.Instance.GetCustomerMemberId() },
							{ "store_ID", CustomerInfoHelper.Instance.GetCustomerStoreId() }
						};

					FirebaseEventHelper.SendAnalytics(FirebaseEvent.SL_GenericCategoryChange, data1);
					return;
				// Quantities are sent as strings beside oldValue, e.g. "3" with
				// oldproduct_Quantity "2" when a count goes from 2 to 3.
				case ProductUpdateType.Quantity:
					var data2 = new Dictionary<string, string>
					{
						{ "product_WDCode", product.ProductWDCode.ToString()},
						{ "product_UPC", product.PrimaryUPC},
						{ "product_Name", product.EnrichedDescription},
						{ "product_Quantity", product.Quantity.ToString()},
						{ "oldproduct_Quantity", oldValue},
						{ "product_AdHoc", product.IsAdhoc.ToString()},
						{ "crc_ID", CustomerInfoHelper.Instance.GetCustomerCRCNumber() },
						{ "member_ID", CustomerInfoHelper.Instance.GetCustomerMemberId() },
						{ "store_ID", CustomerInfoHelper.Instance.GetCustomerStoreId() }
					};

					FirebaseEventHelper.SendAnalytics(FirebaseEvent.SL_ItemQuantityChanged, data2);
					return;
				// The note event pairs the current Notes with the previous text passed in
				// oldValue.
				case ProductUpdateType.AddNote:
					var data3 = new Dictionary<string, string>
					{
						{ "product_WDCode", product.ProductWDCode.ToString()},
						{ "product_UPC", product.PrimaryUPC},
						{ "product_Name", product.EnrichedDescription},
						{ "product_Note", product.Notes},
						{ "oldproduct_Note", oldValue},
						{ "product_AdHoc", product.IsAdhoc.ToString()},
						{ "crc_ID", CustomerInfoHelper.Instance.GetCustomerCRCNumber() },
						{ "member_ID", CustomerInfoHelper.Instance.GetCustomerMemberId() },
						{ "store_ID", CustomerInfoHelper.Instance.GetCustomerStoreId() }
					};

					FirebaseEventHelper.SendAnalytics(FirebaseEvent.SL_AddNote, data3);
					return;
				// A removal sends product identifiers only, with no old value.
				case ProductUpdateType.Removed:
					var data4 = new Dictionary<string, string>
					{
						{ "product_WDCode", product.ProductWDCode.ToString()},
						{ "product_UPC", product.PrimaryUPC},
						{ "product_Name", product.EnrichedDescription},
						{ "product_AdHoc", product.IsAdhoc.ToString()},
						{ "crc_ID", CustomerInfoHelper.Instance.GetCustomerCRCNumber() },
						{ "member_ID", CustomerInfoHelper.Instance.GetCustomerMemberId() },
						{ "store_ID", CustomerInfoHelper.Instance.GetCustomerStoreId() }
					};

					FirebaseEventHelper.SendAnalytics(FirebaseEvent.SL_ProductRemoved, data4);
					return;
				default:
					break;
			}
		}

		public async Task<List<Product>> GetProducts(string shoppingListId)
		{
			return await restService.GetProducts(shoppingListId);
		}

		/// <summary>
		/// Only the first product feeds the event. An empty list makes favoriteproducts[0] throw
		/// ArgumentOutOfRangeException, which is caught and reported, and the REST call below still
		/// receives the whole list.
		/// </summary>
		public async Task<bool> AddFavorite(List<Product> favoriteproducts)
		{
			try
			{
				if(favoriteproducts[0].IsAdhoc)
                {
					var data = new Dictionary<string, string>
					{
							{ "favorited_WDCode", favoriteproducts[0].ProductWDCode.ToString()},
							{ "favorited_UPC", favoriteproducts[0].PrimaryUPC.ToString()},
							{ "favorited_Name", favoriteproducts[0].EnrichedDescription},
							{ "crc_ID", CustomerInfoHelper.Instance.GetCustomerCRCNumber() },
							{ "member_ID", CustomerInfoHelper.Instance.GetCustomerMemberId() },
							{ "store_ID", CustomerInfoHelper.Instance.GetCustomerStoreId() }
						};

					FirebaseEventHelper.SendAnalytics(FirebaseEvent.SL_AddFavorite, data);
				}
				else
                {
					var data = new Dictionary<string, string>
					{
						{ "favorited_WDCode", favoriteproducts[0].ProductWDCode.ToString()},
						{ "favorited_UPC", favoriteproducts[0].PrimaryUPC.ToString()},
						{ "favorited_Name", favoriteproducts[0].EnrichedDescription},
						{ "crc_ID", CustomerInfoHelper.Instance.GetCustomerCRCNumber() },
						{ "member_ID", CustomerInfoHelper.Instance.GetCustomerMemberId() },
						{ "store_ID", CustomerInfoHelper.Instance.GetCustomerStoreId() }
					};

					FirebaseEventHelper.SendAnalytics(FirebaseEvent.SL_AddFavorite, data);
				}
			}
			catch (Exception ex)
			{
				ErrorHelper.ReportError(ex, false, attributeName: "AddFavorite");
			}

			return await restService.AddFavorite(favoriteproducts);
		}

		public async Task<List<Favorite>> GetFavorites()
		{
			return await restService.GetFavorites();
		}

		public async Task<bool> RemoveFavorite(string favoriteId)
		{
			return await restService.RemoveFavorite(favoriteId);
		}

		public async Task<bool> RemoveFavorites(List<string> favoriteIds)
		{
			return await restService.RemoveFavorites(favoriteIds);
		}

		/// <summary>
		/// Adhoc products send only name, quantity and product_AdHoc "true". Catalog products also
		/// send WDCode and UPC, with "false".
		/// </summary>
		public async Task<bool> AddProduct(Product product, string shoppingListId)
		{
			try
			{
				if (product.IsAdhoc)
				{
					var data = new Dictionary<string, string>
					{
						{ "product_Name", product.EnrichedDescription},
						{ "product_Quantity", product.Quantity.ToString()},
						{ "product_AdHoc", "true"},
						{ "crc_ID", CustomerInfoHelper.Instance.GetCustomerCRCNumber() },
						{ "member_ID", CustomerInfoHelper.Instance.GetCustomerMemberId() },
						{ "store_ID", CustomerInfoHelper.Instance.GetCustomerStoreId() }
					};

					FirebaseEventHelper.SendAnalytics(FirebaseEvent.SL_AddItem, data);
				}
				else
				{
					var data = new Dictionary<string, string>
						{
							{ "product_WDCode", product.ProductWDCode.ToString()},
							{ "product_UPC", product.PrimaryUPC.ToString()},
							{ "product_Name", product.EnrichedDescription},
							{ "product_Quantity", product.Quantity.ToString()},
							{ "product_AdHoc", "false"},
							{ "crc_ID", CustomerInfoHelper.Instance.GetCustomerCRCNumber() },
							{ "member_ID", CustomerInfoHelper.Instance.GetCustomerMemberId() },
							{ "store_ID", CustomerInfoHelper.Instance.GetCustomerStoreId() }
						};

					FirebaseEventHelper.SendAnalytics(FirebaseEvent.SL_AddItem, data);
				}
			}
			catch (Exception ex)
			{
				ErrorHelper.ReportError(ex, false, attributeName: "AddProduct");
			}
			// The cache stamp follows only a true result from the REST add.
			var success = await restService.AddProduct(product, shoppingListId);

			UpdateListModifiedDateInCache(shoppingListId, success);

			return success;
		}

		/// <summary>
		/// Product deletion sends no analytics event; only the cache stamp follows a true result.
		/// </summary>
		public async Task<bool> DeleteProduct(string productId, string shoppingListId)
		{
			var success = await restService.DeleteProduct(productId, shoppingListId);

			UpdateListModifiedDateInCache(shoppingListId, success);

			return success;
		}

		/// <summary>
		/// All productIds go in one call, so a single true or false covers the whole batch, and
		/// only true stamps the list.
		/// </summary>
		public async Task<bool> DeleteProducts(List<string> productIds, string shoppingListId)
		{
			var success = await restService.DeleteProducts(productIds, shoppingListId);

			UpdateListModifiedDateInCache(shoppingListId, success);

			return success;
		}

		/// <summary>
		/// Unwraps the paged search result to its Result list and gives an empty list when Result
		/// is null. GetProductDetailsWithCount calls the same REST method but returns the full
		/// PagedProductSearchResult.
		/// </summary>
		public async Task<List<ProductResult>> GetProductDetails(SearchCriteria searchCriteria)
		{
			var productSearchResult = await restService.GetProductDetails(searchCriteria);

			return productSearchResult.Result ?? new List<ProductResult>();
		}

        public async Task<PagedProductSearchResult> GetProductDetailsWithCount(SearchCriteria searchCriteria)
        {
            return await restService.GetProductDetails(searchCriteria);
        }

        public async Task<List<SSLSettings>> GetSSLSettings()
		{
			return await restService.GetSSLSettings();
		}

		public async Task<Dictionary<int, List<ProductCoupon>>> GetCouponsByWDCodes(List<int> wdCodes)
		{
			return await restService.GetCouponsByWDCodes(wdCodes);
		}

		public async Task<List<PriceType>> GetSSLPriceTypes()
		{
			return await restService.GetSSLPriceTypes();
		}

		public async Task<List<ProductResult>> GetMyUsuals()
		{
			return await restService.GetMyUsuals();
		}

		public async Task<List<ProductResult>> GetMyDeals()
		{
			return await restService.GetMyDeals();
		}

		public async Task<List<ProductResult>> GetProductComplements(int wdCode)
		{
			return await restService.GetProductComplements(wdCode);
		}

		/// <summary>
		/// Calls the same REST method as GetListStarter, but with a null ID.
		/// </summary>
		public async Task<List<ListStarter>> GetListStarters()
		{
			ListStarterResult listStarterResult = await restService.GetListStarters(null);

			try
			{
				if (listStarterResult is not null && listStarterResult.ListStarters is not null)
				{
					var data = new Dictionary<string, string>
						{
							{ "quantityOfLists", listStarterResult.ListStarters.Count.ToString() },
							{ "crc_ID", CustomerInfoHelper.Instance.GetCustomerCRCNumber() },
							{ "member_ID", CustomerInfoHelper.Instance.GetCustomerMemberId() },
							{ "store_ID", CustomerInfoHelper.Instance.GetCustomerStoreId() }
						};

				}
			}
			catch (Exception ex)
			{
				ErrorHelper.ReportError(ex, false, attributeName: "GetListStarters");
			}
			// Only a null result becomes an empty list; a non-null result returns its ListStarters
			// as it stands.
			return listStarterResult != null ? listStarterResult.ListStarters : new List<ListStarter>();
		}

		/// <summary>
		/// Requests starters for listStarterID and returns the first one. It returns null when the
		/// result or its list is null, or when the list is empty.
		/// </summary>
		public async Task<ListStarter> GetListStarter(string listStarterID)
		{

			ListStarterResult listStarterResult = await restService.GetListStarters(listStarterID);

			try
			{
				if (listStarterResult is not null && listStarterResult.ListStarters is not null)
				{
					var data = new Dictionary<string, string>
						{
							{ "quantityOfLists", listStarterResult.ListStarters.Count.ToString() },
							{ "crc_ID", CustomerInfoHelper.Instance.GetCustomerCRCNumber() },
							{ "member_ID", CustomerInfoHelper.Instance.GetCustomerMemberId() },
							{ "store_ID", CustomerInfoHelper.Instance.GetCustomerStoreId() }
						};

				}
			}
			catch (Exception ex)
			{
				ErrorHelper.ReportError(ex, false, attributeName: "GetListStarter");
			}
			return listStarterResult?.ListStarters != null ? listStarterResult.ListStarters.FirstOrDefault() : null;
		}

		public async Task<List<Product>> GetListStarterDetails(string listStarterId)
		{
			return await restService.GetListStarterDetails(listStarterId);
		}

		public async Task<List<PromoBannerModel>> GetCustomerRewardPromotions()
		{
			var response = await restService.GetCustomerRewardPromotions();
			// A null response or one with IsSuccess false yields an empty list, as does a
			// successful response with a null ListRewardPromo, so this method never returns null.
			if (response != null && response.IsSuccess)
			{
				return response.ListRewardPromo ?? new List<PromoBannerModel>();
			}

			return new List<PromoBannerModel>();
		}
	}
}
