/*
 * Backs one shopping list's detail page. The list's products are split into unchecked items
 * (ProductList) and checked items (CheckedProductList), and SortList regroups both into
 * GroupedData whenever items, the sort type or the visibility settings change. Text typed into
 * search goes through a SearchQueue; its completion events fill AllSearchResultList, which
 * SetSearchResultsToShow trims into SearchResultList, and scrolling to the end asks the queue for
 * the next page. Coupons, clipped savings, buy-it-again recommendations and store details are
 * loaded on demand from caching, database and home-page sources. Message handlers are registered
 * by SubscribeMessagingCenters and removed by UnSubscribeMessagingCentres, and most tap handlers
 * are gated by a SetClicked/ClickDone pair keyed by the method name.
 */
#region Namespace List

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Rg.Plugins.Popup.Services;
using SELLEZO.Constants;
using SELLEZO.Controls;
using SELLEZO.Data;
using SELLEZO.Enums;
using SELLEZO.Helpers;
using SELLEZO.Helpers.JALVIRIO;
using SELLEZO.Localization;
using SELLEZO.Models.Coupons;
using SELLEZO.Models.EagleEye;
using SELLEZO.Models.SmartShoppingList;
using SELLEZO.Services.SmartShoppingList.Caching;
using SELLEZO.Models.SmartShoppingList.ProductSearch;
using SELLEZO.Services.SmartShoppingList.ProductSearch.SearchQueue;
using SELLEZO.Services.SmartShoppingList.ShoppingListService;
using SELLEZO.Settings;
using SELLEZO.ViewModels.Home;
using SELLEZO.ViewModels.Recommendations;
using SELLEZO.Views;
using SELLEZO.Views.SmartShoppingList;
using SELLEZO.Views.Store;
using Xamarin.Forms;

#endregion

namespace SELLEZO.ViewModels.SmartShoppingList {
    /// <summary>
    /// Members such as the busy indicator, toasts, HeaderTheme, SSLHelperInstance and
    /// UpdatePricingProperties are not declared here and come from the base chain. The constructor
    /// takes the organizer view model that owns every list, the list to show, and whether product
    /// coupons are shown.
    /// </summary>
    public class SSLListDetailViewModel : SSLViewModel {
        #region Commands

        /// <summary>
        /// Assigned once in the constructor; the private setter keeps the same instance for the
        /// binding.
        /// </summary>
        public ICommand TapMyProductsCommand {
            private set;
            get;
        }

        /// <summary>
        /// Runs ExecuteCouponsAndDealsCommand, which hides the products tab and loads clipped
        /// coupons the first time it is used.
        /// </summary>
        public ICommand TapCouponsAndDealsCommand {
            private set;
            get;
        }

        /// <summary>
        /// Runs ExecuteSeeAllSavings, which goes back and then asks the app to open its coupons
        /// view.
        /// </summary>
        public ICommand TapSeeAllSavingsCommand {
            private set;
            get;
        }

        /// <summary>
        /// Runs ExecuteRecentSearchesCommand, which shows the recent-searches tab and reloads its
        /// entries from cache.
        /// </summary>
        public ICommand TapRecentSearchesCommand {
            private set;
            get;
        }

        /// <summary>
        /// Runs ExecuteBuyItAgainCommand, which switches search to the buy-it-again tab and loads
        /// recommendations.
        /// </summary>
        public ICommand TapBuyItAgainCommand {
            private set;
            get;
        }

        /// <summary>
        /// Like most parameterless command properties below, a new Command is built on every read.
        /// This one and ResetCountersAndSwipeCommand run the same method: it hides every open
        /// quantity counter and resets swipes on all rows except the tapped one.
        /// </summary>
        public ICommand ResetCountersCommand {
            get {
                return new Command(ResetExpandedCounterAndSwipe);
            }
        }

        public ICommand ResetCountersAndSwipeCommand {
            get {
                return new Command(ResetExpandedCounterAndSwipe);
            }
        }

        /// <summary>
        /// Runs a two-step back: when store details are open only that panel closes; otherwise
        /// CurrentPage is removed from the popup stack.
        /// </summary>
        public ICommand BackCommand {
            get {
                return new Command(BackComandMethod);
            }
        }

        /// <summary>
        /// Pops the top modal page of the main navigation without animation.
        /// </summary>
        public ICommand DeleteCommand {
            get {
                return new Command(DeleteCommandMethod);
            }
        }

        /// <summary>
        /// Opens the filter and sort popup after closing any counter or store panel.
        /// </summary>
        public ICommand FilterCommand {
            get {
                return new Command(FilterCommandMethod);
            }
        }

        /// <summary>
        /// The command parameter is the chosen menu text, which ManageListCommandMethod compares
        /// with the translated labels set in the constructor.
        /// </summary>
        public ICommand ManageListCommand {
            get {
                return new Command(ManageListCommandMethod);
            }
        }

        /// <summary>
        /// Opens the product overview for an available product, or closes open counters or the
        /// store panel first.
        /// </summary>
        public ICommand ShowProductOverViewCommand {
            get {
                return new Command(ShowProductOverView);
            }
        }

        public ICommand FavoriteViewCommand {
            get {
                return new Command(ShowFavoriteView);
            }
        }

        /// <summary>
        /// Puts the checked group back into view on the main thread. SortList appends checked
        /// products only while hideCheckedItem is false, so the flag is cleared before the regroup.
        /// </summary>
        public ICommand ShowCheckedItemsCommand {
            get {
                return new Command(() => {
                    Device.BeginInvokeOnMainThread(() => {
                        HideCheckedItem = false;
                        SortList();
                    });
                });
            }
        }

        /// <summary>
        /// Backing field for SelectStoreCommand; built on first read and then reused, unlike the
        /// per-read commands.
        /// </summary>
        private ICommand _selectStore;

        public ICommand SelectStoreCommand {
            get {
                return _selectStore ?? (_selectStore = new Command(async () => { await ExecuteSelectStoreCommand(); }));
            }
        }

        private ICommand _clearSearchText;

        public ICommand ClearSearchTextCommand {
            get {
                return _clearSearchText ?? (_clearSearchText = new Command(async () => { await ClearSearchText(); }));
            }
        }

        private ICommand _searchItemSelected;

        /// <summary>
        /// Takes the tapped search row as object because the bound item is a ProductResult; the
        /// instance is cached after the first read.
        /// </summary>
        public ICommand SearchItemSelectedCommand {
            get {
                return _searchItemSelected ?? (_searchItemSelected = new Command<object>(async x => { await SearchItemSelected(x); }));
            }
        }

        /// <summary>
        /// True until buy-it-again has been loaded once, so only the first load shows the busy
        /// indicator.
        /// </summary>
        private bool isInitialBuyItAgainLoad = true;

        /// <summary>
        /// Deletes one product from the list on the server; the parameter must be the row's
        /// ProductDisplay.
        /// </summary>
        public ICommand RemoveCommand {
            get {
                return new Command(RemoveProduct);
            }
        }

        /// <summary>
        /// Opens the list chooser only when no SSLChooseListView is already on the popup stack.
        /// </summary>
        public ICommand SelectShoppingList {
            get {
                return new Command(ExecuteSelectShoppingListCommand);
            }
        }

        public ICommand FavoriteCommand {
            get {
                return new Command(SetFavoriteProduct);
            }
        }

        /// <summary>
        /// Adds or removes the search-text placeholder product; on the buy-it-again tab the call is
        /// handed to RecommendedProductsVM.
        /// </summary>
        public ICommand AddOrRemoveProductCommand {
            get {
                return new Command(AddOrRemoveProduct);
            }
        }

        /// <summary>
        /// Saves a product's current state and broadcasts it to other views without moving it
        /// between the checked and unchecked lists.
        /// </summary>
        public ICommand UpdateProductCommand {
            get {
                return new Command(UpdateProduct);
            }
        }

        /// <summary>
        /// Flips a product's IsSelected and saves it through UpdateProduct.
        /// </summary>
        public ICommand PerformCheckCommand {
            get {
                return new Command(PerformCheck);
            }
        }

        /// <summary>
        /// Opens the quantity counter on the tapped row after closing counters and swipes on the
        /// others.
        /// </summary>
        public ICommand PerformCounterClickCommand {
            get {
                return new Command(PerformCounterClick);
            }
        }

        /// <summary>
        /// Closes the store panel and the counter of the last selected product.
        /// </summary>
        public ICommand PerformResetCounterCommand {
            get {
                return new Command(ResetCounterAndStoreDetails);
            }
        }

        /// <summary>
        /// Opens the confirmation popup for deleting checked products.
        /// </summary>
        public ICommand RemoveCheckedCommand {
            get {
                return new Command(RemoveCheckedProducts);
            }
        }

        /// <summary>
        /// Unclips a coupon from the wallet; entries whose Type is "deal" are not sent.
        /// </summary>
        public ICommand RemoveCouponAndDealsCommand {
            get {
                return new Command(RemoveCouponAndDeals);
            }
        }

        /// <summary>
        /// Resets swipes on every coupon row except the one passed in.
        /// </summary>
        public ICommand ResetCouponAndDealCommand {
            get {
                return new Command(ResetExpandedCouponAndDealSwipe);
            }
        }

        /// <summary>
        /// Opens the add-item popup after closing any counter or store panel.
        /// </summary>
        public ICommand FabButtonCommand {
            get {
                return new Command(PerformFabButtonAction);
            }
        }

        /// <summary>
        /// Cached command for the string actions "back" and "counter" handled by
        /// GenericActionMethodAsync.
        /// </summary>
        private ICommand genericCommand;

        public ICommand GenericCommand {
            get {
                return genericCommand ?? (genericCommand = new Command(GenericActionMethodAsync));
            }
        }

        /// <summary>
        /// Bound through Command's object parameter, so it reaches the object overload of
        /// UpdateProductQuantity, which also regroups.
        /// </summary>
        public ICommand UpdateProductQuantityCommand {
            get {
                return new Command(UpdateProductQuantity);
            }
        }

        public ICommand ViewProductDetailsCommand {
            get {
                return new Command(ViewProductDetails);
            }
        }

        /// <summary>
        /// Saves the coupon toggle, collapses coupon panels and reloads coupons when they are on.
        /// </summary>
        public ICommand ShowCouponToggleCommand {
            get {
                return new Command(ShowCouponToggleState);
            }
        }

        public ICommand ShowOrHideCouponsCommand {
            get {
                return new Command(ShowOrHideCoupons);
            }
        }

        /// <summary>
        /// Clips an unclipped product coupon to the wallet.
        /// </summary>
        public ICommand AddCouponCommand {
            get {
                return new Command(AddCoupon);
            }
        }

        public ICommand CouponDetailsCommand {
            get {
                return new Command(ShowCouponDetails);
            }
        }

        /// <summary>
        /// Toggles the store details panel.
        /// </summary>
        public ICommand StoreDetailsCommand {
            get {
                return new Command(ShowOrHideStoreDetails);
            }
        }

        public ICommand WeeklyAdCommand {
            get {
                return new Command(ShowWeeklyAds);
            }
        }

        public ICommand StoreNumberCallCommand {
            get {
                return new Command(CallStoreNumber);
            }
        }

        public ICommand GetDirectionsCommand {
            get {
                return new Command(GetDirectionsToStore);
            }
        }

        /// <summary>
        /// Same action as SelectStoreCommand, but a new Command is built on each read.
        /// </summary>
        public ICommand ChangeStoreCommand {
            get {
                return new Command(async () => {
                    await ExecuteSelectStoreCommand();
                });
            }
        }

        #endregion

        #region constructor

        /// <summary>
        /// One queue per view model; the constructor attaches its SearchCompleted and
        /// PagingUpdateCompleted handlers, which write lastSearchResult and AllSearchResultList
        /// here.
        /// </summary>
        private readonly SearchQueue SearchQueue = new SearchQueue();

        /// <summary>
        /// The order of steps matters. The translated labels must exist before any menu action is
        /// compared with them, Settings must be copied before the queue reads them, and the
        /// products must be split before the first SortList. ApplySavedFilterAndSortData and
        /// LoadPriceTypes are async void, so the constructor returns before their cached reads
        /// finish, and a saved sort type can regroup the list again afterwards.
        /// </summary>
        public SSLListDetailViewModel(SSLListOrganizerViewModel parentVM, ShoppingListDisplay shoppingList, bool isShowCouponEnabled) {
            // DetailsCommand and CloseDetailPageCommand have private setters, so they are assigned
            // here rather than built in their getters.
            DetailsCommand = new Command<CouponDealDisplay>((item) =>
            {
               ExecuteDetailsCommand(item);
                return;
            });
            CloseDetailPageCommand = new Command(ExecuteCloseDetailPageCommand);
            TapMyProductsCommand = new Command(ExecuteMyProductsCommand);
            TapCouponsAndDealsCommand = new Command(ExecuteCouponsAndDealsCommand);
            TapRecentSearchesCommand = new Command(ExecuteRecentSearchesCommand);
            TapBuyItAgainCommand = new Command(ExecuteBuyItAgainCommand);
            TapSeeAllSavingsCommand = new Command(ExecuteSeeAllSavings);

            // The page opens on the products tab.
            ExecuteMyProductsCommand();
            HeaderTheme = "RED";
            IsSSLListDetailPageRefreshing = false;
            IsAnimation = false;

            // ManageListCommandMethod matches its menu text against these strings, so they must be
            // set before any menu action can arrive.
            CheckAll = TranslateExtension.ProvideValue("SSLPage22CheckAllItems");
            UncheckAll = TranslateExtension.ProvideValue("SSLPage43UncheckAllItems");
            DeleteList = TranslateExtension.ProvideValue("SSLPage24DeleteList");
            Cancel = TranslateExtension.ProvideValue("SSLPage25Cancel");
            ManageList = TranslateExtension.ProvideValue("SSLPage21ManageLIst");
            RenameList = TranslateExtension.ProvideValue("SSLPage23RenameList");
            MoveItems = TranslateExtension.ProvideValue("SSLPage23MoveItems");
            PreferredList = TranslateExtension.ProvideValue("SetPreferredListText");
            FilterandSort = TranslateExtension.ProvideValue("FilterAndSortText");

            ShoppingList = shoppingList;
            this.parentVM = parentVM;
            RecommendedProductsVM = new RecommendedProductsViewModel(this);
            sslOrganizerService = DependencyService.Get<ISSLListOrganizerService>();
            // Points to the same list object as the parent's Settings; the queue's search settings
            // and the NumOfSearchProducts cap are both read from it.
            Settings = parentVM.Settings;
            SearchQueue.InitialiseSearchSettings(Settings);
            SearchQueue.SearchCompleted += SearchQueue_SearchCompleted;
            SearchQueue.PagingUpdateCompleted += SearchQueue_PagingUpdateCompleted;

            sslCachingService = DependencyService.Get<ISSLCachingService>();

            // When the list has no product collection, productList is left unset.
            if (ShoppingList.ProductList != null) {
                ProductList = new ObservableCollection<ProductDisplay>(ShoppingList.ProductList);
            }

            MyUsualsList = new ObservableCollection<ProductDisplay>();
            // Not awaited. When the cached settings arrive they set SortType, whose setter runs
            // SortList again with the saved sort.
            ApplySavedFilterAndSortData();

            // Moves selected products into CheckedProductList and leaves only unselected ones in
            // ProductList.
            CheckandUnCheckList();
            UsersStoreAddress = ApplicationSettings.WD_Address;

            IsShowCouponEnabled = isShowCouponEnabled;

            // The threshold is 2 when FavoriteList has any entry and 1 otherwise. For example, two
            // lists and a non-empty FavoriteList give 2 <= 2, so delete is disabled; three lists
            // give false.
            if (ParentVM.ShoppingLists.Count <= (ParentVM.FavoriteList.Any() ? 2 : 1)) {
                DeleteDisabled = true;
            } else {
                DeleteDisabled = false;
            }

            // First grouping, using whatever sortType holds before the saved settings arrive.
            SortList();
            // The placeholder is created with the current searchText, which is still empty here;
            // searches later overwrite its name.
            AdhocProduct = CreateAdhocProduct();
            LoadPriceTypes();
            // Copies the store address, phone, hours and departments from the home page view
            // model.
            LoadStoreLocatorInfoFromHomePage();
        }

        #endregion

        #region Properties

        /// <summary>
        /// True on the products tab and false on the coupons tab. FilterCommandMethod passes this
        /// value to the filter view. Every set raises the change notification.
        /// </summary>
        public bool IsMyProductsVisible {
            get {
                return _isMyProductsVisible;
            }

            set {
                _isMyProductsVisible = value;
                NotifyPropertyChanged("IsMyProductsVisible");
            }
        }

        /// <summary>
        /// True on the recent-searches tab and false while buy-it-again is shown.
        /// </summary>
        public bool IsRecentSearchesVisible {
            get {
                return isRecentSearchesVisible;
            }

            set {
                isRecentSearchesVisible = value;
                NotifyPropertyChanged("IsRecentSearchesVisible");
            }
        }

        private bool isRecentSearchesVisible;

        /// <summary>
        /// Created in the constructor with this instance. It loads the buy-it-again list and
        /// receives AddOrRemoveProduct calls while that tab is active.
        /// </summary>
        public SELLEZO.ViewModels.Recommendations.RecommendedProductsViewModel RecommendedProductsVM {
            get; set;
        }

        public HTTPStrings constants {
            get;
        }

        /// <summary>
        /// CheckAll through MoveItems are translated menu labels set in the constructor;
        /// ManageListCommandMethod dispatches on string equality with them.
        /// </summary>
        public String CheckAll {
            set;
            get;
        }

        public String UncheckAll {
            set;
            get;
        }

        public String DeleteList {
            set;
            get;
        }

        public String RenameList {
            set;
            get;
        }

        public String PreferredList {
            set;
            get;
        }

        public String FilterandSort {
            set;
            get;
        }

        public String Cancel {
            set;
            get;
        }

        public String ManageList {
            set;
            get;
        }

        public String MoveItems {
            set;
            get;
        }

        /// <summary>
        /// Wraps the public parentVM field, which the constructor assigns directly.
        /// </summary>
        public SSLListOrganizerViewModel ParentVM {
            get {
                return parentVM;
            }

            set {
                SetProperty(ref parentVM, value);
            }
        }

        /// <summary>
        /// After CheckandUnCheckList this holds only unchecked products.
        /// RefreshCurrentShoppingListAsync replaces it, and AddCheckedItems adds and removes items
        /// in place.
        /// </summary>
        public ObservableCollection<ProductDisplay> ProductList {
            get {
                return productList;
            }

            set {
                SetProperty(ref productList, value);
            }
        }

        /// <summary>
        /// The setter reads Count on the new collection to update IsCheckedItemsAvailable, so it
        /// needs a non-null value.
        /// </summary>
        public ObservableCollection<ProductDisplay> CheckedProductList {
            get {
                return checkedProductList;
            }

            set {
                SetProperty(ref checkedProductList, value);

                IsCheckedItemsAvailable = checkedProductList.Count > 0;
            }
        }

        /// <summary>
        /// Starts empty in the constructor and is replaced as a whole collection when set.
        /// </summary>
        public ObservableCollection<ProductDisplay> MyUsualsList {
            get {
                return myUsualsList;
            }

            set {
                myUsualsList = value;
                NotifyPropertyChanged("MyUsualsList");
            }
        }

        public ObservableCollection<SELLEZO.Helpers.JALVIRIO.ProductGroupHeader> ProductListGroup {
            get {
                return productListGroup;
            }

            set {
                SetProperty(ref productListGroup, value);
            }
        }

        /// <summary>
        /// Output of SortList: the groups for unchecked products, then the checked groups. SortList
        /// writes the backing field and raises the change itself.
        /// </summary>
        public List<ObservableGroupCollection<string, ProductDisplay>> GroupedData {
            get {
                return groupedData;
            }

            set {
                SetProperty(ref groupedData, value);
            }
        }

        /// <summary>
        /// Display wrapper of the list. It is replaced by refreshes and by the
        /// UpdateSelectedShopppingList message; LoadProductCoupons writes the backing field
        /// directly.
        /// </summary>
        public ShoppingListDisplay ShoppingList {
            get {
                return shoppingList;
            }

            set {
                SetProperty(ref shoppingList, value);
            }
        }

        /// <summary>
        /// Decides what the check-all action does: true selects every unchecked product and false
        /// deselects every checked one. It flips after each use and is recomputed before the manage
        /// menu opens.
        /// </summary>
        public bool IsCheckAll {
            get {
                return isCheckAll;
            }

            set {
                SetProperty(ref isCheckAll, value);
            }
        }

        /// <summary>
        /// Set before the manage menu opens: true when any checked product is still selected.
        /// </summary>
        public bool IsUnCheckAll {
            get {
                return isUnCheckAll;
            }

            set {
                SetProperty(ref isUnCheckAll, value);
            }
        }

        /// <summary>
        /// Set by the owning page; BackComandMethod removes this page from the popup stack.
        /// </summary>
        public SSLPopupPage CurrentPage {
            get;
            set;
        }

        /// <summary>
        /// Starts from the saved store address and is updated when an UpdateStoreChange message
        /// arrives.
        /// </summary>
        public string UsersStoreAddress {
            get {
                return usersStoreAddress;
            }

            set {
                SetProperty(ref usersStoreAddress, value);
            }
        }

        /// <summary>
        /// Drives search: SearchEvent queues a search only at three or more characters. The text
        /// also names the placeholder product and is saved as a recent search.
        /// </summary>
        public string SearchText {
            get {
                return searchText;
            }

            set {
                SetProperty(ref searchText, value);
            }
        }

        /// <summary>
        /// Every assignment, including null, runs SetSearchResultsToShow again so that
        /// SearchResultList always follows this list.
        /// </summary>
        public List<ObservableGroupCollection<string, ProductResult>> AllSearchResultList {
            get {
                return allSearchResultList;
            }

            set {
                SetProperty(ref allSearchResultList, value);
                SetSearchResultsToShow();
            }
        }

        public List<ObservableGroupCollection<string, ProductResult>> SearchResultList {
            get {
                return searchResultList;
            }

            set {
                SetProperty(ref searchResultList, value);
            }
        }

        /// <summary>
        /// True when the last completed search produced no groups. SearchEvent clears it before
        /// each search.
        /// </summary>
        public bool SearchResultsEmpty {
            get {
                return searchResultsEmpty;
            }

            set {
                SetProperty(ref searchResultsEmpty, value);
            }
        }

        /// <summary>
        /// The setter has no equality check, so assigning the same value still regroups the list.
        /// </summary>
        public SortType SortType {
            get {
                return sortType;
            }

            set {
                sortType = value;
                SortList();
            }
        }

        /// <summary>
        /// Turning search mode on also closes the store panel and the open counter.
        /// </summary>
        public bool InSearchMode {
            get {
                return searchMode;
            }

            set {
                SetProperty(ref searchMode, value);
                if (InSearchMode) {
                    ResetCounterAndStoreDetails();
                }
            }
        }

        /// <summary>
        /// Starts true until saved filter settings say otherwise.
        /// </summary>
        public bool HideImages {
            get {
                return hideImages;
            }

            set {
                SetProperty(ref hideImages, value);
            }
        }

        /// <summary>
        /// When true, SortList leaves out the checked groups.
        /// </summary>
        public bool HideCheckedItem {
            get {
                return hideCheckedItem;
            }

            set {
                SetProperty(ref hideCheckedItem, value);
            }
        }

        public bool IsCheckedItemsAvailable {
            get {
                return isCheckedItemsAvailable;

            }

            set {
                SetProperty(ref isCheckedItemsAvailable, value);
            }
        }

        /// <summary>
        /// Any assignment, true or false, also hides the store panel.
        /// </summary>
        public bool IsSearching {
            get {
                return isSearching;
            }

            set {
                SetProperty(ref isSearching, value);
                ShowStoreDetails = false;
            }
        }

        /// <summary>
        /// Placeholder offered when a search finds nothing. Its name is set to the search text, and
        /// AddOrRemoveProduct adds it to or removes it from the list.
        /// </summary>
        public ProductDisplay AdhocProduct {
            get {
                return adhocProduct;
            }

            set {
                SetProperty(ref adhocProduct, value);
            }
        }

        public bool HideCouponImages {
            get {
                return hideCouponImages;
            }

            set {
                SetProperty(ref hideCouponImages, value);
            }
        }

        public List<PriceType> PriceTypes {
            get {
                return priceTypes;
            }

            set {
                SetProperty(ref priceTypes, value);
            }
        }

        /// <summary>
        /// Snapshot from the clipped-savings database. RemoveCouponAndDeals looks up the campaign
        /// to unclip here.
        /// </summary>
        public List<ClippedSavingsModel> ClippedSavings {
            get { return _clippedSavings; }
            set { SetProperty(ref _clippedSavings, value); }
        }

        private List<ClippedSavingsModel> _clippedSavings;

        /// <summary>
        /// Each read builds a new collection with only the non-deal entries of the stored set, or
        /// an empty one when nothing is stored. Changes made to the returned collection do not
        /// reach the backing field.
        /// </summary>
        public ObservableRangeCollection<CouponDealDisplay> AllCouponsAndDeals {
            get {
                if (_allCouponsAndDeals == null) {
                    return new ObservableRangeCollection<CouponDealDisplay>();
                }

                var coupons = _allCouponsAndDeals.Where((o) => !o.IsDeal).ToList();
                return new ObservableRangeCollection<CouponDealDisplay>(coupons);
            }
            set {
                _allCouponsAndDeals = value;
                NotifyPropertyChanged(nameof(AllCouponsAndDeals));
            }
        }

        /// <summary>
        /// Holds every entry, deals included, as built and sorted by title in
        /// GetAllClippedCouponsAndDeals.
        /// </summary>
        private ObservableRangeCollection<CouponDealDisplay> _allCouponsAndDeals;

        /// <summary>
        /// When the view sets this to true at the end of the results, CachedSearchEvent starts on a
        /// thread-pool task to fetch the next page; that task is not awaited.
        /// </summary>
        public bool EndOfListProperty {
            get { return _endOfList; }
            set {
                SetProperty(ref _endOfList, value);

                if (EndOfListProperty) {
                    Task.Run(async () => { await CachedSearchEvent(); });
                }
            }
        }

        private bool _endOfList;

        /// <summary>
        /// Set in the finally of GetAllClippedCouponsAndDeals even when loading fails.
        /// ExecuteCouponsAndDealsCommand loads only while this is false, so coupons load at most
        /// once per instance through that path.
        /// </summary>
        public bool IsCouponsLoaded {
            get { return _isCouponsLoaded; }
            set {
                SetProperty(ref _isCouponsLoaded, value);
            }
        }

        private bool _isCouponsLoaded;

        public bool IsBuyItAgainItemsLoaded {
            get { return _isBuyItAgainItemsLoaded; }
            set {
                SetProperty(ref _isBuyItAgainItemsLoaded, value);
            }
        }

        private bool _isBuyItAgainItemsLoaded;

        /// <summary>
        /// True while the recent and buy-it-again tabs are shown. The first completed search sets
        /// it false, and clearing or cancelling the search sets it true again. ListBottomWidth
        /// reads it.
        /// </summary>
        public bool ShouldShowSearchTabs {
            get {
                return shouldShowSearchTabs;
            }

            set {
                SetProperty(ref shouldShowSearchTabs, value);
                NotifyPropertyChanged(nameof(ShouldShowSearchTabs));
            }
        }

        /// <summary>
        /// HideSearchScreen uses it to decide between reopening the list detail page and cancelling
        /// the search in place. It starts true.
        /// </summary>
        public bool ShouldShowListSelector {
            get {
                return shouldShowListSelector;
            }

            set {
                SetProperty(ref shouldShowListSelector, value);
                NotifyPropertyChanged(nameof(ShouldShowListSelector));
            }
        }

        /// <summary>
        /// Pull-to-refresh indicator flag. RefreshSSLListDetailView clears it at once and shows
        /// IsAnimation during the reload.
        /// </summary>
        public bool IsSSLListDetailPageRefreshing {
            get { return _isSSLListDetailPageRefreshing; }
            set { SetProperty(ref _isSSLListDetailPageRefreshing, value); }
        }

        private bool _isSSLListDetailPageRefreshing;

        public bool IsAnimation {
            get { return _isAnimation; }
            set { SetProperty(ref _isAnimation, value); }
        }

        private bool _isAnimation;

        /// <summary>
        /// Pull-to-refresh entry point; a new command is built on each read.
        /// </summary>
        public ICommand SSLListDetailRefreshCommand {
            get {
                return new Command(async () =>
                {
                    await RefreshSSLListDetailView();
                    return;
                });
            }
        }

        /// <summary>
        /// The setter also notifies CurrentCouponInactiveButton, whose text is derived from this
        /// coupon.
        /// </summary>
        public OffersItem CurrentCoupon {
            get { return _currentCoupon; }
            set {
                SetProperty(ref _currentCoupon, value);
                NotifyPropertyChanged(nameof(CurrentCouponInactiveButton));
            }
        }

        private OffersItem _currentCoupon;

        public bool IsDetailsView_Visible {
            get { return _isDetailsView_Visible; }
            set {
                _isDetailsView_Visible = value;
                NotifyPropertyChanged(nameof(IsDetailsView_Visible));
            }
        }

        /// <summary>
        /// Always false.
        /// </summary>
        public bool ShowClippedSavings {
            get {
                return false;
            }
        }

        /// <summary>
        /// Always true.
        /// </summary>
        public bool IsActiveCouponButton {
            get {
                return true;
            }
        }

        /// <summary>
        /// OfferType followed by the translated suffix; with no current coupon, the null OfferType
        /// adds nothing and only the suffix remains.
        /// </summary>
        public string CurrentCouponInactiveButton {
            get {
                return CurrentCoupon?.OfferType + TranslateExtension.ProvideValue("SSLPage38SpaceAdded");
            }
        }

        private bool _isDetailsView_Visible;

        public ICommand DetailsCommand {
            get;
            private set;
        }

        public ICommand CloseDetailPageCommand {
            get;
            private set;
        }

        /// <summary>
        /// Set true after every buy-it-again load attempt, including failed ones.
        /// </summary>
        public bool IsRecosDataLoaded {
            get { return isRecosDataLoaded; }
            set { SetProperty(ref isRecosDataLoaded, value); }
        }

        private bool isRecosDataLoaded;

        /// <summary>
        /// Computed once in the constructor from the number of lists and favorites.
        /// </summary>
        public bool DeleteDisabled {
            get { return deleteDisabled; }
            set { SetProperty(ref deleteDisabled, value); }
        }

        private bool deleteDisabled = false;

        /// <summary>
        /// Saved by ShowCouponToggleState. ToastCommandMethod reads the backing field, which holds
        /// the same value.
        /// </summary>
        public bool IsShowCouponEnabled {
            get { return isShowCouponEnabled; }
            set { SetProperty(ref isShowCouponEnabled, value); }
        }

        /// <summary>
        /// Store details panel. Most actions close it first, and back or row taps only close it
        /// when it is open.
        /// </summary>
        public bool ShowStoreDetails {
            get { return showStoreDetails; }
            set { SetProperty(ref showStoreDetails, value); }
        }

        public bool ShowPhoneNumberDialer {
            get { return showPhoneNumberDialer; }
            set { SetProperty(ref showPhoneNumberDialer, value); }
        }

        /// <summary>
        /// Address through WorkingHours are copied from the home page view model in
        /// LoadStoreLocatorInfoFromHomePage.
        /// </summary>
        public string Address {
            get { return address; }
            set { SetProperty(ref address, value); }
        }

        public string StoreId {
            get { return storeid; }
            set { SetProperty(ref storeid, value); }
        }

        public string StorePhoneNumber {
            get { return storePhoneNumber; }
            set { SetProperty(ref storePhoneNumber, value); }
        }

        public string StoreDepartmentList {
            get { return storeDepartmentList; }
            set { SetProperty(ref storeDepartmentList, value); }
        }

        /// <summary>
        /// The setter also notifies StreetAddress, which is built from this value.
        /// </summary>
        public string StreetAddress1 {
            get { return streetAddress1; }
            set {
                SetProperty(ref streetAddress1, value);
                NotifyPropertyChanged(nameof(StreetAddress));
            }
        }

        /// <summary>
        /// Uses BrandColor on iOS and BrandWhiteColor on every other platform.
        /// </summary>
        public string StoreDetailsBorderColor {
            get {
                if (Device.RuntimePlatform == Device.iOS) {
                    return BrandColor;
                }

                return BrandWhiteColor;
            }
        }

        /// <summary>
        /// BannerText, then the translated weekly ad title, then the street line.
        /// </summary>
        public string StreetAddress {
            get {
                return BannerText + TranslateExtension.ProvideValue("WeeklyAdBannerView3WeeklyAdFlyerTitleLabel") + StreetAddress1;
            }
        }

        public string WorkingHours {
            get {
                return workingHours;
            }

            set {
                SetProperty(ref workingHours, value);
            }
        }

        /// <summary>
        /// 0 while the search tabs are shown, otherwise 40.
        /// </summary>
        public int ListBottomWidth {
            get {
                if (ShouldShowSearchTabs) {
                    return 0;
                }

                return 40;
            }
        }

        /// <summary>
        /// Key/value settings from the parent; the NumOfSearchProducts entry caps how many products
        /// the search shows.
        /// </summary>
        public List<SSLSettings> Settings {
            get;
            set;
        }

        /// <summary>
        /// True while the buy-it-again tab is active. It routes AddOrRemoveProduct to
        /// RecommendedProductsVM and stops GoingIntoSearchMode from reloading recent searches;
        /// CancelSearch clears it.
        /// </summary>
        private bool isBuyItAgainList = false;

        #endregion

        #region SpecialMembers

        /// <summary>
        /// Raised with true by NavigateToShoppingListAndRefresh and with false after each
        /// RefreshCurrentShoppingListAsync; ToastCommandMethod hands its handlers on to the next
        /// detail page.
        /// </summary>
        public event SSLActionHandler RefreshShoppingList;

        public event SSLActionHandler PerformCancelAnimation;

        public event SSLActionHandler PerformSearchAnimation;

        /// <summary>
        /// Raised with null after every SortList.
        /// </summary>
        public event SSLActionHandler ShowFabButton;

        /// <summary>
        /// Starts empty so the constructor's split and AddCheckedItems always have a collection to
        /// work on.
        /// </summary>
        private ObservableCollection<ProductDisplay> checkedProductList = new ObservableCollection<ProductDisplay>();
        private ObservableCollection<ProductDisplay> myUsualsList = new ObservableCollection<ProductDisplay>();
        private ObservableCollection<SELLEZO.Helpers.JALVIRIO.ProductGroupHeader> productListGroup = new ObservableCollection<SELLEZO.Helpers.JALVIRIO.ProductGroupHeader>();
        private bool _isMyProductsVisible;
        /// <summary>
        /// Starts true, so the first check-all selects everything.
        /// </summary>
        private bool isCheckAll = true;

        /// <summary>
        /// Empty rather than null, so the first CreateAdhocProduct and the text comparisons have a
        /// value to use.
        /// </summary>
        private string searchText = "";
        private bool searchResultsEmpty = true;
        private bool hideImages = true;
        private bool shouldShowSearchTabs = true;
        private bool shouldShowListSelector = true;

        #endregion

        #region Methods

        /// <summary>
        /// Casting null to the search-results view model type picks that SSLChooseListView
        /// constructor overload; the chooser is then opened with this view model and no results
        /// view model.
        /// </summary>
        private async void ExecuteSelectShoppingListCommand(object param) {
            if (!PopupNavigation.Instance.PopupStack.Any(p => p is SSLChooseListView)) {
                await PopupNavigation.Instance.PushAsync(new SSLChooseListView(this, (SELLEZO.ViewModels.SmartShoppingLIst.SSLProductSearchResultsViewModel)null), true);
            }
        }

        /// <summary>
        /// Runs when the toast action is tapped. After a move of products,
        /// shoppingListDisplayFromMoveProduct holds the target list id: all lists are reloaded with
        /// a forced refresh, the target is found by comparing Id.ToString() with that id, and the
        /// top popup is replaced by a detail page for that list. Otherwise the search screen is
        /// closed.
        /// </summary>
        protected async override void ToastCommandMethod() {
            base.ToastCommandMethod();
            if (shoppingListDisplayFromMoveProduct != null) {
                var shoppingListsResult = await sslCachingService.GetCollectionAsync<SELLEZO.Models.SmartShoppingList.ShoppingList>("GetShoppingLists", null, 7, true, CustomerInfoHelper.Instance.GetCustomerMemberId());
                var shoppingLists = shoppingListsResult;
                SELLEZO.Models.SmartShoppingList.ShoppingListDisplay shopList = null;
                if (shoppingLists != null && shoppingLists.Count > 0) {
                    foreach (var _shopList in shoppingLists) {
                        // There is no break, so the last list whose id matches is the one used.
                        if (_shopList.Id.ToString() == shoppingListDisplayFromMoveProduct) {
                            shopList = new ShoppingListDisplay(_shopList);
                        }
                    }
                }

                if (shopList != null) {
                    if (isShowCouponEnabled) {
                        await LoadProductCoupons(false);
                    }
                    var listDetail = new SSLListDetail(parentVM, shopList, isShowCouponEnabled);
                    // Adds the delegate this event holds right now, so handlers attached here
                    // later are not carried over to the new page.
                    listDetail.ViewModel.RefreshShoppingList += RefreshShoppingList;
                    await PopupNavigation.Instance.PopAsync(true);
                    await PopupNavigation.Instance.PushAsync(listDetail, true);
                    // Cleared so that the next toast tap takes the HideSearchScreen path.
                    shoppingListDisplayFromMoveProduct = null;
                } else {
                    // The target list was not found, so only the current popup is closed.
                    await PopupNavigation.Instance.PopAsync(true);
                }
            } else {
                HideSearchScreen();
            }
        }

        /// <summary>
        /// With the list selector shown, it reloads the parent's lists, closes every popup and
        /// reopens a new detail page for the parent's selected list with coupons off. Otherwise it
        /// cancels the search in place and plays the cancel animation.
        /// </summary>
        private async void HideSearchScreen() {
            if (elm.SetClicked("HideSearchScreen")) return;

            try {
                if (ShouldShowListSelector) {
                    // Cleared first, so that CancelSearch on the new page does not take the
                    // close-all path used for search opened from home.
                    HomePageViewModel.IsHomePage = false;
                    await ShowOrHideBusyIndicator(true);
                    await parentVM.UpdateShoppingList();
                    await ShowOrHideBusyIndicator(false);
                    await PopupNavigation.Instance.PopAllAsync(true);
                    var listDetail = new SSLListDetail(parentVM, parentVM.SelectedShoppingList, false);
                    await PopupNavigation.Instance.PushAsync(listDetail,
                                                          true);
                } else {
                    CancelSearch(true);
                }
            } catch (Exception ex) {
                ErrorHelper.ReportError(ex, false, "", "");
            } finally {
                elm.ClickDone("HideSearchScreen");
            }
        }

        /// <summary>
        /// Closes the store panel, then hides the counter on every unchecked row and pulses
        /// IsResetSwipe on every row except the tapped one. An unavailable product ends the call
        /// after the panel closes, and selectedProduct is left unchanged.
        /// </summary>
        private void ResetExpandedCounterAndSwipe(object param) {
            if (elm.SetClicked("ResetExpandedCounterAndSwipe")) return;

            try {
                HideStoreDetailsPopup();
                var product = param as ProductDisplay;
                if (!product.IsAvailableInStore) {
                    return;
                }

                selectedProduct = product;
                if (product != null) {
                    // IndexOf gives -1 when the product is not in productList, for example a
                    // checked item, and then every row's swipe is reset.
                    int index = productList.IndexOf(product);
                    for (int i = 0; i < productList.Count; i++) {
                        var x = productList[i];
                        x.IsCounterVisible = false;
                        if (i != index) {
                            // Setting true and then false leaves the flag false but passes through
                            // true, which a bound swipe view can react to.
                            x.IsResetSwipe = true;
                            x.IsResetSwipe = false;
                        }
                    }
                }
            } catch (Exception ex) {
                ErrorHelper.ReportError(ex, false, "", "");
            } finally {
                elm.ClickDone("ResetExpandedCounterAndSwipe");
            }
        }

        /// <summary>
        /// The pop is started without being awaited, so ClickDone runs as soon as it is started.
        /// </summary>
        private void DeleteCommandMethod() {
            if (elm.SetClicked("DeleteCommandMethod")) return;

            try {
                Application.Current.MainPage.Navigation.PopModalAsync(false);
            } catch (Exception ex) {
                ErrorHelper.ReportError(ex, false, "", "");
            } finally {
                elm.ClickDone("DeleteCommandMethod");
            }
        }

        private async void FilterCommandMethod() {
            if (elm.SetClicked("FilterCommandMethod")) return;

            try {
                ResetCounterAndStoreDetails();
                await PopupNavigation.Instance.PushAsync(new SSLListFilterSortView(this, IsMyProductsVisible), true);
            } catch (Exception ex) {
                ErrorHelper.ReportError(ex, false, "", "");
            } finally {
                elm.ClickDone("FilterCommandMethod");
            }
        }

        /// <summary>
        /// Also called by ExecuteSeeAllSavings; while the store panel is open, only the panel
        /// closes.
        /// </summary>
        private async void BackComandMethod() {
            if (elm.SetClicked("BackComandMethod")) return;

            try {
                if (ShowStoreDetails) {
                    HideStoreDetailsPopup();
                    return;
                }

                ResetCounterAndStoreDetails();
                await PopupNavigation.Instance.RemovePageAsync(CurrentPage, true);
            } catch (Exception ex) {
                ErrorHelper.ReportError(ex, false, "", "");
            } finally {
                elm.ClickDone("BackComandMethod");
            }
        }

        /// <summary>
        /// Every action except the literal text "Uncheck all" first pops the menu popup. IsManage
        /// stays true during bulk changes, so AddCheckedItems skips its own regroup for each item
        /// and one SortList runs at the end.
        /// </summary>
        private async void ManageListCommandMethod(object param) {
            if (elm.SetClicked("ManageListCommandMethod")) return;

            try {
                var action = param as string;
                if (action != null) {
                    if (!action.Equals("Uncheck all")) {
                        await PopupNavigation.Instance.PopAsync(true);
                    }

                    IsManage = true;
                    if (action == CheckAll) {
                        // ToList takes a snapshot because AddCheckedItems removes each product
                        // from the collection being walked. With IsCheckAll true, every unchecked
                        // product is selected and moved; with it false, every checked product is
                        // deselected and moved back.
                        if (IsCheckAll) {
                            ProductList.ToList().ForEach(x => {
                                x.IsSelected = true;
                                AddCheckedItems(x);
                            });
                        } else {
                            CheckedProductList.ToList().ForEach(x => {
                                x.IsSelected = false;
                                AddCheckedItems(x);
                            });
                        }

                        // Flipped so the same menu entry alternates between checking and
                        // unchecking all.
                        IsCheckAll = !IsCheckAll;
                        SortList();
                    } else if (action == UncheckAll || action.Equals("Uncheck all")) {
                        CheckedProductList.ToList().ForEach(x => {
                            x.IsSelected = false;
                            AddCheckedItems(x);
                        });
                        IsCheckAll = true;
                        SortList();
                    } else if (action == RenameList) {
                        await PopupNavigation.Instance.PushAsync(new SSLCreateShoppingListView(parentVM, shoppingList), false);
                    } else if (action == DeleteList) {
                        await PopupNavigation.Instance.PushAsync(new SSLDeleteShoppingListView(this, shoppingList), false);
                    } else if (action != PreferredList) {
                        if (action == FilterandSort) {
                            await PopupNavigation.Instance.PushAsync(new SSLListFilterSortView(this, IsMyProductsVisible),
                                                              true);
                        } else if (action == MoveItems) {
                            await PopupNavigation.Instance.PushAsync(new SSLListMoveProductView(this, shoppingList.Name),
                                                           true);
                        }
                    }

                    // Also reset in the catch, so a failure cannot leave AddCheckedItems skipping
                    // its regroup.
                    IsManage = false;
                }
            } catch (Exception ex) {
                ErrorHelper.ReportError(ex, false, "", "");
                IsManage = false;
            } finally {
                elm.ClickDone("ManageListCommandMethod");
            }
        }

        /// <summary>
        /// Rebuilds GroupedData from productList for the current sortType, appends the checked
        /// groups, marks the first group IsFirst, notifies the view and raises ShowFabButton.
        /// Unavailable products are grouped under the translated unavailable text in every sort
        /// except aisle order for adhoc items.
        /// </summary>
        private void SortList() {
            switch (sortType) {
                // Available non-adhoc items come first, ordered by aisle as a string, so "10"
                // sorts before "3". Aisle "NA" and every adhoc item, even an unavailable one, go
                // to the generic-items group, and other unavailable items go last. For example,
                // aisles "3" and "7" plus one adhoc item give the groups "3", "7" and generic
                // items.
                case SortType.Aisle:
                    groupedData = productList.OrderByDescending(p => p.IsAvailableInStore)
                                             .ThenByDescending(p => !p.IsAdhoc).ThenBy(p => p.Aisle)
                                             .GroupBy(p => p.IsAvailableInStore && !p.IsAdhoc ? p.Aisle == "NA" ? Constants.Strings.GENERIC_ITEMS : p.Aisle.ToString() : p.IsAdhoc ? Constants.Strings.GENERIC_ITEMS : TranslateExtension.ProvideValue("SSLListUnavailableText"))
                                             .Select(p => new ObservableGroupCollection<string, ProductDisplay>(p)).ToList();
                    break;
                // Unavailable items are ordered under the translated unavailable text itself, so
                // that group falls alphabetically among the category names instead of last.
                case SortType.Category:
                    groupedData = productList.OrderBy(p => p.IsAvailableInStore ? p.Category : TranslateExtension.ProvideValue("SSLListUnavailableText")).ThenBy(p => p.IsAvailableInStore)
                                             .GroupBy(p => p.IsAvailableInStore ? p.Category.ToString() : TranslateExtension.ProvideValue("SSLListUnavailableText")).Select(p => new ObservableGroupCollection<string, ProductDisplay>(p)).ToList();
                    break;
                // Available items are sorted by name into one group keyed "False", followed by the
                // unavailable group.
                case SortType.Name:
                    groupedData = productList.OrderByDescending(p => p.IsAvailableInStore).ThenBy(p => p.ProductName)
                                             .GroupBy(p => p.IsAvailableInStore ? "False" : TranslateExtension.ProvideValue("SSLListUnavailableText")).Select(p => new ObservableGroupCollection<string, ProductDisplay>(p)).ToList();
                    break;
                // Same grouping as name order, with the newest CreatedDate first.
                case SortType.RecentlyAdded:
                    groupedData = productList.OrderByDescending(p => p.IsAvailableInStore).ThenByDescending(p => p.CreatedDate)
                                             .GroupBy(p => p.IsAvailableInStore ? "False" : TranslateExtension.ProvideValue("SSLListUnavailableText")).Select(p => new ObservableGroupCollection<string, ProductDisplay>(p)).ToList();
                    break;
            }

            // Checked products are sorted by name and grouped by IsSelected text, which normally
            // gives one "True" group; a deselected item still in the collection would form a
            // "False" group.
            if (checkedProductList != null && checkedProductList.Any() && !hideCheckedItem) {
                var tempGroupedData = checkedProductList.OrderBy(p => p.ProductName).GroupBy(p => p.IsSelected.ToString()).Select(p => new ObservableGroupCollection<string, ProductDisplay>(p)).ToList();
                foreach (var data in tempGroupedData) {
                    groupedData.Add(data);
                }
            }

            if (GroupedData.Any()) {
                GroupedData[0].IsFirst = true;
            }

            // Needed because groupedData was assigned through the field, bypassing the property
            // setter.
            NotifyPropertyChanged("GroupedData");
            ShowFabButton?.Invoke(null);
        }

        /// <summary>
        /// Runs on a thread-pool task. Clearing AllSearchResultList also sets SearchResultList to
        /// null through SetSearchResultsToShow.
        /// </summary>
        private async Task ClearSearchText() {
            if (elm.SetClicked("ClearSearchText")) return;

            try {
                await Task.Run(() => {
                    SearchText = "";
                    AllSearchResultList = null;
                    ShouldShowSearchTabs = true;
                });
            } catch (Exception ex) {
                ErrorHelper.ReportError(ex, false, "", "");
            } finally {
                elm.ClickDone("ClearSearchText");
            }
        }

        /// <summary>
        /// Wraps each recent term in a ProductResult with ItemType "Recent searches", which gives
        /// one group that SetSearchResultsToShow passes through unchanged.
        /// </summary>
        private async Task LoadRecentSearches() {
            try {
                var recentSearches = await GetRecentSearches();
                var tempSearches = new List<ProductResult>();
                foreach (var recentSearch in recentSearches) {
                    var temp = new ProductResult();
                    temp.TagLine1 = recentSearch.SearchTerm;
                    temp.ItemType = "Recent searches";
                    tempSearches.Add(temp);
                }
                AllSearchResultList = tempSearches.OrderBy(p => p.ItemType).GroupBy(p => p.ItemType.ToString())
                                                      .Select(p => new ObservableGroupCollection<string, ProductResult>(p)).ToList();
            } catch (Exception ex) {
                ErrorHelper.ReportError(ex, false, "", "");
            }
        }

        /// <summary>
        /// Reads the cached GetSearches collection with a forced refresh and returns the five
        /// newest by SearchDate. The sort and Take run only when the caller enumerates them.
        /// Failures in the read are reported and give null.
        /// </summary>
        private async Task<IEnumerable<RecentSearch>> GetRecentSearches() {
            try {
                var recentSearchResult = await sslCachingService.GetCollectionAsync<RecentSearch>("GetSearches", null, 7, true, null);
                var recentSearches = recentSearchResult;
                var LastSearched = recentSearches.OrderByDescending(item => item.SearchDate);
                return LastSearched.Take(5);
            } catch (Exception ex) {
                ErrorHelper.ReportError(ex, false, "", "");
                return null;
            }
        }

        /// <summary>
        /// Handles each finished search from the queue. Product and category results are merged,
        /// grouped by ItemType and stored in AllSearchResultList. IsSearching drops only once the
        /// queue reports that every search is done, and a pending Enter press then runs
        /// EnterPressed on a background task.
        /// </summary>
        private void SearchQueue_SearchCompleted(object sender, SearchResult e) {
            lastSearchResult = e;
            if (lastSearchResult != null) {
                ShouldShowSearchTabs = false;

                try {
                    // Refers to the result's own product list, so adding the categories changes
                    // the list that lastSearchResult also holds.
                    List<ProductResult> queryResult = e.ProductResults.Result;
                    foreach (var category in e.CategoryResults.Result) {
                        queryResult.Add(category);
                    }

                    AllSearchResultList = queryResult.OrderBy(p => p.ItemType).GroupBy(p => p.ItemType.ToString())
                                                     .Select(p => new ObservableGroupCollection<string, ProductResult>(p)).ToList();
                    SearchResultsEmpty = AllSearchResultList.Count <= 0;
                    if (SearchQueue.IsAllSearchesCompleted()) {
                        IsSearching = false;
                        if (userPressedEnterOnSearch) {
                            userPressedEnterOnSearch = false;
                            Task.Run(async () => { await EnterPressed(); });
                        }
                    }

                    // With no results and a non-empty list, the placeholder takes the search text
                    // as its name. It is flagged as added when the list has an entry with the same
                    // WD code and the same name, ignoring case.
                    if (SearchResultsEmpty && AdhocProduct != null && shoppingList != null && shoppingList.ProductList.Count() > 0) {
                        AdhocProduct.ProductName = searchText;
                        AdhocProduct.IsAddedInCurrentShoppingList = shoppingList.ProductList.Any((x) => x.ProductWDCode == AdhocProduct.ProductWDCode && x.ProductName.ToLower().Equals(searchText.ToLower()));
                    }
                } catch (Exception ex) {
                    ErrorHelper.ReportError(ex, false, "", "");
                }
            } else {
                // A null result only stops the spinner; AllSearchResultList is left as it was.
                IsSearching = false;
            }
        }

        /// <summary>
        /// A page update rebuilds the list from the product results only, so no Category group
        /// remains after paging.
        /// </summary>
        private void SearchQueue_PagingUpdateCompleted(object sender, SearchResult e) {
            lastSearchResult = e;
            if (lastSearchResult != null) {
                List<ObservableGroupCollection<string, ProductResult>> tempSearchResultList = e.ProductResults.Result.OrderBy(p => p.ItemType).GroupBy(p => p.ItemType.ToString())
                                        .Select(p => new ObservableGroupCollection<string, ProductResult>(p)).ToList();
                AllSearchResultList = tempSearchResultList;
            }
        }

        /// <summary>
        /// Called before most navigation so that no counter or store panel stays open behind a
        /// popup.
        /// </summary>
        private void ResetCounterAndStoreDetails() {
            ShowStoreDetails = false;
            if (selectedProduct != null) {
                selectedProduct.IsCounterVisible = false;
            }
        }

        /// <summary>
        /// Same swipe pulse as the product rows. An index of -1 for a coupon that is not found
        /// resets every row.
        /// </summary>
        private void ResetExpandedCouponAndDealSwipe(object param) {
            if (elm.SetClicked("ResetExpandedCouponAndDealSwipe")) return;

            try {
                var couponDeal = param as CouponDealDisplay;
                if (couponDeal != null) {
                    int index = AllCouponsAndDeals.IndexOf(couponDeal);
                    for (int i = 0; i < AllCouponsAndDeals.Count; i++) {
                        var x = AllCouponsAndDeals[i];
                        if (i != index) {
                            x.IsResetSwipe = true;
                            x.IsResetSwipe = false;
                        }
                    }
                }
            } catch (Exception ex) {
                ErrorHelper.ReportError(ex, false, "", "");
            } finally {
                elm.ClickDone("ResetExpandedCouponAndDealSwipe");
            }
        }

        /// <summary>
        /// Entries whose Type is "deal", ignoring case, are not sent, which leaves success false.
        /// For a coupon, the wallet entry is unloaded by wallet id and AccountID, and the matching
        /// clipped saving is marked not loaded in the local database. The coupon list is then
        /// rebuilt and MainPage's savings views are updated. The toast follows success.
        /// </summary>
        private async void RemoveCouponAndDeals(object param) {
            if (elm.SetClicked("RemoveCouponAndDeals")) return;

            bool success = false;
            try {
                await ShowOrHideBusyIndicator(true);
                var couponDealDisplay = param as CouponDealDisplay;
                if (couponDealDisplay != null && couponDealDisplay.Type.ToLower() != "deal") {
                    var response = await new SELLEZO.Services.EagleEyeServices().UnLoadWallet(CustomerInfoHelper.Instance.GetCustomerWalletId(), couponDealDisplay.AccountID);
                    if (response != null) {
                        success = true;
                        var clippedSaving = ClippedSavings.FirstOrDefault(o => o.CampaignID == couponDealDisplay.CouponID);
                        clippedSaving.IsLoaded = false;
                        await ClippedSavingsModelDatabase.UpdateClippedSavingsItem(clippedSaving);
                        await GetAllClippedCouponsAndDeals().ConfigureAwait(false);
                        if (Application.Current.MainPage != null && Application.Current.MainPage is MainPage) {
                            (Application.Current.MainPage as MainPage).UpdateSavings();
                            (Application.Current.MainPage as MainPage).UpdateWalletSheetClippedSavings(true);
                        }
                    }
                }
            } catch (Exception ex) {
                ErrorHelper.ReportError(ex, false, "", "");
            } finally {
                elm.ClickDone("RemoveCouponAndDeals");
                await ShowOrHideBusyIndicator(false);
                if (success) {
                    IsActionToastVisible = false;
                    SELLEZO.Helpers.JALVIRIO.Toast.ShowToastAsync(ToastType.Success, Strings.ITEM_REMOVED);
                } else {
                    IsActionToastVisible = false;
                    SELLEZO.Helpers.JALVIRIO.Toast.ShowToastAsync(ToastType.Error, "An error has occured.");
                }
            }
        }

        /// <summary>
        /// Derives SearchResultList. The cap comes from the NumOfSearchProducts setting and is
        /// cached in noOfResultsToShow. Recent searches pass through whole; otherwise the Category
        /// group is kept whole and the Product group is cut to the cap. For example, a cap of 5
        /// with Category(3) and Product(12) shows 3 categories and products 1 to 5. Groups with
        /// other keys are dropped.
        /// </summary>
        private void SetSearchResultsToShow() {
            // While the cap is still 0 the setting is looked up again, so a missing or zero
            // setting is read on every call and means no cap.
            if (noOfResultsToShow == 0) {
                var numOfSearchResultsToShow = this.Settings?.FirstOrDefault(x => x.SettingsKey == "NumOfSearchProducts");
                if (numOfSearchResultsToShow != null) {
                    noOfResultsToShow = Convert.ToInt32(numOfSearchResultsToShow.SettingsValue);
                }
            }

            if (noOfResultsToShow > 0 && AllSearchResultList != null) {
                if (AllSearchResultList.Any(x => x.Key == "Recent searches")) {
                    SearchResultList = AllSearchResultList;
                } else {
                    SearchResultList = new List<ObservableGroupCollection<string, ProductResult>>();
                    var _searchResultList = new List<ObservableGroupCollection<string, ProductResult>>();
                    var categoryGroup = AllSearchResultList.FirstOrDefault(x => x.Key == "Category");
                    if (categoryGroup != null) {
                        _searchResultList.Add(categoryGroup);
                    }

                    var productGroup = AllSearchResultList.FirstOrDefault(x => x.Key == "Product");
                    if (productGroup != null) {
                        var productResults = productGroup.ToList().Take(noOfResultsToShow).ToList();
                        _searchResultList.AddRange(productResults.OrderBy(p => p.ItemType).GroupBy(p => p.ItemType.ToString())
                                                          .Select(p => new ObservableGroupCollection<string, ProductResult>(p)).ToList());
                    }

                    SearchResultList = _searchResultList;
                }
            } else {
                SearchResultList = AllSearchResultList;
            }
        }

        private async void PerformFabButtonAction(object param) {
            if (elm.SetClicked("PerformFabButtonAction")) return;

            try {
                ResetCounterAndStoreDetails();
                await PopupNavigation.Instance.PushAsync(new SSLAddItemToListView(this), true);
            } catch (Exception ex) {
                ErrorHelper.ReportError(ex, false, "", "");
            } finally {
                elm.ClickDone("PerformFabButtonAction");
            }
        }

        /// <summary>
        /// Template adhoc product: WD code 0, quantity 1, the generic-items category and stock
        /// images. AddOrRemoveProduct gives it a new ProductId each time it is added.
        /// </summary>
        private ProductDisplay CreateAdhocProduct() {
            var adhocProduct = new ProductDisplay(new Product {
                TagLine1 = searchText,
                CatDesc = Constants.Strings.GENERIC_ITEMS,
                ProductWDCode = 0,
                IsAdhoc = true,
                Quantity = 1,
                FrontImage = "genericitemicon.png",
                FrontThumbImage = "adhocproduct.png"
            });

            return adhocProduct;
        }

        /// <summary>
        /// The confirmation popup receives this view model; the toast is hidden before it opens.
        /// </summary>
        private async void RemoveCheckedProducts() {
            if (elm.SetClicked("RemoveCheckedProducts")) return;

            try {
                ResetCounterAndStoreDetails();
                IsActionToastVisible = false;
                await PopupNavigation.Instance.PushAsync(new SSLDeleteCheckedProductsView(this), false);
            } catch (Exception ex) {
                ErrorHelper.ReportError(ex);
            } finally {
                elm.ClickDone("RemoveCheckedProducts");
                await ShowOrHideBusyIndicator(false);
            }
        }

        /// <summary>
        /// ResetExpandedCounterAndSwipe hides every counter, the tapped one included, so this row's
        /// counter is turned on only after that call. A row whose counter is already open is left
        /// alone.
        /// </summary>
        private void PerformCounterClick(object param) {
            var product = param as ProductDisplay;
            if (product != null && !product.IsCounterVisible) {
                ResetExpandedCounterAndSwipe(product);
                product.IsCounterVisible = true;
                selectedProduct = product;
            }
        }

        /// <summary>
        /// Only saves and broadcasts the new state; moving the product between the checked and
        /// unchecked lists is done by AddCheckedItems.
        /// </summary>
        private void PerformCheck(object param) {
            var product = param as ProductDisplay;
            if (product != null) {
                product.IsSelected = !product.IsSelected;
                UpdateProduct(product);
            }
        }

        /// <summary>
        /// Marks the product as in this list, stamps the list id and hands it to
        /// UpdateProductHandler. It then broadcasts UpdateProduct and UpdateRecommendedProduct with
        /// the product as sender so other views update their copy.
        /// </summary>
        private void UpdateProduct(object param) {
            var product = param as ProductDisplay;
            product.IsAddedInCurrentShoppingList = true;
            product.ShoppingListId = shoppingList.ShoppingList.Id;
            SELLEZO.Helpers.UpdateProductHandler.Instance.Add(product);

            MessagingCenter.Send(product, "UpdateProduct");
            MessagingCenter.Send(product, "UpdateRecommendedProduct");
        }

        /// <summary>
        /// After the helper updates the ProductList entry, the matching checked product (same
        /// ProductId) gets the new quantity too, then the list is regrouped.
        /// </summary>
        private void UpdateProductQuantity(object param) {
            SSLHelperInstance.UpdateProductQuantity(param, ProductList, shoppingList.ShoppingList.Id);
            var productDisplay = param as ProductDisplay;
            if (productDisplay != null) {
                var product = CheckedProductList.FirstOrDefault(x => x.ProductId == productDisplay.ProductId);
                if (product != null) {
                    product.Quantity = productDisplay.Quantity;
                }
            }

            SortList();
        }

        /// <summary>
        /// Both collections are rebuilt, so ProductList must already hold every product, checked or
        /// not, when this runs.
        /// </summary>
        private void CheckandUnCheckList() {
            CheckedProductList = new ObservableCollection<ProductDisplay>(ProductList.Where(p => p.IsSelected).ToList());
            ProductList = new ObservableCollection<ProductDisplay>(productList.Where(p => !p.IsSelected).ToList());
        }

        /// <summary>
        /// Deletes by ProductId and list id. On success the product is marked removed, the list is
        /// reloaded with a forced refresh, and home recommendations are told to refresh. The busy
        /// indicator is hidden in finally whatever the result.
        /// </summary>
        private async void RemoveProduct(object param) {
            if (elm.SetClicked("RemoveProduct")) return;

            bool success = false;
            try {
                await ShowOrHideBusyIndicator(true);
                var product = param as ProductDisplay;
                success = await sslOrganizerService.DeleteProduct(product.ProductId, shoppingList.ShoppingList.Id.ToString());
                if (success) {
                    UpdateRemovedProduct(product);
                    await RefreshCurrentShoppingListAsync();
                    MessagingCenter.Send("RefreshHomeRecommendations", "RefreshHomeRecommendations");
                }
            } catch (Exception ex) {
                ErrorHelper.ReportError(ex, false, "", "");
            } finally {
                elm.ClickDone("RemoveProduct");
                await ShowOrHideBusyIndicator(false);
                if (success) {
                    IsActionToastVisible = false;
                    MessagingCenter.Send("FromSSL", "RefreshSelectedShoppingList");
                    SELLEZO.Helpers.JALVIRIO.Toast.ShowToastAsync(ToastType.Success, Strings.ITEM_REMOVED);
                } else {
                    IsActionToastVisible = false;
                    SELLEZO.Helpers.JALVIRIO.Toast.ShowToastAsync(ToastType.Error, "There is an error when trying to remove item from shopping list.");
                }
            }
        }

        /// <summary>
        /// Removing uses the stored FavoriteID. Adding sends Product.Clone() with a new GUID id,
        /// the current member as creator and the current time, and that GUID becomes the
        /// FavoriteID. After a successful call the parent reloads its lists. The finally block
        /// always broadcasts the product, picks the toast by IsFavorite and success, and refreshes
        /// home recommendations.
        /// </summary>
        private async void SetFavoriteProduct(object param) {
            if (elm.SetClicked("SetFavoriteProduct")) return;


            var product = param as ProductDisplay;

            if (product != null) {
                var success = false;
                Product tempProduct = null;
                try {
                    await ShowOrHideBusyIndicator(true);
                    ResetCounterAndStoreDetails();
                    if (product.IsFavorite) {
                        success = await sslOrganizerService.RemoveFavorite(product.FavoriteID);
                        if (success) {
                            product.IsFavorite = false;
                            await parentVM.LoadShoppingList(false, true);
                        }
                    } else {
                        tempProduct = product.Product.Clone();
                        tempProduct.ProductId = Guid.NewGuid().ToString();
                        tempProduct.CreatedBy = CustomerInfoHelper.Instance.GetCustomerMemberId();
                        tempProduct.CreatedDate = DateTime.Now;
                        var products = new List<Product>();
                        products.Add(tempProduct);
                        success = await sslOrganizerService.AddFavorite(products);
                        if (success) {
                            product.FavoriteID = tempProduct?.ProductId;
                            product.IsFavorite = true;
                            await parentVM.LoadShoppingList(false, true);
                        }
                    }

                    product.IsAddedInCurrentShoppingList = true;
                } catch (Exception ex) {
                    ErrorHelper.ReportError(ex, false, "", "");
                } finally {
                    elm.ClickDone("SetFavoriteProduct");
                    await ShowOrHideBusyIndicator(false);
                    MessagingCenter.Send(product, "UpdateProduct");
                    MessagingCenter.Send(product, "UpdateRecommendedProduct");
                    if (product.IsFavorite) {
                        SELLEZO.Helpers.JALVIRIO.Toast.ShowToastAsync(success ? ToastType.Success : ToastType.Error, success ? Strings.FAVITEM_ADDED : Strings.FAVITEM_ADD_FAILED);
                    } else {
                        SELLEZO.Helpers.JALVIRIO.Toast.ShowToastAsync(success ? ToastType.Success : ToastType.Error, success ? Strings.FAVITEM_REMOVED : Strings.FAVITEM_REMOVED_FAILED);
                    }

                    MessagingCenter.Send("RefreshHomeRecommendations", "RefreshHomeRecommendations");
                }
            }
        }

        /// <summary>
        /// On the buy-it-again tab the call goes to RecommendedProductsVM before the click gate.
        /// Otherwise the placeholder product is removed when already added, or added after the
        /// product limit check.
        /// </summary>
        private async void AddOrRemoveProduct(object param) {
            if (isBuyItAgainList) {
                RecommendedProductsVM.AddOrRemoveProduct(param);
                return;
            }

            if (elm.SetClicked("AddOrRemoveProduct")) return;

            var success = false;
            bool isDelete = false;
            var productsLimitReached = false;
            try {
                await ShowOrHideBusyIndicator(true);
                if (adhocProduct.IsAddedInCurrentShoppingList) {
                    isDelete = true;
                    // Matches an entry with the placeholder's WD code; adhoc entries match only
                    // when their name equals the search text ignoring case. For example, with the
                    // text "milk", an adhoc entry "Milk" matches and one named "bread" does not.
                    string productId = shoppingList.ProductList?.FirstOrDefault(x => x.ProductWDCode == adhocProduct.ProductWDCode && (!x.IsAdhoc || (x.IsAdhoc && x.ProductName.ToLower().Equals(searchText.ToLower())))).ProductId;
                    if (string.IsNullOrWhiteSpace(productId)) {
                        // Returning inside try still runs the finally block, where success is
                        // false.
                        return;
                    }

                    success = await sslOrganizerService.DeleteProduct(productId, shoppingList.ShoppingList.Id.ToString());
                } else {
                    int maxProductsCount = await GetMaxProductsCount();
                    // A limit of 0 or less means no limit. For example, with a limit of 50 and 50
                    // products already in the list, the warning popup opens and nothing is added;
                    // productsLimitReached then skips the refresh and toasts in finally.
                    if (maxProductsCount > 0 && shoppingList.ProductList.Count >= maxProductsCount) {
                        await ShowOrHideBusyIndicator(false);
                        productsLimitReached = true;
                        await PopupNavigation.Instance.PushAsync(new SSLSettingsWarningView("MaxProductsInSSL", maxProductsCount), false);
                        return;
                    }

                    // The same AdhocProduct instance is reused, so each add gives it a new id,
                    // creator and creation time.
                    adhocProduct.Product.ProductId = Guid.NewGuid().ToString();
                    adhocProduct.Product.CreatedBy = CustomerInfoHelper.Instance.GetCustomerMemberId();
                    adhocProduct.Product.CreatedDate = DateTime.Now;
                    // Analytics event carrying the product codes and the customer's ids.
                    FirebaseEventHelper.SendAnalytics(FirebaseEvent.EE_SSLHelper_UpdateProduct, new Dictionary<string, string> {
                    { "ProductWDCode", adhocProduct.ProductWDCode.ToString() ?? string.Empty },
                    { "ProductId", (adhocProduct.ProductId).ToString() ?? string.Empty },
                    { "crc_ID", CustomerInfoHelper.Instance.GetCustomerCRCNumber() },
                    { "member_ID", CustomerInfoHelper.Instance.GetCustomerMemberId () },
                    { "store_ID", CustomerInfoHelper.Instance.GetCustomerStoreId() }
                });
                    success = await sslOrganizerService.AddProduct(adhocProduct.Product, shoppingList.ShoppingList.Id.ToString());
                }
            } catch (Exception ex) {
                ErrorHelper.ReportError(ex, false, "", "");
            } finally {
                elm.ClickDone("AddOrRemoveProduct");
                if (!productsLimitReached) {
                    if (success) {
                        // The list is refreshed before the busy indicator hides, so the toast
                        // appears over updated data.
                        await RefreshCurrentShoppingListAsync();
                    }

                    await ShowOrHideBusyIndicator(false);

                    if (success) {
                        if (isDelete) {
                            AdhocProduct.IsAddedInCurrentShoppingList = false;
                            IsActionToastVisible = false;
                            MessagingCenter.Send("FromSSL", "RefreshSelectedShoppingList");
                            SELLEZO.Helpers.JALVIRIO.Toast.ShowToastAsync(ToastType.Success, Strings.ITEM_REMOVED);
                        } else {
                            AdhocProduct.IsAddedInCurrentShoppingList = true;
                            ShowActionToast(Strings.ITEM_ADDED, ToastLength.Long, 24, Strings.VIEW);
                        }
                    } else {
                        IsActionToastVisible = false;
                        SELLEZO.Helpers.JALVIRIO.Toast.ShowToastAsync(ToastType.Error, isDelete ? "There is an error when trying to remove item from shopping list." : "There is an error when trying to add item to shopping list.");
                    }
                }
            }
        }

        private async void ViewProductDetails(object param) {
            if (elm.SetClicked("ViewProductDetails")) return;

            try {
                var product = param as ProductDisplay;
                await SELLEZO.Helpers.LaunchProductDetailPage.LaunchWithProduct(product.Product);
            } catch (Exception ex) {
                ErrorHelper.ReportError(ex, false, "", "");
            } finally {
                elm.ClickDone("ViewProductDetails");
            }
        }

        /// <summary>
        /// Closes every popup and records this list's id globally for the return trip. It
        /// broadcasts View_Store_Directions and opens a native map popup for the address and zip
        /// joined by ", ". Failures are logged and shown as a toast.
        /// </summary>
        private async void GetDirectionsToStore() {
            try {
                ShowStoreDetails = false;
                await PopupNavigation.Instance.PopAllAsync(true);
                HTTPStrings.Global.SelectedShoppingListId = shoppingList.ShoppingList.Id.ToString();
                MessagingCenter.Send<BaseViewModel, string>(this, "View_Store_Directions", "SSLListDetailViewModel");
                ApplicationSettings.IsLocationServicePageOpen = true;
                var destination = ApplicationSettings.WD_Address + ", " + ApplicationSettings.WD_Zip;
                ShowPhoneNumberDialer = true;
                HTTPStrings.MapDirectionsNativeAlert = true;
                await PopupNavigation.Instance.PushAsync(new GetDirectionsNativeMapping(destination), true);
                FirebaseEventHelper.SendAnalytics(FirebaseEvent.SeeStoreDetails_GetDirectionsButton, "");
            } catch (Exception ex) {
                AppLogging.TrackErrorAndAlertUser(ErrorType.Error, "Error in executing Get Directions", ex, new Dictionary<String, string>
                {
                        { "ExceptionLocation", "SeeStoreDetailsViewModel.cs" },
                        { "Method", "ExecuteGetDirectionsCommand()"},
                        { "Parameters", "MemberId: " + CustomerInfoHelper.Instance.GetCustomerMemberId() + ", " + "CrcId: " + CustomerInfoHelper.Instance.GetCustomerCRCNumber() + " "  },
                }, MessageType.None, "Error in Executing Get Directions");

                ConnectivityHelper.DisplayToast("Failed to get Map Directions. Please try again.");
            }
        }

        /// <summary>
        /// Opens the device dialer popup for StorePhoneNumber, flagged as opened from the list
        /// detail page.
        /// </summary>
        private async void CallStoreNumber() {
            ShowPhoneNumberDialer = true;
            FirebaseEventHelper.SendAnalytics(FirebaseEvent.SeeStoreDetails_StorePhNumberClicked, "");
            HTTPStrings.PhoneNumberDeviceDialerAlert = true;
            await PopupNavigation.Instance.PushAsync(new SELLEZO.Views.Profile.PhoneNumberDeviceDialer(StorePhoneNumber) { IsFromListDetail = true }, true);
        }

        /// <summary>
        /// Only runs when a store address is set; it closes popups, records this list's id and asks
        /// the app to show the weekly ads.
        /// </summary>
        private async void ShowWeeklyAds() {
            if (ApplicationSettings.WD_Address != null) {
                ShowStoreDetails = false;
                await PopupNavigation.Instance.PopAllAsync(true);
                HTTPStrings.Global.SelectedShoppingListId = shoppingList.ShoppingList.Id.ToString();
                var help = new RewardsHelper();
                MessagingCenter.Send<RewardsHelper, string>(help, "View_WeeklyAds", "SSLListDetailViewModel");
            }
        }

        /// <summary>
        /// If MainPage is not a MainPage, the cast throws, the catch reports it and the store
        /// fields stay unset.
        /// </summary>
        private void LoadStoreLocatorInfoFromHomePage() {
            try {
                var homePageViewModel = ((MainPage)Application.Current.MainPage).HomeContext();
                if (homePageViewModel != null) {
                    ShowPhoneNumberDialer = homePageViewModel.ShowPhoneNumberDialer;
                    Address = homePageViewModel.Address;
                    StoreId = homePageViewModel.StoreId;
                    StorePhoneNumber = homePageViewModel.StorePhoneNumber;
                    StoreDepartmentList = homePageViewModel.StoreDepartmentList;
                    StreetAddress1 = homePageViewModel.StreetAddress1;
                    WorkingHours = homePageViewModel.WorkingHours;
                }
            } catch (Exception ex) {
                ErrorHelper.ReportError(ex, false, "", "", false, "LoadStoreLocatorInfoFromHomePage");
            }
        }

        private void ShowOrHideStoreDetails() {
            ShowStoreDetails = !ShowStoreDetails;
        }

        /// <summary>
        /// Marks the coupon active only when it is already clipped, then opens its details popup
        /// without awaiting it.
        /// </summary>
        private void ShowCouponDetails(object param) {
            if (elm.SetClicked("ShowCouponDetails")) return;

            try {
                ShowStoreDetails = false;
                var product = param as CouponDealDisplay;
                if (product != null) {
                    product.IsCouponDealActive = product.IsAdded;
                    PopupNavigation.Instance.PushAsync(new CouponAndDealsDetailsView(product), true);
                }
            } catch (Exception ex) {
                ErrorHelper.ReportError(ex, false, "", "");
            } finally {
                elm.ClickDone("ShowCouponDetails");
            }
        }

        /// <summary>
        /// async void and not awaited by the constructor; reads the cached price types without a
        /// forced refresh.
        /// </summary>
        private async void LoadPriceTypes() {
            var result = await sslCachingService.GetCollectionAsync<PriceType>("GetSSLPriceTypes", null, 7, false);
            PriceTypes = result;
        }

        /// <summary>
        /// Only unclipped coupons are sent. The product coupon is converted to an offer item marked
        /// IsForYou and then activated. A non-null response flags it as added, and the refresh
        /// messages sent next are also received by this view model's RefreshCouponsDeals handler.
        /// </summary>
        private async void AddCoupon(object param) {
            if (elm.SetClicked("AddCoupon")) return;

            try {
                var couponDisplay = param as CouponDealDisplay;
                if (couponDisplay != null && !couponDisplay.IsAdded) {
                    await ShowOrHideBusyIndicator(true);
                    var eECoupon = SSLHelperInstance.ConvertProductCouponToEECoupon(couponDisplay.CouponDetails);
                    var offersItem = SavingsHelper.GetCouponItem(new OffersItem(), eECoupon);
                    offersItem.IsForYou = true;
                    var response = await SavingsHelper.ActivateOffer(offersItem, null);
                    // Hidden before the result is checked, and again in catch, so a failure does
                    // not leave it showing.
                    await ShowOrHideBusyIndicator(false);
                    if (response != null) {
                        couponDisplay.IsAdded = true;
                        SELLEZO.Helpers.JALVIRIO.Toast.ShowToastAsync(ToastType.Success, Strings.COUPON_HAS_ADDED_WALLET);
                        MessagingCenter.Send("RefreshCouponsDeals", "RefreshCouponsDeals");
                        MessagingCenter.Send("RefreshOverviewCouponsAndDeals", "RefreshOverviewCouponsAndDeals");
                        if (Application.Current.MainPage != null && Application.Current.MainPage is MainPage) {
                            (Application.Current.MainPage as MainPage).UpdateWalletSheetClippedSavings(false);
                        }
                    } else {
                        SELLEZO.Helpers.JALVIRIO.Toast.ShowToastAsync(ToastType.Error, "An error has occured.");
                    }
                }
            } catch (Exception ex) {
                ErrorHelper.ReportError(ex, false, "", "");
                await ShowOrHideBusyIndicator(false);
                SELLEZO.Helpers.JALVIRIO.Toast.ShowToastAsync(ToastType.Error, "An error has occured.");
            } finally {
                elm.ClickDone("AddCoupon");
            }
        }

        /// <summary>
        /// Saves the current IsShowCouponEnabled under ShowCoupons and collapses every product's
        /// coupon panel. Coupons are loaded only when turned on, and the list is always regrouped.
        /// </summary>
        private async void ShowCouponToggleState(object obj) {
            sslCachingService.CacheShowCouponsState("ShowCoupons", IsShowCouponEnabled);
            ResetCouponVisibility();
            if (IsShowCouponEnabled) {
                await LoadProductCoupons(false);
            }

            SortList();
        }

        private async void ShowOrHideCoupons(object param) {
            if (elm.SetClicked("ShowOrHideCoupons")) return;

            try {
                await ShowOrHideBusyIndicator(true);
                var product = param as ProductDisplay;
                if (product != null) {
                    product.IsCouponsVisible = !product.IsCouponsVisible;

                    // Only on iOS is the list also regrouped after a coupon panel opens or closes.
                    if (Device.RuntimePlatform == Device.iOS) {
                        SortList();
                    }
                }
            } catch (Exception ex) {
                ErrorHelper.ReportError(ex, false, "", "");
            } finally {
                await ShowOrHideBusyIndicator(false);

                elm.ClickDone("ShowOrHideCoupons");
            }
        }

        /// <summary>
        /// The default isFromRefresh true means no busy indicator, as inside
        /// RefreshCurrentShoppingListAsync. Coupons are mapped only when the list has products, and
        /// the mapped list is written to the field without the ShoppingList notification.
        /// </summary>
        private async Task LoadProductCoupons(bool isFromRefresh = true) {
            try {
                if (!isFromRefresh) {
                    await ShowOrHideBusyIndicator(true);
                }

                if (shoppingList.Products?.Count > 0) {
                    shoppingList = await SSLHelperInstance.MapCouponsToProducts(shoppingList, sslOrganizerService);
                }
            } catch (Exception ex) {
                ErrorHelper.ReportError(ex);
            } finally {
                if (!isFromRefresh) {
                    await ShowOrHideBusyIndicator(false);
                }
            }
        }

        /// <summary>
        /// Runs only while coupons are shown. Each coupon on unchecked and checked products is
        /// flagged as added when the database holds a saving with the same campaign id that is
        /// loaded; an empty or null database clears every flag. For example, a saving that is
        /// present but not loaded gives false.
        /// </summary>
        private async Task UpdateAllClippedCoupons() {
            try {
                if (IsShowCouponEnabled) {
                    var clippedSavings = await ClippedSavingsModelDatabase.GetAllClippedSavingsAsync();
                    if (clippedSavings?.Count > 0) {
                        foreach (var product in ProductList?.Where(x => x.IsAnyCouponAvailable)) {
                            if (product.Coupons?.Count > 0) {
                                foreach (var couponDetails in product.Coupons) {
                                    var offersItem = clippedSavings.FirstOrDefault(x => x.CampaignID == couponDetails.CouponID);
                                    couponDetails.IsAdded = offersItem != null && offersItem.IsLoaded;
                                    product.UpdateCouponAdditionToUI();
                                }
                            }
                        }

                        foreach (var product in CheckedProductList?.Where(x => x.IsAnyCouponAvailable)) {
                            if (product.Coupons?.Count > 0) {
                                foreach (var couponDetails in product.Coupons) {
                                    var offersItem = clippedSavings.FirstOrDefault(x => x.CampaignID == couponDetails.CouponID);
                                    couponDetails.IsAdded = offersItem != null && offersItem.IsLoaded;
                                    product.UpdateCouponAdditionToUI();
                                }
                            }
                        }
                    } else {
                        foreach (var product in ProductList?.Where(x => x.IsAnyCouponAvailable)) {
                            if (product.Coupons?.Count > 0) {
                                foreach (var couponDetails in product.Coupons) {
                                    couponDetails.IsAdded = false;
                                    product.UpdateCouponAdditionToUI();
                                }
                            }
                        }

                        foreach (var product in CheckedProductList?.Where(x => x.IsAnyCouponAvailable)) {
                            if (product.Coupons?.Count > 0) {
                                foreach (var couponDetails in product.Coupons) {
                                    couponDetails.IsAdded = false;
                                    product.UpdateCouponAdditionToUI();
                                }
                            }
                        }
                    }
                }
            } catch (Exception ex) {
                ErrorHelper.ReportError(ex, false, "", "");
            }
        }
        /// <summary>
        /// Before the manage menu opens, IsCheckAll becomes true when any unchecked product is
        /// unselected, and IsUnCheckAll true when any checked product is selected. For example,
        /// when every product is checked, ProductList is empty, so check-all will deselect.
        /// </summary>
        protected async override Task ToolBarRightImageClick() {
            if (elm.SetClicked("ToolBarRightImageClick")) return;

            try {
                ResetCounterAndStoreDetails();
                IsCheckAll = ProductList.Any(x => !x.IsSelected);
                IsUnCheckAll = CheckedProductList.Any(x => x.IsSelected);
                await PopupNavigation.Instance.PushAsync(new SSLManageProductsListView(this), true);
            } catch (Exception ex) {
                ErrorHelper.ReportError(ex, false, "", "");
            } finally {
                elm.ClickDone("ToolBarRightImageClick");
            }
        }


        /// <summary>
        /// Opens the add-from-favorites popup for this list.
        /// </summary>
        public async void ShowFavoriteView() {
            if (elm.SetClicked("ShowFavoriteView")) return;

            try {
                ResetCounterAndStoreDetails();
                await PopupNavigation.Instance.PushAsync(new SSLAddFromFavoritesView(shoppingList, this), true);
            } catch (Exception ex) {
                ErrorHelper.ReportError(ex, false, "", "");
            } finally {
                elm.ClickDone("ShowFavoriteView");
            }
        }

        /// <summary>
        /// The view plays the search animation; no state changes here.
        /// </summary>
        public void ShowSearchView() {
            PerformSearchAnimation?.Invoke(null);
        }

        /// <summary>
        /// The first tap closes an open store panel, and unavailable products do nothing. If any
        /// unchecked row shows its counter, the tap only hides all counters; otherwise swipes are
        /// reset and the overview popup opens with this list's id.
        /// </summary>
        public async void ShowProductOverView(object param) {
            if (elm.SetClicked("ShowProductOverView")) return;

            try {
                if (ShowStoreDetails) {
                    HideStoreDetailsPopup();
                    return;
                }

                var product = param as ProductDisplay;
                if (!product.IsAvailableInStore) {
                    return;
                }

                bool isCounterVisibile = ProductList.Any(x => x.IsCounterVisible);
                if (!isCounterVisibile) {
                    ResetExpandedCounterAndSwipe(product);
                    await PopupNavigation.Instance.PushAsync(new SSLProductOverview(product, shoppingList.ShoppingList.Id.ToString(), this), true);
                } else {
                    ProductList.ToList().ForEach(x => {
                        x.IsCounterVisible = false;
                    });
                }
            } catch (Exception ex) {
                ErrorHelper.ReportError(ex, false, "", "");
            } finally {
                elm.ClickDone("ShowProductOverView");
            }
        }

        /// <summary>
        /// Each handler is keyed to this instance; UnSubscribeMessagingCentres removes the same
        /// eight subscriptions. Message names are matched as exact strings with the senders.
        /// </summary>
        public void SubscribeMessagingCenters() {
            MessagingCenter.Subscribe<string>(this, "UpdateStoreChange", (sender) => {
                this.UsersStoreAddress = ApplicationSettings.WD_Address;
            });

            MessagingCenter.Subscribe<string>(this, "UpdateCurrentShopppingList", async (sender) => {
                await RefreshCurrentShoppingListAsync();
            });

            // The returned task is not awaited, so the handler returns before the coupon flags are
            // updated.
            MessagingCenter.Subscribe<string>(this, "RefreshCouponsDeals",
                                              sender => { UpdateAllClippedCoupons().ConfigureAwait(false); });

            // Reloads from cache without forcing a list refresh.
            MessagingCenter.Subscribe<string>(this, "UpdateCurrentShoppingListFromCache", async (sender) => {
                await RefreshCurrentShoppingListAsync(false);
            });

            // param is a ProductDisplay, so the ProductDisplay overload runs: it updates only
            // ShoppingList.ProductList and does not regroup.
            MessagingCenter.Subscribe<ProductDisplay>(this, "UpdateProductQuantity", (param) => {
                UpdateProductQuantity(param);
            });

            MessagingCenter.Subscribe<string>(this, "RefreshUI", (param) => {
                SortList();
            });

            MessagingCenter.Subscribe<string>(this, "HideStoreDetails", (param) => {
                HideStoreDetailsPopup();
            });

            // Replaces only the ShoppingList wrapper; ProductList and GroupedData stay as they are
            // until the next refresh.
            MessagingCenter.Subscribe<SELLEZO.Models.SmartShoppingList.ShoppingList>(this, "UpdateSelectedShopppingList", (sender) => {
                if (sender != null) {
                    var shopList = sender;
                    ShoppingList = new ShoppingListDisplay(shopList);
                }
            });
        }

        public void UnSubscribeMessagingCentres() {
            MessagingCenter.Unsubscribe<string>(this, "UpdateStoreChange");
            MessagingCenter.Unsubscribe<string>(this, "UpdateCurrentShopppingList");
            MessagingCenter.Unsubscribe<string>(this, "RefreshCouponsDeals");
            MessagingCenter.Unsubscribe<string>(this, "UpdateCurrentShoppingListFromCache");
            MessagingCenter.Unsubscribe<ProductDisplay>(this, "UpdateProductQuantity");
            MessagingCenter.Unsubscribe<string>(this, "RefreshUI");
            MessagingCenter.Unsubscribe<string>(this, "HideStoreDetails");
            MessagingCenter.Unsubscribe<SELLEZO.Models.SmartShoppingList.ShoppingList>(this, "UpdateSelectedShopppingList");
        }

        /// <summary>
        /// Stores the target list id so that ToastCommandMethod opens that list when the toast
        /// action is tapped.
        /// </summary>
        public void ShowToastWithActionFromMoveProduct(string message, ToastLength length, int toastBottomMargin = 24, string action = null, string shoppingListMoveToID = null) {
            shoppingListDisplayFromMoveProduct = shoppingListMoveToID;
            this.ShowActionToast(message, length, toastBottomMargin, action);
        }

        public void ShowToastOnAddedToShoppingList() {
            ShowActionToast(Strings.ITEM_ADDED, ToastLength.Long, 24, Strings.VIEW);
        }

        /// <summary>
        /// Saves the three visibility flags and the sort type as an int under FilterAndSort;
        /// ApplySavedFilterAndSortData reads them back.
        /// </summary>
        public void SaveFilterAndSortData() {
            var filterAndSort = new FilterAndSort();
            filterAndSort.HideCheckedItems = hideCheckedItem;
            filterAndSort.HideCouponImages = hideCouponImages;
            filterAndSort.HideImages = hideImages;
            filterAndSort.SortType = (int)sortType;
            sslCachingService.CacheFilterAndSortData("FilterAndSort", filterAndSort);
        }

        /// <summary>
        /// False when the list or its products are missing or empty; otherwise true when any
        /// product has a non-empty aisle, which makes Aisle the default sort.
        /// </summary>
        public bool IsAisleAvailableOnProducts() {
            if (ShoppingList == null || ShoppingList.ProductList == null || ShoppingList.ProductList.Count == 0) {
                return false;
            }

            return ShoppingList.ProductList.Any(x => !string.IsNullOrEmpty(x.Aisle));
        }

        /// <summary>
        /// A recent search or a category opens the results page with that name and an empty product
        /// list. A product opens it with the Product group, the tapped product moved to the front.
        /// The finally block saves SearchText as a recent search when results exist.
        /// </summary>
        public async Task SearchItemSelected(object param) {
            if (elm.SetClicked("SearchItemSelected")) return;

            try {
                var clickedResult = param as ProductResult;
                if (clickedResult != null) {
                    if (clickedResult.ItemType.Equals("Recent searches") || clickedResult.ItemType.Equals("Category")) {
                        try {
                            FirebaseEventHelper.SendAnalytics(FirebaseEvent.SL_SearchItemSelection, new Dictionary<string, string> {
                                                                                                                                      { "isCategory", "true" } ,
                                                                                                                                      { "item_Selected", clickedResult.Name},
                                                                                                                                      { "crc_ID", CustomerInfoHelper.Instance.GetCustomerCRCNumber() },
                                                                                                                                      { "member_ID", CustomerInfoHelper.Instance.GetCustomerMemberId() },
                                                                                                                                      { "store_ID", CustomerInfoHelper.Instance.GetCustomerStoreId() }
                            });
                        } catch (Exception ex) {
                            ErrorHelper.ReportError(ex);
                        }

                        await PopupNavigation.Instance.PushAsync(new SSLProductSearchResults(searchText, clickedResult.Name, clickedResult.ItemType, new List<ProductResult>(), shoppingList, this, lastSearchResult), false);
                    } else if (clickedResult.ItemType.Equals("Product")) {
                        try {
                            FirebaseEventHelper.SendAnalytics(FirebaseEvent.SL_SearchItemSelection, new Dictionary<string, string> {
                                                                                                                                      { "isCategory", "false" } ,
                                                                                                                                      { "product_WDCODE", clickedResult.ProductWDCode.ToString() ?? "" } ,
                                                                                                                                      { "product_UPC", clickedResult.PrimaryUPC.ToString() ?? "" } ,
                                                                                                                                      { "item_Selected",  clickedResult.Name},
                                                                                                                                      { "crc_ID", CustomerInfoHelper.Instance.GetCustomerCRCNumber() },
                                                                                                                                      { "member_ID", CustomerInfoHelper.Instance.GetCustomerMemberId() },
                                                                                                                                      { "store_ID", CustomerInfoHelper.Instance.GetCustomerStoreId() }
                            });
                        } catch (Exception ex) {
                            ErrorHelper.ReportError(ex);
                        }
                        var queryResult = new List<ProductResult>(this.allSearchResultList.FirstOrDefault(x => x.Key.Equals("Product")));
                        if (queryResult?.Count > 0) {
                            var selectedProductResult = queryResult.FindIndex(x => x.ProductWDCode == clickedResult.ProductWDCode);
                            // Index 0 is already first and -1 means not found; both leave the
                            // order unchanged. For example, a product at index 3 moves to 0 and
                            // the ones before it shift down by one.
                            if (selectedProductResult > 0) {
                                var result = queryResult[selectedProductResult];
                                queryResult.RemoveAt(selectedProductResult);
                                queryResult.Insert(0, result);
                            }
                        }

                        await PopupNavigation.Instance.PushAsync(new SSLProductSearchResults(searchText, clickedResult.Name, clickedResult.ItemType, queryResult, shoppingList, this, lastSearchResult), false);
                    }
                }
            } catch (Exception ex) {
                ErrorHelper.ReportError(ex);
            } finally {
                // The second call hands a new RecentSearch with the current time to the caching
                // service under GetSearches with a forced refresh.
                if (!string.IsNullOrEmpty(SearchText) && AllSearchResultList != null && AllSearchResultList.Count > 0) {
                    var recentSearches = await sslCachingService.GetCollectionAsync<RecentSearch>("GetSearches", null, 7, false, null);
                    await sslCachingService.GetCollectionAsync<RecentSearch>("GetSearches", new RecentSearch(SearchText, DateTime.Now), 7, true, null);
                }

                elm.ClickDone("SearchItemSelected");
            }
        }

        /// <summary>
        /// Needs at least three characters. A null result list does not return early, because
        /// comparing a null count with 1 is false. The whole Product group is opened as a results
        /// page of item type "Recent searches" on the main thread.
        /// </summary>
        public async Task EnterPressed() {
            if (string.IsNullOrEmpty(SearchText) || SearchText.Length < 3 || allSearchResultList?.Count < 1) {
                return;
            }

            try {
                try {
                    FirebaseEventHelper.SendAnalytics(FirebaseEvent.SL_SearchItemSelection, new Dictionary<string, string> {
                                                                                                                              { "isCategory", "true" } ,
                                                                                                                              { "item_Selected", searchText},
                                                                                                                              { "crc_ID", CustomerInfoHelper.Instance.GetCustomerCRCNumber() },
                                                                                                                              { "member_ID", CustomerInfoHelper.Instance.GetCustomerMemberId() },
                                                                                                                              { "store_ID", CustomerInfoHelper.Instance.GetCustomerStoreId() }
                    });
                } catch (Exception ex) {
                    ErrorHelper.ReportError(ex);
                }

                // Results without a Product group (only categories, or the recent searches still
                // shown) open no page.
                var productGroup = this.allSearchResultList?.FirstOrDefault(x => x.Key.Equals("Product"));
                if (productGroup != null) {
                    var results = new List<ProductResult>(productGroup);
                    await Device.InvokeOnMainThreadAsync(async () => {
                        ShowStoreDetails = false;
                        await PopupNavigation.Instance.PushAsync(new SSLProductSearchResults(searchText, searchText, "Recent searches", results, shoppingList, this, lastSearchResult), false);
                    });
                }
            } catch (Exception ex) {
                ErrorHelper.ReportError(ex);
            } finally {
                if (!string.IsNullOrEmpty(SearchText) && AllSearchResultList != null && AllSearchResultList.Count > 0) {
                    var recentSearches = await sslCachingService.GetCollectionAsync<RecentSearch>("GetSearches", null, 7, false, null);
                    await sslCachingService.GetCollectionAsync<RecentSearch>("GetSearches", new RecentSearch(SearchText, DateTime.Now), 7, true, null);
                }
            }
        }

        /// <summary>
        /// Deletes the ids of the selected checked products in one call. On success every product
        /// in the checked collection is marked removed, then the list is reloaded. Exceptions are
        /// not caught here and reach the caller.
        /// </summary>
        public async Task<bool> RemoveSelectedProducts() {
            var productIds = checkedProductList.Where(x => x.IsSelected).Select(x => x.ProductId).ToList();
            var success = await sslOrganizerService.DeleteProducts(productIds, shoppingList.ShoppingList.Id.ToString());
            if (success) {
                foreach (var product in checkedProductList) {
                    UpdateRemovedProduct(product);
                }

                await RefreshCurrentShoppingListAsync();
                MessagingCenter.Send("RefreshHomeRecommendations", "RefreshHomeRecommendations");
            }

            return success;
        }

        /// <summary>
        /// Pops the modal page without waiting, then tells listeners to refresh with true.
        /// </summary>
        public void NavigateToShoppingListAndRefresh() {
            Application.Current.MainPage.Navigation.PopModalAsync(false);
            RefreshShoppingList?.Invoke(true);
        }

        /// <summary>
        /// Under three characters the recent searches are shown instead: "mi" loads recent searches
        /// and "mil" queues a search. After an error, IsSearching reflects whether the queue is
        /// still busy.
        /// </summary>
        public async Task SearchEvent() {
            try {
                SearchResultsEmpty = false;
                if (SearchText.Length >= 3) {
                    IsSearching = true;
                    await SearchQueue.QueueSearch(new SearchRequest(SearchText));
                } else {
                    IsSearching = false;
                    await LoadRecentSearches();
                }
            } catch (Exception ex) {
                ErrorHelper.ReportError(ex);
                IsSearching = !SearchQueue.IsAllSearchesCompleted();
            }
        }

        /// <summary>
        /// Fetches the next page only when no search is running, a previous result exists and its
        /// page is not the last: page 2 of 5 fetches, page 5 of 5 stops. The early returns also run
        /// the finally block, so IsSearching is set from the queue state after every call.
        /// </summary>
        public async Task CachedSearchEvent() {
            try {
                if (IsSearching) {
                    return;
                }

                if (lastSearchResult == null) {
                    return;
                }

                if (lastSearchResult.CurrentPage == lastSearchResult.ProductResults.TotalPageCount) {
                    return;
                }

                IsSearching = true;
                await SearchQueue.ProductSearchGetNextPagedResults(lastSearchResult);
            } catch (Exception ex) {
                ErrorHelper.ReportError(ex);
            } finally {
                IsSearching = !SearchQueue.IsAllSearchesCompleted();
            }
        }

        /// <summary>
        /// Sets the global flags so that the store picker returns to the list tab, closes this
        /// popup, records the list id and opens SelectStorePage modally.
        /// </summary>
        public async Task ExecuteSelectStoreCommand() {
            if (elm.SetClicked("ExecuteSelectStoreCommand")) return;

            ResetCounterAndStoreDetails();
            try {
                ShowStoreDetails = false;
                HTTPStrings.ChangeStore = ChangeStoreFrom.ListTab;
                ApplicationSettings.IslocationservicePage = true;
                HTTPStrings.Global.NavigateBackToCallingPageUponSelection = true;
                await PopupNavigation.Instance.PopAsync(false);
                HTTPStrings.Global.SelectedShoppingListId = shoppingList.ShoppingList.Id.ToString();
                await Application.Current.MainPage.Navigation.PushModalAsync(new SelectStorePage(false), false);
            } catch (Exception ex) {
                ErrorHelper.ReportError(ex, false, "", "Error in selecting store page.", true);
            } finally {
                elm.ClickDone("ExecuteSelectStoreCommand");
            }
        }

        /// <summary>
        /// On the buy-it-again tab the recent searches are not reloaded.
        /// </summary>
        public void GoingIntoSearchMode() {
            if(!isBuyItAgainList) {
                ExecuteRecentSearchesCommand();
            }
        }

        /// <summary>
        /// Resets every piece of search state. When search was opened from home, every popup is
        /// closed without awaiting and the flag is cleared; otherwise the cancel animation plays
        /// only for calls made from a child view.
        /// </summary>
        public void CancelSearch(bool isFromChild = false) {
            if (elm.SetClicked("CancelSearch")) return;

            try {
                InSearchMode = false;
                SearchText = "";
                AllSearchResultList = null;
                SearchResultsEmpty = false;
                IsActionToastVisible = false;
                isBuyItAgainList = false;
                ShouldShowSearchTabs = true;

                if (HomePageViewModel.IsHomePage) {
                    PopupNavigation.Instance.PopAllAsync(true);
                    HomePageViewModel.IsHomePage = false;
                } else {
                    if (isFromChild) { PerformCancelAnimation?.Invoke(null); }
                }
            } catch (Exception ex) {
                ErrorHelper.ReportError(ex, false, "", "");
            } finally {
                elm.ClickDone("CancelSearch");
            }
        }

        /// <summary>
        /// Saves the product, then moves it between the collections according to IsSelected, with
        /// Contains checks so nothing is added twice. IsCheckedItemsAvailable is recomputed, and
        /// the list is regrouped unless a bulk IsManage action is running.
        /// </summary>
        public void AddCheckedItems(ProductDisplay product) {
            UpdateProduct(product);
            if (product.IsSelected) {
                if (productList.Contains(product)) {
                    productList.Remove(product);
                }
                if (checkedProductList != null && !checkedProductList.Contains(product)) {
                    checkedProductList.Add(product);
                }
            } else {
                if (checkedProductList.Contains(product)) {
                    checkedProductList.Remove(product);
                }
                if (productList != null && !productList.Contains(product)) {
                    productList.Add(product);
                }
            }

            IsCheckedItemsAvailable = checkedProductList.Count > 0;

            if (!IsManage) { SortList(); }
        }

        /// <summary>
        /// Reloads all lists, forced by default, and finds this one by id. It rebuilds the display
        /// and product collections, applies pricing to non-adhoc products, splits out checked
        /// items, reapplies the saved sort and maps coupons. It then regroups, raises
        /// RefreshShoppingList with false and marks favorites. When the list is no longer found,
        /// only the busy indicator is hidden.
        /// </summary>
        public async Task RefreshCurrentShoppingListAsync(bool forceListRefresh = true, bool forceFavoriteRefresh = false) {
            var allShoppingListsTask = sslCachingService.GetCollectionAsync<SELLEZO.Models.SmartShoppingList.ShoppingList>("GetShoppingLists", null, 7, forceListRefresh, CustomerInfoHelper.Instance.GetCustomerMemberId());
            var allShoppingLists = await allShoppingListsTask;
            // The local named shoppingList shadows the field; the id to look for comes from
            // this.ShoppingList.
            SELLEZO.Models.SmartShoppingList.ShoppingList shoppingList = allShoppingLists != null ? allShoppingLists.FirstOrDefault(x => x.Id.Equals(this.ShoppingList.ShoppingList.Id)) : null;
            var allPriceTypesTask = sslCachingService.GetCollectionAsync<PriceType>("GetSSLPriceTypes", null, 7, false);
            var priceTypes = await allPriceTypesTask;
            if (shoppingList != null) {
                ShoppingList = new ShoppingListDisplay(shoppingList);
                ProductList = new ObservableCollection<ProductDisplay>(ShoppingList.ProductList);

                bool isAlcoholPromoEligible = CustomerInfoHelper.Instance.IsAlcoholPromoEligible();

                if (productList.Count > 0) {
                    foreach (var item in ProductList) {
                        // No Price Logic if Adhoc product
                        if (!item.IsAdhoc) {
                            UpdatePricingProperties(item.Product.PriceType, item, priceTypes, isAlcoholPromoEligible);
                        }
                    }
                }

                // The split has to come before SortList so the groups use the new unchecked and
                // checked collections.
                CheckandUnCheckList();
                ApplySavedFilterAndSortData();
                await LoadProductCoupons();
                SortList();
                RefreshShoppingList?.Invoke(false);
                var allFavoritesTask = sslCachingService.GetCollectionAsync<Favorite>("GetFavorites", null, 7, forceFavoriteRefresh, CustomerInfoHelper.Instance.GetCustomerMemberId());
                var allFavorites = await allFavoritesTask;

                // Each product with a favorite of the same WD code gets IsFavorite and that
                // favorite's Id; products without a match keep their current flags.
                foreach (var product in ShoppingList.ProductList) {
                    var fav = allFavorites.Where(Favorite => Favorite.ProductWDCode == product.ProductWDCode);
                    if (fav.Any()) {
                        product.IsFavorite = true;
                        product.FavoriteID = fav.FirstOrDefault().Id;
                    }
                }
            }

            await ShowOrHideBusyIndicator(false);
        }

        /// <summary>
        /// Collapses every product's coupon panel; a missing or empty list is skipped.
        /// </summary>
        public void ResetCouponVisibility() {
            if (shoppingList?.ProductList?.Count > 0) {
                shoppingList?.ProductList.ForEach(x => {
                    x.IsCouponsVisible = false;
                });
            }
        }

        /// <summary>
        /// Marks the product as no longer in this list, removes it from UpdateProductHandler and
        /// broadcasts the change.
        /// </summary>
        private void UpdateRemovedProduct(ProductDisplay productDisplay) {
            productDisplay.IsAddedInCurrentShoppingList = false;
            SELLEZO.Helpers.UpdateProductHandler.Instance.Remove(productDisplay);
            MessagingCenter.Send(productDisplay, "UpdateProduct");
        }

        private void HideStoreDetailsPopup() {
            if (ShowStoreDetails) {
                ShowStoreDetails = false;
            }
        }

        /// <summary>
        /// _updatingCouponsDeals skips the work while a load is in progress. All clipped savings
        /// are stored in ClippedSavings, only the loaded ones become display entries, and the
        /// result is sorted by title. The finally block always marks coupons as loaded, clears the
        /// flag and hides the busy indicator.
        /// </summary>
        private async Task GetAllClippedCouponsAndDeals() {
            try {
                if (!_updatingCouponsDeals) {
                    _updatingCouponsDeals = true;
                    List<CouponDealDisplay> couponDeals = new List<CouponDealDisplay>();
                    var clippedSavings = await ClippedSavingsModelDatabase.GetAllClippedSavingsAsync();
                    ClippedSavings = clippedSavings;
                    if (clippedSavings != null) {
                        if (clippedSavings.Any(c => c.IsLoaded)) // get only wallet entries
                        {
                            foreach (var item in clippedSavings.Where(c => c.IsLoaded)) {
                                var n = ClippedSavingsModelConverter.ClippedSavingsToCouponDisplayModel(item);

                                // Comma-separated qualifying products become a list, so "A,B"
                                // gives ["A", "B"]; a blank value gives null.
                                n.ItemUPCInc = string.IsNullOrWhiteSpace(item.QualifiedProducts)
                                                   ? null
                                                   : item.QualifiedProducts.Split(",").ToList();
                                n.CouponMinimumQuantity =
                                    item.MinimumQuantity;
                                couponDeals.Add(n);
                            }
                        }
                    }

                    AllCouponsAndDeals =
                        new ObservableRangeCollection<CouponDealDisplay>(couponDeals.OrderBy(x => x.Title).ToList());
                }
            } catch (Exception ex) {
                ErrorHelper.LoggingError(ex,
                                         "Unable to sync your clipped savings at this time.",
                                         "Error on fetching wallet items from DB.", "",
                                         nameof(GetAllClippedCouponsAndDeals), true);
            } finally {
                IsCouponsLoaded = true;
                _updatingCouponsDeals = false;
                await this.ShowOrHideBusyIndicator(false);
            }
        }

        /// <summary>
        /// Disables input on MainPage while the list reloads. The finally block re-enables it even
        /// when the reload fails, and calling RemoveRefreshViewOnBack a second time after success
        /// changes nothing.
        /// </summary>
        private async Task RefreshSSLListDetailView() {
            try {
                ResetCounterAndStoreDetails();
                IsSSLListDetailPageRefreshing = false;
                IsAnimation = true;
                if (Application.Current.MainPage != null) {
                    Application.Current.MainPage.IsEnabled = false;
                }

                await RefreshCurrentShoppingListAsync();
                RemoveRefreshViewOnBack();
            } catch (Exception ex) {
                ErrorHelper.LoggingError(ex, "", "", "", nameof(RefreshSSLListDetailView));
            } finally {
                RemoveRefreshViewOnBack();
            }
        }

        /// <summary>
        /// Public so the page can restore input and stop the animation when it is left during a
        /// refresh.
        /// </summary>
        public void RemoveRefreshViewOnBack() {
            if (Application.Current.MainPage != null) {
                Application.Current.MainPage.IsEnabled = true;
            }

            IsSSLListDetailPageRefreshing = false;
            IsAnimation = false;
        }

        /// <summary>
        /// Builds an OffersItem from the display coupon for CurrentCoupon, which drives
        /// CurrentCouponInactiveButton. It marks the coupon active and opens its details popup
        /// without awaiting it.
        /// </summary>
        private void ExecuteDetailsCommand(CouponDealDisplay coupon)
        {
            if (elm.SetClicked(nameof(ExecuteDetailsCommand)))
            {
                return;
            }

            try
            {
                var offerItem = new OffersItem();
                offerItem.Coupon = new EECoupon()
                {
                    CouponDescription = coupon.Description,
                    CouponImageApp = coupon.ImageUrl,
                    CouponName = coupon.Title,
                    CouponEndDate = coupon.ExpiryDate,
                    CouponDisclaimer = coupon.Disclaimer
                };
                // A deal when Type equals "deal" ignoring case; a null Type throws and is logged.
                offerItem.IsDeal = coupon.Type.ToLower() == "deal";
                coupon.IsCouponDealActive = true;
                CurrentCoupon = offerItem;

                PopupNavigation.Instance.PushAsync(new CouponAndDealsDetailsView(coupon), true);
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, "", "", "", nameof(ExecuteDetailsCommand));

            }
            finally
            {
                elm.ClickDone(nameof(ExecuteDetailsCommand));
            }
        }

        private void ExecuteCloseDetailPageCommand()
        {
            if (IsDetailsView_Visible)
            {
                IsDetailsView_Visible = false;
            }
        }

        private void ExecuteMyProductsCommand() {
            this.IsMyProductsVisible = true;


        }

        /// <summary>
        /// Clipped coupons load only while IsCouponsLoaded is false; the busy indicator shown here
        /// is hidden in the finally block of GetAllClippedCouponsAndDeals.
        /// </summary>
        public async void ExecuteCouponsAndDealsCommand() {
            ResetCounterAndStoreDetails();
            this.IsMyProductsVisible = false;

            if (!IsCouponsLoaded) {
                await this.ShowOrHideBusyIndicator(true);
                await GetAllClippedCouponsAndDeals();
            }
        }

        private async void ExecuteRecentSearchesCommand() {
            this.IsRecentSearchesVisible = true;
            await LoadRecentSearches();
        }

        /// <summary>
        /// Sets isBuyItAgainList so that adding and removing goes to the recommendations. Only the
        /// first load shows the busy indicator, and every load hides it and sets IsRecosDataLoaded.
        /// </summary>
        private async void ExecuteBuyItAgainCommand() {
            this.IsRecentSearchesVisible = false;
            isBuyItAgainList = true;
            try {
                if (isInitialBuyItAgainLoad) {
                    await ShowOrHideBusyIndicator(true);
                    isInitialBuyItAgainLoad = false;
                }

                await RecommendedProductsVM.LoadRecommendedProducts(null);
            } catch (Exception ex) {
                ErrorHelper.ReportError(ex);
            } finally {
                await ShowOrHideBusyIndicator(false);

                IsRecosDataLoaded = true;
            }
        }

        /// <summary>
        /// BackComandMethod is async void, so the coupons message is sent without waiting for the
        /// page to close; with the store panel open, back only closes the panel.
        /// </summary>
        private void ExecuteSeeAllSavings() {
            this.BackComandMethod();
            MessagingCenter.Send<BaseViewModel>(this, "View_Coupons_Any");
        }

        /// <summary>
        /// The saved SortType is stored as an int and cast back; assigning it regroups the list.
        /// With nothing saved, Aisle is used when any product has an aisle, otherwise Category.
        /// </summary>
        private async void ApplySavedFilterAndSortData() {
            var savedData = await sslCachingService.GetAsync<FilterAndSort>("FilterAndSort", 7, false, CustomerInfoHelper.Instance.GetCustomerMemberId());
            if (savedData != null) {
                HideCheckedItem = savedData.HideCheckedItems;
                HideCouponImages = savedData.HideCouponImages;
                HideImages = savedData.HideImages;
                SortType = (SortType)savedData.SortType;
            } else {
                SortType = IsAisleAvailableOnProducts() ? SortType.Aisle : SortType.Category;
            }
        }

        /// <summary>
        /// Updates only the matching entry in ShoppingList.ProductList, found by ProductId; it does
        /// not regroup.
        /// </summary>
        private void UpdateProductQuantity(ProductDisplay productDisplay) {
            if (ShoppingList != null) {
                var product = ShoppingList.ProductList.FirstOrDefault(x => x.ProductId == productDisplay.ProductId);
                if (product != null) {
                    product.Quantity = productDisplay.Quantity;
                }
            }
        }

        /// <summary>
        /// "back" closes an open counter, or pops the top popup when none is open; "counter" closes
        /// the counter and the store panel. A null parameter becomes an empty string and matches
        /// neither.
        /// </summary>
        private async void GenericActionMethodAsync(object param) {
            if (elm.SetClicked("GenericActionMethodAsync")) return;

            try {
                var name = Convert.ToString(param);
                switch (name) {
                    case "back":
                        if (selectedProduct != null && selectedProduct.IsCounterVisible) {
                            ResetCounterAndStoreDetails();
                        } else {
                            await PopupNavigation.Instance.PopAsync(true);
                        }

                        break;
                    case "counter":
                        ResetCounterAndStoreDetails();
                        break;
                }
            } catch (Exception ex) {
                ErrorHelper.ReportError(ex, false, "", "");
            } finally {
                elm.ClickDone("GenericActionMethodAsync");
            }
        }

        #endregion

        #region Fields

        /// <summary>
        /// Both services are resolved from DependencyService in the constructor.
        /// </summary>
        private SELLEZO.Services.SmartShoppingList.ShoppingListService.ISSLListOrganizerService sslOrganizerService;
        private SELLEZO.Services.SmartShoppingList.Caching.ISSLCachingService sslCachingService;

        /// <summary>
        /// Latest result from either queue event; it is passed to the results pages and used to
        /// request the next page.
        /// </summary>
        private SELLEZO.Services.SmartShoppingList.ProductSearch.SearchQueue.SearchResult lastSearchResult;

        /// <summary>
        /// Set while GetAllClippedCouponsAndDeals is running so that another call does nothing.
        /// </summary>
        private bool _updatingCouponsDeals;
        /// <summary>
        /// Id of the list products were moved to, as a string; null means a toast tap only closes
        /// search.
        /// </summary>
        private string shoppingListDisplayFromMoveProduct;

        #endregion

        #region Member Variables

        /// <summary>
        /// Last product whose counter was opened or whose row was reset;
        /// ResetCounterAndStoreDetails hides its counter.
        /// </summary>
        private ProductDisplay selectedProduct;

        /// <summary>
        /// 0 until the NumOfSearchProducts setting gives a positive cap.
        /// </summary>
        private int noOfResultsToShow = 0;

        /// <summary>
        /// Set from outside when Enter is pressed during a search; SearchQueue_SearchCompleted
        /// clears it and runs EnterPressed once every search has finished.
        /// </summary>
        public bool userPressedEnterOnSearch;

        /// <summary>
        /// True during bulk manage actions so that AddCheckedItems does not regroup once per item.
        /// </summary>
        public bool IsManage = false;

        /// <summary>
        /// Public field, also exposed through ParentVM.
        /// </summary>
        public SSLListOrganizerViewModel parentVM;
        private ObservableCollection<ProductDisplay> productList;
        private List<ObservableGroupCollection<string, ProductDisplay>> groupedData;
        private ShoppingListDisplay shoppingList;
        private bool isUnCheckAll = false;
        private string usersStoreAddress;
        private List<ObservableGroupCollection<string, ProductResult>> allSearchResultList;
        private List<ObservableGroupCollection<string, ProductResult>> searchResultList;
        /// <summary>
        /// Default enum value until the constructor or the saved settings assign it through
        /// SortType.
        /// </summary>
        private SortType sortType;
        private bool searchMode = false;
        private bool hideCheckedItem;
        private bool isCheckedItemsAvailable;
        private bool isSearching;
        private ProductDisplay adhocProduct = null;
        private bool hideCouponImages = false;

        private List<PriceType> priceTypes = null;

        /// <summary>
        /// Backing field of IsShowCouponEnabled; ToastCommandMethod reads it directly.
        /// </summary>
        private bool isShowCouponEnabled;

        private bool showStoreDetails = false;
        private bool showPhoneNumberDialer = false;
        private string address;
        private string storeid;
        private string storePhoneNumber;
        private string storeDepartmentList;
        private string streetAddress1;
        private string workingHours;

        #endregion
    }
}
