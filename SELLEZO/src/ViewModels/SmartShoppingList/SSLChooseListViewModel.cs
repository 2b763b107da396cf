/*
 * Backs a popup where the user picks one of their shopping lists and then hands that choice back
 * to the screen that opened it. Each constructor records its caller in an origin flag and a parent
 * field, then loads the lists from the caching service on the main thread and marks the parent's
 * current list as pre-selected. Taps in the view go through UnSelectOtherShoppingLists, which
 * keeps one selection and sets BlurButton. AddToListCommand then branches on the origin flags: it
 * passes the list back to the parent, broadcasts it through MessagingCenter, moves checked items
 * into it or adds selected favourites to it. CreateNewListCommand checks the list-count limit and
 * then opens the create-list popup with arguments suited to the same origin.
 */
using Acr.UserDialogs;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using SELLEZO.Constants;
using SELLEZO.Enums;
using SELLEZO.Helpers;
using SELLEZO.Helpers.JALVIRIO;
using SELLEZO.Localization;
using SELLEZO.Models;
using SELLEZO.Models.SmartShoppingList;
using SELLEZO.Services.SmartShoppingList.Caching;
using SELLEZO.Services.SmartShoppingList.ShoppingListService;
using SELLEZO.ViewModels.Home;
using SELLEZO.ViewModels.ListStarters;
using SELLEZO.ViewModels.Recipes;
using SELLEZO.ViewModels.Recommendations;
using SELLEZO.ViewModels.Rewards;
using SELLEZO.ViewModels.SmartShoppingLIst;
using SELLEZO.Views;
using SELLEZO.Views.SmartShoppingList;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace SELLEZO.ViewModels.SmartShoppingList
{
    public class SSLChooseListViewModel : SSLViewModel
    {
        #region Declaration

        /// <summary>
        /// Parent references: each constructor fills only the field or fields for its own caller
        /// and leaves the rest null, so each branch below may read only the parent of its own
        /// origin.
        /// </summary>
        private SSLListOrganizerViewModel parentVM;
        /// <summary>
        /// The list the user last tapped, set by UnSelectOtherShoppingLists; it stays null until a
        /// tap, and AddProductsToList treats null as nothing chosen.
        /// </summary>
        private ShoppingListDisplay selectedShoppingList;
        /// <summary>
        /// Favourites picked on the favourites screen: set by the favourites constructor, an empty
        /// list from the home-page constructor, and null from the others.
        /// </summary>
        private List<FavoriteDisplay> selectedFavorites;
        private SSLFavoritesListViewModel favoritesListVM;
        private CouponAndDealsDetailsViewModel dealOrCouponVM;
        private RecipeAddToShoppingListViewModel recipeAddToShoppingListViewModel;
        HomePageViewModel homePageViewModel;
        private ProductDisplay productDisplay;
        private SSLMoveProductViewModel moveProductVM;
        private RecommendedProductsViewModel recommendedProductsVM;
        private SSLListProductDetailsViewModel pdpVM;
        private SSLListAdhocProductWithDealDetailsViewModel adhocPdpVM;
        /// <summary>
        /// The parent's current list, wrapped when the lists load; it decides which entry starts
        /// selected and, for deals, which choice leaves the button blurred.
        /// </summary>
        private ShoppingListDisplay preSelectedShoppingList;
        private SSLUPCScannerViewModel upcVM;
        private SSLListDetailViewModel parentDetailVM;
        private SSLProductSearchResultsViewModel productSearchResultVM;
        private SSLViewModel parentSSLVM;

        /// <summary>
        /// Backing list for ShoppingLists; only a whole-list replacement through the property
        /// raises a change for it.
        /// </summary>
        List<ShoppingListDisplay> shoppingLists = new List<ShoppingListDisplay>();

        public List<ShoppingListDisplay> ShoppingLists
        {
            get
            {
                return shoppingLists;
            }
            set
            {
                shoppingLists = value;
                // Raised by hand because this setter does not use SetProperty, so it fires even
                // when the same list is assigned again.
                NotifyPropertyChanged(nameof(ShoppingLists));
            }
        }
        private ObservableCollection<ProductDisplay> productList;
        public ObservableCollection<ProductDisplay> ProductList
        {
            get { return productList; }
            set
            {
                SetProperty(ref productList, value);
            }
        }

        /// <summary>
        /// Starts blurred so the select button looks inactive until UnSelectOtherShoppingLists
        /// decides otherwise; for moves, AddProductsToList also refuses to act while it is true.
        /// </summary>
        bool blurButton = true;
        public bool BlurButton
        {
            get { return blurButton; }
            set
            {
                SetProperty(ref blurButton, value);
            }
        }

        /// <summary>
        /// Origin flags. Each constructor sets one of them, with two exceptions: the home-page
        /// constructor sets both IsFromHomePage and IsFromHomeScreen, and the favourites
        /// constructor sets none. Favourites is therefore the case left when every flag is false.
        /// </summary>
        bool isFromDealOrCoupon = false;
        public bool IsFromDealOrCoupon
        {
            get { return isFromDealOrCoupon; }
            set
            {
                SetProperty(ref isFromDealOrCoupon, value);
            }
        }

        bool isFromHomePage = false;
        public bool IsFromHomePage
        {
            get { return isFromHomePage; }
            set
            {
                SetProperty(ref isFromHomePage, value);
            }
        }

        bool isFromMoveProductScreen = false;
        private bool isFromHomeScreen;
        private bool isFromRecommendedProducts;
        private bool isFromSingleRecipeScreen;
        private bool isFromPDP;
        private bool isFromListDetail;
        private bool isFromUPC;
        private bool isFromAdhocPDP;
        /// <summary>
        /// Both services are fetched as global instances in every constructor; the move and
        /// favourites branches fetch the organizer service again before use.
        /// </summary>
        private ISSLListOrganizerService sslOrganizerService;
        private ISSLCachingService sslCachingService;

        public bool IsFromMoveProductScreen
        {
            get { return isFromMoveProductScreen; }
            set
            {
                SetProperty(ref isFromMoveProductScreen, value);
            }
        }

        public bool IsFromHomeScreen
        {
            get { return isFromHomeScreen; }
            set
            {
                SetProperty(ref isFromHomeScreen, value);
            }
        }


        public bool IsFromRecommendedProducts
        {
            get { return isFromRecommendedProducts; }
            set
            {
                SetProperty(ref isFromRecommendedProducts, value);
            }
        }

        public bool IsFromSingleRecipeScreen
        {
            get { return isFromSingleRecipeScreen; }
            set
            {
                SetProperty(ref isFromSingleRecipeScreen, value);
            }
        }

        public bool IsFromPDP
        {
            get { return isFromPDP; }
            set
            {
                SetProperty(ref isFromPDP, value);
            }
        }

        public bool IsFromListDetail
        {
            get { return isFromListDetail; }
            set
            {
                SetProperty(ref isFromListDetail, value);
            }
        }

        public bool IsFromUPC
        {
            get { return isFromUPC; }
            set
            {
                SetProperty(ref isFromUPC, value);
            }
        }

        public bool IsFromAdhocPDP
        {
            get { return isFromAdhocPDP; }
            set
            {
                SetProperty(ref isFromAdhocPDP, value);
            }
        }
        /// <summary>
        /// Copied from the home-page constructor's optional argument; the other constructors leave
        /// it false.
        /// </summary>
        bool _isFromChooseShopingList = false;
        public bool IsFromChooseShopingList
        {
            get { return _isFromChooseShopingList; }
            set { SetProperty(ref _isFromChooseShopingList, value); }
        }


        bool _isSelectButtonVisible = true;
        public bool IsSelectButtonVisible
        {
            get { return _isSelectButtonVisible; }
            set { SetProperty(ref _isSelectButtonVisible, value); }
        }

        private bool isToChooseList = false;
        public bool IsToChooseList
        {
            get { return isToChooseList; }
            set
            {
                SetProperty(ref isToChooseList, value);
            }
        }

        #endregion

        #region ICommand

        /// <summary>
        /// Each read of a command property builds a new Command around the matching private
        /// handler.
        /// </summary>
        public ICommand BackCommand
        {
            get { return new Command(Close); }
        }

        public ICommand CreateNewListCommand
        {
            get { return new Command(CreateNewList); }
        }

        public ICommand AddToListCommand
        {
            get { return new Command(AddProductsToList); }
        }

        #endregion


        #region Constructors

        /// <summary>
        /// Favourites origin. No flag is set, so every method falls through to its favourites case,
        /// which relies on parentVM, favoritesListVM and selectedFavorites from here.
        /// </summary>
        public SSLChooseListViewModel(SSLListOrganizerViewModel parentViewModel, SSLFavoritesListViewModel favoritesListViewModel, List<FavoriteDisplay> selectedFavorites)
        {
            parentVM = parentViewModel;
            this.selectedFavorites = selectedFavorites;
            favoritesListVM = favoritesListViewModel;
            sslCachingService = DependencyService.Get<ISSLCachingService>(DependencyFetchTarget.GlobalInstance);
            sslOrganizerService = DependencyService.Get<ISSLListOrganizerService>(DependencyFetchTarget.GlobalInstance);
            GetShoppingLists();

        }

        /// <summary>
        /// The deal or coupon screen's SelectedShoppingList becomes the pre-selection, and choosing
        /// that same list again leaves the button blurred.
        /// </summary>
        public SSLChooseListViewModel(CouponAndDealsDetailsViewModel parentVM)
        {
            sslCachingService = DependencyService.Get<ISSLCachingService>(DependencyFetchTarget.GlobalInstance);
            sslOrganizerService = DependencyService.Get<ISSLListOrganizerService>(DependencyFetchTarget.GlobalInstance);
            IsFromDealOrCoupon = true;
            dealOrCouponVM = parentVM;
            GetShoppingLists();
        }

        /// <summary>
        /// product may be null; AddProductsToList then switches the home page's current list
        /// instead of adding a product. The select button ends up visible for either value of the
        /// optional flag.
        /// </summary>
        public SSLChooseListViewModel(HomePageViewModel parentVM, ProductDisplay product, bool IsFromChooseShoppingList = false)
        {
            sslCachingService = DependencyService.Get<ISSLCachingService>(DependencyFetchTarget.GlobalInstance);
            sslOrganizerService = DependencyService.Get<ISSLListOrganizerService>(DependencyFetchTarget.GlobalInstance);
            isFromHomePage = true;
            selectedFavorites = new List<FavoriteDisplay>();
            IsFromHomeScreen = true;
            homePageViewModel = parentVM;
            productDisplay = product;
            GetShoppingLists();
            this.IsFromChooseShopingList = IsFromChooseShoppingList;
            if (IsFromChooseShopingList)
            {
                this.IsSelectButtonVisible = true;
            }
            else
            {
                this.IsSelectButtonVisible = true;
            }
        }

        /// <summary>
        /// The recipe screen's SelectedShoppingList becomes the pre-selection, and the chosen list
        /// is handed back through UpdateSelectedShoppingList.
        /// </summary>
        public SSLChooseListViewModel(RecipeAddToShoppingListViewModel parentVM)
        {
            sslCachingService = DependencyService.Get<ISSLCachingService>(DependencyFetchTarget.GlobalInstance);
            sslOrganizerService = DependencyService.Get<ISSLListOrganizerService>(DependencyFetchTarget.GlobalInstance);
            isFromSingleRecipeScreen = true;
            recipeAddToShoppingListViewModel = parentVM;
            GetShoppingLists();
        }


        /// <summary>
        /// Move origin. No pre-selection is made, and choosing the list the items come from keeps
        /// the button blurred, which blocks the move.
        /// </summary>
        public SSLChooseListViewModel(SSLMoveProductViewModel parentVM)
        {
            sslCachingService = DependencyService.Get<ISSLCachingService>(DependencyFetchTarget.GlobalInstance);
            sslOrganizerService = DependencyService.Get<ISSLListOrganizerService>(DependencyFetchTarget.GlobalInstance);
            IsFromMoveProductScreen = true;
            moveProductVM = parentVM;
            GetShoppingLists();
        }


        /// <summary>
        /// The recommended-products screen's SelectedShoppingList becomes the pre-selection once
        /// the lists load, if any lists were returned.
        /// </summary>
        public SSLChooseListViewModel(RecommendedProductsViewModel parentVM)
        {
            sslCachingService = DependencyService.Get<ISSLCachingService>(DependencyFetchTarget.GlobalInstance);
            sslOrganizerService = DependencyService.Get<ISSLListOrganizerService>(DependencyFetchTarget.GlobalInstance);
            IsFromRecommendedProducts = true;
            recommendedProductsVM = parentVM;
            GetShoppingLists();

        }

        /// <summary>
        /// Product-page origin; the page's SelectedShoppingList is pre-selected, and the choice
        /// goes back only through the UpdateSelectedShopppingList message.
        /// </summary>
        public SSLChooseListViewModel(SSLListProductDetailsViewModel parentVM)
        {
            sslCachingService = DependencyService.Get<ISSLCachingService>(DependencyFetchTarget.GlobalInstance);
            sslOrganizerService = DependencyService.Get<ISSLListOrganizerService>(DependencyFetchTarget.GlobalInstance);
            IsFromPDP = true;
            pdpVM = parentVM;
            GetShoppingLists();
        }
        /// <summary>
        /// Ad hoc product page; this is the only constructor that sets adhocPdpVM, which
        /// CreateNewList uses to tell it apart from the plain product page.
        /// </summary>
        public SSLChooseListViewModel(SSLListAdhocProductWithDealDetailsViewModel parentVM)
        {
            sslCachingService = DependencyService.Get<ISSLCachingService>(DependencyFetchTarget.GlobalInstance);
            sslOrganizerService = DependencyService.Get<ISSLListOrganizerService>(DependencyFetchTarget.GlobalInstance);
            isFromAdhocPDP = true;
            adhocPdpVM = parentVM;
            GetShoppingLists();
        }

        /// <summary>
        /// Scanner origin; pre-selects the scanner's SelectedShoppingList and reports the choice
        /// through messages, like the product pages.
        /// </summary>
        public SSLChooseListViewModel(SSLUPCScannerViewModel parentVM)
        {
            sslCachingService = DependencyService.Get<ISSLCachingService>(DependencyFetchTarget.GlobalInstance);
            sslOrganizerService = DependencyService.Get<ISSLListOrganizerService>(DependencyFetchTarget.GlobalInstance);
            IsFromUPC = true;
            upcVM = parentVM;
            GetShoppingLists();
        }

        /// <summary>
        /// Generic origin. The parent's pre-selection is read only when the parent is a
        /// ListStarterDetailViewModel or a RewardsQualifyingProductsViewModel; any other
        /// SSLViewModel starts with nothing selected.
        /// </summary>
        public SSLChooseListViewModel(SSLViewModel parentVM)
        {
            sslCachingService = DependencyService.Get<ISSLCachingService>(DependencyFetchTarget.GlobalInstance);
            sslOrganizerService = DependencyService.Get<ISSLListOrganizerService>(DependencyFetchTarget.GlobalInstance);
            IsToChooseList = true;
            parentSSLVM = parentVM;
            GetShoppingLists();
        }


        /// <summary>
        /// List-detail origin; the open list is pre-selected. productResultVM may be null, and it
        /// is refreshed after a choice only when present.
        /// </summary>
        public SSLChooseListViewModel(SSLListDetailViewModel parentVM, SSLProductSearchResultsViewModel productResultVM)
        {
            sslCachingService = DependencyService.Get<ISSLCachingService>(DependencyFetchTarget.GlobalInstance);
            sslOrganizerService = DependencyService.Get<ISSLListOrganizerService>(DependencyFetchTarget.GlobalInstance);
            productSearchResultVM = productResultVM;
            IsFromListDetail = true;
            parentDetailVM = parentVM;
            GetShoppingLists();

        }
        #endregion

        #region Methods

        #region Public Methods

        /// <summary>
        /// Reloads the lists whenever any string sender publishes UpdateShoppingLists. This
        /// instance is the subscriber, so UnSubscribeMessagingCentres must run on the same instance
        /// to stop the reloads.
        /// </summary>
        public void SubscribeMessagingCenters()
        {
            MessagingCenter.Subscribe<string>(this, "UpdateShoppingLists", sender =>
            {
                GetShoppingLists();
            });
        }

        /// <summary>
        /// Removes the subscription made by SubscribeMessagingCenters, using the same message name
        /// and sender type.
        /// </summary>
        public void UnSubscribeMessagingCentres()
        {
            MessagingCenter.Unsubscribe<string>(this, "UpdateShoppingLists");
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Fetches the lists, wraps each in a ShoppingListDisplay, marks the pre-selection for the
        /// current origin and publishes the result through ShoppingLists.
        /// </summary>
        private void GetShoppingLists()
        {
            try
            {
                // The work is queued on the main thread, so this returns before the lists arrive;
                // right after construction ShoppingLists may still be the empty list the field
                // starts with.
                MainThread.BeginInvokeOnMainThread(async () =>
                {
                    // The lambda is async void, so the catch around BeginInvokeOnMainThread never
                    // sees what it throws; its own try reports it instead.
                    try
                    {
                        List<ShoppingListDisplay> shoppingListDisplays = new List<ShoppingListDisplay>();

                        // The cache arguments pass through unchanged. If the result is null or not
                        // a List<ShoppingList>, the pattern fails and ShoppingLists keeps its
                        // previous value. Inside this block the pattern variable hides the field
                        // of the same name.
                        if (await sslCachingService.GetCollectionAsync<ShoppingList>("GetShoppingLists", null, 7, false, CustomerInfoHelper.Instance.GetCustomerMemberId()) is List<ShoppingList> shoppingLists)
                        {
                            foreach (var list in shoppingLists)
                            {
                                shoppingListDisplays.Add(new ShoppingListDisplay(list));
                            }

                            // Only the deal, recommended and list-detail origins need a non-empty
                            // result before a pre-selection is taken.
                            if (shoppingListDisplays != null && shoppingListDisplays.Count > 0)
                            {
                                if (isFromDealOrCoupon || isFromRecommendedProducts || IsFromListDetail)
                                {
                                    // Deal and recommended origins take their parent's
                                    // SelectedShoppingList; list detail takes the list currently
                                    // open in the detail page.
                                    preSelectedShoppingList = isFromPDP ? null : isFromDealOrCoupon ? new ShoppingListDisplay(dealOrCouponVM.SelectedShoppingList) : IsFromListDetail ? new ShoppingListDisplay(parentDetailVM.ShoppingList.ShoppingList) : new ShoppingListDisplay(recommendedProductsVM.SelectedShoppingList);
                                    SetSelectedList(shoppingListDisplays);
                                }

                            }

                            // The remaining origins are handled even on an empty result;
                            // SetSelectedList then marks only the pre-selected wrapper itself.
                            if (IsFromSingleRecipeScreen)
                            {
                                preSelectedShoppingList = new ShoppingListDisplay(recipeAddToShoppingListViewModel.SelectedShoppingList);
                                SetSelectedList(shoppingListDisplays);
                            }
                            // Home and scanner share this branch. Because of the else-if chain,
                            // the product-page and generic cases are checked only when neither of
                            // these flags is set.
                            if (IsFromHomePage || isFromUPC)
                            {
                                preSelectedShoppingList = isFromUPC ? new ShoppingListDisplay(upcVM.SelectedShoppingList) : new ShoppingListDisplay(homePageViewModel.SelectedShoppingList);
                                SetSelectedList(shoppingListDisplays);
                            }
                            else if (IsFromPDP || IsFromAdhocPDP)
                            {
                                preSelectedShoppingList = new ShoppingListDisplay(IsFromPDP ? pdpVM.SelectedShoppingList.ShoppingList : adhocPdpVM.SelectedShoppingList.ShoppingList);
                                SetSelectedList(shoppingListDisplays);
                            }
                            else if (IsToChooseList)
                            {
                                // Only these two parent types expose a SelectedShoppingList that
                                // is read here; any other parent gets no pre-selection.
                                if (parentSSLVM is ListStarterDetailViewModel)
                                {
                                    preSelectedShoppingList = new ShoppingListDisplay((parentSSLVM as ListStarterDetailViewModel).SelectedShoppingList);
                                    SetSelectedList(shoppingListDisplays);
                                }
                                else if(parentSSLVM is RewardsQualifyingProductsViewModel)
                                {
                                    preSelectedShoppingList = new ShoppingListDisplay((parentSSLVM as RewardsQualifyingProductsViewModel).SelectedShoppingList);
                                    SetSelectedList(shoppingListDisplays);
                                }
                            }
                            // Assigned after the marks are set, so the view receives the new list
                            // with its pre-selection already in place.
                            ShoppingLists = shoppingListDisplays;
                        }
                    }
                    catch (Exception ex)
                    {
                        ErrorHelper.ReportError(ex);
                    }
                });
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex);
            }
        }

        /// <summary>
        /// Marks the pre-selected wrapper and, in the given list, the first entry with the same
        /// ShoppingList Id. Ids are compared with Equals, so two different wrapper objects for the
        /// same list still match.
        /// </summary>
        private void SetSelectedList(List<ShoppingListDisplay> ShopListDisplays)
        {
            // Nothing is marked when the pre-selection or its ShoppingList is null; no entry is
            // marked when no Id matches.
            if (preSelectedShoppingList?.ShoppingList != null)
            {
                preSelectedShoppingList.IsSelected = true;

                if (ShopListDisplays != null && ShopListDisplays.Count > 0)
                {
                    var shoppingList = ShopListDisplays.FirstOrDefault(x => x.ShoppingList.Id.Equals(preSelectedShoppingList.ShoppingList.Id));
                    if (shoppingList != null)
                    {
                        shoppingList.IsSelected = true;
                    }
                }
            }
        }

        private void Close()
        {
            // When elm.SetClicked returns true the call ends at once; otherwise the finally
            // releases the same key through ClickDone.
            if (elm.SetClicked("Close")) return;
            try
            {
                PopupNavigation.Instance.PopAsync();
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex);
            }
            finally
            {
                elm.ClickDone("Close");
            }
        }

        /// <summary>
        /// Checks the list-count limit first, then opens the create-list popup with the arguments
        /// its origin needs. Every path, including the early returns, releases the click key and
        /// hides the busy indicator in the finally.
        /// </summary>
        private async void CreateNewList()
        {
            if (elm.SetClicked("CreateNewList")) return;
            try
            {
                // A limit of zero or less skips the check. With a limit of 10 and 10 existing
                // lists, the warning opens instead of the create popup.
                int maxLists = await GetMaxListsCount();
                if (maxLists > 0 && shoppingLists.Count >= maxLists)
                {
                    await PopupNavigation.Instance.PushAsync(new SSLSettingsWarningView("MaxSSLLists", maxLists));
                    return;
                }

                // These origins pass only the current lists and true. List detail, the product
                // pages and moves also pass their parent, and the move passes false instead of
                // true.
                if (isFromSingleRecipeScreen || isFromDealOrCoupon || isFromRecommendedProducts || isFromUPC || IsToChooseList)
                {
                    await PopupNavigation.Instance.PushAsync(new SSLCreateShoppingListView(ShoppingLists, true));
                }
                else if (IsFromListDetail)
                {
                    await PopupNavigation.Instance.PushAsync(new SSLCreateShoppingListView(ShoppingLists, true, parentDetailVM, productSearchResultVM), true);
                }
                else if (isFromPDP || IsFromAdhocPDP)
                {
                    // The product page and the ad hoc product page share this branch; whether
                    // adhocPdpVM is set decides which parent is passed.
                    if (adhocPdpVM == null)
                    {
                        await PopupNavigation.Instance.PushAsync(new SSLCreateShoppingListView(ShoppingLists, true, pdpVM));
                    }
                    else
                    {
                        await PopupNavigation.Instance.PushAsync(new SSLCreateShoppingListView(ShoppingLists, true, adhocPdpVM));
                    }
                }
                else if (IsFromMoveProductScreen)
                {
                    await PopupNavigation.Instance.PushAsync(new SSLCreateShoppingListView(ShoppingLists, false, moveProductVM));
                }
                else if (isFromHomePage)
                {
                    await PopupNavigation.Instance.PushAsync(new SSLCreateShoppingListView(ShoppingLists, true));
                }
                else
                {
                    // Favourites case: the selected favourites are converted to products and
                    // checked against the per-list product limit. With a limit of 50, 51
                    // favourites open the warning and 50 pass.
                    List<Product> products = selectedFavorites.Select(y => SSLHelperInstance.ConvertFavoriteToProduct(y.Favorite)).ToList();
                    int productsCount = await GetMaxProductsCount();
                    if (productsCount > 0 && products.Count > productsCount)
                    {
                        await PopupNavigation.Instance.PushAsync(new SSLSettingsWarningView("MaxProductsInSSL", productsCount));
                        return;
                    }

                    // This overload receives the organizer, this view model and the products, not
                    // the current lists.
                    await PopupNavigation.Instance.PushAsync(new SSLCreateShoppingListView(parentVM, this, products));
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex);
            }
            finally
            {
                elm.ClickDone("CreateNewList");
                await ShowOrHideBusyIndicator(false);
            }
        }

        /// <summary>
        /// Builds a one-item list from the product page's selected product. It gives the product a
        /// fresh GUID id, the current member as creator, the local time as creation date and the
        /// page's quantity. These fields are written on the object read from pdpVM, so pdpVM must
        /// be set.
        /// </summary>
        private List<Product> GetProductsToAdd()
        {
            Product product = pdpVM.SelectedProduct.Product;
            product.ProductId = Guid.NewGuid().ToString();
            product.CreatedBy = CustomerInfoHelper.Instance.GetCustomerMemberId();
            product.CreatedDate = DateTime.Now;
            product.Quantity = pdpVM.ProductQuantity;

            return new List<Product> { product };
        }

        /// <summary>
        /// Hands the chosen list to the caller, branching on the origin flags; moves, the home
        /// page, list detail and favourites all share the final else.
        /// </summary>
        private async void AddProductsToList()
        {
            // Select does nothing until a list is chosen; a move also needs a list other than
            // its source (the blurred button).
            if (selectedShoppingList == null || (isFromMoveProductScreen && BlurButton)) return;
            // The guard above runs before this, so a refused tap never takes the click key; from
            // here the key is held until the chosen branch calls ClickDone.
            if (elm.SetClicked("AddProductsToList")) return;
            // The parent is told the new list, the list's modified date is stamped in the cache,
            // UpdatedLastModifyShoppingList and RefreshHomeRecommendations are sent, and then the
            // popup closes.
            if (isFromSingleRecipeScreen || isFromDealOrCoupon)
            {
                if (isFromDealOrCoupon)
                {
                    dealOrCouponVM.UpdateSelectedShoppingList(selectedShoppingList.ShoppingList);
                }
                else
                {
                    recipeAddToShoppingListViewModel.UpdateSelectedShoppingList(selectedShoppingList.ShoppingList);
                }

                sslCachingService.AddOrUpdateListModifiedDateInCache(selectedShoppingList.ShoppingList.Id.ToString(), DateTime.Now);
                MessagingCenter.Send<string>(string.Empty, "UpdatedLastModifyShoppingList");
                MessagingCenter.Send<string>("RefreshHomeRecommendations", "RefreshHomeRecommendations");
                await PopupNavigation.Instance.PopAsync();
                elm.ClickDone("AddProductsToList");
            }
            else if (isFromRecommendedProducts)
            {
                // Same as the branch above, except that no home-recommendation refresh is sent and
                // the popup closes before the cache is stamped.
                recommendedProductsVM.UpdateSelectedShoppingList(selectedShoppingList.ShoppingList);
                await PopupNavigation.Instance.PopAsync();
                elm.ClickDone("AddProductsToList");
                sslCachingService.AddOrUpdateListModifiedDateInCache(selectedShoppingList.ShoppingList.Id.ToString(), DateTime.Now);
                MessagingCenter.Send<string>(string.Empty, "UpdatedLastModifyShoppingList");

            }
            else if (isFromPDP || IsFromAdhocPDP || isFromUPC || IsToChooseList)
            {
                // These callers learn the choice only through the UpdateSelectedShopppingList
                // message, which carries the ShoppingList itself.
                sslCachingService.AddOrUpdateListModifiedDateInCache(selectedShoppingList.ShoppingList.Id.ToString(), DateTime.Now);
                MessagingCenter.Send<string>(string.Empty, "UpdatedLastModifyShoppingList");
                MessagingCenter.Send<ShoppingList>(selectedShoppingList.ShoppingList, "UpdateSelectedShopppingList");
                MessagingCenter.Send<string>("RefreshHomeRecommendations", "RefreshHomeRecommendations");
                // Only the first SSLChooseListView found in PopupStack is removed, and other
                // popups stay open. The break stops the enumeration as soon as the stack being
                // walked has been changed.
                if (PopupNavigation.Instance.PopupStack.Any())
                {
                    foreach (PopupPage item in PopupNavigation.Instance.PopupStack)
                    {
                        if (item is SSLChooseListView)
                        {
                            await PopupNavigation.Instance.RemovePageAsync(item);
                            break;
                        }
                    }

                }
                elm.ClickDone("AddProductsToList");
            }

            else
            {
                // Move: the checked items of the open list go into the chosen list, and items
                // already there are merged.
                if (IsFromMoveProductScreen)
                {
                    // With nothing checked there is nothing to move, so the popup simply closes.
                    if (moveProductVM.CheckedProductList.Count == 0)
                    {
                        await PopupNavigation.Instance.PopAsync();
                        elm.ClickDone("AddProductsToList");
                        return;
                    }

                    bool success = false;
                    string errorToastString = null;

                    // Copies of the destination's two lists, taken before anything changes; they
                    // drive the merge and supply what is put back if a later step fails.
                    List<Product> existingProducts = new List<Product>(selectedShoppingList.ShoppingList.Products);
                    List<Product> existingAdhoc = new List<Product>(selectedShoppingList.ShoppingList.AdhocProducts);

                    bool productsLimitReached = false;
                    try
                    {
                        // The limit is checked against the destination's count before the move:
                        // with a limit of 100, a list holding 100 passes and one holding 101 opens
                        // the warning. productsLimitReached makes the finally skip the busy
                        // indicator and toasts, while the return still releases the click key
                        // there.
                        int productsCount = await GetMaxProductsCount();
                        if (productsCount > 0 && selectedShoppingList.ProductList.Count > productsCount)
                        {
                            productsLimitReached = true;
                            await PopupNavigation.Instance.PushAsync(new SSLSettingsWarningView("MaxProductsInSSL", productsCount));
                            return;
                        }

                        await ShowOrHideBusyIndicator(true);

                        sslOrganizerService = DependencyService.Get<ISSLListOrganizerService>(DependencyFetchTarget.GlobalInstance);

                        List<Models.SmartShoppingList.Product> products = new List<Product>();
                        ShoppingList currentList = moveProductVM.ListDetailVM.ShoppingList.ShoppingList;
                        List<string> sharedProductIDs = new List<string>();
                        
                        // Ids of the checked items; the first step removes them from the source
                        // list.
                        List<string> checkedProdIDs = moveProductVM.CheckedProductList.Select(x => x.ProductId).ToList();

                        // A move runs in three remote steps in this order: delete the checked
                        // items from the source list, delete the destination entries they merge
                        // into, then write the merged entries to the destination. Each step runs
                        // only if the one before succeeded, and each failure sets its own error
                        // toast. When a later step fails, what the earlier steps deleted is put
                        // back.
                        success = await sslOrganizerService.DeleteProducts(checkedProdIDs, currentList.Id.ToString());

                        if (success)
                        {
                            // An item with a non-zero ProductWDCode that matches a destination
                            // entry becomes a clone of that entry with both quantities summed:
                            // destination 2 plus moved 3 gives one entry of 5. An item with code 0
                            // that matches by TagLine1 adds 1 to the entry's quantity, not the
                            // moved quantity. Merged entries' old ids go to sharedProductIDs, and
                            // unmatched items are plain clones.
                            foreach (var prodDisplay in moveProductVM.CheckedProductList)
                            {
                                if (prodDisplay.ProductWDCode != 0 && existingProducts.Any(x => x.ProductWDCode == prodDisplay.Product.ProductWDCode))
                                { 
                                    Product sameProd = existingProducts.Find(i => i.ProductWDCode == prodDisplay.ProductWDCode).Clone();
                                    sameProd.Quantity += prodDisplay.Quantity;
                                    products.Add(sameProd);
                                    sharedProductIDs.Add(sameProd.ProductId);
                                }
                                else if (prodDisplay.ProductWDCode == 0 && existingAdhoc.Any(x => x.TagLine1 == prodDisplay.Product.TagLine1))
                                {
                                    Product sameAdhocProd = existingAdhoc.Find(i => i.TagLine1 == prodDisplay.Product.TagLine1).Clone();
                                    sameAdhocProd.Quantity += 1;
                                    products.Add(sameAdhocProd);
                                    sharedProductIDs.Add(sameAdhocProd.ProductId);
                                }
                                else
                                {
                                    products.Add(prodDisplay.Product.Clone());
                                }
                            }

                            // Every entry to be written gets a new GUID and is unchecked, so no
                            // written entry reuses a source or destination id.
                            foreach (Product prod in products)
                            {
                                prod.ProductId = Guid.NewGuid().ToString();
                                prod.IsChecked = false;
                            }
                            // Second step: remove the destination entries that were merged. When
                            // nothing matched, an empty id list is passed.
                            success = await sslOrganizerService.DeleteProducts(sharedProductIDs, selectedShoppingList.ShoppingList.Id.ToString());

                            if (success)
                            {
                                // Products is replaced by only the moved and merged entries before
                                // the destination is written.
                                selectedShoppingList.ShoppingList.Products = products;
                                success = await sslOrganizerService.UpdateShoppingList(selectedShoppingList.ShoppingList);

                                if (success)
                                {
                                    // On success the source list and the organizer both reload,
                                    // and home recommendations are refreshed.
                                    await moveProductVM.ListDetailVM.RefreshCurrentShoppingListAsync();
                                    // Only the favourites constructor sets parentVM; a move reaches the organizer through the list.
                                    await moveProductVM.ListDetailVM.parentVM.LoadShoppingList(true);
                                    MessagingCenter.Send<string>("RefreshHomeRecommendations", "RefreshHomeRecommendations");
                                }
                                else
                                {
                                    // The third step failed: the destination entries deleted in
                                    // the second step are re-added from the snapshot, matched by
                                    // their old ids.
                                    errorToastString = TranslateExtension.ProvideValue("MoveItemsUpdateDestinationListFailed");
                                    if (sharedProductIDs.Count > 0)
                                    {
                                        await sslOrganizerService.AddMultipleProductsToShoppingList(selectedShoppingList.ShoppingList, existingProducts.Concat(existingAdhoc).Where(x => sharedProductIDs.Contains(x.ProductId)).ToList());
                                    }
                                }
                            }
                            else
                            {
                                // The second step failed, so the destination is untouched and only
                                // the source needs restoring.
                                errorToastString = TranslateExtension.ProvideValue("MoveItemsSharedProductInDestinationFailed");
                            }

                            // Reached when the second or third step failed; the checked items are
                            // added back to the source list.
                            if (!success)
                            {
                                await sslOrganizerService.AddMultipleProductsToShoppingList(currentList, moveProductVM.CheckedProductList.Select(x => x.Product).ToList());
                            }
                        }
                        else
                        {
                            // The first step failed, so nothing was deleted and nothing is
                            // restored.
                            errorToastString = TranslateExtension.ProvideValue("MoveItemsInitialEditFailed");
                        }
                    }
                    catch (Exception ex)
                    {
                        ErrorHelper.ReportError(ex);
                    }
                    finally
                    {
                        // Runs after every outcome, including the limit return; when the limit was
                        // hit, the warning popup is the only feedback.
                        elm.ClickDone("AddProductsToList");
                        if (!productsLimitReached)
                        {
                            await ShowOrHideBusyIndicator(false);
                            if (success)
                            {
                                // When more than two popups are open, one extra popup is popped
                                // before this one.
                                if (PopupNavigation.Instance.PopupStack.Count > 2)
                                {
                                    await PopupNavigation.Instance.PopAsync();
                                }
                                await PopupNavigation.Instance.PopAsync();
                                // The toast text is the count, a localized phrase and the
                                // destination name in backticks, for example 1, the
                                // MoveItems1ItemMovedTo text and `Groceries`. Its action carries
                                // the destination id.
                                if (moveProductVM.CheckedProductList.Count == 1)
                                {
                                    moveProductVM.ListDetailVM.ShowToastWithActionFromMoveProduct(moveProductVM.CheckedProductList.Count + TranslateExtension.ProvideValue("MoveItems1ItemMovedTo") + "`" + selectedShoppingList.Name + "`", ToastLength.Long, 24, Strings.VIEW, selectedShoppingList.ShoppingList.Id.ToString());
                                }
                                else
                                {
                                    moveProductVM.ListDetailVM.ShowToastWithActionFromMoveProduct(moveProductVM.CheckedProductList.Count + TranslateExtension.ProvideValue("MoveItemsItemsMovedTo") + "`" + selectedShoppingList.Name + "`", ToastLength.Long, 24, Strings.VIEW, selectedShoppingList.ShoppingList.Id.ToString());
                                }

                            }
                            else
                            {
                                // errorToastString holds the message of whichever step failed.
                                Toast.ShowToastAsync(ToastType.Error, errorToastString, ToastLength.Long);
                            }
                        }
                    }
                }
                else if (IsFromHomeScreen)
                {
                    try
                    {
                        // Home origin. With a product, the home page adds it itself; without one,
                        // the chosen list becomes the home page's current list.
                        if (productDisplay != null)
                        {
                            await homePageViewModel.AddToShoppingList(productDisplay);
                        }
                        else if (homePageViewModel != null)
                        {
                            // noInitList records whether the home page had a list before.
                            // Recommendations reload only when an existing list was replaced, not
                            // when the first list is set.
                            int noInitList = 0;
                            if (homePageViewModel.SelectedShoppingList == null)
                            {
                                noInitList = 1;
                            }

                            homePageViewModel.SelectedShoppingList = selectedShoppingList.ShoppingList;
                            homePageViewModel.CurrentShoppingListName = selectedShoppingList.Name;

                            if (noInitList == 0)
                            {
                                await homePageViewModel.GetRecommendations(true);
                            }

                            // The ShoppingList and the display wrapper are both handed over; the
                            // lowercase field receives the wrapper.
                            homePageViewModel.selectedShoppingList = selectedShoppingList;
                        }
                        // Closes every popup, not just this one.
                        await PopupNavigation.Instance.PopAllAsync();
                        elm.ClickDone("AddProductsToList");
                    }
                    catch (Exception ex)
                    {
                        ErrorHelper.LoggingError(ex, string.Empty, string.Empty, string.Empty, "AddProductsToList");
                    }
                }
                else if (IsFromListDetail)
                {
                    try
                    {
                        // The detail page switches to the chosen list, and then the organizer on
                        // the main page is pointed at it and updated.
                        parentDetailVM.ShoppingList = selectedShoppingList;

                        sslCachingService.AddOrUpdateListModifiedDateInCache(selectedShoppingList.ShoppingList.Id.ToString(), DateTime.Now);
                        MessagingCenter.Send<string>(string.Empty, "UpdatedLastModifyShoppingList");

                        // The cast requires Application.Current.MainPage to be a MainPage.
                        var listOrganizerViewModel = ((MainPage)Xamarin.Forms.Application.Current.MainPage).ListOrganiserContext();

                        // The popup is popped before the busy indicator is shown and the updates
                        // run.
                        await PopupNavigation.Instance.PopAsync();
                        await ShowOrHideBusyIndicator(true);
                        listOrganizerViewModel.SelectedShoppingList = selectedShoppingList;

                        await listOrganizerViewModel.UpdateShoppingList();

                        // The search results are refreshed only when that view model was passed to
                        // the constructor.
                        if (productSearchResultVM != null)
                        {
                            await productSearchResultVM.UpdateShoppingList();
                        }
                    }
                    catch (Exception ex)
                    {
                        string exceptionMessage = ex.Message;
                    }
                    finally
                    {
                        // Releases the click key and hides the busy indicator on both success and
                        // failure.
                        elm.ClickDone("AddProductsToList");
                        await ShowOrHideBusyIndicator(false);
                    }
                }
                else
                {
                    // Favourites: each selected favourite that the destination does not already
                    // hold, compared by ProductWDCode, is added, and then the list is written.
                    bool productsLimitReached = false;
                    bool success = false;
                    // Snapshot of the destination's Products; it is used for the duplicate check
                    // and restored when nothing is new.
                    List<Product> existingAdhoc = new List<Product>(selectedShoppingList.ShoppingList.Products);

                    bool isProductCountExceeded = false;
                    try
                    {
                        // Same before-the-change limit check as for moves; isProductCountExceeded
                        // makes the finally skip everything except releasing the click key.
                        int productsCount = await GetMaxProductsCount();
                        if (productsCount > 0 && selectedShoppingList.ProductList.Count > productsCount)
                        {
                            isProductCountExceeded = true;
                            await PopupNavigation.Instance.PushAsync(new SSLSettingsWarningView("MaxProductsInSSL", productsCount));
                            return;
                        }

                        // Products is emptied so that UpdateShoppingList receives only the new
                        // favourites.
                        selectedShoppingList.ShoppingList.Products = new List<Product>();
                        sslOrganizerService = DependencyService.Get<ISSLListOrganizerService>(DependencyFetchTarget.GlobalInstance);

                        List<Product> existingProducts = new List<Product>();
                        // success turns true at the first favourite not already present. If three
                        // favourites are all present, it stays false and the PRODUCT_EXIST toast
                        // follows.
                        foreach (FavoriteDisplay favoriteDisplay in selectedFavorites)
                        {
                            if (existingAdhoc.Any(x => x.ProductWDCode == favoriteDisplay.ProductWDCode))
                            {
                                continue;
                            }
                            else
                            {
                                success = true;
                                existingProducts.Add(SSLHelperInstance.ConvertFavoriteToProduct(favoriteDisplay.Favorite));
                            }


                        }
                        if (success)
                        {
                            await ShowOrHideBusyIndicator(true);

                            if (existingProducts.Count > 0)
                            {
                                foreach (var prod in existingProducts)
                                {
                                    selectedShoppingList.ShoppingList.Products.Add(prod);
                                }

                                // productsLimitReached holds UpdateShoppingList's result here, and
                                // that result alone decides whether the finally closes the popups
                                // and shows the added toast.
                                productsLimitReached = await sslOrganizerService.UpdateShoppingList(selectedShoppingList.ShoppingList);

                                if (productsLimitReached)
                                {
                                    // The organizer reloads its lists after a successful write.
                                    await parentVM.LoadShoppingList(true);
                                }
                            }
                        }
                        else
                        {
                            // Nothing new was found: the indicator is hidden, the list's name is
                            // shown in the error toast, and the original Products are put back.
                            await ShowOrHideBusyIndicator(false);
                            Toast.ShowToastAsync(ToastType.Error, string.Format(Strings.PRODUCT_EXIST, selectedShoppingList.Name), ToastLength.Long);
                            selectedShoppingList.ShoppingList.Products = existingAdhoc;
                        }
                    }
                    catch (Exception ex)
                    {
                        ErrorHelper.ReportError(ex);
                    }
                    finally
                    {
                        // Releases the click key; the rest runs only when the product limit was
                        // not exceeded.
                        elm.ClickDone("AddProductsToList");
                        if (!isProductCountExceeded)
                        {
                            await ShowOrHideBusyIndicator(false);
                            if (productsLimitReached)
                            {
                                // Clearing only resets IsSelected on each favourite;
                                // selectedFavorites keeps its items, so the count read below is
                                // unchanged.
                                ClearSelectedFavorites();

                                if (PopupNavigation.Instance.PopupStack.Count > 2)
                                {
                                    await PopupNavigation.Instance.PopAsync();
                                }

                                await PopupNavigation.Instance.PopAsync();

                                // Looked up by Id because LoadShoppingList has just rebuilt the
                                // organizer's lists; the result is null when no Id matches.
                                parentVM.SelectedShoppingList = parentVM.ShoppingLists.FirstOrDefault(x => x.ShoppingList.Id.Equals(selectedShoppingList.ShoppingList.Id));

                                favoritesListVM.ShowItemsAddedActionToast(selectedFavorites.Count);

                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reloads the list open in the detail page; this needs the list-detail constructor, since
        /// only that constructor sets parentDetailVM.
        /// </summary>
        public async Task UpdateShoppingList()
        {
            await parentDetailVM.RefreshCurrentShoppingListAsync();
        }

        /// <summary>
        /// Records the tapped list as the choice, clears IsSelected on every other entry and
        /// recomputes BlurButton.
        /// </summary>
        public void UnSelectOtherShoppingLists(ShoppingListDisplay shoppingList)
        {
            try
            {
                if (shoppingList != null)
                {
                    this.selectedShoppingList = shoppingList;
                    // An entry that is not in shoppingLists gives index -1, so every entry is
                    // cleared. The chosen entry's own IsSelected is not changed here.
                    int index = shoppingLists.IndexOf(shoppingList);
                    for (int x = 0; x < shoppingLists.Count; x++)
                    {
                        if (x != index)
                        {
                            shoppingLists[x].IsSelected = false;
                        }
                    }
                }


                // The button stays blurred when a deal's choice equals its pre-selection or a
                // move's choice is its source list; otherwise it is unblurred. Passing null keeps
                // the earlier choice. If no choice was made and the origin is a deal or a move,
                // reading its Id throws and the catch reports it.
                if (isFromDealOrCoupon && preSelectedShoppingList?.ShoppingList?.Id == selectedShoppingList.ShoppingList.Id)
                {
                    BlurButton = true;
                }
                else if (isFromMoveProductScreen && selectedShoppingList.ShoppingList.Id == moveProductVM.ListDetailVM.ShoppingList.ShoppingList.Id)
                {
                    BlurButton = true;
                }
                else
                {
                    BlurButton = false;
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex);
            }
        }

        /// <summary>
        /// Ends edit mode on the favourites screen and clears each favourite's selection; this
        /// needs favoritesListVM, which only the favourites constructor sets.
        /// </summary>
        public void ClearSelectedFavorites()
        {
            favoritesListVM.IsEdit = false;
            favoritesListVM.IsOptionEnable = false;
            selectedFavorites.ForEach((FavoriteDisplay x) =>
            {
                x.IsSelected = false;
            });
        }

        #endregion
        #endregion
    }
}
