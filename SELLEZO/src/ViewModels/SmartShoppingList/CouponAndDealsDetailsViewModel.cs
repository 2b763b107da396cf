/*
 * Drives a popup that shows a single coupon or weekly-ad deal, the products that qualify for it,
 * and whether the customer's shopping list meets the coupon's minimum quantity. One of the Init
 * overloads records which screen opened it, optionally subscribes to MessagingCenter refresh
 * messages, and for some callers loads qualifying products. Loading resolves the most recently
 * modified shopping list from the caching service, searches products by check-digited UPCs (or
 * builds a single ad-hoc item for a deal without UPCs), and overlays list membership, pricing and
 * favorites. The commands then clip the coupon, add or remove products from that list, change the
 * list or close the popup. Each add, remove or quantity change re-runs the fulfillment check,
 * which sets the success or failure banner.
 */
using PanCardView.Extensions;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;
using SELLEZO.Constants;
using static SELLEZO.Constants.Themes;
using SELLEZO.Controls;
using SELLEZO.Enums;
using SELLEZO.Helpers;
using SELLEZO.Helpers.JALVIRIO;
using SELLEZO.Localization;
using SELLEZO.Models.Coupons;
using SELLEZO.Models.EagleEye;
using SELLEZO.Models.SmartShoppingList;
using SELLEZO.Models.SmartShoppingList.ProductSearch;
using SELLEZO.Models.WeeklyAd;
using SELLEZO.Services.SmartShoppingList.Caching;
using SELLEZO.Services.SmartShoppingList.ShoppingListService;
using SELLEZO.ViewModels.Wallet;
using SELLEZO.Views;
using SELLEZO.Views.SmartShoppingList;

namespace SELLEZO.ViewModels.SmartShoppingList
{
    /// <summary>
    /// View model behind the coupon/deal detail popup; the shared selectedShoppingList, ProductList
    /// and CurrentCouponDeal are read by nearly every command, so Init must run before any of them.
    /// </summary>
    public class CouponAndDealsDetailsViewModel : SSLViewModel
    {
        private ISSLCachingService sslCachingService;
        private ISSLListOrganizerService sslOrganizerService;
        /// <summary>
        /// Exactly which of these parent view models is non-null decides what BackComandMethod
        /// does; the Init overloads set them but nothing here clears them, so a reused instance
        /// keeps an earlier parent.
        /// </summary>
        private SavingsPageViewModel savingsPageViewModel;
        private WeeklyAdViewModel weeklyAdViewModel;
        private MyClippedSavingsViewModel clippedSavingsViewModel;
        private SSLUPCScannerViewModel upcScannerViewModel;
        /// <summary>
        /// Set by CheckCouponFullFillment as minimum quantity minus the quantity already in the
        /// list, and formatted into the failure banner text.
        /// </summary>
        private int noOfProductsRequired;
        /// <summary>
        /// Last product passed to ResetExpandedCounter (null if the parameter was not a
        /// ProductDisplay); back, add-coupon and change-list first close this product's open
        /// counter instead of doing their own work.
        /// </summary>
        private ProductDisplay selectedProduct;

        private ObservableCollection<ProductDisplay> productList = new ObservableCollection<ProductDisplay>();

        /// <summary>
        /// Filled from the cache in LoadQualifiedProducts and reused by UpdateSelectedShoppingList
        /// to recompute pricing, so it stays null until a UPC-based load has run.
        /// </summary>
        private List<PriceType> priceTypes;

        public ObservableCollection<ProductDisplay> ProductList
        {
            get { return productList; }
            set
            {
                productList = value;
                NotifyPropertyChanged("ProductList");
            }
        }

        /// <summary>
        /// Cached favorites for the member; products are flagged IsFavorite and given FavoriteID by
        /// matching ProductWDCode against this list.
        /// </summary>
        private List<Favorite> favoriteProducts;

        private string fullfilledMessage;

        public string FullfilledMessage
        {
            get { return fullfilledMessage; }
            set
            {
                fullfilledMessage = value;
                NotifyPropertyChanged("FullfilledMessage");
            }
        }

        private string fullfilledBackgroudColor;

        public string FullfilledBackgroudColor
        {
            get { return fullfilledBackgroudColor; }
            set
            {
                fullfilledBackgroudColor = value;
                NotifyPropertyChanged("FullfilledBackgroudColor");
            }
        }

        private string fullfilledIcon;

        public string FullfilledIcon
        {
            get { return fullfilledIcon; }
            set
            {
                fullfilledIcon = value;
                NotifyPropertyChanged("FullfilledIcon");
            }
        }

        private bool isFullFilled;

        public bool IsFullFilled
        {
            get { return isFullFilled; }
            set
            {
                // The banner text, icon and color are refreshed before the change notification, so
                // bindings see consistent banner values; SetIsFullFilledAttributes reads
                // CurrentCouponDeal, so that must already be set.
                isFullFilled = value;
                SetIsFullFilledAttributes();
                NotifyPropertyChanged("IsFullFilled");
            }
        }

        private bool isExpand;

        public bool IsExpand
        {
            get { return isExpand; }
            set
            {
                isExpand = value;
                NotifyPropertyChanged("IsExpand");
            }
        }

        private bool isActive;

        public bool IsActive
        {
            get { return isActive; }
            set
            {
                isActive = value;
                NotifyPropertyChanged("IsActive");
            }
        }

        private CouponDealDisplay currentCouponDeal;

        public CouponDealDisplay CurrentCouponDeal
        {
            get { return currentCouponDeal; }
            set
            {
                currentCouponDeal = value;
                NotifyPropertyChanged("CurrentCouponDeal");
                // WeeklyAdFlyerItemDealValidityEdit is computed from CurrentCouponDeal, so it has
                // to be re-notified whenever the deal changes.
                NotifyPropertyChanged("WeeklyAdFlyerItemDealValidityEdit");
            }
        }

        private string addCouponDealButtonText;

        public string AddCouponDealButtonText
        {
            get { return addCouponDealButtonText; }
            set
            {
                addCouponDealButtonText = value;
                NotifyPropertyChanged("AddCouponDealButtonText");
            }
        }

        private string selectedShoppingListName;

        public string SelectedShoppingListName
        {
            get { return selectedShoppingListName; }
            set
            {
                selectedShoppingListName = value;
                NotifyPropertyChanged("SelectedShoppingListName");
            }
        }

        private ShoppingList selectedShoppingList;

        public ShoppingList SelectedShoppingList
        {
            get { return selectedShoppingList; }
            set
            {
                selectedShoppingList = value;
                NotifyPropertyChanged("SelectedShoppingList");
            }
        }

        private bool isFullFilledMessageVisible;

        public bool IsFullFilledMessageVisible
        {
            get { return isFullFilledMessageVisible; }
            set
            {
                isFullFilledMessageVisible = value;
                NotifyPropertyChanged("IsFullFilledMessageVisible");
            }
        }

        /// <summary>
        /// Builds the deal validity line only for deals that have both dates; dates use "M/d/yy"
        /// with the invariant culture (no leading zeros, two-digit year), and the localized
        /// template receives the start date as argument 0 and the end date as argument 1. Coupons
        /// and undated deals get an empty string.
        /// </summary>
        public string WeeklyAdFlyerItemDealValidityEdit
        {
            get {
                if (CurrentCouponDeal != null && CurrentCouponDeal.IsDeal && CurrentCouponDeal.DealData?.ValidTo != null && CurrentCouponDeal.DealData?.ValidFrom != null)
                {
                    var dateFormat = "M/d/yy";
                    var message = TranslateExtension.ProvideValue("DealDetailValidThru");
                    var from = CurrentCouponDeal.DealData?.ValidFrom?.ToString(dateFormat, CultureInfo.InvariantCulture);
                    var to = CurrentCouponDeal.DealData?.ValidTo?.ToString(dateFormat, CultureInfo.InvariantCulture);
                    var disclaimer = string.Format(message, from, to);
                    return disclaimer;
                }

                return "";
            }
        }
        /// <summary>
        /// Popup this view model belongs to; BackComandMethod removes it for callers other than the
        /// weekly ad and clipped-savings screens.
        /// </summary>
        public SSLPopupPage CurrentPage { get; set; }

        /// <summary>
        /// Each getter builds a new Command on every read, so bindings receive a fresh instance
        /// each time they query the property.
        /// </summary>
        public ICommand BackCommand => new Command(BackComandMethod);
        public ICommand AddCouponDealsCommand => new Command<object>(AddCouponDealsCommandMethodAsync);
        public ICommand ChangeShoppingListCommand => new Command(ChangeShoppingListCommandMethod);
        public ICommand AddOrRemoveProductCommand => new Command<object>(AddOrRemoveProduct);
        public ICommand ResetCountersAndSwipeCommand => new Command<object>(ResetExpandedCounter);
        public ICommand UpdateProductQuantityCommand => new Command<object>(UpdateProduct);
        public ICommand PerformCounterClickCommand => new Command<object>(PerformCounterClick);
        public ICommand ResetCounterCommand => new Command<object>(ResetCounteCommandMethod);
        public ICommand ViewProductDetailsCommand => new Command<object>(ViewProductDetails);

        /// <summary>
        /// Common reset used by every Init overload: services are looked up here, so
        /// LoadLatestModifiedShoppingListAsync (which returns early on a null caching service) only
        /// works after this. The button text picks added/add wording from IsCouponDealActive and
        /// coupon/deal wording from IsDeal. CurrentCouponDeal is assigned last, after the list and
        /// banner state are cleared.
        /// </summary>
        public void Init(CouponDealDisplay couponDeal)
        {
            sslCachingService = DependencyService.Get<ISSLCachingService>();
            sslOrganizerService = DependencyService.Get<ISSLListOrganizerService>();
            ProductList = new ObservableCollection<ProductDisplay>();
            SelectedShoppingList = null;
            SelectedShoppingListName = null;
            IsFullFilledMessageVisible = false;

            IsActive = couponDeal.IsCouponDealActive;

            if (IsActive)
            {
                AddCouponDealButtonText = (couponDeal.IsDeal) ? Strings.DEAL_ADDED : Strings.COUPON_ADDED;
            }
            else
            {
                AddCouponDealButtonText = (couponDeal.IsDeal) ? Strings.ADD_DEAL : Strings.ADD_COUPON;
            }

            CurrentCouponDeal = couponDeal;
        }

        /// <summary>
        /// Called right before SubscribeMessagingCentres by the clipped-savings, weekly-ad and
        /// scanner Init overloads.
        /// </summary>
        public void UnSubscribeMessagingCentres()
        {
            MessagingCenter.Unsubscribe<String>(
             this,
             "RefreshSelectedShoppingList");

            MessagingCenter.Unsubscribe<string>(
             this,
             "UpdatedLastModifyShoppingList");

            MessagingCenter.Unsubscribe<string>(
             this,
             "UpdateProduct");

            MessagingCenter.Unsubscribe<string>(
             this,
             "UpdateProductQuantity");
        }

        public void SubscribeMessagingCentres()
        {
            // A "FromSSL" or "Refresh" sender forces a cache refresh of the shopping lists; any
            // other sender, including null, reads the cache. AddOrRemoveProduct sends "Refresh"
            // here after a successful delete, so a removal leads to a forced reload, list
            // re-application and a full product reload.
            MessagingCenter.Subscribe<String>(
                    this,
                    "RefreshSelectedShoppingList",
                    async (sender) =>
                    {
                        bool forceLoad = false;
                        if(sender != null)
                        {
                            switch(sender)
                            {
                                case "FromSSL": 
                                case "Refresh": forceLoad = true;
                                    break;
                            }
                        }

                        await LoadLatestModifiedShoppingListAsync(forceLoad);
                        favoriteProducts = await sslCachingService.GetCollectionAsync<Favorite>("GetFavorites", null, CacheExpire.Week, false, CustomerInfoHelper.Instance.GetCustomerMemberId());
                        UpdateSelectedShoppingList(selectedShoppingList);

                        // Reloads the qualifying products from the current deal's UPCs after the
                        // selected list has been re-applied.
                        LoadQualifiedProducts(currentCouponDeal.ItemUPCInc);
                    });

            // Same as the refresh handler but never forces the cache and does not reload the
            // product search, so only list membership, quantities and favorites are re-applied.
            MessagingCenter.Subscribe<string>(
                 this,
                 "UpdatedLastModifyShoppingList",
                 async (sender) =>
                 {

                     await LoadLatestModifiedShoppingListAsync(false);
                     favoriteProducts = await sslCachingService.GetCollectionAsync<Favorite>("GetFavorites", null, CacheExpire.Week, false, CustomerInfoHelper.Instance.GetCustomerMemberId());
                     UpdateSelectedShoppingList(selectedShoppingList);

                 });

            // Mirrors quantity and favorite state changed on another screen onto the matching row,
            // matched by ProductWDCode; unmatched or null senders are ignored.
            MessagingCenter.Subscribe<ProductDisplay>(
            this,
            "UpdateProduct",
            sender =>
            {
                if (sender != null)
                {
                    var updateProduct = sender;

                    var matchedProduct = ProductList.FirstOrDefault(productDisplay => productDisplay.ProductWDCode == updateProduct.ProductWDCode);
                    if (matchedProduct != null)
                    {
                        matchedProduct.Quantity = updateProduct.Quantity;
                        matchedProduct.IsFavorite = updateProduct.IsFavorite;
                    }
                }
            },
            null);

            // Copies only the quantity; UpdateProduct in this class also sends this message, so
            // this handler receives its own updates while subscribed.
            MessagingCenter.Subscribe<ProductDisplay>(
            this,
            "UpdateProductQuantity",
            sender =>
            {
                if (sender != null)
                {
                    var updateProduct = sender;

                    var matchedProduct = ProductList.FirstOrDefault(productDisplay => productDisplay.ProductWDCode == updateProduct.ProductWDCode);
                    if (matchedProduct != null)
                    {
                        matchedProduct.Quantity = updateProduct.Quantity;
                    }
                }
            },
            null);
        }

        /// <summary>
        /// Savings-page entry: unlike the other overloads it neither subscribes to messages nor
        /// loads qualifying products, and any exception is logged rather than thrown.
        /// </summary>
        public void Init(SavingsPageViewModel parentViewModel, CouponDealDisplay couponDeal)
        {
            try 
            {
                savingsPageViewModel = parentViewModel;
                Init(couponDeal);
            }
            catch (Exception e)
            {
                ErrorHelper.LoggingError(e);
            }
        }

        /// <summary>
        /// Clipped-savings entry: re-subscribes before Init so handlers exist for the loaded state,
        /// then loads products for the coupon's UPCs.
        /// </summary>
        public void Init(MyClippedSavingsViewModel viewModel, CouponDealDisplay couponDeal)
        {
            try
            {
                clippedSavingsViewModel = viewModel;
                UnSubscribeMessagingCentres();
                SubscribeMessagingCentres();
                Init(couponDeal);
                LoadQualifiedProducts(couponDeal.ItemUPCInc);
            }
            catch(Exception e)
            {
                ErrorHelper.LoggingError(e);
            }
        }
        /// <summary>
        /// Weekly-ad entry: hides the wallet sheet while the popup is open; BackComandMethod sends
        /// "True" to show it again when returning to the weekly ad.
        /// </summary>
        public void Init(WeeklyAdViewModel parentViewModel, CouponDealDisplay couponDeal)
        {
            try
            {
                weeklyAdViewModel = parentViewModel;
                UnSubscribeMessagingCentres();
                SubscribeMessagingCentres();
                MessagingCenter.Send("false", "HideShowWalletSheet");
                Init(couponDeal);
                LoadQualifiedProducts(couponDeal.ItemUPCInc);
            }
            catch (Exception e)
            {
                ErrorHelper.LoggingError(e);
            }
        }
        /// <summary>
        /// Scanner entry: subscribes and hides the wallet sheet but does not load qualifying
        /// products itself.
        /// </summary>
        public void Init(SSLUPCScannerViewModel parentViewModel, CouponDealDisplay couponDeal)
        {
            try
            {
                upcScannerViewModel = parentViewModel;
                UnSubscribeMessagingCentres();
                SubscribeMessagingCentres();
                MessagingCenter.Send("false", "HideShowWalletSheet");
                Init(couponDeal);
            }
            catch (Exception e)
            {
                ErrorHelper.LoggingError(e);
            }
        }

        /// <summary>
        /// async void, so callers cannot await it and all failures are reported inside. The busy
        /// indicator is hidden in finally, which also runs after each early return.
        /// </summary>
        public async void LoadQualifiedProducts(List<string> upcs)
        {
            try
            {
                //no upc found for current deal

                if (upcs == null || upcs.Count == 0 || HTTPStrings.Global.IsSSLSyncing)
                {
                    // Deals without UPCs are shown as a single ad-hoc item: if the selected list
                    // already holds an ad-hoc product with this deal's Id, a clone of it is shown
                    // as already added; otherwise a fresh ad-hoc product is built from the deal.
                    // Coupons without UPCs, or any load during a sync, clear the selected list
                    // instead.
                    if (CurrentCouponDeal.IsDeal && !HTTPStrings.Global.IsSSLSyncing )
                    {
                        await ShowOrHideBusyIndicator(true);
                        await LoadLatestModifiedShoppingListAsync();

                        var dealId = CurrentCouponDeal.DealData.Id.ToString();
                        var product = selectedShoppingList.AdhocProducts?.FirstOrDefault(x => x.DealId == dealId);
                        Product productinSSL = null;
                        ProductDisplay adhocDeal = null;
                        if (product != null)
                        {
                            productinSSL = product.Clone();
                            adhocDeal = new ProductDisplay(productinSSL);
                            adhocDeal.IsAddedInCurrentShoppingList = true;
                        }
                        else
                        {
                            productinSSL = AdhocProductFromDeal(CurrentCouponDeal.DealData);
                            adhocDeal = new ProductDisplay(productinSSL);
                        }

                        ProductList = new ObservableCollection<ProductDisplay>();
                        ProductList.Add(adhocDeal);
                        SelectedShoppingListName = selectedShoppingList?.Name;
                        return;  
                    }

                        SelectedShoppingList = null;
                        return;
                }

                await ShowOrHideBusyIndicator(true);
                await LoadLatestModifiedShoppingListAsync();
                // Nothing else can be mapped without a target list, because
                // MapProductResultToProductDisplay reads selectedShoppingList.Products.
                if (SelectedShoppingList == null) return;

                var productsSearchCriteria = new SearchCriteria();
                productsSearchCriteria.UPCs = new List<string>();

                string concatenatedUpc = null;

                // Each non-blank UPC gets its check digit appended and is left-padded to 14 digits
                // unless already longer. Example: "12345" gets check digit 7, becoming "123457",
                // and is sent as "00000000123457".
                foreach (var upcFound in upcs)
                {
                    concatenatedUpc = upcFound;
                    if (!string.IsNullOrWhiteSpace(concatenatedUpc))
                    {
                        concatenatedUpc += GetCheckDigit(concatenatedUpc);
                        productsSearchCriteria.UPCs.Add(concatenatedUpc.Length > 14 ? concatenatedUpc : concatenatedUpc.PadLeft(14, '0'));
                    }
                }

                var productResults = await sslOrganizerService.GetProductDetails(productsSearchCriteria);

                var sslCachingService = DependencyService.Get<ISSLCachingService>();
                // Favorites are force-refreshed here, while price types come from the cache with a
                // one-week expiry.
                favoriteProducts = await sslCachingService.GetCollectionAsync<Favorite>("GetFavorites", null, CacheExpire.Week, true, CustomerInfoHelper.Instance.GetCustomerMemberId());
                priceTypes = await sslCachingService.GetCollectionAsync<PriceType>("GetSSLPriceTypes", null, CacheExpire.Week, false);

                ProductList = MapProductResultToProductDisplay(productResults, priceTypes);

                // Marks every row whose ProductWDCode appears in the favorites; rows not found
                // keep the favorite state MapProductResultToProductDisplay gave them.
                if (favoriteProducts != null)
                {
                    foreach (var item in favoriteProducts)
                    {
                        foreach (var product in ProductList)
                        {
                            if (product.ProductWDCode == item.ProductWDCode)
                            {
                                product.IsFavorite = true;
                                product.FavoriteID = item.Id;
                            }
                        }
                    }
                }

                // With no products found, the selected list is cleared and the fulfillment check
                // is skipped.
                if (ProductList.Count == 0)
                {
                    SelectedShoppingList = null;
                    return;
                }

                SelectedShoppingListName = selectedShoppingList?.Name;
                CheckCouponFullFillment();
            }
            catch (Exception e)
            {
                ErrorHelper.ReportError(e, functionName: "LoadQualifiedProducts");
            }
            finally
            {
                await ShowOrHideBusyIndicator(false);
            }
        }

        /// <summary>
        /// Re-applies a shopping list to the rows already shown: ad-hoc rows are matched by DealId,
        /// the others by ProductWDCode. A matched row adopts the list's Product object and quantity
        /// and is marked added; an unmatched row is marked not added with quantity reset to 1. A
        /// null list clears the selection and leaves rows untouched.
        /// </summary>
        public void UpdateSelectedShoppingList(ShoppingList shoppingList)
        {
            SelectedShoppingList = shoppingList;
            SelectedShoppingListName = selectedShoppingList?.Name;
            if (selectedShoppingList == null) return;

            // Works on a copy because ProductList is cleared before the rows are reprocessed; a
            // new collection is assigned at the end so the ProductList change notification fires.
            var productResults = new List<ProductDisplay>(ProductList);

            ProductList.Clear();

            Product productMatch = null;
            var isAlcoholPromoEligible = CustomerInfoHelper.Instance.IsAlcoholPromoEligible();

            foreach (var productDisplay in productResults)
            {
                if (productDisplay.IsAdhoc)
                {
                    productMatch = selectedShoppingList.AdhocProducts?.FirstOrDefault(x => x.DealId == productDisplay.Product.DealId);
                }
                else
                {
                    productMatch = selectedShoppingList.Products?.FirstOrDefault(x => x.ProductWDCode == productDisplay.Product.ProductWDCode);
                }
                
                if (productMatch != null)
                {
                    productDisplay.Product = productMatch;
                    productDisplay.Quantity = productMatch.Quantity;
                    productDisplay.IsAddedInCurrentShoppingList = true;
                }
                else
                {
                    productDisplay.IsAddedInCurrentShoppingList = false;
                    productDisplay.Quantity = 1;
                }

                UpdatePricingProperties(productDisplay.Product.PriceType, productDisplay, priceTypes, isAlcoholPromoEligible);

                // Unlike LoadQualifiedProducts, this also clears the favorite flag and id for rows
                // no longer in the favorites; when favorites were never loaded, favorite state is
                // left as it was.
                if (favoriteProducts != null)
                {
                    var favorite = favoriteProducts.FirstOrDefault(item => item.ProductWDCode == productDisplay.ProductWDCode);
                    if (favorite != null )
                    {
                        productDisplay.IsFavorite = true;
                        productDisplay.FavoriteID = favorite.Id;
                    }
                    else
                    {
                        productDisplay.IsFavorite = false;
                        productDisplay.FavoriteID = null;
                    }
                }
            }
            ProductList = new ObservableCollection<ProductDisplay>(productResults);
            CheckCouponFullFillment();
        }

        /// <summary>
        /// After the base toast handling, opens the detail view of the selected shopping list.
        /// </summary>
        protected override void ToastCommandMethod()
        {
            base.ToastCommandMethod();
            ShowListDetails();
        }
        /// <summary>
        /// Builds a generic ad-hoc list item for a deal: new GUID id, ProductWDCode 0, quantity 1
        /// and generic images. The name always comes from CurrentCouponDeal.DealData, while DealId
        /// comes from the deal argument.
        /// </summary>
        private Product AdhocProductFromDeal(WeeklyAdFlyerItem deal)
        {
            return new Product
            {
                ProductId = Guid.NewGuid().ToString(),
                TagLine1 = CurrentCouponDeal.DealData.Name,
                CatDesc = Strings.GENERIC_ITEMS,
                CreatedBy = CustomerInfoHelper.Instance.GetCustomerMemberId(),
                CreatedDate = DateTime.Now,
                ProductWDCode = 0,
                IsAdhoc = true,
                Quantity = 1,
                FrontImage = "genericitemicon.png",
                FrontThumbImage = "adhocproduct.png",
                DealId = deal.Id.ToString()
            };
        }

        /// <summary>
        /// Standard mod-10 UPC check digit: digits are weighted 3,1,3,... starting from the
        /// rightmost, summed, and the result brings the sum up to a multiple of 10. Example
        /// "12345": reversed 5,4,3,2,1 gives (5+3+1)*3 + (4+2) = 33, so the digit is (10 - 3) % 10
        /// = 7; a sum ending in 0 gives 0.
        /// </summary>
        private int GetCheckDigit(string code)
        {
            var reversedArray = code.Reverse().ToArray();
            int sum = Enumerable.Range(0, reversedArray.Count())
                .Sum(i => (int)char.GetNumericValue(reversedArray[i]) *
                ((i % 2) == 0 ? 3 : 1));
            return ((10 - sum % 10) % 10);
        }

        /// <summary>
        /// Publishes the selected list id through the global string holder before asking for a
        /// forced load of the list detail screen; it needs selectedShoppingList to be non-null.
        /// </summary>
        private void ShowListDetails()
        {
            HTTPStrings.Global.SelectedShoppingListId = selectedShoppingList.Id.ToString();
            MessagingCenter.Send("ForceLoad", "ShowShoppingListDetail");
        }

        private void SetIsFullFilledAttributes()
        {
            // The failure text is formatted with noOfProductsRequired, so that count must be
            // updated before IsFullFilled is set.
            FullfilledMessage = (isFullFilled)
                ? CurrentCouponDeal.IsDeal ? Strings.FULL_FILLED_DEAL_SUCCESS : Strings.FULL_FILLED_COUPON_SUCCESS
                : string.Format(Strings.FULL_FILLED_FAILURE, noOfProductsRequired);

            FullfilledIcon = (isFullFilled) ? "fullfillsuccess" : "fullfillfailed";

            FullfilledBackgroudColor = (isFullFilled) ? ElveMex.ToastSuccessBackgroudColor : ElveMex.ToastFailureBackgroudColor;
        }

        /// <summary>
        /// Counts quantities of rows already in the selected list against the coupon's minimum. It
        /// returns without changes for inactive coupons or deals, an empty list or a zero minimum,
        /// and it never hides the banner; only Init does that.
        /// </summary>
        private void CheckCouponFullFillment()
        {
            var bCouponMinQty = Convert.ToInt32(currentCouponDeal.CouponMinimumQuantity);

            if (!IsActive || productList == null || productList.Count == 0 || bCouponMinQty == 0)
            {
                return;
            }


            var itemsInList = 0;
            // Example: minimum 3, two added rows with quantity 1 each, and one row not in the
            // list: itemsInList 2, noOfProductsRequired 1, IsFullFilled false.
            if (bCouponMinQty > 0)
            {
                foreach (var productDisplay in productList.Where(x => x.IsAddedInCurrentShoppingList))
                {
                    itemsInList += productDisplay.Quantity;
                }

                noOfProductsRequired = bCouponMinQty - itemsInList;
                IsFullFilled = (itemsInList >= bCouponMinQty) ? true : false;
            }


            IsFullFilledMessageVisible = true;
        }

        /// <summary>
        /// Opens the quantity counter on a product after closing all others; a tap on a product
        /// whose counter is already open does nothing.
        /// </summary>
        private void PerformCounterClick(object param)
        {
            var product = param as ProductDisplay;
            if (product != null && !product.IsCounterVisible)
            {
                ResetExpandedCounter(product);
                product.IsCounterVisible = true;
            }
        }

        private void ResetCounteCommandMethod(object param)
        {
            ResetCounter();
        }

        /// <summary>
        /// Ad-hoc rows are rebuilt from the selected list's ad-hoc product with the same ProductId;
        /// other rows use the ProductList entry with the same ProductWDCode. The quantity, notes
        /// (null becomes empty) and list id are copied on, queued with UpdateProductHandler and
        /// broadcast, and then fulfillment is rechecked even if no match was found.
        /// </summary>
        private void UpdateProduct(object param)
        {
            var product = param as ProductDisplay;

            ProductDisplay updatedProductDisplay = null;
            if (product.IsAdhoc)
            {
                var updatedProduct = selectedShoppingList.AdhocProducts.FirstOrDefault(x => x.ProductId == product.Product.ProductId);
                if (updatedProduct != null)
                {
                    updatedProductDisplay = new ProductDisplay(updatedProduct);
                }
            }
            else
            {
                updatedProductDisplay = ProductList.FirstOrDefault(x => x.ProductWDCode == product.ProductWDCode);
            }

            if (updatedProductDisplay != null)
            {
                updatedProductDisplay.Quantity = product.Quantity;
                updatedProductDisplay.Notes = product.Notes ?? "";
                updatedProductDisplay.ShoppingListId = selectedShoppingList.Id;

                UpdateProductHandler.Instance.Add(updatedProductDisplay);
                MessagingCenter.Send(updatedProductDisplay, "UpdateProductQuantity");
            }
            CheckCouponFullFillment();
        }

        /// <summary>
        /// Closes every counter except the clicked product's, whose state is left as is; a product
        /// not in the list gets index -1, so all counters are closed.
        /// </summary>
        private void ResetExpandedCounter(object param)
        {
            // A true result from SetClicked makes the method return at once; ClickDone in finally
            // runs even when an exception was reported.
            if (elm.SetClicked("ResetExpandedCounter")) return;

            try
            {
                var clickedProduct = param as ProductDisplay;
                selectedProduct = param as ProductDisplay;

                if (clickedProduct != null)
                {
                    int clickedProductIndex = ProductList.IndexOf(clickedProduct);

                    for (int i = 0; i < ProductList.Count; i++)
                    {
                        var product = ProductList.ToList()[i];

                        if (i != clickedProductIndex)
                        {
                            product.IsCounterVisible = false;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                ErrorHelper.ReportError(e, functionName: "ResetExpandedCounter");
            }
            finally
            {
                elm.ClickDone("ResetExpandedCounter");
            }
        }

        /// <summary>
        /// Rows for products already in the selected list wrap that list's Product and are marked
        /// added; the others are mapped fresh from the search result. Pricing is set for each row,
        /// and on an exception the rows built so far are returned.
        /// </summary>
        private ObservableCollection<ProductDisplay> MapProductResultToProductDisplay(List<ProductResult> productResults, List<PriceType> priceTypes)
        {
            var returnProductDisplays = new ObservableCollection<ProductDisplay>();
            try
            {
                if (productResults?.Count > 0)
                {
                    var isAlcoholPromoEligible = CustomerInfoHelper.Instance.IsAlcoholPromoEligible();

                    foreach (var result in productResults)
                    {
                        var productMatch = selectedShoppingList.Products?.FirstOrDefault(x => x.ProductWDCode == result.ProductWDCode);

                        ProductDisplay productDisplay = null;

                        if (productMatch == null)
                        {
                            productMatch = MapProductResultToProduct(result);
                            productDisplay = new ProductDisplay(productMatch);
                        }
                        else
                        {
                            productDisplay = new ProductDisplay(productMatch);
                            productDisplay.IsAddedInCurrentShoppingList = true;
                        }

                        UpdatePricingProperties(productDisplay.Product.PriceType, productDisplay, priceTypes, isAlcoholPromoEligible);

                        returnProductDisplays.Add(productDisplay);
                    }
                }
                return returnProductDisplays;
            }
            catch (Exception e)
            {
                ErrorHelper.ReportError(e, functionName: "MapProductResultToProductDisplay");
                return returnProductDisplays;
            }
        }

        /// <summary>
        /// An open quantity counter is closed first and consumes the tap. Otherwise the parent
        /// decides the exit: weekly ad hides its item detail, pops the top popup and shows the
        /// wallet sheet again; clipped savings only toggles its own flags; any other caller removes
        /// CurrentPage, and a scanner parent first restarts scanning.
        /// </summary>
        private async void BackComandMethod()
        {
            if (elm.SetClicked("BackComandMethod")) return;
            try
            {
                if (selectedProduct != null && selectedProduct.IsCounterVisible)
                {
                    ResetCounter();
                    return;
                }

                IsExpand = false;
                if (weeklyAdViewModel != null)
                {
                    weeklyAdViewModel.IsAdViewItemDetail_Visible = false;
                    await PopupNavigation.Instance.PopAsync(true);
                    MessagingCenter.Send("True", "HideShowWalletSheet");
                }
                else if(clippedSavingsViewModel != null)
                {
                    clippedSavingsViewModel.ShowClippedSavingsDetails = false;
                    clippedSavingsViewModel.IsMyClippedSavingsVisible = true;
                }
                else
                {
                    if (upcScannerViewModel != null)
                    {
                        upcScannerViewModel.ScanAgain();
                    }

                    await PopupNavigation.Instance.RemovePageAsync(CurrentPage, true);
                }

            }
            catch (Exception e)
            {
                ErrorHelper.ReportError(e, functionName: "BackComandMethod");
            }
            finally
            {
                elm.ClickDone("BackComandMethod");
            }
        }

        /// <summary>
        /// The open-counter check runs before the click guard, so a tap that only closes a counter
        /// never marks the command as clicked. ClickDone is called at the end of finally, after the
        /// toasts are issued.
        /// </summary>
        private async void AddCouponDealsCommandMethodAsync(object coupon)
        {
            if (selectedProduct != null && selectedProduct.IsCounterVisible)
            {
                ResetCounter();
                return;
            }

            if (elm.SetClicked("AddCouponDealsCommandMethodAsync")) return;

            bool success = false;
            try
            {
                await ShowOrHideBusyIndicator(true);

                success = await AddCouponOrDeal(coupon);
            }
            catch (Exception e)
            {
                ErrorHelper.ReportError(e, functionName: "AddCouponDealsCommandMethodAsync");
            }
            finally
            {
                 await ShowOrHideBusyIndicator(false);

                // Deal and coupon results get separate messages; only a clipped coupon rechecks
                // fulfillment and updates the main page's wallet-sheet clipped savings.
                if (CurrentCouponDeal.IsDeal)
                {
                    if (success)
                    {
                        Toast.ShowToastAsync(ToastType.Success, Strings.DEAL_ADDED_SUCCESS_MESSAGE);
                        RefreshCouponOrDealState();
                    }
                    else
                    {
                        Toast.ShowToastAsync(ToastType.Error, "An error has occured.");
                    }
                }
                else if (success)
                {
                    Toast.ShowToastAsync(ToastType.Success, Strings.COUPON_ADDED_SUCCESS_MESSAGE);
                    CheckCouponFullFillment();
                    RefreshCouponOrDealState();

                    if (Application.Current.MainPage != null && Application.Current.MainPage is MainPage mainpage)
                        mainpage.UpdateWalletSheetClippedSavings(false);

                }
                else
                {
                    Toast.ShowToastAsync(ToastType.Error, Strings.COUPON_ADDED_FALIURE_MESSAGE);
                }
                elm.ClickDone("AddCouponDealsCommandMethodAsync");
            }
        }

        /// <summary>
        /// Tells other screens to refresh coupon and deal state; each message is sent with its own
        /// name as the sender string.
        /// </summary>
        private void RefreshCouponOrDealState()
        {
            MessagingCenter.Send<String>("RefreshCouponsDeals", "RefreshCouponsDeals");
            MessagingCenter.Send<String>("UpdateCouponState", "UpdateCouponState");
            MessagingCenter.Send<String>("RefreshOverviewCouponsAndDeals", "RefreshOverviewCouponsAndDeals");
        }

        /// <summary>
        /// Acts only on coupons passed as an OffersItem and returns false for deals or any other
        /// argument. On success the button switches to the added text and IsActive becomes true,
        /// which later allows products to be added.
        /// </summary>
        private async Task<bool> AddCouponOrDeal(object coupon)
        {
            bool returnValue = false;

            if (!CurrentCouponDeal.IsDeal)
            {
                var couponToAdd = coupon as OffersItem;
                if (couponToAdd != null)
                {
                    await LoadCouponCommand(couponToAdd);

                    // Reads whatever IsLoaded holds after LoadCouponCommand; if that returned
                    // early for lack of connection, IsLoaded keeps its earlier value.
                    IsActive = returnValue = couponToAdd.IsLoaded;
                    if (returnValue)
                    {
                        AddCouponDealButtonText = Strings.COUPON_ADDED;
                    }
                }
            }

            return returnValue;
        }

        /// <summary>
        /// With no connection it hides the busy indicator and shows the offline toast without
        /// touching the coupon. Otherwise a non-null wallet coupon from ActivateOffer counts as
        /// success: the savings bar is updated when opened from the savings page, IsLoaded is set,
        /// and the Branch and Firebase events are sent.
        /// </summary>
        private async Task LoadCouponCommand(OffersItem coupon)
        {
            if (!ConnectivityHelper.DoIHaveInternet())
            {
                await ShowOrHideBusyIndicator(false);
                Toast.ShowToastAsync(ToastType.Error, Strings.INTERNET_OFFLINE_MESSAGE);
                return;
            }

            EEWalletCoupon eeWalletCoupon = await SavingsHelper.ActivateOffer(coupon);

            if (eeWalletCoupon != null)
            {
                if (savingsPageViewModel != null)
                {
                    savingsPageViewModel.ManageSavingsBar(false, true);
                }

                coupon.IsLoaded = true;
                DeepLinkHelper.TrackBranchEvent(BranchEventTypes.CouponActivation, coupon.Coupon.CouponID);
                FirebaseEventHelper.SendAnalytics(SELLEZO.Helpers.FirebaseEvent.savings_couponclipped, "");
            }
            else
            {
                coupon.IsLoaded = false;
            }
        }

        /// <summary>
        /// The click guard runs before the open-counter check here, and the list chooser receives
        /// this view model.
        /// </summary>
        private async void ChangeShoppingListCommandMethod()
        {
            if (elm.SetClicked("ChangeShoppingListCommandMethod")) return;

            try
            {
                if (selectedProduct != null && selectedProduct.IsCounterVisible)
                {
                    ResetCounter();
                    return;
                }

                await PopupNavigation.Instance.PushAsync(new SSLChooseListView(this));
            }
            catch (Exception e)
            {
                ErrorHelper.ReportError(e, functionName: "ChangeShoppingListCommandMethod");
            }
            finally
            {
                elm.ClickDone("ChangeShoppingListCommandMethod");
            }
        }

        /// <summary>
        /// Picks the shopping list with the newest entry in the cached "ListModifiedDates" map,
        /// matching ids as strings. Example: {A: older, B: newer} selects list B. With no lists or
        /// no dates the current selection is kept; a newest id that matches no list sets the
        /// selection to null.
        /// </summary>
        private async Task LoadLatestModifiedShoppingListAsync(bool isForceRefresh = false)
        {

            if (sslCachingService == null)
            {
                return;
            }

            List<ShoppingList> shoppingLists = await sslCachingService.GetCollectionAsync<ShoppingList>("GetShoppingLists", null,
                CacheExpire.Week, isForceRefresh, SELLEZO.Helpers.CustomerInfoHelper.Instance.GetCustomerMemberId());

            if (shoppingLists?.Count > 0)
            {
                var listModifiedDates = await sslCachingService.GetAsync<System.Collections.Generic.Dictionary<string, DateTime>>("ListModifiedDates",
                    CacheExpire.Week, isForceRefresh, SELLEZO.Helpers.CustomerInfoHelper.Instance.GetCustomerMemberId());

                if (listModifiedDates?.Count > 0)
                {
                    var id = listModifiedDates.OrderByDescending(x => x.Value).FirstOrDefault().Key;
                    SelectedShoppingList = shoppingLists.FirstOrDefault(x => x.Id.ToString().Equals(id));
                }
            }
        }

        /// <summary>
        /// Toggles one product in the selected shopping list. Removal looks up the list's ProductId
        /// (ad-hoc rows by ProductId, others by ProductWDCode) and fails quietly if none is found.
        /// Adding first checks the product limit, then activates the coupon or deal if needed, and
        /// then adds the product when the coupon or deal is active.
        /// </summary>
        private async void AddOrRemoveProduct(object param)
        {
            if (elm.SetClicked("AddOrRemoveProduct")) return;

            bool success = false;
            bool isDelete = false;

            var productResult = param as ProductDisplay;

            var productsLimitReached = false;
            var isCouponOrDealAdded = false;

            try
            {
                await ShowOrHideBusyIndicator(true);

                if (productResult.IsAddedInCurrentShoppingList)
                {
                    isDelete = true;

                    string productIdToDelete = "";
                    if(productResult.IsAdhoc)
                    {
                        var selectedProduct = selectedShoppingList.AdhocProducts.FirstOrDefault(x => x.ProductId == productResult.Product.ProductId);
                        if (selectedProduct != null)
                        {
                            productIdToDelete = selectedProduct.ProductId;
                        }
                    }
                    else
                    {
                        productIdToDelete = selectedShoppingList.Products?.FirstOrDefault(x => x.ProductWDCode == productResult.ProductWDCode)?.ProductId;
                    }

                        if (!string.IsNullOrWhiteSpace(productIdToDelete))
                        {
                            success = await sslOrganizerService.DeleteProduct(productIdToDelete, selectedShoppingList.Id.ToString());
                        }
                }
                else
                {
                    bool productsLimitExceeded = await IsProductsLimitReached();
                    if (productsLimitExceeded)
                    {
                        productsLimitReached = true;
                    }
                    else
                    {
                        // An inactive deal is added to the list as an ad-hoc deal item, which
                        // counts as both the item and the deal being added; an inactive coupon is
                        // clipped, which sets IsActive on success so the product is added in the
                        // same tap.
                        if (!IsActive)
                        {
                            if (currentCouponDeal.IsDeal)
                            {
                                var product = AdhocProductFromDeal(currentCouponDeal.DealData);
                                product.ProductId = productResult.ProductId;
                                isCouponOrDealAdded = success = await sslOrganizerService.AddProduct(product, selectedShoppingList.Id.ToString());
                            }
                            else
                            {
                                isCouponOrDealAdded = await AddCouponOrDeal(currentCouponDeal.Coupon);
                            }
                        }

                        if (IsActive)
                        {
                            if (productResult.IsAdhoc)
                            {
                                var product = AdhocProductFromDeal(productResult.Deal);
                                product.ProductId = productResult.ProductId;

                                success = await sslOrganizerService.AddProduct(product, selectedShoppingList.Id.ToString());
                            } else
                            {
                                // A fresh ProductId, creator and creation time are stamped on the
                                // row's Product before it is sent; for deals it also carries the
                                // deal's Id.
                                productResult.Product.ProductId = Guid.NewGuid().ToString();
                                productResult.Product.CreatedBy = CustomerInfoHelper.Instance.GetCustomerMemberId();
                                productResult.Product.CreatedDate = DateTime.Now;

                                if (CurrentCouponDeal.IsDeal)
                                {
                                    productResult.Product.DealId = CurrentCouponDeal.Id.ToString();
                                }

                                success = await sslOrganizerService.AddProduct(productResult.Product, selectedShoppingList.Id.ToString());
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                ErrorHelper.ReportError(e, functionName: "AddOrRemoveProduct");
                success = false;
            }
            finally
            {
                // When the product limit is reached, IsProductsLimitReached has already hidden the
                // busy indicator and shown a warning, so no toast or refresh follows here.
                elm.ClickDone("AddOrRemoveProduct");

                if (!productsLimitReached)
                {
                    if (success)
                    {
                        // After a successful change the lists are force-refreshed and the selected
                        // list is re-resolved by Id so later lookups see the new contents.
                        List<ShoppingList> shoppingLists = await sslCachingService.GetCollectionAsync<ShoppingList>("GetShoppingLists", null, CacheExpire.Week, true, SELLEZO.Helpers.CustomerInfoHelper.Instance.GetCustomerMemberId());
                            
                        selectedShoppingList = shoppingLists?.FirstOrDefault(x => x.Id.Equals(selectedShoppingList.Id));
                    
                        MessagingCenter.Send("Refresh", "UpdateCurrentShoppingListFromCache");
                        MessagingCenter.Send("Refresh", "UpdateShoppingLists");
                    }

                    await ShowOrHideBusyIndicator(false);

                    if (success)
                    {
                        if (isDelete)
                        {
                            MessagingCenter.Send("Refresh", "RefreshSelectedShoppingList");
                            productResult.IsAddedInCurrentShoppingList = false;
                            // The removed row gets a fresh ProductId and is marked as not in the
                            // list.
                            productResult.Product.ProductId = Guid.NewGuid().ToString();
                            IsActionToastVisible = false;
                            Toast.ShowToastAsync(ToastType.Success, Strings.ITEM_REMOVED, ToastLength.Long);
                        }
                        else
                        {
                            productResult.IsAddedInCurrentShoppingList = true;
                            IsActionToastVisible = true;
                            ShowActionToast(isCouponOrDealAdded ? (currentCouponDeal.IsDeal) ? Strings.ITEM_AND_DEAL_ADDED : Strings.ITEM_AND_COUPON_ADDED : Strings.ITEM_ADDED, ToastLength.Long, 24, Strings.VIEW);
                        }
                        CheckCouponFullFillment();
                    }
                    else
                    {
                        IsActionToastVisible = false;
                        // The error text depends on the operation and on IsActive as it is at this
                        // point: a removal error, an add error when active, a generic error for an
                        // inactive deal, or the coupon failure message.
                        Toast.ShowToastAsync(ToastType.Error, 
                            isDelete ? "There is an error when trying to remove item from shopping list." : 
                            (IsActive) ? "There is an error when trying to add items to shopping list." : currentCouponDeal.IsDeal ? $"An error has occured." : Strings.COUPON_ADDED_FALIURE_MESSAGE, ToastLength.Long);
                    }
                }
            }
        }

        /// <summary>
        /// A maximum of zero or less means no limit. Only regular Products are counted, not ad-hoc
        /// ones; example: limit 100 with 100 products already in the list shows the warning popup
        /// and returns true.
        /// </summary>
        private async Task<bool> IsProductsLimitReached()
        {
            var maxProductsCount = await GetMaxProductsCount();
            if (maxProductsCount > 0 && selectedShoppingList.Products.Count >= maxProductsCount)
            {
                await ShowOrHideBusyIndicator(false);
                await PopupNavigation.Instance.PushAsync(new SSLSettingsWarningView("MaxProductsInSSL", maxProductsCount), false);
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Closes only the counter of the product last passed to ResetExpandedCounter.
        /// </summary>
        private void ResetCounter()
        {
            if (selectedProduct != null)
            {
                selectedProduct.IsCounterVisible = false;
            }
        }

        /// <summary>
        /// For deals, the row's Product is stamped with the current deal's Id before navigating.
        /// Ad-hoc rows with a DealId open the ad-hoc deal detail popup; all others open the regular
        /// product detail page.
        /// </summary>
        private async void ViewProductDetails(object param)
        {
            if (elm.SetClicked("ViewProductDetails")) return;
            try
            {
                var product = param as ProductDisplay;
         
                if(CurrentCouponDeal.IsDeal)
                {
                    product.Product.DealId = CurrentCouponDeal.Id.ToString();
                }

                if (product.IsAdhoc && !String.IsNullOrEmpty(product.DealId)) {
                    await PopupNavigation.Instance.PushAsync(new SSLListAdhocProductWithDealDetailsView(product), true);
                } else {
                    
                    await LaunchProductDetailPage.LaunchWithProduct(product);
                }
            }
            catch (Exception e)
            {
                ErrorHelper.ReportError(e, functionName: "ViewProductDetails");
            }
            finally
            {
                elm.ClickDone("ViewProductDetails");
            }
        }
    }
}
