using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using static SELLEZO.Constants.Themes;
using SELLEZO.Data;
using SELLEZO.Helpers;
using SELLEZO.Models.Coupons;
using SELLEZO.Models.EagleEye;
using SELLEZO.Models.SmartShoppingList;
using SELLEZO.Services;
using SELLEZO.ViewModels.Profile;
using SELLEZO.ViewModels.SmartShoppingList;
using SELLEZO.Views;
using SELLEZO.Views.Shared;
using SELLEZO.Views.SmartShoppingList;
using SELLEZO.Localization;
using Xamarin.Forms;

namespace SELLEZO.ViewModels.Wallet
{
    public partial class MyClippedSavingsViewModel: BaseViewModel
    {
        #region Properties

        private bool _isActiveCouponButton;
        /// <summary>
        /// Gets or sets the is active coupon button.
        /// </summary>
        /// <value>The is active coupon button.</value>
        public bool IsActiveCouponButton
        {
            get => _isActiveCouponButton;
            set
            {
                _isActiveCouponButton = value;
                NotifyPropertyChanged("IsActiveCouponButton");
            }
        }


        private bool _isMyClippedSavingsVisible;
        /// <summary>
        /// Gets or sets a value indicating whether this view model is my clipped savings visible.
        /// </summary>
        /// <value><c>true</c> if this view model is my clipped savings visible; otherwise, <c>false</c>.</value>
        public bool IsMyClippedSavingsVisible
        {
            get => _isMyClippedSavingsVisible;
            set
            {
                _isMyClippedSavingsVisible = value;
                NotifyPropertyChanged("IsMyClippedSavingsVisible");
                // PageBackground depends on this flag.
                NotifyPropertyChanged("PageBackground");
            }
        }


        private bool _showNoClippedSavingsLabel;
        /// <summary>
        /// Gets or sets a value indicating whether this view model show no clipped savings label.
        /// </summary>
        /// <value><c>true</c> if this view model show no clipped savings label; otherwise, <c>false</c>.</value>
        public bool ShowNoClippedSavingsLabel
        {
            get => _showNoClippedSavingsLabel;
            set
            {
                _showNoClippedSavingsLabel = value;
                NotifyPropertyChanged("ShowNoClippedSavingsLabel");
            }
        }


        private bool _showClippedSavings;
        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="T:SELLEZO.ViewModels.Wallet.MyClippedSavingsViewModel"/> show clipped savings.
        /// </summary>
        /// <value><c>true</c> if show clipped savings; otherwise, <c>false</c>.</value>
        public bool ShowClippedSavings
        {
            get => _showClippedSavings;
            set
            {
                _showClippedSavings = value;
                NotifyPropertyChanged("ShowClippedSavings");
            }
        }


        private bool _isClippedSavingsBusy;
        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="T:SELLEZO.ViewModels.Wallet.MyClippedSavingsViewModel"/>
        /// is clipped savings busy.
        /// </summary>
        /// <value><c>true</c> if is clipped savings busy; otherwise, <c>false</c>.</value>
        public bool IsClippedSavingsBusy
        {
            get => _isClippedSavingsBusy;
            set
            {
                _isClippedSavingsBusy = value;
                NotifyPropertyChanged("IsClippedSavingsBusy");
            }
        }


        private bool _isClippedSavingsRefreshing;
        /// <summary>
        /// Gets or sets a value indicating whether this view model is clipped savings refreshing.
        /// </summary>
        /// <value><c>true</c> if this view model is clipped savings refreshing; otherwise, <c>false</c>.</value>
        public bool IsClippedSavingsRefreshing
        {
            get => _isClippedSavingsRefreshing;
            set
            {
                _isClippedSavingsRefreshing = value;
                NotifyPropertyChanged("IsClippedSavingsRefreshing");
            }
        }


        private string _totalSavingsCount;
        /// <summary>
        /// Gets or sets the total savings count.
        /// </summary>
        /// <value>The total savings count.</value>
        public string TotalSavingsCount
        {
            get => _totalSavingsCount;
            set
            {
                _totalSavingsCount = value;
                NotifyPropertyChanged("TotalSavingsCount");
            }
        }


        private string _totalSavingsAmount;
        /// <summary>
        /// Gets or sets the total savings amount.
        /// </summary>
        /// <value>The total savings amount.</value>
        public string TotalSavingsAmount
        {
            get => _totalSavingsAmount;
            set
            {
                _totalSavingsAmount = value;
                NotifyPropertyChanged("TotalSavingsAmount");
            }
        }


        private string _showCoupon;
        /// <summary>
        /// Gets or sets the show coupon.
        /// </summary>
        /// <value>The show coupon.</value>
        public string ShowCoupon
        {
            get => _showCoupon;
            set
            {
                _showCoupon = value;
                NotifyPropertyChanged("ShowCoupon");
            }
        }


        /// <summary>
        /// This is created up front so that bindings never see null before the first load.
        /// </summary>
        private ObservableRangeCollection<EECouponDisplayModel> _myClippedSavingsDisplay = new ObservableRangeCollection<EECouponDisplayModel>();
        /// <summary>
        /// Gets or sets my clipped savings display.
        /// </summary>
        /// <value>My clipped savings display.</value>
        public ObservableRangeCollection<EECouponDisplayModel> MyClippedSavingsDisplay
        {
            get => _myClippedSavingsDisplay;
            set
            {
                _myClippedSavingsDisplay = value;
                NotifyPropertyChanged("MyClippedSavingsDisplay");
            }
        }


        private List<EECoupon> _myClippedSavings;
        /// <summary>
        /// Gets or sets my clipped savings.
        /// </summary>
        /// <value>My clipped savings.</value>
        public List<EECoupon> MyClippedSavings
        {
            get => _myClippedSavings;
            // There is no change notification. This list is read only by code, for lookups by
            // coupon ID.
            set => _myClippedSavings = value;
        }


        private OffersItem _currentCoupon;
        /// <summary>
        /// Gets or sets the current coupon.
        /// </summary>
        /// <value>The current coupon.</value>
        public OffersItem CurrentCoupon
        {
            get => _currentCoupon;
            set => SetProperty(ref _currentCoupon, value);
        }


        private bool _isMoreSavingsLoading;
        /// <summary>
        /// Gets or sets a value indicating whether this view model is more savings loading.
        /// </summary>
        /// <value><c>true</c> if this view model is more savings loading; otherwise, <c>false</c>.</value>
        public bool IsMoreSavingsLoading
        {
            get => _isMoreSavingsLoading;
            set => SetProperty(ref _isMoreSavingsLoading, value);
        }


        /// <summary>
        /// The lazy load index.
        /// </summary>
        public int LazyLoadIndex = 0;
        /// <summary>
        /// The is lazy loading complete.
        /// </summary>
        public bool IsLazyLoadingComplete = false;
        /// <summary>
        /// The clipped db items.
        /// </summary>
        private List<ClippedSavingsModel> _clippedDBItems;
        /// <summary>
        /// The un loaded items.
        /// </summary>
        private List<ClippedSavingsModel> _unLoadedItems;


        /// <summary>
        /// Gets the page background.
        /// </summary>
        /// <value>The page background.</value>
        public string PageBackground
        {
            // This is derived from two flags, and both of their setters raise PageBackground so
            // that the page colour follows.
            get => IsMyClippedSavingsVisible || ShowClippedSavingsDetails ? ElveMex.WhiteColor : ElveMex.ThemeColor;
        }


        /// <summary>
        /// Gets or sets the coupons detail.
        /// </summary>
        /// <value>The coupons detail.</value>
        public CouponAndDealsDetailsViewModel CouponsDetail { get; set; }


        /// <summary>
        /// Gets the current coupon inactive button.
        /// </summary>
        /// <value>The current coupon inactive button.</value>
        public string CurrentCouponInactiveButton
        {
            get => TranslateExtension.ProvideValue("CouponDetailMasterView3CouponAddedLabel");
        }


        /// <summary>
        /// The is calling API.
        /// </summary>
        private bool _isCallingAPI;


        /// <summary>
        /// Gets the close my savings command.
        /// </summary>
        /// <value>The close my savings command.</value>
        public ICommand CloseMySavingsCommand { get; private set; }


        /// <summary>
        /// Gets the saving remove command.
        /// </summary>
        /// <value>The saving remove command.</value>
        public ICommand SavingRemoveCommand { get; private set; }


        /// <summary>
        /// Gets the saving detail remove command.
        /// </summary>
        /// <value>The saving detail remove command.</value>
        public ICommand SavingDetailRemoveCommand { get; private set; }


        /// <summary>
        /// Gets the open saving detail command.
        /// </summary>
        /// <value>The open saving detail command.</value>
        public ICommand OpenSavingDetailCommand { get; private set; }


        /// <summary>
        /// Gets the pull to refresh command.
        /// </summary>
        /// <value>The pull to refresh command.</value>
        public ICommand PullToRefreshCommand { get; private set; }


        /// <summary>
        /// Gets the close detail page command.
        /// </summary>
        /// <value>The close detail page command.</value>
        public ICommand CloseDetailPageCommand { get; private set; }


        /// <summary>
        /// Gets the load coupon command.
        /// </summary>
        /// <value>The load coupon command.</value>
        public ICommand LoadCouponCommand { get; private set; }


        /// <summary>
        /// Gets the load more savings command.
        /// </summary>
        /// <value>The load more savings command.</value>
        public ICommand LoadMoreSavingsCommand { get; private set; }


        /// <summary>
        /// Gets the see all command.
        /// </summary>
        /// <value>The see all command.</value>
        public ICommand SeeAllCommand { get; private set; }

        #endregion


        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="T:SELLEZO.ViewModels.Wallet.MyClippedSavingsViewModel"/> class.
        /// </summary>
        public MyClippedSavingsViewModel()
        {
            try
            {
                LoadMoreSavingsCommand = new Command(ExecuteLoadMoreSavingsCommand);
                LoadCouponCommand = new Command<OffersItem>(ExecuteLoadCouponCommand);
                CloseMySavingsCommand = new Command(ExecuteCloseMySavingsCommand);
                CloseDetailPageCommand = new Command(ExecuteCloseDetailPageCommand);
                PullToRefreshCommand = new Command(ExecutePullToRefresCommand);
                CouponsDetail = new CouponAndDealsDetailsViewModel();
                SavingRemoveCommand = new Command<EECouponDisplayModel>(item => ExecuteClippedSavingRemoveCommand(item));
                SavingDetailRemoveCommand = new Command(ExecuteSavingDetailRemoveCommand);
                OpenSavingDetailCommand = new Command<EECouponDisplayModel>(item => ExecuteOpenDetailCommand(item));
                SeeAllCommand = new Command(() =>
                {
                    // This only acts while details are shown. Otherwise the current view is left
                    // as it is.
                    if (ShowClippedSavingsDetails)
                    {
                        ShowClippedSavingsDetails = false;
                        IsMyClippedSavingsVisible = true;
                    }
                });
                // InitClippedSavings is async void, so the constructor's catch sees only errors
                // raised before its first await. Later errors are logged inside it.
                InitClippedSavings();
            }
            catch (Exception err)
            {
                ErrorHelper.LoggingError(err, "Error loading clipped savings.", "Error loading clipped savings.", "", ".ctor", true);
            }
        }

        #endregion


        #region Command Execution

        /// <summary>
        /// Executes the load coupon command.
        /// </summary>
        /// <param name="item">Item.</param>
        private void ExecuteLoadCouponCommand(OffersItem item)
        {
            if (item == null || item.Coupon == null)
                return;

            try
            {
                // This finds the clipped entry for the offer's coupon and runs the remove command
                // on it. When the coupon is not in the list, nothing happens.
                var clippedItem = MyClippedSavingsDisplay?.FirstOrDefault(x => x.CampaignID == item.Coupon.CouponID);
                if (clippedItem != null) SavingRemoveCommand.Execute(clippedItem);
            }
            catch (Exception err)
            {
                ErrorHelper.LoggingError(err, "Error loading coupons.", "Error when opening clippedsavings details.", "CouponId: " + item?.Coupon?.CouponID, "ExecuteLoadCouponCommand", true);
            }
        }

        /// <summary>
        /// Executes the close my savings command command.
        /// </summary>
        private void ExecuteCloseMySavingsCommand()
        {
            // close funuctionality is already wrapped in PopupNavigation.Instance.RemovePageAsync. Hence, second lookup should be entertained to avoid break
            if (PopupNavigation.Instance.PopupStack.Any())
            {
                var popupMySavings = PopupNavigation.Instance.PopupStack.Last() as MyClippedSavingPopUpView;
                if(popupMySavings!=null)
                {
                    IsMyClippedSavingsVisible = false;
                    PopupNavigation.Instance.RemovePageAsync(popupMySavings);
                }
            }
        }

        /// <summary>
        /// Executes the pull to refres command.
        /// </summary>
        /// <param name="obj">Object.</param>
        private async void ExecutePullToRefresCommand(object obj)
        {
            // Refresh starts again from the first page and re-opens paging that an empty or failed
            // page had closed.
            IsClippedSavingsRefreshing = true;
            IsLazyLoadingComplete = false;
            LazyLoadIndex = 0;
            await GetClippedSavingsAPI(true, false);
        }


        /// <summary>
        /// Executes the load more savings command.
        /// </summary>
        /// <param name="obj">Object.</param>
        private async void ExecuteLoadMoreSavingsCommand(object obj)
        {
            // Once a page came back empty or failed, further scroll triggers make no request.
            if(!IsLazyLoadingComplete)
            {
                LazyLoadIndex++;
                IsMoreSavingsLoading = true;
                await GetClippedSavingsAPI(false, true);
            }
        }

        /// <summary>
        /// Executes the open detail command.
        /// </summary>
        /// <param name="displayCoupon">Item.</param>
        private void ExecuteOpenDetailCommand(EECouponDisplayModel displayCoupon)
        {
            if (displayCoupon == null)
                return;
            // A details popup already on the stack blocks a second one, for example on a double
            // tap.
            if (PopupNavigation.Instance.PopupStack.Any(p => p is CouponAndDealsDetailsView))
                return;

            IsMyClippedSavingsVisible = false;
            ShowClippedSavingsDetails = true;
            try
            {
                // This is kept for the detail remove command, which removes whatever coupon was
                // opened last.
                _couponDisplay = displayCoupon;

                var offer = new OffersItem();
                var parameters = new Dictionary<string, string>
                {
                    { "crc_ID", CustomerInfoHelper.Instance.GetCustomerCRCNumber() },
                    { "member_ID", CustomerInfoHelper.Instance.GetCustomerMemberId() },
                    { "store_ID", CustomerInfoHelper.Instance.GetCustomerStoreId() },
                    { "coupon_ID", displayCoupon?.CampaignID }
                };

                // When the API coupons are in memory, the full coupon is looked up by campaign ID.
                // Otherwise, for example after a cache-only start, a coupon is built from the
                // display fields. There, the name also fills DigitalSavingsValue, and
                // Convert.ToDateTime turns a null end date into DateTime.MinValue.
                if(MyClippedSavings != null && MyClippedSavings.Count > 0)
                {
                    Coupon = MyClippedSavings?.FirstOrDefault(o => o.CouponID == displayCoupon.CampaignID);
                }
                else
                {
                    Coupon = new EECoupon()
                    {
                        AccountID = displayCoupon.AccountID,
                        CouponImageApp = displayCoupon.ImgURL,
                        CouponDisclaimer = displayCoupon.Disclaimer,
                        CouponDescription = displayCoupon.Description,
                        CouponEndDate = Convert.ToDateTime(displayCoupon.EndDate),
                        DigitalSavingsValue = displayCoupon.Name,
                        CouponName = displayCoupon.Name
                    };
                }

                // The lookup fails when the coupon is not among the API results. The list view is
                // restored instead of opening an empty popup.
                if (Coupon == null)
                {
                    ShowClippedSavingsDetails = false;
                    IsMyClippedSavingsVisible = true;
                    AppLogging.Toast(TranslateExtension.ProvideValue("WalletPageErrorMessage5"), false);
                    return;
                }

                offer.Coupon = Coupon;
                CurrentCoupon = offer;

                var display = new CouponDealDisplay()
                {
                    CouponID = offer.Coupon.CouponID,
                    Title = offer.Coupon.DigitalSavingsValue,
                    Description = offer.Coupon.CouponDescription,
                    ExpiryDate = offer.Coupon.CouponEndDate,
                    Disclaimer = offer.Coupon.CouponDisclaimer,
                    ImageUrl = offer.Coupon.CouponImageApp,
                    Type = offer.OfferType,
                    IsCouponDealActive = true,
                    Coupon = offer
                };
                var dbItem = _clippedDBItems?.FirstOrDefault(x => x.CampaignID == displayCoupon.CampaignID);
                if (dbItem != null)
                {
                    // QualifiedProducts is a comma-separated list, so "111,222" becomes ["111",
                    // "222"]. A blank value gives null rather than a list holding one empty entry.
                    display.ItemUPCInc = !string.IsNullOrWhiteSpace(dbItem.QualifiedProducts) ? dbItem.QualifiedProducts.Split(",").ToList() : null;
                    display.CouponMinimumQuantity = dbItem.MinimumQuantity;
                }

                PopupNavigation.Instance.PushAsync(new CouponAndDealsDetailsView(display));
            }
            catch (Exception err)
            {
                ErrorHelper.LoggingError(err, "Error when opening clippedsavings details.", "Error when opening clippedsavings details.", "CouponId: " + displayCoupon?.CampaignID, "ExecuteOpenDetailCommand", false);
            }
        }

        /// <summary>
        /// Executes the clipped saving remove command.
        /// </summary>
        /// <param name="coupon">Coupon.</param>
        private async void ExecuteClippedSavingRemoveCommand(EECouponDisplayModel coupon)
        {
            if (coupon == null)
            {
                return;
            }

            if (!coupon.IsRemoved)
            {
                if (!ConnectivityHelper.DoIHaveInternet()) //Check for internet connection first, show message if not have connection with service.
                {
                    AppLogging.Toast(TranslateExtension.ProvideValue("InternetOfflineMessage"), false);
                    return;
                }
                else
                {
                    // The same _isCallingAPI flag guards the fetch, so a removal tapped while a
                    // sync is running is ignored without a message.
                    if (!_isCallingAPI)
                    {
                        _isCallingAPI = true;
                        // The button stays disabled until the finally block re-enables it after the
                        // service call.
                        IsActiveCouponButton = false;
                        // The coupon is marked removed before the service call so that a second
                        // tap on it is rejected up front. The flag is set back when the service
                        // returns null or throws.
                        coupon.IsRemoved = true;
                        try
                        {
                            var result = await new EagleEyeServices().UnLoadWallet(CustomerInfoHelper.Instance.GetCustomerWalletId(),
                                                                                                coupon.AccountID);
                            if (result != null)
                            {
                                // remove item from db
                                var removedItem = _clippedDBItems?.FirstOrDefault(o => o.CampaignID == coupon.CampaignID);
                                if (removedItem != null)
                                {
                                    removedItem.IsLoaded = false;
                                    AppLogging.SuccessToast(TranslateExtension.ProvideValue("WalletPageErrorMessage7"));
                                    await ClippedSavingsModelDatabase.UpdateClippedSavingsItem(removedItem);

                                    if (Application.Current.MainPage != null && Application.Current.MainPage is MainPage)
                                    {
                                        ((MainPage)Application.Current.MainPage).UpdateSavings();
                                    }

                                    // The row leaves the loaded list only after its database
                                    // update has been awaited.
                                    _clippedDBItems.Remove(removedItem);

                                    if (_unLoadedItems == null)
                                        _unLoadedItems = new List<ClippedSavingsModel>();

                                    _unLoadedItems.Add(removedItem);
                                }

                                SavingsHelper.RefreshClippedItemDetails(MyClippedSavings?.FirstOrDefault(o => o.CouponID == coupon.CampaignID), 
                                                                        WalletItemAction.Remove);

                                if (Application.Current.MainPage != null && Application.Current.MainPage is MainPage)
                                {
                                    ((MainPage)Application.Current.MainPage).UpdateWalletSheetClippedSavings(false);
                                }

                                // This runs after RefreshClippedItemDetails, so the bar shows the
                                // totals after the removal.
                                ManageSavingsBar();

                                // refresh coupon and deals.
                                MessagingCenter.Send<string>("UpdateClippedSavings", "UpdateClippedSavings");
                                FirebaseEventHelper.SendAnalytics(FirebaseEvent.Clippedsavings_RemoveItem, "");
                                MessagingCenter.Send<string>("RefreshCouponsDeals", "RefreshCouponsDeals");
                            }
                            else
                            {
                                AppLogging.FailureToast("Failed to remove item.");
                                coupon.IsRemoved = false;
                                IsActiveCouponButton = true;
                            }
                        }
                        catch (Exception err)
                        {
                            coupon.IsRemoved = false;
                            ErrorHelper.LoggingError(err, "Failed to remove item.", "Error on removing clipped saving items.", "CouponId: " + coupon?.CampaignID, "ExecuteClippedSavingRemoveCommand", false);
                            AppLogging.FailureToast("Failed to remove item.");
                        }
                        finally
                        {
                            _isCallingAPI = false;
                            IsActiveCouponButton = true;
                        }
                    }
                }
            }
            else
            {
                // A coupon already marked removed is not sent to the service again.
                AppLogging.FailureToast("Failed to remove item.");
            }
        }
        #endregion


        #region API Methods
        /// <summary>
        /// Clippeds the savings API.
        /// </summary>
        /// <returns>The savings API.</returns>
        public async Task GetClippedSavingsAPI(bool doInit, bool isLazyLoading)
        {
            Dictionary<string, string> payload = null;
            if (!ConnectivityHelper.DoIHaveInternet()) //Check for internet connection first, show message if not have connection with service.
            {
                AppLogging.Toast(TranslateExtension.ProvideValue("InternetOfflineMessage"), false);
                if (isLazyLoading) LazyLoadIndex--;
                IsClippedSavingsRefreshing = false;
                IsMoreSavingsLoading = false;
                return;
            }
            // _isCallingAPI is shared with the remove command, so a fetch started while a removal
            // is in flight, or a second fetch, returns here without a request.
            if (!_isCallingAPI)
            {
                try
                {
                    ShowNoClippedSavingsLabel = false;
                    AppLogging.Toast(TranslateExtension.ProvideValue("WalletPageErrorMessage9"), false);

                    // On pull-to-refresh with a list already held, the local cache is re-read
                    // first. InitClippedSavings is async void, so this call does not wait for it.
                    if(doInit && _clippedDBItems != null)
                        InitClippedSavings();

                    _isCallingAPI = true;

                    // LazyLoadIndex and 100 are passed as the paging arguments. Pull-to-refresh
                    // resets the index to 0, and each load-more raises it by one before this call,
                    // so the third request after a refresh sends index 2.
                    var result = await new EagleEyeServices().GetWalletAccount(CustomerInfoHelper.Instance.GetCustomerWalletId(), LazyLoadIndex, 100);

                    if (result != null && result.coupons != null && result.coupons.Count > 0)
                    {
                        ShowNoClippedSavingsLabel = false;
                        if (isLazyLoading)
                        {
                            // On lazy loading, the new page is appended to the pages already held,
                            // so the cache refresh and the totals cover every page loaded so far.
                            // Otherwise the list is replaced by this page alone.
                            _clippedDBItems.AddRange(ClippedSavingsModelConverter.ToClippedSavingsDBModel(result));
                        }
                        else
                        {
                            _clippedDBItems = ClippedSavingsModelConverter.ToClippedSavingsDBModel(result);
                        }

                        // Replace all db items with all items from API
                        await ClippedSavingsModelDatabase.RefreshClippedSavings(_clippedDBItems);

                        // The refresh above replaces every cached row with the API items, so
                        // locally removed rows are added back only after it. If they were added
                        // before it, they would be lost. They are written as rows with IsLoaded
                        // false, which InitClippedSavings later splits into _unLoadedItems.
                        if(_unLoadedItems != null && _unLoadedItems.Count > 0)
                        {
                            // requirement: add unloaded item to db only when api sync is done - JALVIRIO5-292.
                            await ClippedSavingsModelDatabase.AddMultipleClippedSavingsItem(_unLoadedItems);
                        }

                        MyClippedSavings = result.coupons;
                        MyClippedSavingsDisplay = new ObservableRangeCollection<EECouponDisplayModel>(ClippedSavingsModelConverter.ToClippedSavingsDisplayModel(_clippedDBItems));

                        SavingsHelper.TOTAL_CLIPPED_ITEM_COUNT = _clippedDBItems.Count;
                        SavingsHelper.TOTAL_CLIPPED_ITEM_AMOUNT = _clippedDBItems.Sum(i => Convert.ToDouble(i.SavingsAmount));

                        // ManageSavingsBar reads the SavingsHelper totals, so it must run after
                        // they are updated.
                        ManageSavingsBar();

                        if (Application.Current.MainPage != null && Application.Current.MainPage is MainPage)
                        {
                            ((MainPage)Application.Current.MainPage).UpdateClippedSavings();
                        }
                        FirebaseEventHelper.SendAnalytics(FirebaseEvent.Clippedsavings_LoadItems, "");
                    }
                    else if (result != null && result.coupons != null && result.coupons.Count == 0) // no item saved through api
                    {
                        // An empty page with no cached items only shows the empty label. On a
                        // first load or refresh, when _clippedDBItems is null or holds items, the
                        // list, the cache and the totals are all cleared. Either way, paging stops.
                        if (_clippedDBItems != null && _clippedDBItems.Count == 0)
                        {
                            ShowNoClippedSavingsLabel = true;
                        }
                        else if (!isLazyLoading && (_clippedDBItems == null || (_clippedDBItems != null && _clippedDBItems.Count != 0)))
                        {
                            _clippedDBItems = new List<ClippedSavingsModel>();
                            MyClippedSavings = new List<EECoupon>();
                            MyClippedSavingsDisplay = new ObservableRangeCollection<EECouponDisplayModel>();
                            await ClippedSavingsModelDatabase.DeleteAllClippedSavings();
                            SavingsHelper.SetClippedItemDetails(new List<EECoupon>());
                            ManageSavingsBar();
                            ShowNoClippedSavingsLabel = true;
                        }
                        IsLazyLoadingComplete = true;
                    }
                    else if (result != null && result.errorDescription != null && result.errorDescription.ToLower().Contains("empty list"))
                    {
                        // A service error text containing "empty list" (matched
                        // case-insensitively) clears everything only on a first load or refresh.
                        // During load-more, the pages already shown are kept and only paging
                        // stops.
                        if (!IsMoreSavingsLoading)
                        {
                            ShowNoClippedSavingsLabel = true;
                            _clippedDBItems = new List<ClippedSavingsModel>();
                            MyClippedSavings = new List<EECoupon>();
                            MyClippedSavingsDisplay = new ObservableRangeCollection<EECouponDisplayModel>();
                            await ClippedSavingsModelDatabase.DeleteAllClippedSavings();
                            SavingsHelper.SetClippedItemDetails(new List<EECoupon>());
                            ManageSavingsBar();
                        }
                        IsLazyLoadingComplete = true;
                    }
                    else if (result != null && result.errorDescription != null)
                    {
                        //error for GetWalletAccount 
                        payload = new Dictionary<string, string>
                        {
                            { "EventLocation", $"MyClippedSavingsViewModel.cs API error response" },
                            { "Method", $"GetClippedSavingsAPI()" },
                            { "Parameters", $"MemberId: {CustomerInfoHelper.Instance.GetCustomerMemberId()}, CrcId: {CustomerInfoHelper.Instance.GetCustomerCRCNumber()}, StoreId: {CustomerInfoHelper.Instance.GetCustomerStoreId()}," +
                            $"API Response:{result.errorDescription}"}
                        };
                        FirebaseEventHelper.SendAnalytics(FirebaseEvent.ErrorclippedsavingsAPI, payload);
                        ConnectivityHelper.DisplayToast("Unable to sync your clipped savings at this time.");
                    }
                    else // fail to fetch clipped savings
                    {
                        ConnectivityHelper.DisplayToast(TranslateExtension.ProvideValue("HomePageErrorMessage8"));
                        IsLazyLoadingComplete = true;
                    }

                    // redirect to coupon detail
                    if(!string.IsNullOrEmpty(ShowCoupon))
                    {
                        var clippedItem = MyClippedSavingsDisplay?.FirstOrDefault(x => x.CampaignID == ShowCoupon);
                        if (clippedItem != null) OpenSavingDetailCommand.Execute(clippedItem);
                    }

                    // Sorting runs after every branch, including error branches, so whatever list
                    // is shown is ordered by end date.
                    SortClippedSavings();
                }
                catch (Exception err)
                {
                    ErrorHelper.LoggingError(err, TranslateExtension.ProvideValue("WalletPageErrorMessage11"), "Error on fetching clipped savings.", "", "GetClippedSavingsAPI", true);
                }
                finally
                {
                    // These resets run only when the guard above was passed. The refresh and
                    // load-more spinners are cleared here whatever the outcome.
                    _isCallingAPI = false;
                    IsClippedSavingsRefreshing = false;
                    IsMoreSavingsLoading = false;
                    payload = null;
                    ShowCoupon = null;
                }
            }
            else
            {
                if (isLazyLoading) LazyLoadIndex--;
                IsClippedSavingsRefreshing = false;
                IsMoreSavingsLoading = false;
            }
        }


        /// <summary>
        /// Gets the clipped saving items from local database.
        /// </summary>
        private async void InitClippedSavings()
        {
            try
            {
                // Items already held in memory are shown at once, before the slower database read
                // replaces them.
                if(_clippedDBItems != null)
                {
                    MyClippedSavingsDisplay = new ObservableRangeCollection<EECouponDisplayModel>(ClippedSavingsModelConverter.ToClippedSavingsDisplayModel(_clippedDBItems));
                }
                var items = await ClippedSavingsModelDatabase.GetAllClippedSavingsAsync();
                if (items != null && items.Count > 0)
                {
                    // Rows flagged not loaded are coupons removed on this device. They are kept
                    // apart so that they are shown neither in the list nor in the totals.
                    _unLoadedItems = items.Where(u => !u.IsLoaded).ToList();
                    _clippedDBItems = items.Where(o => o.IsLoaded).ToList();
                    SavingsHelper.TOTAL_CLIPPED_ITEM_COUNT = _clippedDBItems.Count;
                    SavingsHelper.TOTAL_CLIPPED_ITEM_AMOUNT = _clippedDBItems.Sum(i => Convert.ToDouble(i.SavingsAmount));
                    MyClippedSavingsDisplay = new ObservableRangeCollection<EECouponDisplayModel>(ClippedSavingsModelConverter.ToClippedSavingsDisplayModel(_clippedDBItems).ToList());
                    SortClippedSavings();
                }
                else
                {
                    // When the cache is empty, only the label is set. The SavingsHelper totals are
                    // left as they were.
                    ShowNoClippedSavingsLabel = true;
                }

                ManageSavingsBar();
            }
            catch (Exception err)
            {
                ErrorHelper.LoggingError(err, "Error when initialising clipped savings.", "Error when initialising clipped savings.", "", "InitClippedSavings", true);
            }
        }


        /// <summary>
        /// Sorts the clipped savings.
        /// </summary>
        private void SortClippedSavings()
        {
            try
            {
                if (MyClippedSavingsDisplay != null && MyClippedSavingsDisplay.Count > 0)
                {
                    // DateTime.Parse throws on an end date it cannot read. The catch then logs the
                    // error and the previous order stays. A new collection is assigned so that the
                    // setter raises the change for the binding.
                    MyClippedSavingsDisplay = new ObservableRangeCollection<EECouponDisplayModel>(MyClippedSavingsDisplay.OrderBy(x => DateTime.Parse(x.EndDate)).ToList());
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, "Error when sorting clipped savings.", "Error when sorting clipped savings.", "", "SortClippedSavings", true);
            }
        }


        /// <summary>
        /// Manages the savings bar.
        /// </summary>
        private void ManageSavingsBar()
        {
            // The amount text is prefixed with "  =  " so that it reads after the count label in
            // the savings bar.
            TotalSavingsAmount = "  =  " + SavingsHelper.GetDisplaySavingsAmount();
            // For example, a count of 3 becomes "3" followed by the localized label text.
            TotalSavingsCount = SavingsHelper.TOTAL_CLIPPED_ITEM_COUNT.ToString() + TranslateExtension.ProvideValue("MyClippedSavingsBannerView2TotalSavingsCountLabel");
            ShowClippedSavings = SavingsHelper.ShowSavingsBar();
        }

        #endregion

    }


    /// <summary>
    /// This viewModel is to refactor code on providing My Clipped Saving Details
    /// </summary>
    public partial class MyClippedSavingsViewModel
    {
        #region Properties
        private bool _showClippedSavingsDetails;
        /// <summary>
        /// Gets or sets a value indicating whether this instance is show clipped savings details.
        /// </summary>
        /// <value><c>true</c> if this instance is show clipped savings details; otherwise, <c>false</c>.</value>
        public bool ShowClippedSavingsDetails
        {
            get => _showClippedSavingsDetails;
            set
            {
                _showClippedSavingsDetails = value;
                NotifyPropertyChanged("ShowClippedSavingsDetails");
                // PageBackground depends on this flag too.
                NotifyPropertyChanged("PageBackground");
            }
        }

        private EECouponDisplayModel _couponDisplay;

        private bool _isSavingsDetailBusy;
        /// <summary>
        /// Gets or sets a value indicating whether this instance is savings detail busy.
        /// </summary>
        /// <value><c>true</c> if this instance is savings detail busy; otherwise, <c>false</c>.</value>
        public bool IsSavingsDetailBusy
        {
            get => _isSavingsDetailBusy;
            set
            {
                _isSavingsDetailBusy = value;
                NotifyPropertyChanged("IsSavingsDetailBusy");
            }
        }

        private EECoupon _coupon;
        /// <summary>
        /// Gets or sets Coupon from API.
        /// </summary>
        /// <value>The coupon.</value>
        public EECoupon Coupon
        {
            get => _coupon;
            set
            {
                _coupon = value;
                NotifyPropertyChanged("Coupon");
            }
        }
        #endregion

        #region Command

        /// <summary>
        /// Executes the saving detail remove command.
        /// </summary>
        /// <param name="obj">Object.</param>
        private void ExecuteSavingDetailRemoveCommand(object obj)
        {
            IsSavingsDetailBusy = true;

            // Removal goes through the same path as the list, with the same internet, double-tap
            // and in-flight guards.
            this.ExecuteClippedSavingRemoveCommand(_couponDisplay);

            IsSavingsDetailBusy = false;
        }

        /// <summary>
        /// Executes the close detail page command.
        /// </summary>
        /// <param name="obj">Object.</param>
        private void ExecuteCloseDetailPageCommand(object obj)
        {
            // Closing the details switches back to the list. Both setters refresh PageBackground.
            ShowClippedSavingsDetails = false;
            IsMyClippedSavingsVisible = true;
        }

        #endregion
    }

}
