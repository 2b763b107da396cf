/*
 * Drives the shopping list organizer screen, which holds a sortable collection of list displays,
 * the customer's favorites, and up to ten list starters followed by a "see all" tile. All of this
 * is read through the caching service, keyed by the customer's member id. When no global sync is
 * already running, the constructor starts a full sync on the main thread. That sync calls the
 * organizer service, reloads favorites and lists, may create one default list per member, and
 * reads settings. MessagingCenter subscriptions registered at construction let other screens
 * trigger reloads, another sync, edit mode, detail navigation and quantity updates. Popups for
 * detail, create, edit, delete and list starters are pushed through Rg popup navigation, and each
 * tap handler is bracketed by elm.SetClicked and elm.ClickDone. The flags
 * HTTPStrings.Global.IsSSLSyncing and CurrentSSLSyncStoreId are shared with other code and decide
 * whether a sync starts, whether it is repeated, and when IsSyncing is cleared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Timers;
using System.Windows.Input;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using SELLEZO.Constants;
using SELLEZO.Controls.DragAndDropListView;
using SELLEZO.Enums;
using SELLEZO.Helpers;
using SELLEZO.Localization;
using SELLEZO.Models;
using SELLEZO.Models.AccountSettings;
using SELLEZO.Models.EagleEye;
using SELLEZO.Models.SmartShoppingList;
using SELLEZO.Models.ListStarters;
using SELLEZO.Services.SmartShoppingList.Caching;
using SELLEZO.Services.SmartShoppingList.ShoppingListService;
using SELLEZO.Services;
using Rg.Plugins.Popup.Services;
using Rg.Plugins.Popup.Pages;
using Xamarin.Essentials;
using SELLEZO.Models.SmartShoppingList.ProductSearch;
using static SELLEZO.Services.OffersServices;
using SELLEZO.Views;
using System.Runtime.ExceptionServices;
using SELLEZO.Settings;
using SELLEZO.Views.ListStarters;
using SELLEZO.Views.SmartShoppingList;
using SELLEZO.ViewModels.SmartShoppingLIst;
using SELLEZO.Data;

namespace SELLEZO.ViewModels.SmartShoppingList
{
    public class SSLListOrganizerViewModel : SSLViewModel
    {
        #region Variables
        /// <summary>
        /// Used for the full sync, creating lists, mapping coupons onto a list's products and
        /// fetching a single list starter by id when the cache lacks it.
        /// </summary>
        private ISSLListOrganizerService sslOrganizerService;
        private ISSLCachingService sslCachingService;
        /// <summary>
        /// Created only in the constructor, and only when no sync was running; its one elapsed
        /// event hides the busy indicator and detaches the handler.
        /// </summary>
        private Timer syncBusyIndicatorTimer;
        /// <summary>
        /// Stays true until the first OnAppearing that finds a saved address. It gates the old-list
        /// cleanup prompt, and its negation is passed as the settings fetch's force-refresh flag.
        /// </summary>
        private bool isFirstNavigation = true;

        /// <summary>
        /// Often written directly rather than through SelectedShoppingList, so those writes raise
        /// no property change notification.
        /// </summary>
        private ShoppingListDisplay selectedShoppingList;

        // flag returns true when the header icon is selected to edit multiple lists
        private bool allowOrdering;
        private bool viewEnabled;

        private bool showListTutorial;
        private bool isSyncing;

        /// <summary>
        /// The command fields are created lazily on first read of their property and then reused.
        /// </summary>
        private ICommand _goToListDetail;
        private ICommand createNewListCommand;
        private ICommand showDeletePopupCommand;
        private ICommand showEditPopupCommand;
        /// <summary>
        /// Set for the whole of GetAllClippedCoupons, so a second call made while one is running
        /// returns without fetching.
        /// </summary>
        private bool _isCallingAPI = false;

        /// <summary>
        /// Created eagerly. OnAppearing and back-button presses are forwarded to it, and
        /// GoToListDetail also calls its OnAppearing when a forced load finds a list.
        /// </summary>
        private WalletSheetViewModel _walletSheet = new WalletSheetViewModel();
        #endregion
        public WalletSheetViewModel WalletSheet
        {
            get => _walletSheet;
            set
            {
                _walletSheet = value;
                NotifyPropertyChanged("WalletSheet");
            }
        }

        #region public properties
        // DND sortable collection
        private SortableObservableCollection<ShoppingListDisplay> shoppingLists = new SortableObservableCollection<ShoppingListDisplay>();
        /// <summary>
        /// Each LoadShoppingList builds a new collection and assigns it here, so bindings see a
        /// replaced instance rather than item-by-item changes.
        /// </summary>
        public SortableObservableCollection<ShoppingListDisplay> ShoppingLists
        {
            get => shoppingLists;
            set
            {
                SetProperty(ref shoppingLists, value);
                // Shows the Edit/Done label only when the new collection has at least one entry;
                // the favorites pseudo-entry counts toward that.
                UseRightSideToolbarLabel = shoppingLists.Count > 0;
            }
        }

        private ObservableCollection<FavoriteDisplay> favoriteList = new ObservableCollection<FavoriteDisplay>();
        public ObservableCollection<FavoriteDisplay> FavoriteList
        {
            get => favoriteList;
            set
            {
                SetProperty(ref favoriteList, value);
            }
        }

        private ObservableCollection<ListStarterDisplay> listStarters = new ObservableCollection<ListStarterDisplay>();
        public ObservableCollection<ListStarterDisplay> ListStarters
        {
            get => listStarters;
            set
            {
                SetProperty(ref listStarters, value);
            }
        }

        public ShoppingListDisplay SelectedShoppingList
        {
            get => selectedShoppingList;
            set => SetProperty(ref selectedShoppingList, value);
        }

        // flag returns true when the header icon is selected to edit multiple lists
        public bool AllowOrdering
        {
            get => allowOrdering;
            set => SetProperty(ref allowOrdering, value);
        }

        public bool ViewEnabled
        {
            get => viewEnabled;
            set => SetProperty(ref viewEnabled, value);
        }

        public bool ShowListTutorial
        {
            get => showListTutorial;
            set => SetProperty(ref showListTutorial, value);
        }

        /// <summary>
        /// Raises a change notification on every set, even when the value is unchanged, unlike the
        /// SetProperty-backed flags.
        /// </summary>
        public bool IsSyncing
        {
            get => isSyncing;
            set
            {
                isSyncing = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Filled during the start-up branch of SyncAndRefreshCache; only the "ShowExpirationDate"
        /// entry is read here.
        /// </summary>
        public List<SSLSettings> Settings { get; set; }
        #endregion
        #region Commands
        // selected shopping list details command
        public ICommand GoToListDetailCommand => _goToListDetail ?? (_goToListDetail = new Command(async () =>
        {
            // Called with default arguments, so it opens the already selected list, or the one
            // named by the global selected id when nothing is selected.
            await GoToListDetail();
        }));

        // screens add new shopping list popup command
        public ICommand CreateNewListCommand => createNewListCommand ?? (createNewListCommand = new Command(ShowCreatePopUp));

        public ICommand ShowDeletePopupCommand => showDeletePopupCommand ?? (showDeletePopupCommand = new Command<object>(ShowDeletePopUp));

        public ICommand ShowEditPopupCommand => showEditPopupCommand ?? (showEditPopupCommand = new Command<object>(ShowEditPopUp));

        //Show ListStarter Details Popup
        public ICommand ShowSSLListStarterDetailViewCommand => new Command<object>(ShowListDetailPage);


        public ICommand CloseTutorialModal { set; get; }
        #endregion
        #region Public methods
        public SSLListOrganizerViewModel()
        {
            // Picks up a sync already started elsewhere, so this instance does not start a second
            // one below.
            IsSyncing = HTTPStrings.Global.IsSSLSyncing;
            Title = TranslateExtension.ProvideValue("SSLPage4ShoppingList");
            HasBackNavigation = false;
            UseRightSideToolbarLabel = true;
            SSlRightSideToolbarLabel = TranslateExtension.ProvideValue("SSLPage20Edit");
            HeaderTheme = "RED";
            IsSSLListOrganizerPageRefreshing = false;
            IsAnimation = false;
            CloseTutorialModal = new Command<string>((x) =>
            {
                CloseTutorialModalClicked(x);
            });
            sslCachingService = DependencyService.Get<ISSLCachingService>();
            sslOrganizerService = DependencyService.Get<ISSLListOrganizerService>();

            // Started without being awaited, so the constructor goes on to the sync and the
            // subscriptions while the starters load.
            GetListStarterAsync().ConfigureAwait(false);

            if (!IsSyncing)
            {
                // The timer and the sync are set up on the main thread; the sync's busy indicator
                // and collection updates then start from there.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    // 10000 ms gives a 10-second cap, after which SyncBusyIndicatorTimerElapsed
                    // hides the busy indicator if the sync is still flagged as running.
                    syncBusyIndicatorTimer = new Timer(10000);
                    syncBusyIndicatorTimer.Enabled = true;
                    syncBusyIndicatorTimer.Start();
                    syncBusyIndicatorTimer.Elapsed += SyncBusyIndicatorTimerElapsed;

                    // isOnStart true takes the full sync path; isFromRefresh true skips showing
                    // the busy indicator when the sync starts.
                    await SyncAndRefreshCache(true, true);
                });
            }
            // Registered last, so messages that arrive during construction before this point are
            // not handled by this instance.
            RegisterMessagingCenter();
        }

        public async Task CreateDefaultList()
        {
            // The key is per member, so each customer signed in on the device gets at most one
            // automatic default list.
            string key = "Default list created" + CustomerInfoHelper.Instance.GetCustomerMemberId();
            if (!Application.Current.Properties.ContainsKey(key) && !string.IsNullOrWhiteSpace(CustomerInfoHelper.Instance.GetCustomerStoreId()))
            {
                // When favorites exist, the favorites pseudo-entry takes one slot. For example,
                // favorites plus no real lists gives Count 1 < 2, so a list is created; favorites
                // plus one real list gives 2, so none is.
                if (ShoppingLists.Count < (FavoriteList.Any() ? 2 : 1))
                {
                    await this.CreateDefaultShoppingList();
                }

                // Recorded even when creation was skipped or failed, so the check is not repeated
                // for this member.
                Application.Current.Properties.Add(key, true);
            }

        }

        public async Task GetFavoritesAsync(bool forceRefresh = true)
        {
            // Cleared before the await, so bindings briefly see an empty favorites list while the
            // fetch runs.
            FavoriteList.Clear();

            List<Favorite> favorites = await sslCachingService.GetCollectionAsync<Favorite>("GetFavorites", null, 7, forceRefresh, CustomerInfoHelper.Instance.GetCustomerMemberId());
            foreach (var item in favorites)
            {
                FavoriteList.Add(new FavoriteDisplay(item));
            }
        }

        public async Task GetListStarterAsync(bool forceRefresh = true)
        {
            listStarters?.Clear();
            // Each call forces a refresh by default; ShowListDetailPage and GotoListStarter read
            // the same cache key later.
            List<ListStarter> listStarterCons = await sslCachingService.GetCollectionAsync<ListStarter>("GetListStarter", null, 7, forceRefresh, CustomerInfoHelper.Instance.GetCustomerMemberId());
            if(listStarterCons != null && listStarterCons.Count > 0)
            {
                // Caps the tiles at ten. For example, 14 starters become 10 tiles plus the see-all
                // tile, 11 items in all.
                if(listStarterCons.Count > 10)
                {
                    var limitedConct = listStarterCons.Take(10);
                    listStarterCons = limitedConct.ToList();
                }
                foreach (var item in listStarterCons)
                {
                    ListStarters.Add(new ListStarterDisplay(item));
                }
                // The see-all tile wraps an empty ListStarter and is told apart only by IsSeeAll.
                // It is added only when at least one starter was returned.
                ListStarters.Add(new ListStarterDisplay(new ListStarter()) { IsSeeAll = true });
                // The collection instance is unchanged, so this notification only prompts bindings
                // to re-read it.
                NotifyPropertyChanged(nameof(ListStarters));              
            }     
        }

        public async Task LoadLatestModifiedShoppingListAsync()
        {
            var defaultList = await SSLHelperInstance.LoadLatestModifiedShoppingListAsync(sslCachingService);
            if (defaultList != null)
            {
                // Replaces the selection without notification; GoToListDetail then opens this list
                // unless forceLoad is passed.
                selectedShoppingList = new ShoppingListDisplay(defaultList);
            }
        }

        /// <summary>
        /// LoadShoppingList to fetch all lists
        /// </summary>
        public async Task LoadShoppingList(bool forceRefresh = true, bool favoriteForceRefresh = false)
        {
            try
            {
                // Favorites are loaded first because they decide whether the pseudo-entry is added
                // and which products get flagged below.
                await GetFavoritesAsync(favoriteForceRefresh);

                // Leaves edit mode off after a reload; the Edit label is reset to match further
                // down.
                AllowOrdering = false;

                bool showCouponFlag = CustomerInfoHelper.Instance.IsAlcoholPromoEligible();

                var shoppingLists = await sslCachingService.GetCollectionAsync<ShoppingList>("GetShoppingLists", null, 7, forceRefresh, CustomerInfoHelper.Instance.GetCustomerMemberId());

                var shoppingListDisplayCollection = new SortableObservableCollection<ShoppingListDisplay>();
                // Price types are read from cache here; the start-up sync path forces them before
                // calling this method.
                var pricingTypes = await sslCachingService.GetCollectionAsync<PriceType>("GetSSLPriceTypes", null, 7, false);

                if (FavoriteList.Any())
                {
                    // The favorites pseudo-entry goes first so it heads the list; ShowCreatePopUp
                    // skips it through IsFavorite when counting lists.
                    shoppingListDisplayCollection.Add(new ShoppingListDisplay(new ShoppingList { Name = Strings.FAV_ITEMS }) { IsFavorite = true });
                }

                if (shoppingLists != null && shoppingLists.Count > 0)
                {
                    foreach (ShoppingList list in shoppingLists)
                    {
                        shoppingListDisplayCollection.Add(new ShoppingListDisplay(list));
                    }
                }

                foreach (var shoppingList in shoppingListDisplayCollection)
                {
                    foreach (var product in shoppingList.ProductList)
                    {
                        if (FavoriteList.Any())
                        {
                            // Products are matched to favorites by ProductWDCode, and the first
                            // match supplies the FavoriteID.
                            var matchingProd = FavoriteList.Where(Favorite => Favorite.ProductWDCode == product.ProductWDCode);

                            if (matchingProd.Any())
                            {
                                product.IsFavorite = true;
                                product.FavoriteID = matchingProd.FirstOrDefault().FavoriteId;
                            }
                        }

                        // Ad hoc products have no catalog price type, so only catalog products go
                        // through UpdatePricingProperties.
                        if (!product.IsAdhoc)
                        {
                            UpdatePricingProperties(product.Product.PriceType, product, pricingTypes, showCouponFlag);
                        }
                    }
                }

                // Assigned only after every list is built, so a failure above leaves the previous
                // collection in place.
                this.ShoppingLists = shoppingListDisplayCollection;
                // The new collection gets the handler, so drag-and-drop reordering of this
                // instance is written back to the cache.
                this.ShoppingLists.OrderChanged += ShoppingListsOrderChanged;
                this.SSlRightSideToolbarLabel = TranslateExtension.ProvideValue("SSLPage20Edit");

            }
            catch (Exception ex)
            {

                ErrorHelper.ReportError(ex, false, "", "", false, "LoadShoppingList");
            }
        }

        public async Task UpdateShoppingList()
        {
            try
            {
                await this.LoadShoppingList(true);
                // The selection is found again by name, not id, because the reload replaced every
                // display object. It becomes null if the name no longer exists.
                this.selectedShoppingList = this.shoppingLists?.FirstOrDefault(x => x.Name.ToString().Equals(this.selectedShoppingList?.Name));

            }
            catch (Exception ex)
            {

                ErrorHelper.ReportError(ex, false, "", "", false, "UpdateShoppingList");
            }
        }

        public async Task GoToListDetail(bool forceLoad = false, bool showStoreDetail = false)
        {
            // forceLoad, or having no selection, takes the list id from the global
            // SelectedShoppingListId. The id is then cleared, so it is used only once.
            if (selectedShoppingList == null || forceLoad)
            {
                selectedShoppingList = ShoppingLists.FirstOrDefault(x => x.ShoppingList.Id.ToString() == HTTPStrings.Global.SelectedShoppingListId);
                HTTPStrings.Global.SelectedShoppingListId = string.Empty;
                if(selectedShoppingList != null)
                {
                    WalletSheet.OnAppearing();
                }
            }

            // A list still in edit mode is not opened; tapping it while editing is ignored.
            if (selectedShoppingList == null || selectedShoppingList.ListState == ShoppingListState.Editing)
            {
                return;
            }

            if (elm.SetClicked(nameof(GoToListDetail)))
            {
                return;
            }
            try
            {
                if (this.selectedShoppingList.IsFavorite)
                {
                    await PopupNavigation.Instance.PushAsync(new SSLFavoritesListView(this), true);
                }
                else
                {
                    // The cached value is a string. Convert.ToBoolean turns null into false and
                    // parses "true" or "false"; any other text throws and is reported below.
                    var resultDataCoupon = await sslCachingService.GetAsync<string>("ShowCoupons", 7, false, CustomerInfoHelper.Instance.GetCustomerMemberId());

                    bool isShowCouponEnabled = Convert.ToBoolean(resultDataCoupon);

                    if (isShowCouponEnabled)
                    {
                        // The coupon-mapped copy replaces the selection, so the detail view and
                        // later reopens both see the mapped coupons.
                        selectedShoppingList = await LoadProductCoupons(selectedShoppingList);
                    }

                    SSLListDetail listDetail = new SSLListDetail(this, this.selectedShoppingList, isShowCouponEnabled);
                    // The detail's refresh event is routed to RefreshShoppingList, so changes made
                    // in the detail reload this organizer.
                    listDetail.ViewModel.RefreshShoppingList += RefreshShoppingList;

                    if (showStoreDetail)
                    {
                        listDetail.ViewModel.ShowStoreDetails = true;
                    }

                    await PopupNavigation.Instance.PushAsync(listDetail, true);

                    // A pending request to open savings from list details is acted on after the
                    // push, and the request is cleared afterwards in every case.
                    if (!string.IsNullOrEmpty(ApplicationSettings.SavingsPageFrom.ToString()) && ApplicationSettings.SavingsPageFrom == "ListDetails")
                    {
                        listDetail.ViewModel.ExecuteCouponsAndDealsCommand();
                    }

                    ApplicationSettings.SavingsPageFrom = string.Empty;
                }
            }
            catch (Exception ex)
            {
                // Unlike the other handlers, this call passes true as the second argument to
                // ReportError.
                ErrorHelper.ReportError(ex, true, "", "", false, "GoToListDetail");
            }
            finally
            {
                elm.ClickDone(nameof(GoToListDetail));
            }
        }

        /// <summary>
        /// Wraps coupon mapping in the busy indicator. If the mapping fails, the error is reported
        /// and the list passed in is returned unchanged.
        /// </summary>
        private async Task<ShoppingListDisplay> LoadProductCoupons(ShoppingListDisplay shoppingList)
        {
            try
            {
                try
                {
                    await ShowOrHideBusyIndicator(true);
                    // Lists with no products, or a null Products collection, skip the service
                    // call.
                    if (shoppingList.Products?.Count > 0)
                    {
                        shoppingList = await SSLHelperInstance.MapCouponsToProducts(shoppingList, this.sslOrganizerService);
                    }
                }
                catch (Exception ex)
                {
                    ErrorHelper.ReportError(ex, false, "", "", false, "LoadProductCoupons");
                }
            }
            finally
            {
                // In finally, so the indicator is hidden even if showing it or reporting an error
                // throws.
                await ShowOrHideBusyIndicator(false);
            }
            return shoppingList;
        }

        /// <summary>
        /// A bool false param calls LoadShoppingList(false); any other param, bool true or not a
        /// bool, calls LoadShoppingList(true).
        /// </summary>
        private async void RefreshShoppingList(object param)
        {
            bool useCache = true;
            if (param is bool forceRefresh)
            {
                if (!forceRefresh)
                {
                    useCache = false;
                }
            }

            await this.LoadShoppingList(useCache);
        }

        public async void OnAppearing()
        {
            WalletSheet.OnAppearing();
            // With no saved address, the location popup is shown and the view is disabled until an
            // address exists.
            if (string.IsNullOrEmpty(ApplicationSettings.WD_Address))
            {
                this.ShowSelectLocationPopup();
                this.ViewEnabled = false;
            }
            else
            {
                this.ViewEnabled = true;
                
                // Runs only on the first appearance that has an address, since isFirstNavigation
                // is cleared only in this branch.
                if (isFirstNavigation && ShoppingLists?.Count > 0)
                {
                    // Lists last updated more than 375 days before today trigger the cleanup
                    // prompt. For example, when today is day D, any UpdatedDate earlier than D
                    // minus 375 days qualifies.
                    if (ShoppingLists.Any(x => x.UpdatedDate != null && x.UpdatedDate < DateTime.Today.AddDays(-375)))
                    {
                        await PopupNavigation.Instance.PushAsync(new SSLCleanUpPromptView(), false);
                    }
                }
                isFirstNavigation = false;
            }
        }


        public async Task GetAllClippedCoupons()
        {
            // Offline calls show a toast and return before the re-entrancy flag is set.
            if (!ConnectivityHelper.DoIHaveInternet())
            {
                AppLogging.Toast(TranslateExtension.ProvideValue("InternetOfflineMessage"), true);
                return;
            }
            if (_isCallingAPI)
            {
                return;
            }
            _isCallingAPI = true;

            try
            {
                // The wallet request and the local database read run together, and both are
                // awaited before their results are used.
                Task<EEAllOffers> clippedCouponTask = new EagleEyeServices().GetWalletAccount(CustomerInfoHelper.Instance.GetCustomerWalletId(), 0, 100);

                Task<List<ClippedSavingsModel>> clippedSavingsTask = ClippedSavingsModelDatabase.GetAllClippedSavingsAsync();

                //Wait until both tasks are complete
                await Task.WhenAll(clippedCouponTask, clippedSavingsTask);

                var clippedSavingsDbModel = clippedCouponTask.Result;
                // Only local entries not marked IsLoaded are kept; wallet coupons are appended to
                // them and the combined set replaces the stored savings.
                var existingCoupons = new List<ClippedSavingsModel>(clippedSavingsTask.Result.Where(c => !c.IsLoaded));

                // The stored savings are refreshed only when the wallet returned coupons;
                // otherwise the database is left as it was.
                if (clippedSavingsDbModel != null && clippedSavingsDbModel.coupons != null && clippedSavingsDbModel.coupons.Count > 0)
                {
                    existingCoupons.AddRange(ClippedSavingsModelConverter.ToClippedSavingsDBModel(clippedSavingsDbModel));
                    await ClippedSavingsModelDatabase.RefreshClippedSavings(existingCoupons);

                    // for Firebase Events
                    FirebaseEventHelper.SendAnalytics(FirebaseEvent.Clippedsavings_LoadItemsSSL, "");
                }
                // Sent whether or not anything was stored, so listeners refresh coupon and deal
                // displays after every successful fetch.
                MessagingCenter.Send("SSLUpdateCouponDeals", "SSLUpdateCouponDeals");
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, "Unable to sync your clipped savings at this time", "Error on fetching wallet items.", "", "GetAllClippedCoupons", true);
            }
            finally
            {
                // Cleared in finally so that a failed fetch does not block later calls.
                _isCallingAPI = false;
            }
        }
        public void OnBackButtonPressed()
        {
            WalletSheet.OnBackButtonPressed();
        }

        #endregion
        #region Protected methods
        // Screens right toolbar selected mehod
        protected async override Task ToolBarRightLabelClick()
        {
            // If elm.SetClicked returns true for this method's name, the toggle is skipped;
            // ClickDone in finally pairs with it.
            if (elm.SetClicked(nameof(ToolBarRightLabelClick)))
            {
                return;
            }
            try
            {
                // AllowOrdering flips once, and each list's state then flips individually below.
                AllowOrdering = !allowOrdering;
                await Task.Run(() =>
                {
                    foreach (var item in this.ShoppingLists)
                    {
                        if (item.ListState == ShoppingListState.Default)
                        {
                            item.ListState = ShoppingListState.Editing;
                            // TrashState becomes Editing only when no more than one real list
                            // exists. This is the same count ShowDeletePopUp uses to refuse a
                            // delete.
                            if (this.ShoppingLists.Count <= (FavoriteList.Any() ? 2 : 1))
                            {
                                item.TrashState = ShoppingListState.Editing;
                            }

                        }
                        else
                        {
                            item.ListState = ShoppingListState.Default;
                            item.TrashState = ShoppingListState.Default;

                        }
                    }
                    // The label is switched by comparing its current text with the localized Edit
                    // string, so Edit and Done alternate.
                    this.SSlRightSideToolbarLabel = this.SSlRightSideToolbarLabel == TranslateExtension.ProvideValue("SSLPage20Edit") ? TranslateExtension.ProvideValue("SSLPage31Done") : TranslateExtension.ProvideValue("SSLPage20Edit");
                });
            }
            catch (Exception ex)
            {

                ErrorHelper.ReportError(ex, false, "", "", false, "ToolBarRightLabelClick");
            }
            finally
            {
                elm.ClickDone(nameof(ToolBarRightLabelClick));
            }
        }
        #endregion
        #region Private methods
        /// <summary>
        /// Runs on a timer thread once the 10 seconds pass. Only an ongoing sync has its indicator
        /// hidden, and the timer is then disabled and detached so it does not fire again.
        /// </summary>
        private async void SyncBusyIndicatorTimerElapsed(object sender, ElapsedEventArgs e)
        {
            if (isSyncing)
            {
                await ShowOrHideBusyIndicator(false);
            }

            syncBusyIndicatorTimer.Enabled = false;
            syncBusyIndicatorTimer.Elapsed -= SyncBusyIndicatorTimerElapsed;
        }

        /// <summary>
        /// Each subscription is preceded by an unsubscribe for the same message name, so
        /// registering again does not stack handlers on this instance.
        /// </summary>
        private void RegisterMessagingCenter()
        {
            MessagingCenter.Unsubscribe<MapPinDisplayPopupViewModel>(this, "RefreshShoppingList");
            MessagingCenter.Subscribe<string>(this, "RefreshShoppingList", async (sender) =>
            {
                // The "SyncRefresh" sender forces the lists from the server, while favorites are
                // forced on every such message.
                await this.LoadShoppingList(forceRefresh: sender == "SyncRefresh", favoriteForceRefresh: true);
            });


            MessagingCenter.Unsubscribe<string>(this, "SyncAllShopppingLists");
            MessagingCenter.Subscribe<string>(this, "SyncAllShopppingLists", async (sender) =>
            {
                await this.SyncAndRefreshCache(true, true);
            });

            MessagingCenter.Unsubscribe<string>(this, "ShowShoppingListDetail");
            MessagingCenter.Subscribe<string>(this, "ShowShoppingListDetail", async (sender) =>
            {
                // This sender reloads the lists first and then forces the detail load, so the
                // global selected id is looked up among fresh lists.
                if (sender == "UpdateShoppingListToLoadList")
                {
                    await ShowOrHideBusyIndicator(true);
                    await LoadShoppingList();
                    await ShowOrHideBusyIndicator(false);

                    await GoToListDetail(true);

                }
                else
                {
                    // "ForceLoad" forces the id lookup and "ShowStoreDetail" opens the detail with
                    // store details shown; any other sender opens the current selection.
                    await this.GoToListDetail(forceLoad: sender == "ForceLoad", sender == "ShowStoreDetail");
                }
            });

            MessagingCenter.Unsubscribe<SSLSettingsWarningViewModel>(this, "SetEditMode");
            MessagingCenter.Subscribe<SSLSettingsWarningViewModel>(this, "SetEditMode", async (sender) =>
            {
                // Two warning view models send this message; it only enters edit mode and never
                // leaves it.
                if (!this.allowOrdering)
                {
                    await ToolBarRightLabelClick();
                }
            });

            MessagingCenter.Unsubscribe<SSLCleanUpPromptViewModel>(this, "SetEditMode");
            MessagingCenter.Subscribe<SSLCleanUpPromptViewModel>(this, "SetEditMode", async (sender) =>
            {
                if (!this.allowOrdering)
                {
                    await ToolBarRightLabelClick();
                }
            });

            MessagingCenter.Unsubscribe<string>(this, "UpdateShoppingLists");
            MessagingCenter.Subscribe<string>(this, "UpdateShoppingLists", async (sender) =>
            {
                await this.LoadShoppingList(false);
            });

            MessagingCenter.Unsubscribe<ProductDisplay>(this, "UpdateProductQuantity");
            MessagingCenter.Subscribe<ProductDisplay>(this, "UpdateProductQuantity", (ProductDisplay param) =>
            {
                UpdateProductQuantity(param);
            });

            MessagingCenter.Unsubscribe<string>(this, "UpdateListsDataFromCache");
            MessagingCenter.Subscribe<string>(this, "UpdateListsDataFromCache", async (sender) =>
            {
                await this.LoadShoppingList(false);
                // The busy flag is cleared only if the finished sync was for the customer's
                // current store; a sync for a store since changed leaves it set.
                if (HTTPStrings.Global.CurrentSSLSyncStoreId == CustomerInfoHelper.Instance.GetCustomerStoreId())
                {
                    this.IsSyncing = false;
                }
            });
            
            MessagingCenter.Unsubscribe<string>(this, "UpdateAlcoholStatus");
            MessagingCenter.Subscribe<string>(this, "UpdateAlcoholStatus", async (sender) =>
            {
                await this.LoadShoppingList(false);
            });
        }

        /// <summary>
        /// Copies only the quantity onto the matching product, located by list id and then product
        /// id. Nothing happens if either is missing.
        /// </summary>
        private void UpdateProductQuantity(ProductDisplay param)
        {
            if (this.ShoppingLists?.Count > 0)
            {
                ProductDisplay prod = this.ShoppingLists.FirstOrDefault(x => x.ShoppingList.Id == param.ShoppingListId)?.ProductList?.FirstOrDefault(x => x.ProductId == param.ProductId);

                if (prod != null)
                {
                    prod.Quantity = param.Quantity;
                }
            }
        }

        private async void CloseTutorialModalClicked(string x)
        {
            // The modal closes for any button, but only "GotIt" while the tutorial is still
            // enabled turns it off and saves that choice.
            ShowListTutorial = false;

            if (x == "GotIt" && ApplicationSettings.ShoppingListTutorialEnabled)
            {
                ApplicationSettings.ShoppingListTutorialEnabled = false;

                // The tab icon is changed only when the main page is the app's MainPage type.
                if (Application.Current.MainPage is MainPage)
                {
                    ((MainPage)Application.Current.MainPage).SetIcon(TranslateExtension.ProvideValue("SSLPage30List"));
                }

                try
                {
                    AccountSettingsServices ulservice = new AccountSettingsServices();
                    Dictionary<string, object> dict = new Dictionary<string, object>();
                    dict.Add("ShoppingListTutorialEnabled", false);
                    dict.Add("MemberId", CustomerInfoHelper.Instance.GetCustomerMemberId());
                    dict.Add("LastUpdateSource", "mobile");
                    dict.Add("LastUpdateDate", DateTime.Now.ToString());

                    // The setting is stored locally only when the server save reports success, and
                    // the value stored is the one the server returns.
                    AzureCustomerSaveResponse response = await ulservice.SaveMobileCustomerInfo(dict, false, false);
                    if (response != null && response.IsSuccess)
                    {
                        AppInfoHelper.Instance.SaveShoppingListTutorial(response.Customer.ShoppingListTutorialEnabled);
                    }
                }
                catch (Exception ex)
                {
                    ErrorHelper.LoggingError(ex, "Error in closing SSL tutorial.", "Error in closing SSL tutorial.", "", nameof(CloseTutorialModalClicked), false);
                }
            }
        }

        // on clicking the add button
        private async void ShowCreatePopUp()
        {
            if (elm.SetClicked(nameof(ShowCreatePopUp)))
            {
                return;
            }
            try
            {
                // A result of zero or less means no limit is applied.
                int maxLists = await GetMaxListsCount();
                if (maxLists > 0)
                {
                    // The favorites pseudo-entry is left out, so only real lists count toward the
                    // limit. For example, with a limit of 5 and five real lists plus favorites,
                    // the warning is shown.
                    var lisCollection = this.ShoppingLists.Where(x => x.IsFavorite == false).ToList();
                    if (lisCollection.Count >= maxLists)
                    {
                        await PopupNavigation.Instance.PushAsync(new SSLSettingsWarningView("MaxSSLLists", maxLists), false);
                        return;
                    }
                }
                await PopupNavigation.Instance.PushAsync(new SSLCreateShoppingListView(this), false);
            }
            catch (Exception ex)
            {

                ErrorHelper.ReportError(ex, false, "", "", false, "ShowCreatePopUp");
            }
            finally
            {
                elm.ClickDone(nameof(ShowCreatePopUp));
            }
        }

        private async void ShowDeletePopUp(object obj)
        {
            if (elm.SetClicked(nameof(ShowDeletePopUp)))
            {
                return;
            }
            // With only one real list left, the delete popup is not shown. ClickDone runs here
            // because this return comes before the try/finally.
            if (this.ShoppingLists.Count <= (FavoriteList.Any() ? 2 : 1))
            {
                elm.ClickDone(nameof(ShowDeletePopUp));
                return;
            }
            try
            {
                if (obj is ShoppingListDisplay temp)
                    await PopupNavigation.Instance.PushAsync(new SSLDeleteShoppingListView(this, temp), false);
            }
            catch (Exception ex)
            {

                ErrorHelper.ReportError(ex, false, "", "", false, "ShowDeletePopUp");
            }
            finally
            {
                elm.ClickDone(nameof(ShowDeletePopUp));
            }
        }

        private async void ShowEditPopUp(object obj)
        {
            if (elm.SetClicked(nameof(ShowEditPopUp)))
            {
                return;
            }
            try
            {
                if (obj is ShoppingListDisplay temp)
                {
                    // Editing reuses the create view, passing the existing list so it acts on that
                    // list.
                    await PopupNavigation.Instance.PushAsync(new SSLCreateShoppingListView(this, temp), false);
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex, false, "", "", false, "ShowEditPopUp");
            }
            finally
            {
                elm.ClickDone(nameof(ShowEditPopUp));
            }
        }

        private async void ShowListDetailPage(object obj)
        {
            if (elm.SetClicked(nameof(ShowListDetailPage)))
                return;

            try
            {
                if (obj is ListStarterDisplay temp)
                {
                    // The see-all tile reloads starters from cache without the ten-item cap used
                    // for the tiles.
                    if (temp.IsSeeAll == true)
                    {
                        List<ListStarter> listStarterCons = await sslCachingService.GetCollectionAsync<ListStarter>("GetListStarter", null, 7, false, CustomerInfoHelper.Instance.GetCustomerMemberId());
                        ObservableCollection<ListStarterDisplay> litsStarterList = new ObservableCollection<ListStarterDisplay>();

                        foreach (var item in listStarterCons)
                        {
                            litsStarterList.Add(new ListStarterDisplay(item));
                        }
                        await PopupNavigation.Instance.PushAsync(new SSLListStarterSeeAllPage(litsStarterList), false);
                        return;
                    }
                    // iOS and other platforms use different detail view types for the same
                    // starter.
                    if (Device.RuntimePlatform == Device.iOS)
                    {
                        await PopupNavigation.Instance.PushAsync(new ListStarterDetailView(temp), false);
                    }
                    else
                    {
                        await PopupNavigation.Instance.PushAsync(new ListStarterDetailViewAndroid(temp), false);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex, false, "", "", false, "ShowListDetailPage");
            }
            finally
            {
                elm.ClickDone(nameof(ShowListDetailPage));
            }
        }

        public async Task GotoListStarter(string listStarterID = "", bool forceRefresh = true)
        {
            try
            {
                // An empty cached result triggers a second, forced fetch before giving up. If both
                // are empty, nothing is shown.
                var resultCons = await sslCachingService.GetCollectionAsync<ListStarter>("GetListStarter", null, 7, forceRefresh, CustomerInfoHelper.Instance.GetCustomerMemberId());
                if (resultCons.Count <= 0)
                {
                    resultCons = await sslCachingService.GetCollectionAsync<ListStarter>("GetListStarter", null, 7, true, CustomerInfoHelper.Instance.GetCustomerMemberId());
                }

                if (resultCons.Count > 0)
                {
                    // An empty id opens the full starter list; any other id opens that starter's
                    // detail.
                    if (string.IsNullOrEmpty(listStarterID))
                    {
                        ObservableCollection<ListStarterDisplay> litsStarterList = new ObservableCollection<ListStarterDisplay>();

                        foreach (var item in resultCons)
                        {
                            litsStarterList.Add(new ListStarterDisplay(item));
                        }

                        await PopupNavigation.Instance.PushAsync(new SSLListStarterSeeAllPage(litsStarterList), false);
                    }
                    else
                    {
                        // Ids are compared after ToLower, so matching ignores letter case.
                        var listStarter = resultCons.FirstOrDefault(x => x.ListStarterID.ToLower() == listStarterID.ToLower());
                        if (listStarter != null)
                        {
                            var temp = new ListStarterDisplay(listStarter);
                            if (Device.RuntimePlatform == Device.iOS)
                            {
                                await PopupNavigation.Instance.PushAsync(new ListStarterDetailView(temp), false);
                            }
                            else
                            {
                                await PopupNavigation.Instance.PushAsync(new ListStarterDetailViewAndroid(temp), false);
                            }
                        }
                        else
                        {
                            // A starter missing from the cached collection is requested from the
                            // service by id, and its detail is shown if one comes back.
                            var results = await this.sslOrganizerService.GetListStarter(listStarterID);
                            if (results != null)
                            {
                                var temp = new ListStarterDisplay(results);
                                if (Device.RuntimePlatform == Device.iOS)
                                {
                                    await PopupNavigation.Instance.PushAsync(new ListStarterDetailView(temp), false);
                                }
                                else
                                {
                                    await PopupNavigation.Instance.PushAsync(new ListStarterDetailViewAndroid(temp), false);
                                }
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex, false, "", "", false, "GotoListStarter");
            }
        }

        public async void ShowSelectLocationPopup()
        {
            if (elm.SetClicked(nameof(ShowSelectLocationPopup)))
            {
                return;
            }
            try
            {
                // ChangeStoreFrom.ListNewStore is passed to the warning view so it knows it was
                // opened from this list screen.
                await PopupNavigation.Instance.PushAsync(new SSLSelectLocationWarning(ChangeStoreFrom.ListNewStore), false);
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex, false, "", "", false, "ShowSelectLocationPopup");
            }
            finally
            {
                elm.ClickDone(nameof(ShowSelectLocationPopup));
            }
        }

        private void ShoppingListsOrderChanged(object sender, EventArgs e)
        {
            if (this.ShoppingLists == null || this.ShoppingLists.Count == 0)
                return;

            // Numbers the lists 0 to n−1 in their current on-screen order. For example, three
            // lists dragged into C, A, B get 0, 1 and 2 in that order.
            int listOrder = 0;
            this.ShoppingLists.ForEach(x => x.ListOrder = listOrder++);

            // Ids are taken in that order and cached as the sort order, so the next load returns
            // the lists as arranged here.
            var listIds = this.ShoppingLists.OrderBy(x => x.ListOrder).Select(y => y.ShoppingList.Id).ToList();

            sslCachingService.CacheShoppingListSortOrder(listIds);
        }

        public async Task SyncAndRefreshCache(bool isOnStart = false, bool isFromRefresh = false)
        {
            // When a sync is already flagged globally, the whole call does nothing, and no second
            // sync is queued.
            if (!HTTPStrings.Global.IsSSLSyncing)
            {
                try
                {
                    // The store id is recorded at the start so that the finally block can detect a
                    // store change made while the sync was running.
                    HTTPStrings.Global.CurrentSSLSyncStoreId = CustomerInfoHelper.Instance.GetCustomerStoreId();
                    if (isOnStart)
                    {
                        // Sets the local and global flags together so that the constructor, the
                        // timer and other instances all see the sync as running.
                        this.IsSyncing = HTTPStrings.Global.IsSSLSyncing = true;
                        if (!isFromRefresh)
                        {
                            await ShowOrHideBusyIndicator(true);
                        }

                        await this.sslOrganizerService.Sync();
                        await sslCachingService.GetCollectionAsync<SELLEZO.Models.SmartShoppingList.PriceType>("GetSSLPriceTypes", null, 7, true);

                        // Favorites are forced here; LoadShoppingList then reads them again from
                        // cache.
                        await this.GetFavoritesAsync();
                        await this.LoadShoppingList();

                        // Repeats the CreateDefaultList logic with the same per-member key, so
                        // only one of the two paths creates the list.
                        string key = "Default list created" + CustomerInfoHelper.Instance.GetCustomerMemberId();
                        if (!Application.Current.Properties.ContainsKey(key) && !string.IsNullOrWhiteSpace(CustomerInfoHelper.Instance.GetCustomerStoreId()))
                        {
                            if (ShoppingLists.Count < (FavoriteList.Any() ? 2 : 1))
                            {
                                await this.CreateDefaultShoppingList();
                            }

                            Application.Current.Properties.Add(key, true);
                        }

                        // Settings are forced only after the first navigation has happened; before
                        // that, the cached value is used.
                        this.Settings = await sslCachingService.GetCollectionAsync<SSLSettings>("GetSSLSettings", null, 7, !isFirstNavigation);

                        // The flags are cleared and the indicator hidden before the category
                        // fetch, so the screen is usable while categories load.
                        this.IsSyncing = HTTPStrings.Global.IsSSLSyncing = false;
                        await ShowOrHideBusyIndicator(false);

                        await sslCachingService.GetCollectionAsync<Models.SmartShoppingList.ProductSearch.Category>("GetCategories", null, 7, true);

                        if (this.Settings?.Count > 0)
                        {
                            var data = this.Settings?.FirstOrDefault(x => x.SettingsKey == "ShowExpirationDate");
                            HTTPStrings.Global.ShowSSLDealExpirationDate = Convert.ToBoolean(data?.SettingsValue);
                        }
                    }
                    else
                    {
                        // Without isOnStart, no server sync happens; the lists are only reloaded
                        // behind the busy indicator.
                        await this.LoadShoppingListWithBusyIndicator();
                    }
                }
                catch (Exception ex)
                {
                    ErrorHelper.ReportError(ex, false, "", "", false, "SyncAndRefreshCache");
                    // After an error both flags are cleared, so a later call can start a new sync.
                    HTTPStrings.Global.IsSSLSyncing = false;
                    this.IsSyncing = false;
                }
                finally
                {
                    await ShowOrHideBusyIndicator(false);
                    if (isOnStart)
                    {
                        // This class handles the message itself, reloading lists from cache and
                        // clearing IsSyncing when the store still matches.
                        MessagingCenter.Send("UpdateListsDataFromCache", "UpdateListsDataFromCache");
                    }

                    // If the customer's store changed during the sync, the full sync runs again
                    // for the new store.
                    if (!this.isSyncing && HTTPStrings.Global.CurrentSSLSyncStoreId != CustomerInfoHelper.Instance.GetCustomerStoreId())
                    {
                        await SyncAndRefreshCache(true, true);
                    }

                }
            }
        }

        private async Task LoadShoppingListWithBusyIndicator()
        {
            await ShowOrHideBusyIndicator(true);
            await this.LoadShoppingList();
            await ShowOrHideBusyIndicator(false);
        }

        private async Task<bool> CreateDefaultShoppingList()
        {
            bool success = false;
            try
            {
                string name;

                var lng = DependencyService.Get<ILocalize>().GetCurrentCultureInfo();
                // A culture whose English name contains "Spanish" puts the label first and the
                // first name after it; other cultures use first name, "'s", then the label.
                if (lng.EnglishName.Contains("Spanish"))
                {
                    name = TranslateExtension.ProvideValue("SSLPage39ShoppingList") + CustomerInfoHelper.Instance.GetCustomerFirstName();
                }
                else
                {
                    name = CustomerInfoHelper.Instance.GetCustomerFirstName() + "'s" + TranslateExtension.ProvideValue("SSLPage39ShoppingList");
                }

                // The id is generated on the device, and the member id is recorded as the creator.
                ShoppingList newList = new ShoppingList()
                {
                    Id = Guid.NewGuid(),
                    Name = name,
                    CreatedBy = CustomerInfoHelper.Instance.GetCustomerMemberId(),
                    CreatedDate = DateTime.Now
                };

                success = await this.sslOrganizerService.CreateShoppingList(newList);

                // On success the lists are reloaded and the home screen is told to refresh its
                // recommendations. Failure or an exception returns false.
                if (success)
                {
                    await LoadShoppingList();
                    Xamarin.Forms.MessagingCenter.Send("RefreshHomeRecommendations", "RefreshHomeRecommendations");
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex, false, "", "", false, "CreateDefaultShoppingList");
            }
            return success;
        }
        #endregion

        #region Overridden Methods
        protected async override void ActionsOnNetworkStatusChange()
        {
            // When the connection comes back, SyncAndRefreshCache runs with its defaults, which
            // reloads lists behind the busy indicator unless a sync is already running.
            if (!IsNotConnected)
            {
                await SyncAndRefreshCache();
            }
        }
        #endregion

        #region SSLListView methods

        private bool _isSSLListOrganizerPageRefreshing;
        public bool IsSSLListOrganizerPageRefreshing
        {
            get => _isSSLListOrganizerPageRefreshing;
            set => SetProperty(ref _isSSLListOrganizerPageRefreshing, value);
        }

        private bool _isAnimation;
        public bool IsAnimation
        {
            get => _isAnimation;
            set => SetProperty(ref _isAnimation, value);
        }

        /// <summary>
        /// Bound to pull-to-refresh; a new Command is built on each read.
        /// </summary>
        public ICommand SSLListOrganizerRefreshCommand => new Command(async () =>
        {
            await RefreshSSLListOrganizerView();
        });

        private async Task RefreshSSLListOrganizerView()
        {
            try
            {
                // The built-in refresh flag is dropped right away, and IsAnimation is set instead
                // for the duration of the reload.
                IsSSLListOrganizerPageRefreshing = false;
                IsAnimation = true;
                // The main page is disabled so nothing can be tapped while both lists and
                // favorites are forced from the server.
                if (Application.Current.MainPage != null)
                    Application.Current.MainPage.IsEnabled = false;
                
                await LoadShoppingList(true, true);

                // Also called in finally, so the page is re-enabled even when the reload throws.
                RemoveRefreshViewOnBack();
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, "", "", "", "RefreshSSLListOrganizerView", false);
            }
            finally
            {
                RemoveRefreshViewOnBack();
            }
        }

        /// <summary>
        /// Public so the view can also restore the page state, for example when leaving during a
        /// refresh; it resets both refresh flags.
        /// </summary>
        public void RemoveRefreshViewOnBack()
        {
            if (Application.Current.MainPage != null)
                Application.Current.MainPage.IsEnabled = true;

            IsSSLListOrganizerPageRefreshing = false;
            IsAnimation = false;
        }
        #endregion
    }
}
