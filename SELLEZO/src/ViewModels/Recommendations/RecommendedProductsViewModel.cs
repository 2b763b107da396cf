/*
 * Drives the recommended products screen in two modes. In standalone mode the caller gives a
 * product type and the data follows the home page's selected shopping list; in embedded mode a
 * list detail view model supplies the list and the type is fixed to buy-it-again.
 * LoadRecommendedProducts fetches cached recommendations, maps them to display items priced and
 * marked for the selected list, and flags favorites. Later changes arrive through MessagingCenter
 * subscriptions or UpdateSelectedShoppingList, which re-map the same items for another list. The
 * add/remove, counter and navigation handlers are guarded by elm click keys and report errors
 * instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Rg.Plugins.Popup.Services;
using SELLEZO.Constants;
using SELLEZO.Enums;
using SELLEZO.Helpers;
using SELLEZO.Helpers.JALVIRIO;
using SELLEZO.Localization;
using SELLEZO.Models;
using SELLEZO.Models.SmartShoppingList;
using SELLEZO.Models.SmartShoppingList.ProductSearch;
using SELLEZO.Services.SmartShoppingList.Caching;
using SELLEZO.Services.SmartShoppingList.ShoppingListService;
using SELLEZO.ViewModels.Home;
using SELLEZO.ViewModels.SmartShoppingList;
using SELLEZO.Views;
using SELLEZO.Views.SmartShoppingList;
using Xamarin.Forms;
using RecommendedProductType = SELLEZO.Enums.RecommendedProductType;

namespace SELLEZO.ViewModels.Recommendations
{
    /// <summary>
    /// View Model associated with Recommended Products screen
    /// </summary>
    public class RecommendedProductsViewModel : SSLViewModel
    {

        #region Constructor

        /// <summary>
        /// The view model that loads data for this view model
        /// </summary>
        SSLListDetailViewModel parentDetailVM;
        /// <summary>
        /// Fixed at construction; it picks both the page title and which cache key
        /// LoadRecommendedProducts reads.
        /// </summary>
        readonly RecommendedProductType productType;
        /// <summary>
        /// Set only by LoadRecommendedProducts; while it is null, UpdateSelectedShoppingList skips
        /// syncing the home page.
        /// </summary>
        HomePageViewModel homepageVM;
        readonly ISSLCachingService sslCachingService;
        /// <summary>
        /// Not readonly because LoadRecommendedProducts resolves it again when it is null.
        /// </summary>
        ISSLListOrganizerService sslOrganizerService;
        /// <summary>
        /// Starts empty so the favorites loop in UpdateSelectedShoppingList has nothing to iterate
        /// before the first load.
        /// </summary>
        List<Favorite> favoriteProducts = new List<Favorite>();

        /// <summary>
        /// Chains to the main constructor with BuyItAgain, then sets the parent; a non-null parent
        /// switches loading to embedded mode, which takes the list from the parent and skips the
        /// busy indicator and result count.
        /// </summary>
        public RecommendedProductsViewModel(SSLListDetailViewModel parentVM) : this(RecommendedProductType.BuyItAgain)
        {
            parentDetailVM = parentVM;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public RecommendedProductsViewModel(RecommendedProductType productType)
        {
            this.productType = productType;
            parentDetailVM = null;

            // Both services are resolved as global instances from the DependencyService.
            sslCachingService = DependencyService.Get<ISSLCachingService>(DependencyFetchTarget.GlobalInstance);
            sslOrganizerService = DependencyService.Get<ISSLListOrganizerService>(DependencyFetchTarget.GlobalInstance);

            // Going through the property setter also sets IsEmptyScreenVisible to true, because
            // the new collection has zero items.
            RecommendedProductList = new ObservableCollection<ProductDisplay>();
            SelectedShoppingList = null;
            SelectedShoppingListName = null;
        }

        #endregion

        #region Properties
        /// <summary>
        /// Only GenericCommand is cached; each command below builds a new Command every time it is
        /// read.
        /// </summary>
        public ICommand GenericCommand => genericCommand ?? (genericCommand = new Command(GenericActionMethodAsync));
        public ICommand ChangeShoppingListCommand => new Command(ChangeShoppingListCommandMethod);
        public ICommand AddOrRemoveProductCommand => new Command(AddOrRemoveProduct);
        public ICommand ResetCountersAndSwipeCommand => new Command(ResetExpandedCounter);
        public ICommand UpdateProductQuantityCommand => new Command(UpdateProductQuantity);
        public ICommand PerformCounterClickCommand => new Command(PerformCounterClick);

        public ICommand ViewProductDetailsCommand => new Command(ViewProductDetails);

        /// <summary>
        /// Any product type other than BuyItAgain shows the picked-for-you title.
        /// </summary>
        public string PageType => productType == RecommendedProductType.BuyItAgain ? Strings.BUY_IT_AGAIN : Strings.PICKED_FOR_YOU;

        ObservableCollection<ProductDisplay> productList = new ObservableCollection<ProductDisplay>();
        public ObservableCollection<ProductDisplay> RecommendedProductList
        {
            get => productList;
            set
            {
                productList = value;
                // The empty flag is recomputed only when the whole collection is replaced; calling
                // Clear or Add on the current instance leaves it as it was.
                IsEmptyScreenVisible = productList == null || productList.Count == 0;
                NotifyPropertyChanged(nameof(RecommendedProductList));
            }
        }

        string numberOfResults;
        public string NumberOfResults
        {
            get => numberOfResults;
            set
            {
                numberOfResults = value;
                NotifyPropertyChanged(nameof(NumberOfResults));
            }
        }

        bool isEmptyScreenVisible;
        public bool IsEmptyScreenVisible
        {
            get => isEmptyScreenVisible;
            set
            {
                isEmptyScreenVisible = value;
                NotifyPropertyChanged(nameof(IsEmptyScreenVisible));
            }
        }

        #region SelectedShoppingList Properties
        /// <summary>
        /// Stays null until a load finds at least one product, and is then reused by
        /// UpdateSelectedShoppingList for re-pricing.
        /// </summary>
        private List<PriceType> priceTypes;
        public string SelectedShoppingListName
        {
            get => selectedShoppingListName;
            set
            {
                selectedShoppingListName = value;
                NotifyPropertyChanged(nameof(SelectedShoppingListName));
            }
        }

        public ShoppingList SelectedShoppingList
        {
            get => selectedShoppingList;
            set
            {
                selectedShoppingList = value;
                NotifyPropertyChanged(nameof(SelectedShoppingList));
            }
        }
        ICommand genericCommand;
        string selectedShoppingListName;
        ShoppingList selectedShoppingList;
        /// <summary>
        /// The last item passed to ResetExpandedCounter; the back and change-list handlers hide its
        /// counter first.
        /// </summary>
        ProductDisplay selectedProduct;

        #endregion

	    #endregion

        #region Public Methods
        /// <summary>
        /// Loads the list of Recommended products
        /// </summary>
        public async Task LoadRecommendedProducts(HomePageViewModel hMV)
        {
            homepageVM = hMV;
            if (sslOrganizerService == null)
            {
                sslOrganizerService = DependencyService.Get<ISSLListOrganizerService>(DependencyFetchTarget.GlobalInstance);
            }
            try
            {
                // Standalone mode reloads on every call; embedded mode loads only while the list
                // is null or empty. Example: with a parent set and 5 items already shown, nothing
                // is fetched and the finally block does nothing.
                if (parentDetailVM == null || !(RecommendedProductList?.Count > 0))
                {

                    if (parentDetailVM == null)
                    {
                        // The busy indicator is shown only in standalone mode and is hidden in the
                        // finally block under the same condition.
                        await ShowOrHideBusyIndicator(true);
                        SelectedShoppingList = await SSLHelperInstance.LoadLatestModifiedShoppingListAsync(sslCachingService);
                        SelectedShoppingListName = SelectedShoppingList?.Name;
                        SelectedShoppingListName = homepageVM.SelectedShoppingList.Name;
                        selectedShoppingList = homepageVM.SelectedShoppingList;
                    }
                    else
                    {
                        SelectedShoppingList = parentDetailVM.ShoppingList.ShoppingList;
                        SelectedShoppingListName = SelectedShoppingList?.Name;
                    }

                    List<ProductResult> products;

                    // Both branches read the cache with the same arguments and differ only in the
                    // key.
                    if (productType == RecommendedProductType.BuyItAgain)
                    {
                        products = await sslCachingService.GetCollectionAsync<ProductResult>("GetMyUsuals", null, 7, true, CustomerInfoHelper.Instance.GetCustomerMemberId());
                    }
                    else
                    {
                        products = await sslCachingService.GetCollectionAsync<ProductResult>("GetMyDeals", null, 7, true, CustomerInfoHelper.Instance.GetCustomerMemberId());
                        // For customers who are not eligible, products whose CatDesc is exactly
                        // "Alcohol" are dropped, so 10 results with 2 of them alcohol leave 8; the
                        // comparison is case-sensitive.
                        if (!CustomerInfoHelper.Instance.IsAlcoholPromoEligible())
                        {
                            products = new List<ProductResult>(products.FindAll(a => a.CatDesc != "Alcohol"));
                        }
                    }

                    // With null or empty results the displayed list keeps whatever it already
                    // held, and priceTypes is not loaded.
                    if (products?.Count > 0)
                    {
                        var sslCachingService = DependencyService.Get<ISSLCachingService>(DependencyFetchTarget.GlobalInstance);
                        priceTypes = await sslCachingService.GetCollectionAsync<PriceType>("GetSSLPriceTypes", null, 7, false);
                        // Assigning through the setter refreshes the empty-screen flag for the
                        // mapped items.
                        RecommendedProductList = SSLHelperInstance.MapProductResultToProductDisplayForSelectedShoppingList(products, priceTypes, SelectedShoppingList);

                        // The ?? fallback guarantees a non-null list for the matching loop and for
                        // later UpdateSelectedShoppingList calls.
                        favoriteProducts = await sslCachingService.GetCollectionAsync<Favorite>("GetFavorites", null, 7, false, CustomerInfoHelper.Instance.GetCustomerMemberId()) ?? new List<Favorite>();

                        if (favoriteProducts != null)
                        {
                            // Every pair of favorite and product is compared, so the cost is
                            // favorites times products; each product whose ProductWDCode matches a
                            // favorite is marked and given that favorite's Id, and unmatched
                            // products keep their mapped values.
                            foreach (Favorite favourite in favoriteProducts)
                            {
                                foreach (ProductDisplay recommendedProduct in RecommendedProductList)
                                {
                                    if (recommendedProduct.ProductWDCode == favourite.ProductWDCode)
                                    {
                                        recommendedProduct.IsFavorite = true;
                                        recommendedProduct.FavoriteID = favourite.Id;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex, methodName: "LoadRecommendedProducts");
            }
            finally
            {
                // Runs even after an exception, so in standalone mode the count is always
                // refreshed and the indicator hidden.
                if (parentDetailVM == null)
                {
                    SetNumberOfResults();
                    await ShowOrHideBusyIndicator(false);
                }

            }
        }

        /// <summary>
        /// Removes the four subscriptions that SubscribeToShoppingListRefresh adds; call it before
        /// the view model is dropped or subscribed again so handlers tied to this instance stop
        /// firing.
        /// </summary>
        public void UnsubscribeFromShoppingListRefresh()
        {
            MessagingCenter.Unsubscribe<string>(this, "RefreshSelectedShoppingList");
            MessagingCenter.Unsubscribe<ProductDisplay>(this, "UpdateRecommendedProduct");
            MessagingCenter.Unsubscribe<string>(this, "UpdatedLastModifyShoppingList");
            MessagingCenter.Unsubscribe<ProductDisplay>(this, "UpdateProduct");

        }

        public void SubscribeToShoppingListRefresh()
        {
            // The "UpdateProduct" and "UpdateRecommendedProduct" handlers do the same thing: they
            // copy IsFavorite and Quantity onto the first item with the same ProductWDCode.
            // Unknown codes and null senders are ignored.
            MessagingCenter.Subscribe<ProductDisplay>(this, "UpdateProduct", sender =>
            {
                if (sender != null)
                {
                    ProductDisplay updateProduct = sender;
                    ProductDisplay existingProduct = RecommendedProductList.FirstOrDefault(product => product.ProductWDCode == updateProduct.ProductWDCode);
                    if (existingProduct != null)
                    {
                        existingProduct.IsFavorite = updateProduct.IsFavorite;
                        existingProduct.Quantity = updateProduct.Quantity;
                    }
                }
            });

            // Both string messages lead to UpdateLatestShoppingList, which reloads the list and
            // favorites and then re-maps the items.
            MessagingCenter.Subscribe<string>(this, "RefreshSelectedShoppingList", async (sender) =>
            {
                await UpdateLatestShoppingList();
            });

            MessagingCenter.Subscribe<string>(this, "UpdatedLastModifyShoppingList", async (sender) =>
            {
                await UpdateLatestShoppingList();
            });

            MessagingCenter.Subscribe<ProductDisplay>(this, "UpdateRecommendedProduct", sender =>
            {
                if (sender != null)
                {
                    ProductDisplay updateProduct = sender;
                    ProductDisplay existingProduct = RecommendedProductList.FirstOrDefault(product => product.ProductWDCode == updateProduct.ProductWDCode);
                    if (existingProduct != null)
                    {
                        existingProduct.IsFavorite = updateProduct.IsFavorite;
                        existingProduct.Quantity = updateProduct.Quantity;
                    }
                }
            });

        }

        /// <summary>
        /// Reads shoppingList.Name, so a null list throws; it updates the home page when one is
        /// known and then rebuilds every displayed item for the new list.
        /// </summary>
        public void UpdateSelectedShoppingList(ShoppingList shoppingList)
        {
            // Update shopping list
            SelectedShoppingList = shoppingList;
            SelectedShoppingListName = selectedShoppingList.Name;

            if (homepageVM != null)
            {
                homepageVM.SelectedShoppingList = shoppingList;
                homepageVM.CurrentShoppingListName = this.selectedShoppingList.Name;
                // The recommendations task is started but not awaited, so this method continues
                // before it finishes.
                homepageVM.GetRecommendations(true, true, false).ConfigureAwait(false);
            }

            // Update recommended products
            List<ProductDisplay> products = new List<ProductDisplay>(RecommendedProductList);
            RecommendedProductList.Clear();
            products = SSLHelperInstance.UpdateSelectedShoppingListProductsAndPricing(selectedShoppingList, products, priceTypes);
            // The helper returns remapped items, so favorite flags are applied again in the same
            // way as during the load.
            foreach (var item in favoriteProducts)
            {
                products.ForEach(product =>
                {
                    if (product.ProductWDCode == item.ProductWDCode)
                    {
                        product.IsFavorite = true;
                        product.FavoriteID = item.Id;
                    }
                });
            }
            // A new collection is assigned through the setter so both the binding and the
            // empty-screen flag update.
            RecommendedProductList = new ObservableCollection<ProductDisplay>(products);
        }

        /// <summary>
        /// Toggles a product: if it is already in the current list it is deleted by its list
        /// ProductId, otherwise the list limit is checked and the product added. The
        /// productsLimitReached flag makes the finally block skip its whole refresh and toast
        /// section.
        /// </summary>
        public async void AddOrRemoveProduct(object param)
        {
            if (elm.SetClicked("AddOrRemoveProduct"))
            {
                return;
            }

            var success = false;
            var isDelete = false;
            ProductDisplay productResult = param as ProductDisplay;
            bool productsLimitReached = false;

            try
            {
                await ShowOrHideBusyIndicator(true);

                if (productResult.IsAddedInCurrentShoppingList)
                {
                    isDelete = true;

                    // Looks up the list entry with the same ProductWDCode and takes its ProductId;
                    // a null or blank id leaves success false, which leads to the remove-error
                    // toast.
                    var index = selectedShoppingList.Products?.FirstOrDefault(x => x.ProductWDCode==productResult.ProductWDCode).ProductId;

                    if (!string.IsNullOrWhiteSpace(index))
                    {
                        success = await sslOrganizerService.DeleteProduct(index, (selectedShoppingList.Id).ToString());
                    }
                }
                else
                {
                    var limitReached = await IsProductsLimitReached(selectedShoppingList);

                    if (limitReached)
                    {
                        productsLimitReached=true;
                        // Returning inside try still runs the finally block, where the flag tells
                        // this case apart from a failed call.
                        return;
                    }

                    success = await SSLHelperInstance.AddProduct(productResult.Product, selectedShoppingList, sslOrganizerService);
                }
            }
            catch (Exception e)
            {
                ErrorHelper.ReportError(e, methodName: "AddOrRemoveProduct");
                success = false;
            }
            finally
            { 
                elm.ClickDone("AddOrRemoveProduct");
                if (!productsLimitReached)
                {
                    if (success)
                    {
                        // After a success the shopping lists are reloaded from the cache and the
                        // selected list is picked again by Id, so the next toggle sees its updated
                        // Products. Three messages then ask other screens to refresh.
                        var shoppingLists = await sslCachingService.GetCollectionAsync<ShoppingList>("GetShoppingLists", null, 7, true, CustomerInfoHelper.Instance.GetCustomerMemberId());
                        selectedShoppingList = shoppingLists?.FirstOrDefault(x => x.Id.Equals(selectedShoppingList.Id));
                        MessagingCenter.Send("RefreshHomeRecommendations", "RefreshHomeRecommendations");
                        MessagingCenter.Send("Refresh", "UpdateCurrentShoppingListFromCache");
                        MessagingCenter.Send("Refresh", "UpdateShoppingLists");
                    }

                    await ShowOrHideBusyIndicator(false);

                    // The local flag is flipped only on success. An add shows the parent's toast
                    // in embedded mode, or an action toast with a View button in standalone mode.
                    if (success)
                    {
                        if (isDelete)
                        {
                            productResult.IsAddedInCurrentShoppingList = false;
                            IsActionToastVisible = false;
                            Toast.ShowToastAsync(Enums.ToastType.Success, Strings.ITEM_REMOVED, ToastLength.Long, 24, null, null);
                        }
                        else
                        {
                            productResult.IsAddedInCurrentShoppingList = true;
                            if (parentDetailVM != null)
                                parentDetailVM.ShowToastOnAddedToShoppingList();
                            else
                                ShowActionToast(Strings.ITEM_ADDED, ToastLength.Long, 24, Strings.VIEW);
                        }
                    }
                    else
                    {
                        // The error text depends on isDelete, so a failed remove and a failed add
                        // show different messages.
                        IsActionToastVisible = false;
                        Toast.ShowToastAsync(Enums.ToastType.Error,isDelete ? 
                            "There is an error when trying to remove item from shopping list.":
                            "There is an error when trying to add items to shopping list.", ToastLength.Long, 24, null, null);
                    }
                }
            }
        }

        /// <summary>
        /// The action toast's button opens the details of the selected list after the base handling
        /// runs.
        /// </summary>
        protected override void ToastCommandMethod()
        {
            base.ToastCommandMethod();

            SSLHelperInstance.ShowSelectedShoppingListDetails(selectedShoppingList);
        }

        async void ViewProductDetails(object param)
        {
            if (elm.SetClicked("ViewProductDetails"))
            {
                return;
            }

            try
            {
                await LaunchProductDetailPage.LaunchWithProduct(param as ProductDisplay);
            }
            catch (Exception e)
            {
                ErrorHelper.ReportError(e, methodName: "ViewProductDetails");
            }
            finally
            {
                elm.ClickDone("ViewProductDetails");
            }
        }

        /// <summary>
        /// Favorites are fetched with the flag set to true here, unlike the false used during the
        /// initial load. Re-mapping happens only if a latest list was found.
        /// </summary>
        private async Task UpdateLatestShoppingList()
        {
            SelectedShoppingList = await SSLHelperInstance.LoadLatestModifiedShoppingListAsync(sslCachingService);
            favoriteProducts = await sslCachingService.GetCollectionAsync<Favorite>("GetFavorites", null, 7, true, CustomerInfoHelper.Instance.GetCustomerMemberId()) ?? new List<Favorite>();
            if (selectedShoppingList != null)
            {
                UpdateSelectedShoppingList(selectedShoppingList);
            }
        }
	
        #endregion

        #region Private Methods
        void ResetExpandedCounter(object param)
        {
            if (elm.SetClicked("ResetExpandedCounter"))
            {
                return;
            }

            try
            {
                // Remembers the product so that back and change-list can hide its counter later.
                var item = selectedProduct = param as ProductDisplay;
                SSLHelperInstance.ResetExpandedCounter(item, RecommendedProductList);
            }
            catch (Exception e)
            {
                ErrorHelper.ReportError(e, methodName: "ResetExpandedCounter");
            }
            finally
            {
                elm.ClickDone("ResetExpandedCounter");
            }
        }

        void UpdateProductQuantity(object param)
        {
            // Reads selectedShoppingList.Id, so a shopping list must be selected before quantities
            // change.
            SSLHelperInstance.UpdateProductQuantity(param, RecommendedProductList, selectedShoppingList.Id);
        }

        async void ChangeShoppingListCommandMethod()
        {
            if (elm.SetClicked("ChangeShoppingListCommandMethod"))
            {
                return;
            }

            try
            {
                // A tap while a counter is open only closes the counter; the list chooser opens on
                // the next tap and receives this view model.
                if (selectedProduct != null && selectedProduct.IsCounterVisible)
                {
                    ResetCounter();
                    return;
                }

                await PopupNavigation.Instance.PushAsync(new SSLChooseListView(this), true);
            }
            catch (Exception e)
            {
                ErrorHelper.ReportError(e, methodName: "ChangeShoppingListCommandMethod");
            }
            finally
            {
                elm.ClickDone("ChangeShoppingListCommandMethod");
            }
        }

        void SetNumberOfResults()
        {
            // A null list counts as 0. Example: 1 gives "1" plus the singular resource; 0 or 3 use
            // the plural one.
            int recommendedResults = RecommendedProductList?.Count() ?? 0;
            var result = recommendedResults.ToString() + (recommendedResults == 1 ? TranslateExtension.ProvideValue("RecommendedViewSingularResult") : TranslateExtension.ProvideValue("RecommendedViewResults"));
            NumberOfResults = result;
        }

        void PerformCounterClick(object param)
        {
            SSLHelperInstance.PerformCounterClick(param, RecommendedProductList);
        }

        /// <summary>
        /// Handles generic actions such as back and counter dismissal.
        /// </summary>
        /// <param name="param">Parameter.</param>
        async void GenericActionMethodAsync(object param)
        {
            if (elm.SetClicked("GenericActionMethodAsync"))
            {
                return;
            }

            try
            {
                var apiType = Convert.ToString(param);

                switch (apiType)
                {
                    // The first back press while a counter is open only hides it, and a second
                    // press pops the popup; the return inside try still reaches ClickDone.
                    case "back":
                        // To dismiss the counter for recommended product.
                        if (selectedProduct != null && selectedProduct.IsCounterVisible)
                        {
                            ResetCounter();
                            return;
                        }

                        await PopupNavigation.Instance.PopAsync();
                        break;
                    // Hides the remembered product's counter whether or not it is visible.
                    case "counter":
                        ResetCounter();
                        break;
                    
                    default: break;
                }
            }
            catch (Exception e)
            {
                ErrorHelper.ReportError(e, methodName: "GenericActionMethodAsync");
            }
            finally
            {
                elm.ClickDone("GenericActionMethodAsync");
            }
        }

        /// <summary>
        /// Affects only the product remembered by ResetExpandedCounter; it does nothing before any
        /// product has been tapped.
        /// </summary>
        private void ResetCounter()
        {
            if (selectedProduct != null)
            {
                selectedProduct.IsCounterVisible = false;
            }
        }

        #endregion
    }
}
