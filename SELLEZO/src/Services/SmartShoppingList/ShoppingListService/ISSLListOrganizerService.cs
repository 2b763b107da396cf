/*
 * Async operations on shopping lists, their products and favorites, plus product search, settings,
 * price types, coupons, suggestions such as usuals, deals and complements, list starters and
 * reward promotions. Each write call returns a Task of bool, and reads return the items themselves
 * or lists of them. Sync takes no arguments and also returns a bool.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using SELLEZO.Enums;
using SELLEZO.Models.ListStarters;
using SELLEZO.Models.SmartShoppingList;
using SELLEZO.Models.SmartShoppingList.ProductSearch;
using SELLEZO.Data;

namespace SELLEZO.Services.SmartShoppingList.ShoppingListService
{
    public interface ISSLListOrganizerService
	{
		Task<List<ShoppingList>> GetShoppingLists();

		Task<bool> CreateShoppingList(ShoppingList shoppingList);

        /// <summary>
        /// This overload also takes the list's existing name alongside the updated list.
        /// </summary>
        Task<bool> UpdateShoppingList(ShoppingList shoppingList, string existingShoppingListName);
        Task<bool> UpdateShoppingList(ShoppingList shoppingList);

		Task<bool> DeleteShoppingList(string shoppingListId);

		Task<bool> AddMultipleProductsToShoppingList(ShoppingList shoppingList, List<Product> products);

        Task<bool> UpdateMultipleProductsToShoppingList(ShoppingList shoppingList, List<Product> products);

        Task<bool> Sync();

		/// <summary>
		/// Takes the product's previous value as a string together with a ProductUpdateType, and
		/// the list id first.
		/// </summary>
		Task<bool> UpdateProduct(string shopingListId, Product product, string oldValue, ProductUpdateType type);

		Task<List<Product>> GetProducts(string shoppingListId);

		/// <summary>
		/// Favorites are added as products, while removal below goes by favorite id, for one or for
		/// many.
		/// </summary>
		Task<bool> AddFavorite(List<Product> favoriteproducts);

		Task<List<Favorite>> GetFavorites();

		Task<bool> RemoveFavorite(string favoriteId);

		Task<bool> RemoveFavorites(List<string> favoriteIds);

		Task<bool> AddProduct(Product product, string shoppingListId);

		Task<bool> DeleteProduct(string productId, string shoppingListId);

        Task<bool> DeleteProducts(List<string> productIds, string shoppingListId);

        Task<List<ProductResult>> GetProductDetails(SearchCriteria searchCriteria);

        /// <summary>
        /// Same search input as GetProductDetails, but returns a PagedProductSearchResult instead
        /// of a plain list.
        /// </summary>
        Task<PagedProductSearchResult> GetProductDetailsWithCount(SearchCriteria searchCriteria);

        Task<List<SSLSettings>> GetSSLSettings();

		/// <summary>
		/// Takes int DALMEVIA codes and returns a dictionary keyed by int, each entry holding a
		/// coupon list.
		/// </summary>
		Task<Dictionary<int,List<ProductCoupon>>> GetCouponsByWDCodes(List<int> wdCodes);

        Task<List<PriceType>> GetSSLPriceTypes();

        Task<List<ProductResult>> GetMyUsuals();

        Task<List<ProductResult>> GetMyDeals();
       
        /// <summary>
        /// Takes a single int code, where GetCouponsByWDCodes takes a list of them.
        /// </summary>
        Task<List<ProductResult>> GetProductComplements(int wdCode);
        Task<List<ListStarter>> GetListStarters();
        /// <summary>
        /// Both this and the next call take a list starter id; this returns the starter, the next
        /// returns its products.
        /// </summary>
        Task<ListStarter> GetListStarter(string listStarterID);
        Task<List<Product>> GetListStarterDetails(string listStarterId);       
        Task<List<PromoBannerModel>> GetCustomerRewardPromotions();
    }
}
