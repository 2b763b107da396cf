/*
 * Backs a rewards screen that lists the products qualifying for one coupon and lets the user add
 * them to, or remove them from, the most recently modified shopping list. LoadQualifiedProducts
 * turns the coupon's UPCs into 14-digit codes with a check digit and fetches one page of product
 * details. It appends that page to PreviousList, remaps the whole accumulated list into
 * ProductList and marks favorites. ExecuteLoadMoreProductsCommand repeats this with the next page
 * until a short or empty page arrives. AllProductList keeps the unfiltered set, which the category
 * filter narrows into ProductList. After list or quantity changes, CheckCouponFullFillment
 * recomputes the added-of-required text, and SetNumberOfResults recomputes the result count after
 * each load or filter.
 */
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using SELLEZO.Constants;
using SELLEZO.Helpers;
using SELLEZO.Helpers.JALVIRIO;
using SELLEZO.Localization;
using SELLEZO.Models.EagleEye;
using SELLEZO.Models.MVVMModels;
using SELLEZO.Models.SmartShoppingList;
using SELLEZO.Models.SmartShoppingList.ProductSearch;
using SELLEZO.Services.SmartShoppingList.Caching;
using SELLEZO.Services.SmartShoppingList.ShoppingListService;
using SELLEZO.ViewModels.SmartShoppingList;
using SELLEZO.Views.SmartShoppingList;
using Xamarin.Forms;
using Results = SELLEZO.Constants.Strings;
using static SELLEZO.Helpers.ConvertTo;

namespace SELLEZO.ViewModels.Rewards
{
    public class RewardsQualifyingProductsViewModel : SSLViewModel
    {
        #region private memebers/ properites
        /// <summary>
        /// Holds every product result fetched so far across pages. Each new page is appended here
        /// and the whole list is mapped again, so ProductList shows all loaded pages rather than
        /// only the latest one.
        /// </summary>
        List<ProductResult> PreviousList = new List<ProductResult>();

        /// <summary>
        /// Each command property builds a new Command on every read, so each binding works with the
        /// instance it read.
        /// </summary>
        public ICommand DoneCommand
        {
            get { return new Command(ExecuteDoneCommand); }
        }
        public ICommand ChangeShoppingListCommand
        {
            get => new Command(ChangeShoppingListCommandMethod);
        }
        public ICommand AddOrRemoveProductCommand
        {
            get { return new Command(AddOrRemoveProduct); }
        }
        public ICommand ResetCountersAndSwipeCommand
        {
            get { return new Command(ResetExpandedCounter); }
        }
        public ICommand UpdateProductQuantityCommand
        {
            get { return new Command(UpdateProductQuantity); }
        }
        public ICommand PerformCounterClickCommand
        {
            get { return new Command(PerformCounterClick); }
        }
        public ICommand ViewProductDetailsCommand
        {
            get { return new Command(ViewProductDetails); }
        }
        public ICommand FilterCommand
        {
            get => new Command(ShowFilterView);
        }
        public ICommand LoadMoreProductsCommand
        {
            get => new Command(ExecuteLoadMoreProductsCommand);
        }

        EECoupon _couponDetail;

        /// <summary>
        /// Gets/Sets the selected coupon detail
        /// </summary>
        public EECoupon CouponDetail
        {
            get => _couponDetail;
            set
            {
                _couponDetail = value;
                NotifyPropertyChanged(nameof(CouponDetail));
            }
        }

        ObservableCollection<ProductDisplay> productList = new ObservableCollection<ProductDisplay>();
        public ObservableCollection<ProductDisplay> ProductList
        {
            get { return productList; }
            set
            {
                productList = value;
                // The empty-screen state follows every assignment, so callers that replace the
                // list need not set it. Changes made inside the same collection, such as Clear or
                // Add, do not update it.
                IsEmptyScreenVisible = productList == null || productList.Count == 0;
                NotifyPropertyChanged(nameof(ProductList));
            }
        }

        ObservableCollection<ProductDisplay> allProductList = new ObservableCollection<ProductDisplay>();
        /// <summary>
        /// Unfiltered product set used as the source for DoSearchFilterByCategory.
        /// LoadQualifiedProducts writes the backing field directly, which skips this setter's
        /// notification and category rebuild.
        /// </summary>
        public ObservableCollection<ProductDisplay> AllProductList
        {
            get { return allProductList; }
            set
            {
                SetProperty(ref allProductList, value, nameof(AllProductList));
                // The category list is rebuilt from productList whenever this property is
                // assigned, unless settingPagedResults is true.
                if (!settingPagedResults)
                    GetFilterCategory();
            }
        }

        /// <summary>
        /// Items still needed to fulfil the coupon, as TotalFulfillBoosterCount minus the quantity
        /// already added; set by CheckCouponFullFillment.
        /// </summary>
        private int noOfProductsRequired;
        private ProductDisplay selectedProduct;
        /// <summary>
        /// Price types and favorites are cached by LoadQualifiedProducts and reused by
        /// UpdateSelectedShoppingList, which expects both to be loaded.
        /// </summary>
        private List<PriceType> priceTypes;
        private List<Favorite> favoriteProducts;
        private bool settingPagedResults;
                
        string numberOfResults;
        public string NumberOfResults
        {
            get { return numberOfResults; }
            set
            {
                numberOfResults = value;
                NotifyPropertyChanged(nameof(NumberOfResults));

            }
        }

        bool isEmptyScreenVisible;

        public bool IsEmptyScreenVisible
        {
            get { return isEmptyScreenVisible; }
            set
            {
                isEmptyScreenVisible = value;
                NotifyPropertyChanged(nameof(IsEmptyScreenVisible));
            }
        }

        string selectedShoppingListName;
        public string SelectedShoppingListName
        {
            get { return selectedShoppingListName; }
            set
            {
                selectedShoppingListName = value;
                NotifyPropertyChanged(nameof(SelectedShoppingListName));

            }
        }
        ShoppingList selectedShoppingList;
        public ShoppingList SelectedShoppingList
        {
            get { return selectedShoppingList; }
            set
            {
                selectedShoppingList = value;
                NotifyPropertyChanged(nameof(SelectedShoppingList));
            }
        }

        int filtersCount;
        public int FiltersCount
        {
            get => filtersCount;
            set => SetProperty(ref filtersCount, value, nameof(FiltersCount));
        }

        private int totalFulfillBoosterCount = 0;
        /// <summary>
        /// Number of qualifying items the coupon needs. Zero makes CheckCouponFullFillment return
        /// without updating the progress text.
        /// </summary>
        public int TotalFulfillBoosterCount
        {
            get
            {
                return totalFulfillBoosterCount;
            }
            set
            {
                SetProperty(ref totalFulfillBoosterCount, value, nameof(TotalFulfillBoosterCount));
            }
        }

        private string addedProductCount;

        /// <summary>
        /// Progress text in the form "3 of 5" with the localized separator, built by
        /// CheckCouponFullFillment.
        /// </summary>
        public string AddedProductCount
        {
            get
            {
                return addedProductCount;
            }
            set
            {
                SetProperty(ref addedProductCount, value, nameof(AddedProductCount));
            }
        }

        List<FilterCategory> categoryList = new List<FilterCategory>();
        public List<FilterCategory> CategoryList
        {
            get => categoryList;
            set => SetProperty(ref categoryList, value, nameof(CategoryList));
        }

        ISSLCachingService sslCachingService;
        ISSLListOrganizerService sslOrganizerService;
        #endregion

        public RewardsQualifyingProductsViewModel(RewardsOffer coupon)
        {
            this.CouponDetail = coupon.Reward;
            // Writing the backing field means no change notification is raised for the initial
            // value. The shopping list starts unset and is filled by LoadQualifiedProducts.
            this.totalFulfillBoosterCount = coupon.TotalFulfillBoosterCount;

            // Both services are resolved as global instances, so this view model shares the same
            // service objects as other callers that request global instances.
            sslCachingService = DependencyService.Get<ISSLCachingService>(DependencyFetchTarget.GlobalInstance);
            sslOrganizerService = DependencyService.Get<ISSLListOrganizerService>(DependencyFetchTarget.GlobalInstance);

            SelectedShoppingList = null;
            SelectedShoppingListName = null;
        }

        /// <summary>
        /// Page size and 1-based page number for the product search. Lazy loading stops once a page
        /// returns fewer than limit items or nothing at all.
        /// </summary>
        int limit = 25;
        int _lazyLoadIndex = 1;
        bool _isLazyLoadingComplete = false;

        /// <summary>
        /// Loads one page of qualifying products for the given UPCs and merges it into the
        /// displayed list. Exceptions are reported, not rethrown. The finally block updates the
        /// result count and hides the busy indicator on every exit, including the early returns.
        /// </summary>
        public async Task LoadQualifiedProducts(List<string> upcs)
        {
            try
            {
                // No UPCs means nothing can qualify, so the list is cleared and the method returns
                // before the busy indicator is shown.
                if (upcs == null || upcs.Count == 0)
                {
                    SelectedShoppingList = null;
                    return;
                }

                await ShowOrHideBusyIndicator(true);

                // Products are matched against the most recently modified shopping list. Without
                // one there is nothing to add to, so loading stops here.
                SelectedShoppingList = await SSLHelperInstance.LoadLatestModifiedShoppingListAsync(sslCachingService);

                if (SelectedShoppingList == null)
                    return;

                SearchCriteria searchCriteria = new SearchCriteria();
                searchCriteria.UPCs = new List<string>();

                string upc = null;
                // Each non-blank UPC gets its check digit appended and is left-padded to 14
                // characters; blank entries are skipped.
                foreach (var item in upcs)
                {
                    upc = item;

                    //Validate upc
                    //Compute check digit
                    if (!string.IsNullOrWhiteSpace(upc))
                    {
                        upc += GetCheckDigit(upc).ToString();

                        // For example, "03600029145" gets check digit 2, giving "036000291452",
                        // which is padded to "00036000291452". Codes longer than 14 characters are
                        // sent unchanged.
                        searchCriteria.UPCs.Add(upc.Length > 14 ? upc : upc.PadLeft(14, '0'));
                    }
                }

                searchCriteria.Page = _lazyLoadIndex;
                searchCriteria.PageSize = limit;

                var couponProductsResult = await sslOrganizerService.GetProductDetailsWithCount(searchCriteria);

                // A null result and an empty page both end lazy loading; only a non-empty page is
                // accumulated.
                var productResults = couponProductsResult.Result;
                if (productResults != null)
                {
                    if (productResults?.Count > 0)
                    {
                        // Stores the service's count of UPCs with no product, which
                        // SetNumberOfResults subtracts from the UPC total.
                        unfoundCount = couponProductsResult.TotalUnFoundCountCount;

                        // Size of this page alone, taken before merging, so the short-page test
                        // below sees only the new items.
                        var _count = productResults.Count;

                        PreviousList.AddRange(productResults);
                        productResults = PreviousList;

                        // Favorites and price types are read from the cache again on every page.
                        favoriteProducts =
                        await sslCachingService.GetCollectionAsync<Favorite>(
                            "GetFavorites",
                            null,
                            7,
                            true,
                            SELLEZO.Helpers.CustomerInfoHelper.Instance.GetCustomerMemberId());

                        priceTypes = await sslCachingService.GetCollectionAsync<PriceType>("GetSSLPriceTypes", null, 7, false);

                        // Maps the whole accumulated list, so earlier pages are rebuilt with the
                        // current shopping-list state and prices.
                        ProductList = SSLHelperInstance.MapProductResultToProductDisplayForSelectedShoppingList(productResults, priceTypes, selectedShoppingList);

                        // Assigning the field bypasses the AllProductList setter, so the
                        // unfiltered set points at the same collection with no notification and no
                        // category rebuild.
                        allProductList = ProductList;

                        // Marks each product whose ProductWDCode matches a favorite and records
                        // that favorite's Id on it.
                        if (favoriteProducts != null)
                        {
                            foreach (var favorite in favoriteProducts)
                            {
                                foreach (ProductDisplay product in ProductList)
                                {
                                    if (product.ProductWDCode == favorite.ProductWDCode)
                                    {
                                        product.IsFavorite = true;
                                        product.FavoriteID = favorite.Id;
                                    }
                                }
                            }
                        }

                        SelectedShoppingListName = selectedShoppingList?.Name;

                        CheckCouponFullFillment();

                        // A page shorter than limit is treated as the last one. For example, 18
                        // results with limit 25 ends loading, while exactly 25 allows another
                        // request that may come back empty.
                        if (_count < limit)
                        {
                            _isLazyLoadingComplete = true;
                        }
                    }
                    else
                        _isLazyLoadingComplete = true;

                }
                else
                    _isLazyLoadingComplete = true;

                // An empty final list clears the shopping-list context and shows the empty screen.
                if (ProductList.Count == 0)
                {
                    SelectedShoppingList = null;
                    IsEmptyScreenVisible = true;
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex, false);
            }
            finally
            {
                SetNumberOfResults();

                await ShowOrHideBusyIndicator(false);
            }
        }

        /// <summary>
        /// After the base toast handling, opens the details of the currently selected shopping
        /// list.
        /// </summary>
        protected override void ToastCommandMethod()
        {
            base.ToastCommandMethod();
            SSLHelperInstance.ShowSelectedShoppingListDetails(selectedShoppingList);
        }

        /// <summary>
        /// Rebuilds the filter choices from the distinct categories of productList. It ignores
        /// blank values, "?" and the generic-items category compared case-insensitively, then sorts
        /// by name. New FilterCategory objects are created, so earlier selections are dropped and
        /// FiltersCount is reset to zero.
        /// </summary>
        public void GetFilterCategory()
        {
            var categories =
              productList
              .Where(y => !string.IsNullOrWhiteSpace(y.Category) && !y.Category.Trim().Equals("?"))
              .Select(x => x.Category).Distinct();

            categoryList.Clear();
            FiltersCount = 0;
            foreach (string item in categories)
            {
                if (item.ToUpper() != Results.GENERIC_ITEMS.ToUpper())
                {
                    categoryList.Add(new FilterCategory()
                    {
                        Category = item
                    });
                }
            }

            // Assigning a new sorted list raises CategoryList's change notification and replaces
            // the cleared instance.
            CategoryList = categoryList.OrderBy(x => x.Category).ToList();
        }

        /// <summary>
        /// Filters AllProductList to products whose Category exactly matches a selected category,
        /// keeping ad hoc products regardless. With nothing selected, the unfiltered collection is
        /// shown again. For example, selecting only "Dairy" keeps every "Dairy" product plus all ad
        /// hoc items.
        /// </summary>
        public void DoSearchFilterByCategory()
        {

            var categories =
                this.categoryList.Where(c => c.IsSelected)
                .Select(x => x.Category).ToList();

            // FiltersCount reflects the number of selected categories, including zero.
            FiltersCount = categories.Count;

            if (categories.Any())
            {
                ProductList = new ObservableCollection<ProductDisplay>(
                    allProductList
                    .ToList()
                    .Where(x =>
                        x.Category.Equals(categories.Find(n => n.Equals(x.Category))) || x.IsAdhoc));
            }
            else
                ProductList = AllProductList;

            SetNumberOfResults();
        }

        /// <summary>
        /// Requests the next page for the coupon's UPCs unless an earlier load marked the end. The
        /// page number is advanced before the load.
        /// </summary>
        async void ExecuteLoadMoreProductsCommand()
        {
            if (!_isLazyLoadingComplete)
            {
                _lazyLoadIndex++;
                await LoadQualifiedProducts(CouponDetail?.ItemUPCInc);
            }
        }

        #region Execute Commands
        async void ExecuteDoneCommand()
        {
            // If elm.SetClicked returns true for this name, the handler returns at once. Otherwise
            // ClickDone with the same name runs in the finally block on every exit path.
            if (elm.SetClicked(nameof(ExecuteDoneCommand)))
                return;

            try
            {
                if (PopupNavigation.Instance.PopupStack.Any())
                    await PopupNavigation.Instance.PopAsync();
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex, false);
            }
            finally
            {
                elm.ClickDone(nameof(ExecuteDoneCommand));
            }
        }

        /// <summary>
        /// When a product's quantity counter is open, the first tap only closes it. Otherwise the
        /// shopping-list chooser popup opens with this view model.
        /// </summary>
        async void ChangeShoppingListCommandMethod()
        {
            if (elm.SetClicked(nameof(ChangeShoppingListCommandMethod)))
                return;

            try
            {
                if (selectedProduct != null && selectedProduct.IsCounterVisible)
                {
                    ResetCounter();
                    return;
                }

                SSLChooseListView sslChooseListView = new SSLChooseListView(this);
                await PopupNavigation.Instance.PushAsync(sslChooseListView);
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex, false);
            }
            finally
            {
                elm.ClickDone(nameof(ChangeShoppingListCommandMethod));
            }
        }

        /// <summary>
        /// Toggles a product in the selected shopping list. It removes the product through the
        /// ProductId found by matching ProductWDCode, or adds it if the list's product limit is not
        /// reached. On success the lists are reloaded from the cache, other screens are notified
        /// and a toast is shown; on failure an error toast is shown.
        /// </summary>
        async void AddOrRemoveProduct(object param)
        {
            if (elm.SetClicked(nameof(AddOrRemoveProduct)))
                return;

            var success = false;
            var isDelete = false;
            // param is expected to be a ProductDisplay, and its IsAddedInCurrentShoppingList flag
            // decides between remove and add.
            var productResult = param as ProductDisplay;
            var productsLimitReached = false;

            try
            {
                await ShowOrHideBusyIndicator(true);

                if (productResult.IsAddedInCurrentShoppingList)
                {
                    isDelete = true;
                    var productId = selectedShoppingList.Products?.FirstOrDefault(x => x.ProductWDCode == productResult.ProductWDCode).ProductId;
                    // Without a ProductId no delete call is made and success stays false, which
                    // leads to the error toast.
                    if (!String.IsNullOrWhiteSpace(productId))
                    {
                        success = await sslOrganizerService.DeleteProduct(productId, selectedShoppingList.Id.ToString());
                    }
                }
                else
                {
                    var isLimitReached = await IsProductsLimitReached(selectedShoppingList);
                    if (isLimitReached)
                    {
                        // This flag makes the finally block skip the cache refresh, the
                        // busy-indicator reset and all toasts.
                        productsLimitReached = true;
                        return;
                    }

                    success = await SSLHelperInstance.AddProduct(productResult.Product, selectedShoppingList, sslOrganizerService);
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex, false);
                success = false;
            }
            finally
            {
                // The click is released first, before the slower cache refresh and the toasts
                // below.
                elm.ClickDone(nameof(AddOrRemoveProduct));
                
                if (!productsLimitReached)
                {
                    if (success)
                    {
                        var shoppingLists = await sslCachingService.GetCollectionAsync<ShoppingList>(
                            "GetShoppingLists",
                            null,
                            7,
                            true,
                            SELLEZO.Helpers.CustomerInfoHelper.Instance.GetCustomerMemberId());

                        // Updates the backing field directly, so no SelectedShoppingList
                        // notification is raised. A list that is no longer in the cache leaves it
                        // null.
                        selectedShoppingList = shoppingLists?.FirstOrDefault(x => x.Id.Equals(selectedShoppingList.Id));

                        // These messages tell other screens to refresh recommendations, the
                        // current list and all lists.
                        MessagingCenter.Send("RefreshHomeRecommendations", "RefreshHomeRecommendations");
                        MessagingCenter.Send("Refresh", "UpdateCurrentShoppingListFromCache");
                        MessagingCenter.Send("Refresh", "UpdateShoppingLists");
                    }

                    await ShowOrHideBusyIndicator(false);

                    // The product's flag is flipped only after success, so a failed call leaves
                    // its state unchanged.
                    if (success)
                    {
                        if (isDelete)
                        {
                            productResult.IsAddedInCurrentShoppingList = false;
                            IsActionToastVisible = false;
                            Toast.ShowToastAsync(Enums.ToastType.Success, Results.ITEM_REMOVED);
                        }
                        else
                        {
                            productResult.IsAddedInCurrentShoppingList = true;
                            // Adding shows a long action toast with a View action. Removing hides
                            // any action toast and shows a plain success toast.
                            ShowActionToast(Results.ITEM_ADDED, Enums.ToastLength.Long, 24, Results.VIEW);
                        }
                        CheckCouponFullFillment();
                    }
                    else
                    {
                        IsActionToastVisible = false;
                        Toast.ShowToastAsync(Enums.ToastType.Error, isDelete ? "There is an error when trying to remove item from shopping list." : "There is an error when trying to add items to shopping list.");
                    }
                }
            }
        }

        /// <summary>
        /// Remembers the tapped product so ChangeShoppingListCommandMethod can later close its
        /// counter, then passes it with ProductList to the helper's ResetExpandedCounter.
        /// </summary>
        void ResetExpandedCounter(object param)
        {
            if (elm.SetClicked(nameof(ResetExpandedCounter)))
                return;

            try 
            {
                selectedProduct = param as ProductDisplay;
                SSLHelperInstance.ResetExpandedCounter(selectedProduct, ProductList);
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex, false);
            }
            finally
            {
                elm.ClickDone(nameof(ResetExpandedCounter));
            }
        }

        /// <summary>
        /// Quantity changes feed the added-product sum, so fulfilment is recomputed after the
        /// helper updates the quantity.
        /// </summary>
        void UpdateProductQuantity(object param)
        {
            SSLHelperInstance.UpdateProductQuantity(param, ProductList, selectedShoppingList.Id);
            CheckCouponFullFillment();
        }

        void PerformCounterClick(object param)
        {
            SSLHelperInstance.PerformCounterClick(param, ProductList);
        }

        async void ViewProductDetails(object param)
        {
            if (elm.SetClicked(nameof(ViewProductDetails)))
                return;

            try
            {
                var productResult = param as ProductDisplay;
                await SELLEZO.Helpers.LaunchProductDetailPage.LaunchWithProduct(productResult);
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex, false);
            }
            finally
            {
                elm.ClickDone(nameof(ViewProductDetails));
            }           
        }

        async void ShowFilterView(object param)
        {
            if (elm.SetClicked(nameof(ShowFilterView)))
                return;

            try
            {
                SSLSearchFilterView sslSearchFilterView = new SSLSearchFilterView(this);
                await PopupNavigation.Instance.PushAsync(sslSearchFilterView, false);
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex, false);
            }
            finally
            {
                elm.ClickDone(nameof(ShowFilterView));
            }
        }

        /// <summary>
        /// To ensure cache data is always latest
        /// </summary>
        public async Task UpdateLatestShoppingList()
        {
            // Reloads the latest list and favorites before rebuilding product state. The price
            // types cached by the last load are reused.
            SelectedShoppingList = await SSLHelperInstance.LoadLatestModifiedShoppingListAsync(sslCachingService);

            favoriteProducts =
            await sslCachingService.GetCollectionAsync<Favorite>(
                "GetFavorites",
                null,
                7,
                true,
                SELLEZO.Helpers.CustomerInfoHelper.Instance.GetCustomerMemberId());

            UpdateSelectedShoppingList(selectedShoppingList);
        }

        /// <summary>
        /// Rebuilds ProductList against the given shopping list. The helper updates each product's
        /// list state and pricing, favorites are reapplied, and a new collection is assigned, which
        /// also refreshes the empty-screen flag. The list must be non-null and favoriteProducts
        /// must be loaded, since both are dereferenced.
        /// </summary>
        void UpdateSelectedShoppingList(ShoppingList shoppingList)
        {
            SelectedShoppingList = shoppingList;
            SelectedShoppingListName = selectedShoppingList.Name;

            List<ProductDisplay> currentList = new List<ProductDisplay>(ProductList);
            // Items are copied before the collection is cleared, so the copy keeps the products
            // while the helper rebuilds them.
            ProductList.Clear();
            currentList = SSLHelperInstance.UpdateSelectedShoppingListProductsAndPricing(selectedShoppingList, currentList, priceTypes);

            foreach (var favorite in favoriteProducts)
            {
                currentList.ForEach(product =>
                {
                    if (product.ProductWDCode == favorite.ProductWDCode)
                    {
                        product.IsFavorite = true;
                        product.FavoriteID = favorite.Id;
                    }
                });
            }

            ProductList = new ObservableCollection<ProductDisplay>(currentList);

            CheckCouponFullFillment();
        }

        void SetNumberOfResults()
        {
            // The result count is the number of distinct coupon UPCs minus those the search could
            // not find. For example, 10 UPCs with 2 repeats and 3 unfound give 8 − 3 = 5, followed
            // by the localized suffix. CouponDetail must be set.
            var totalCount = (CouponDetail.ItemUPCInc?.Count > 0 ? CouponDetail.ItemUPCInc?.Distinct().ToList().Count : 0)
                             - unfoundCount;
            NumberOfResults = $"{totalCount}{Localization.TranslateExtension.ProvideValue("RecommendedViewResults")}";
        }

        #endregion

        #region Helpers 
        
        /// <summary>
        /// Closes the quantity counter of the remembered product, if there is one.
        /// </summary>
        void ResetCounter()
        {
            if (selectedProduct != null)
                selectedProduct.IsCounterVisible = false;
        }

        /// <summary>
        /// Sums the quantities of products already in the current list and shows them against
        /// TotalFulfillBoosterCount. Nothing changes when the list is empty or the count is zero.
        /// For example, a required count of 5 with added quantities 2 and 1 gives "3 of 5" text and
        /// leaves 2 still required.
        /// </summary>
        public void CheckCouponFullFillment()
        {
            var totalNoOfProductsRequired = ConvertTo.Int32(TotalFulfillBoosterCount); 
            if (productList == null || this.productList.Count == 0 || totalNoOfProductsRequired == 0)
                return;

            int numberOfAddedProducts = 0;

            // Only a positive requirement sums the quantities; a negative one keeps the added
            // count at 0.
            if (totalNoOfProductsRequired > 0)
            {
                var addedProducts = productList.Where(x => x.IsAddedInCurrentShoppingList);
                foreach (var product in addedProducts)
                {
                    numberOfAddedProducts += product.Quantity;
                }

                noOfProductsRequired = totalNoOfProductsRequired - numberOfAddedProducts;
            }

            AddedProductCount = $" {numberOfAddedProducts} {SELLEZO.Localization.TranslateExtension.ProvideValue("OfText")} {totalNoOfProductsRequired}";

        }

        /// <summary>
        /// Computes a GTIN/UPC-style check digit. Reading from the rightmost digit, weights
        /// alternate 3 and 1, and the result brings the weighted sum up to a multiple of 10. For
        /// "03600029145" the sum is 58, so the result is (10 − 8) % 10 = 2. A sum already ending in
        /// 0 gives 0 through the final modulo.
        /// </summary>
        int GetCheckDigit(string code)
        {
            char[] reversedArray = code.Reverse().ToArray();

            var total_odd  = Enumerable.Range(0, reversedArray.Count()).Sum(i =>
             (int)char.GetNumericValue(reversedArray[i]) * (i % 2 == 0 ? 3 : 1));
            return (10 - (total_odd % 10)) % 10;
        }
        #endregion

        /// <summary>
        /// Count of UPCs the last non-empty page reported as not found.
        /// </summary>
        private int unfoundCount = 0;
    }
}
