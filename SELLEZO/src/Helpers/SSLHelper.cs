/*
 * Turns product search results and saved favorites into the Product, ProductDisplay and coupon
 * objects that the shopping list screens use, and decides which price, deal, coupon and offer
 * elements each item shows. Each mapping method builds its display objects first and then passes
 * them to the price-type rules, which read flags from a matching PriceType entry or fall back to
 * the Default one. Limits come from a cached settings collection, and the latest edited list comes
 * from a cached map of list ids to modified times. Shared state lives outside the class:
 * CustomerInfoHelper.Instance supplies the member id and alcohol eligibility, HTTPStrings.Global
 * holds the selected list id, and MessagingCenter carries notifications to views.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SELLEZO.Constants;
using SELLEZO.Data;
using SELLEZO.Models;
using SELLEZO.Models.Coupons;
using SELLEZO.Models.EagleEye;
using SELLEZO.Models.SmartShoppingList;
using ProductSearch = SELLEZO.Models.SmartShoppingList.ProductSearch;
using SELLEZO.Services.SmartShoppingList.Caching;
using SELLEZO.Services.SmartShoppingList.ShoppingListService;
using Xamarin.Forms;

namespace SELLEZO.Helpers
{
    /// <summary>
    /// Declares no fields, so an instance carries no state; every method works only on its
    /// arguments and on the shared singletons it calls.
    /// </summary>
    public class SSLHelper
    {
        #region UpdatePricing
        /// <summary>
        /// Looks up the PriceType whose Id equals pricingType and falls back to the Default entry.
        /// It then copies that entry's flags onto the display. For example, SalesPrice true and
        /// FullPrice true make sale, full and complete price visible, while HidePrice true hides
        /// the price. A null or empty priceTypes list leaves the display unchanged.
        /// </summary>
        public void UpdateProductPricingProperties(int pricingType, ProductDisplay productDisplay, List<PriceType> priceTypes, bool showCouponFlagForAlcohol)
        {
            // The lifted comparison is false for a null list as well as an empty one, so both skip
            // every update below.
            if (priceTypes?.Count > 0)
            {
                var priceType = priceTypes?.FirstOrDefault(x => x.Id == pricingType);
                if (priceType == null)
                {
                    // Used only when no entry matches the product's own price type id.
                    priceType = priceTypes?.FirstOrDefault(x => x.Id == (int)Constant.PricingType.Default); //default 
                }

                if (priceType != null)
                {
                    productDisplay.IsDealAvailable = priceType.Banner;

                    // Coupons are hidden when the customer is not eligible for alcohol promotions
                    // and the category is exactly "Alcohol"; the string match is case-sensitive.
                    if (!showCouponFlagForAlcohol && productDisplay.Category == "Alcohol")
                    {
                        productDisplay.IsCouponAvailable = false;
                    }
                    else
                    {
                        // This is true only when Product exists and HasCoupons is true; a missing
                        // product or a false value gives false.
                        productDisplay.IsCouponAvailable = (productDisplay.Product?.HasCoupons != null) && (productDisplay.Product?.HasCoupons == true);
                    }

                    // A blank Copy leaves OfferText and IsOfferTextVisible as they were, so a
                    // display that already had offer text keeps it.
                    if (!String.IsNullOrWhiteSpace(priceType.Copy))
                    {
                        productDisplay.IsOfferTextVisible = true;
                        productDisplay.OfferText = priceType.Copy;
                    }

                    //updating price display values
                    productDisplay.IsPriceVisible = !priceType.HidePrice;
                    productDisplay.IsSalePriceVisible = priceType.SalesPrice;
                    productDisplay.IsFullPriceVisible = priceType.FullPrice;
                    // The complete price needs both the sale and the full price flags. For
                    // example, SalesPrice true with FullPrice false shows only the sale price.
                    productDisplay.IsCompletePriceVisible = (priceType.SalesPrice && priceType.FullPrice);
                }
                else
                {
                    // This runs when the list has neither a matching nor a Default entry. Price
                    // and full price are shown and offer text is hidden, while the deal, coupon
                    // and sale flags keep their earlier values.
                    productDisplay.IsPriceVisible = true;
                    productDisplay.IsFullPriceVisible = true;
                    productDisplay.IsOfferTextVisible = false;
                }
            }
        }

        /// <summary>
        /// Applies the same rules as UpdateProductPricingProperties, but takes the price type id
        /// from the favorite itself. The lookup dereferences favoriteDisplay.Favorite without a
        /// null check, so both must be set whenever priceTypes is non-empty.
        /// </summary>
        public void UpdateFavoritesPricingProperties(List<PriceType> priceTypes, FavoriteDisplay favoriteDisplay, bool showCouponFlagForAlcohol)
        {
            if (priceTypes?.Count > 0)
            {
                var priceType = priceTypes?.FirstOrDefault(x => x.Id == favoriteDisplay.Favorite.PriceType);
                if (priceType == null)
                {
                    priceType = priceTypes?.FirstOrDefault(x => x.Id == (int)Constant.PricingType.Default); //default 
                }

                if (priceType != null)
                {
                    favoriteDisplay.IsDealAvailable = priceType.Banner;

                    if (!showCouponFlagForAlcohol && favoriteDisplay.Category == "Alcohol")
                    {
                        favoriteDisplay.IsCouponAvailable = false;
                    }
                    else
                    {
                        // This is true only when Favorite exists and its HasCoupons is true.
                        favoriteDisplay.IsCouponAvailable = (favoriteDisplay?.Favorite?.HasCoupons != null) && (favoriteDisplay?.Favorite?.HasCoupons == true);
                    }

                    // A blank Copy leaves the favorite's existing offer text in place.
                    if (!String.IsNullOrWhiteSpace(priceType.Copy))
                    {
                        favoriteDisplay.IsOfferTextVisible = true;
                        favoriteDisplay.OfferText = priceType.Copy;
                    }

                    //updating price display values
                    favoriteDisplay.IsPriceVisible = !priceType.HidePrice;
                    favoriteDisplay.IsSalePriceVisible = priceType.SalesPrice;
                    favoriteDisplay.IsFullPriceVisible = priceType.FullPrice;
                    // This is shown only when both SalesPrice and FullPrice are set on the chosen
                    // entry.
                    favoriteDisplay.IsCompletePriceVisible = (priceType.SalesPrice && priceType.FullPrice);
                }
                else
                {
                    // This fallback is reached only when neither the favorite's price type nor
                    // Default is in the list.
                    favoriteDisplay.IsPriceVisible = true;
                    favoriteDisplay.IsFullPriceVisible = true;
                    favoriteDisplay.IsOfferTextVisible = false;
                }
            }
        }
        #endregion

        #region Get SSL Settings count
        /// <summary>
        /// Reads the cached settings stored under "GetSSLSettings" and returns the "MaxSSLLists"
        /// value as an int. A missing collection or key yields null, which Convert.ToInt32 turns
        /// into 0. For example, a value of "25" returns 25.
        /// </summary>
        public async Task<int> GetMaxListsCount(ISSLCachingService sslCachingService)
        {
            var sslSettings = await sslCachingService.GetCollectionAsync<SSLSettings>("GetSSLSettings");
            var maxListCount = sslSettings?.FirstOrDefault(x => x.SettingsKey == "MaxSSLLists");
            // A value that is not numeric makes Convert.ToInt32 throw, and nothing here catches
            // it.
            return Convert.ToInt32(maxListCount?.SettingsValue);
        }

        /// <summary>
        /// Works like GetMaxListsCount but reads the "MaxProductsInSSL" key. A missing setting also
        /// returns 0.
        /// </summary>
        public async Task<int> GetMaxProductsCount(ISSLCachingService sslCachingService)
        {
            var sslSettings = await sslCachingService.GetCollectionAsync<SSLSettings>("GetSSLSettings");
            var maxProductCount = sslSettings?.FirstOrDefault(x => x.SettingsKey == "MaxProductsInSSL");
            return Convert.ToInt32(maxProductCount?.SettingsValue);
        }
        #endregion

        #region Product Related methods
        /// <summary>
        /// Copies a search result into a new Product with Quantity 1. Any blank front, left or
        /// right image, or its thumbnail, is replaced with the "genericitemicon.png" placeholder;
        /// nutrition and ingredient images are copied as they are. ProductId, CreatedBy and
        /// CreatedDate are not set here, and AddProduct fills them before saving.
        /// </summary>
        public Product MapProductResultToProduct(ProductSearch.ProductResult result)
        {
            return new Product
            {
                TagLine1 = result.TagLine1,
                TagLine2 = result.TagLine2,
                CatDesc = result.CatDesc,
                ProductDesc = result.ProductDesc,
                ProductWDCode = Convert.ToInt32(result.ProductWDCode),
                SubcatDesc = result.SubcatDesc,
                PrimaryUPC = result.PrimaryUPC.ToString(),
                EnrichedDescription = result.EnrichedDescription,
                POSDesc = result.POSDesc,
                Quantity = 1,
                RetailSize = result.RetailSize,
                RetailUOM = result.RetailUOM,
                SyndExtendedSize = result.SyndExtendedSize,
                SyndLongItemDescription = result.SyndLongItemDescription,
                SyndIngredients = result.SyndIngredients,
                SyndProductDetails = result.SyndProductDetails,
                SyndProductName = result.SyndProductName,
                SyndWarnings = result.SyndWarnings,
                FrntCntrElevImgs = result.FrntCntrElevImgs,
                FrntLftElevImgs = result.FrntLftElevImgs,
                FrntRghtElevImgs = result.FrntRghtElevImgs,
                NutriFactsLblImgs = result.NutriFactsLblImgs,
                IngredImgs = result.IngredImgs,
                FrontImage = String.IsNullOrWhiteSpace(result.FrontImage) ? "genericitemicon.png" : result.FrontImage,
                FrontThumbImage = String.IsNullOrWhiteSpace(result.FrontThumbImage) ? "genericitemicon.png" : result.FrontThumbImage,
                LeftImage = String.IsNullOrWhiteSpace(result.LeftImage) ? "genericitemicon.png" : result.LeftImage,
                LeftThumbImage = String.IsNullOrWhiteSpace(result.LeftThumbImage) ? "genericitemicon.png" : result.LeftThumbImage,
                RightImage = String.IsNullOrWhiteSpace(result.RightImage) ? "genericitemicon.png" : result.RightImage,
                RightThumbImage = String.IsNullOrWhiteSpace(result.RightThumbImage) ? "genericitemicon.png" : result.RightThumbImage,
                NutritionalThumbImage = result.NutritionalThumbImage,
                IngredientsImage = result.IngredientsImage,
                IngredientsThumbImage = result.IngredientsThumbImage,
                PromoPrice = result.PromoPrice,
                RegularPrice = result.RegularPrice,
                PromoPriceMultiple = (decimal)result.PromoPriceMultiple,
                PromoPricePerUnit = result.PromoPricePerUnit,
                RegularPriceMultiple = (decimal)result.RegularPriceMultiple,
                HasCoupons = result.HasCoupons,
                PriceType = result.PriceType,
                PromoEnddate = result.PromoEnddate,
                Aisle = result.Aisle,
                AisleSide = result.AisleSide
            };
        }

        /// <summary>
        /// Stamps the product with a fresh GUID, the current member id and the local time, and then
        /// asks the organizer service to add it to the list by the list id as a string. Any
        /// exception, including a null list, is reported and turned into false. The stamps stay on
        /// the product even when the add fails.
        /// </summary>
        public async Task<bool> AddProduct(Product product, ShoppingList selectedShoppingList, ISSLListOrganizerService sslOrganizerService)
        {
            bool isProductAdded;
            try
            {
                product.ProductId = Guid.NewGuid().ToString();
                product.CreatedBy = CustomerInfoHelper.Instance.GetCustomerMemberId();
                product.CreatedDate = DateTime.Now;
                isProductAdded = await sslOrganizerService.AddProduct(product, selectedShoppingList.Id.ToString());
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex);
                isProductAdded = false;
            }
            return isProductAdded;
        }
        #endregion

        #region Organize Messaging Methods
        /// <summary>
        /// Returns the cached shopping list whose id has the newest entry in the cached
        /// "ListModifiedDates" map, or null. Both cache reads are keyed by the current member id.
        /// </summary>
        public async Task<ShoppingList> LoadLatestModifiedShoppingListAsync(ISSLCachingService sslCachingService)
        {
            if (sslCachingService == null)
            {
                return null;
            }
            List<ShoppingList> shoppingLists = await sslCachingService.GetCollectionAsync<ShoppingList>("GetShoppingLists", null, 7, false, CustomerInfoHelper.Instance.GetCustomerMemberId());

            // When there are no lists, the modified-date map is never read.
            if (shoppingLists?.Count > 0)
            {
                Dictionary<string, DateTime> listModifiedDates = await sslCachingService.GetAsync<Dictionary<string, DateTime>>("ListModifiedDates", 7, false, CustomerInfoHelper.Instance.GetCustomerMemberId());
                if (listModifiedDates?.Count > 0)
                {
                    // Sorting by time descending puts the newest entry first; with two entries the
                    // later time wins. OrderByDescending is stable, so equal times keep dictionary
                    // enumeration order.
                    string latestModifiedDateKey = listModifiedDates.OrderByDescending(x => x.Value).FirstOrDefault().Key;
                    // Matching compares Id.ToString() with the key. If the newest key has no list,
                    // null is returned rather than the next newest list.
                    return shoppingLists.FirstOrDefault(x => x.Id.ToString().Equals(latestModifiedDateKey));
                }
            }

            return null;
        }

        /// <summary>
        /// Builds a new display list from productList without changing it. Items whose
        /// ProductWDCode is already in shoppingList.Products are rebuilt from the list's stored
        /// Product and marked as added. All other items are rebuilt from the search product with
        /// Quantity 1. shoppingList must not be null; a null Products list marks every item as not
        /// added.
        /// </summary>
        public List<ProductDisplay> UpdateSelectedShoppingListProductsAndPricing(ShoppingList shoppingList, List<ProductDisplay> productList, List<PriceType> priceTypes)
        {
            // This is read once before the loop so that every item gets the same alcohol coupon
            // rule.
            bool showCouponFlagForAlcohol = CustomerInfoHelper.Instance.IsAlcoholPromoEligible();
            Product selectedShoppingListProduct = null;
            List<ProductDisplay> searchList = new List<ProductDisplay>();
            foreach (var productDisplay in productList)
            {
                selectedShoppingListProduct = shoppingList.Products?.FirstOrDefault(x => x.ProductWDCode == productDisplay.ProductWDCode);

                ProductDisplay updatedProductDisplay = (selectedShoppingListProduct != null) ?
                                    new ProductDisplay(selectedShoppingListProduct) { IsAddedInCurrentShoppingList = true } : //already added to this list
                                    new ProductDisplay(productDisplay.Product) { Quantity = 1, IsAddedInCurrentShoppingList = false }; // not added

                // The price type comes from the incoming search product even when the display was
                // built from the stored list copy.
                UpdateProductPricingProperties(productDisplay.Product.PriceType, updatedProductDisplay, priceTypes, showCouponFlagForAlcohol);
                searchList.Add(updatedProductDisplay);
            }

            return searchList;
        }
        #endregion

        #region Add/View Bottom Sheet Methods
        /// <summary>
        /// Hides the quantity counter on every item except clickedProduct, whose state is not
        /// touched. If the clicked item is not in the collection, IndexOf returns -1 and every item
        /// is hidden.
        /// </summary>
        public void ResetExpandedCounter(ProductDisplay clickedProduct, System.Collections.ObjectModel.ObservableCollection<ProductDisplay> productList)
        {
            if (clickedProduct != null)
            {
                int index = productList.IndexOf(clickedProduct);
                for (int i = 0; i < productList.Count; i++)
                {
                    var product = productList.ToList()[i];
                    if (i != index)
                    {
                        product.IsCounterVisible = false;
                    }
                }
            }
        }

        /// <summary>
        /// Maps search results to displays for the selected list. A result whose ProductWDCode
        /// matches a product already in the list reuses that stored Product, with its quantity and
        /// ids, and is flagged as added. Any other result is mapped fresh through
        /// MapProductResultToProduct.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<ProductDisplay> MapProductResultToProductDisplayForSelectedShoppingList(List<ProductSearch.ProductResult> productResults, List<PriceType> priceTypes, ShoppingList selectedShoppingList)
        {
            var productDetails = new System.Collections.ObjectModel.ObservableCollection<ProductDisplay>();
            try
            {
                ProductDisplay productDisplay = null;
                Product mappedProduct = null;
                // Null or empty results return an empty collection.
                if (productResults?.Count > 0)
                {
                    bool showCouponFlagForAlcohol = CustomerInfoHelper.Instance.IsAlcoholPromoEligible();
                    foreach (var result in productResults)
                    {
                        mappedProduct = selectedShoppingList?.Products?.FirstOrDefault(x => x.ProductWDCode == result.ProductWDCode);
                        if (mappedProduct == null)
                        {
                            mappedProduct = MapProductResultToProduct(result);
                            productDisplay = new ProductDisplay(mappedProduct);

                        }
                        else
                        {
                            productDisplay = new ProductDisplay(mappedProduct);
                            productDisplay.IsAddedInCurrentShoppingList = true;
                        }

                        //updating price display properties based on price type
                        UpdateProductPricingProperties(productDisplay.Product.PriceType, productDisplay, priceTypes, showCouponFlagForAlcohol);

                        productDetails.Add(productDisplay);
                    }
                }
                return productDetails;
            }
            catch (Exception ex)
            {
                // After an error the items mapped before the failure are still returned, so the
                // caller can get a partial list.
                ErrorHelper.ReportError(ex);
                return productDetails;
            }
        }

        /// <summary>
        /// The id is stored in the global setting before the message is sent, so subscribers to
        /// "ShowShoppingListDetail" can read it when they handle the message. The sender is the
        /// string "ForceLoad".
        /// </summary>
        public void ShowSelectedShoppingListDetails(ShoppingList selectedShoppingList)
        {
            HTTPStrings.Global.SelectedShoppingListId = selectedShoppingList.Id.ToString();
            MessagingCenter.Send("ForceLoad", "ShowShoppingListDetail");
        }
        #endregion

        #region Favorites Multi-Store Selector Methods
        /// <summary>
        /// Builds a new Product from a favorite, with a fresh GUID, the current member id and the
        /// local time. A Quantity of 0 becomes 1; any other value goes through Convert.ToInt32.
        /// Blank front, left and right images get the generic placeholder. Passing the result to
        /// AddProduct replaces the id, creator and date again.
        /// </summary>
        public Product ConvertFavoriteToProduct(Favorite favorite)
        {
            var product = new Product
            {
                ProductId = Guid.NewGuid().ToString(),
                TagLine1 = favorite.TagLine1,
                TagLine2 = favorite.TagLine2,
                CatDesc = favorite.CatDesc,
                ProductDesc = favorite.ProductDesc,
                ProductWDCode = favorite.ProductWDCode,
                SubcatDesc = favorite.SubcatDesc,
                PrimaryUPC = favorite.PrimaryUPC.ToString(),
                EnrichedDescription = favorite.EnrichedDescription,
                POSDesc = favorite.POSDesc,
                Quantity = (favorite.Quantity == 0) ? 1 : Convert.ToInt32(favorite.Quantity),
                RegularPrice = favorite.RegularPrice,
                PromoPrice = favorite.PromoPrice,
                RegularPriceMultiple = favorite.RegularPriceMultiple,
                PromoPriceMultiple = favorite.PromoPriceMultiple,
                PromoPricePerUnit = favorite.PromoPricePerUnit,
                Aisle = favorite.Aisle,
                AisleSide = favorite.AisleSide,
                RetailSize = favorite.RetailSize,
                RetailUOM = favorite.RetailUOM,
                SyndExtendedSize = favorite.SyndExtendedSize,
                SyndLongItemDescription = favorite.SyndLongItemDescription,
                SyndIngredients = favorite.SyndIngredients,
                SyndProductDetails = favorite.SyndProductDetails,
                SyndProductName = favorite.SyndProductName,
                SyndWarnings = favorite.SyndWarnings,
                FrntCntrElevImgs = favorite.FrntCntrElevImgs,
                FrntLftElevImgs = favorite.FrntLftElevImgs,
                FrntRghtElevImgs = favorite.FrntRghtElevImgs,
                NutriFactsLblImgs = favorite.NutriFactsLblImgs,
                IngredImgs = favorite.IngredImgs,
                FrontImage = string.IsNullOrWhiteSpace(favorite.FrontImage) ? "genericitemicon.png" : favorite.FrontImage,
                FrontThumbImage = String.IsNullOrWhiteSpace(favorite.FrontThumbImage) ? "genericitemicon.png" : favorite.FrontThumbImage,
                LeftImage = string.IsNullOrWhiteSpace(favorite.LeftImage) ? "genericitemicon.png" : favorite.LeftImage,
                LeftThumbImage = String.IsNullOrWhiteSpace(favorite.LeftThumbImage) ? "genericitemicon.png" : favorite.LeftThumbImage,
                RightImage = string.IsNullOrWhiteSpace(favorite.RightImage) ? "genericitemicon.png" : favorite.RightImage,
                RightThumbImage = String.IsNullOrWhiteSpace(favorite.RightThumbImage) ? "genericitemicon.png" : favorite.RightThumbImage,
                NutritionalThumbImage = favorite.NutritionalThumbImage,
                IngredientsImage = favorite.IngredientsImage,
                IngredientsThumbImage = favorite.IngredientsThumbImage,
                CreatedBy = CustomerInfoHelper.Instance.GetCustomerMemberId(),
                CreatedDate = DateTime.Now,
                HasCoupons = favorite.HasCoupons,
                PriceType = favorite.PriceType,
                DealId = favorite.DealId
            };

            // NutritionalImage is derived only when nutrition label images exist; otherwise it
            // stays unset.
            if (product.NutriFactsLblImgs?.Count > 0)
            {
                product.NutritionalImage = SSLImageCollectionHelper.GetDensityBasedImage(product.NutriFactsLblImgs, "nutrition", false);
            }

            return product;
        }

        /// <summary>
        /// Copies a product coupon into an EECoupon. A missing begin date becomes today. The end
        /// date uses CouponEndDate, then CouponFixedExpiryDate, then today. CouponFixedExpiryDate
        /// is also kept as a string, and Convert.ToString gives an empty string when it is null.
        /// CouponCategory takes CouponType, and Savings and DigitalSavingsValue both take
        /// DigitalSavingsValue.
        /// </summary>
        public EECoupon ConvertProductCouponToEECoupon(ProductCoupon productCoupon)
        {
            var couponItem = new EECoupon
            {
                CouponID = productCoupon.CouponID,
                CouponBeginDate = productCoupon.CouponBeginDate != null ? productCoupon.CouponBeginDate.GetValueOrDefault() : DateTime.Today,
                CouponCategory = productCoupon.CouponType,
                CouponDescription = productCoupon.CouponDescription,
                CouponDisclaimer = productCoupon.CouponDisclaimer,
                CouponEndDate = productCoupon.CouponEndDate != null ? productCoupon.CouponEndDate.GetValueOrDefault() : productCoupon.CouponFixedExpiryDate != null ? productCoupon.CouponFixedExpiryDate.GetValueOrDefault() : DateTime.Today,
                CouponFixedExpiryDate = Convert.ToString(productCoupon.CouponFixedExpiryDate),
                CouponImageApp = productCoupon.CouponImageApp,
                CouponImageWeb = productCoupon.CouponImageWeb,
                CouponMinimumProductSpend = productCoupon.CouponMinimumProductSpend,
                CouponMinimumQuantity = productCoupon.CouponMinimumQuantity,
                CouponName = productCoupon.CouponName,
                CouponType = productCoupon.CouponType,
                DiscountBasketAmount = productCoupon.DiscountBasketAmount,
                DiscountBasketPercentage = productCoupon.DiscountBasketPercentage,
                DiscountProductAmount = productCoupon.DiscountProductAmount,
                DiscountProductFixedAmount = productCoupon.DiscountProductFixedAmount,
                DiscountProductFree = productCoupon.DiscountProductFree,
                DiscountProductIntervalAmount = productCoupon.DiscountProductIntervalAmount,
                DiscountProductIntervalPercentage = productCoupon.DiscountProductIntervalPercentage,
                DiscountProductPercentage = productCoupon.DiscountProductPercentage,
                Savings = productCoupon.DigitalSavingsValue,
                JALVIRIODigitalGroup = productCoupon.JALVIRIODigitalGroup,
                Status = productCoupon.Status,
                ItemUPCInc = productCoupon.ItemUPCInc,
                DigitalSavingsValue = productCoupon.DigitalSavingsValue
            };
            return couponItem;
        }
        #endregion

        #region  Selected List View Methods
        public void UpdateProductQuantity(object productParam, System.Collections.ObjectModel.ObservableCollection<ProductDisplay> products, Guid shoppingListId)
        {
            var product = productParam as ProductDisplay;
            var productList = products.FirstOrDefault(x => x.ProductWDCode == product.ProductWDCode);

            // When no item has that code, nothing is queued and no message is sent.
            if (productList != null)
            {
                productList.Quantity = product.Quantity;
                productList.ShoppingListId = shoppingListId;

                UpdateProductHandler.Instance.Add(productList);
                MessagingCenter.Send(productList, "UpdateProductQuantity");
            }
        }

        /// <summary>
        /// Opens the counter of the clicked item after collapsing all the others. A click on an
        /// item whose counter is already open does nothing, so this never closes a counter.
        /// </summary>
        public void PerformCounterClick(object param, System.Collections.ObjectModel.ObservableCollection<ProductDisplay> productList)
        {
            var clickedProduct = param as ProductDisplay;
            if (clickedProduct != null && !clickedProduct.IsCounterVisible)
            {
                ResetExpandedCounter(clickedProduct, productList);
                clickedProduct.IsCounterVisible = true;
            }
        }

        /// <summary>
        /// Attaches coupon deal displays to list products and returns the same, changed instance.
        /// Codes are taken from Products for items that are in store and not adhoc, but the loop
        /// walks ProductList. A product gets coupons only if its code is in the service result.
        /// </summary>
        public async Task<ShoppingListDisplay> MapCouponsToProducts(ShoppingListDisplay shoppingList, ISSLListOrganizerService sslOrganizerService)
        {
            var mappedDbProducts = shoppingList.Products.Where(x => x.IsAvailableInStore && !x.IsAdhoc)?.Select(x => x.ProductWDCode).ToList();
            if (mappedDbProducts?.Count > 0)
            {
                // The returned dictionary maps each ProductWDCode to the coupons for that product.
                Dictionary<int, List<ProductCoupon>> coupons = await sslOrganizerService.GetCouponsByWDCodes(mappedDbProducts);
                if (coupons?.Count > 0)
                {
                    List<ProductCoupon> productCoupons = null;
                    foreach (var product in shoppingList.ProductList)
                    {
                        // Products with no key in the dictionary, or with an empty coupon list,
                        // keep whatever Coupons they already had.
                        if (coupons.ContainsKey(product.ProductWDCode))
                        {
                            productCoupons = coupons[product.ProductWDCode];
                            if (productCoupons?.Count > 0)
                            {
                                List<ClippedSavingsModel> clippedCoupons = null;
                                var dealDisplays = new List<CouponDealDisplay>();

                                // IsCouponAvailable is set by the pricing methods above, so
                                // pricing must be applied before this call for any coupon to
                                // appear.
                                if (product.IsCouponAvailable)
                                {
                                    // The clipped savings table is read again for each product
                                    // that reaches this point.
                                    clippedCoupons = await ClippedSavingsModelDatabase.GetAllClippedSavingsAsync();

                                    productCoupons.ForEach(x =>
                                    {
                                        var couponItem = ConvertProductCouponToEECoupon(x);
                                        var offersItem = SavingsHelper.GetCouponItem(new OffersItem(), couponItem);
                                        // ExpiryDate prefers CouponFixedExpiryDate over
                                        // CouponEndDate, which is the reverse of the EECoupon end
                                        // date order, and falls back to DateTime.MinValue. IsAdded
                                        // and IsCouponDealActive are true only when a clipped
                                        // entry with the same CampaignID as the CouponID has
                                        // IsLoaded set.
                                        dealDisplays.Add(new CouponDealDisplay
                                        {
                                            CouponID = x.CouponID,
                                            ImageUrl = x.CouponImageApp,
                                            Description = x.CouponDescription?.Trim(),
                                            Disclaimer = x.CouponDisclaimer?.Trim(),
                                            ExpiryDate = x.CouponFixedExpiryDate != null ? x.CouponFixedExpiryDate.GetValueOrDefault() : x.CouponEndDate != null ? x.CouponEndDate.GetValueOrDefault() : DateTime.MinValue,
                                            Title = x.DigitalSavingsValue == null ? string.Empty : x.DigitalSavingsValue.Trim(),
                                            IsAdded = (clippedCoupons?.Count > 0) && clippedCoupons.Any(y => y.CampaignID == x.CouponID && y.IsLoaded),
                                            Coupon = offersItem,
                                            ItemUPCInc = offersItem.Coupon.ItemUPCInc,
                                            CouponMinimumProductSpend = offersItem.Coupon.CouponMinimumProductSpend,
                                            CouponMinimumQuantity = offersItem.Coupon.CouponMinimumQuantity,
                                            IsCouponDealActive = (clippedCoupons?.Count > 0) && clippedCoupons.Any(y => y.CampaignID == x.CouponID && y.IsLoaded),
                                            Type = "Coupon",
                                            CouponDetails = x
                                        });
                                    });
                                }
                                // This runs even when IsCouponAvailable is false. In that case it
                                // assigns an empty list and clears any coupons the product had
                                // before.
                                product.Coupons = dealDisplays;
                            }
                        }
                    }
                }
            }
            return shoppingList;
        }
        #endregion
    }
}
