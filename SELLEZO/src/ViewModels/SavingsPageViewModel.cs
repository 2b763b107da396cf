/*
 * Drives the savings tab: it loads the offer catalogue page by page, splits it into for-you and
 * general coupons, and keeps the four home tiles, the category grid, the all-coupons sub view, the
 * weekly ad sub view and the clipped-savings bar in step with each other. Construction wires the
 * commands, reads the chosen store, then InitSavingsPage builds the child view models and starts
 * InitEagleEye, which fills AllCoupons and RecommendedCoupons through GetAllCoupons and then
 * rebuilds categories and tiles from them. The shared lists are handed to the AllCouponsViewModel
 * in Coupons after each load, so both views show the same instances. MessagingCenter messages,
 * connectivity changes and store changes re-enter this flow to refresh parts of it, and
 * ExecuteBackCommand unwinds the visible sub views in a fixed order.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Net;
using Newtonsoft.Json;
using SELLEZO.Models;
using SELLEZO.Views;
using Xamarin.Forms;
using Rg.Plugins.Popup.Extensions;
using SELLEZO.Services;
using SELLEZO.Helpers;
using static SELLEZO.Services.OffersServices;
using System.Net.Http;
using System.Windows.Input;
using SELLEZO.Localization;
using Xamarin.Essentials;
using SELLEZO.Services.SmartShoppingList;
using SELLEZO.Models.SmartShoppingList;
using SELLEZO.Views.SmartShoppingList;
using SELLEZO.Views.Home;
using SELLEZO.ViewModels.Store;
using SELLEZO.ViewModels.Home;
using SELLEZO.Settings;
using SELLEZO.Helpers.StoreReview;
using SELLEZO.Data;
using CouponCategoryModel = SELLEZO.Data.CouponCategoryModel;
using SELLEZO.Services.SmartShoppingList.Caching;
using SELLEZO.Enums;
using SELLEZO.Constants;
using Rg.Plugins.Popup.Services;
using System.Net.Http.Headers;
using Xamarin.Forms.Internals;
using static SELLEZO.Constants.Themes;
using SELLEZO.Models.Coupons;
using Rg.Plugins.Popup.Pages;

namespace SELLEZO.ViewModels
{
    /// <summary>
    /// View model for the savings page. Most of its state is mirrored into the child view models
    /// Coupons, WeeklyAd and WalletSheet, so changes made here are often copied into them by hand.
    /// </summary>
    public class SavingsPageViewModel : SmartShoppingList.SSLViewModel
    {
        #region Fields
        string _tileCoupon;

        bool _isActiveCouponButton;
        bool _isSavingsPageBusy;

        /// <summary>
        /// Text shown in the savings bar: the clipped item count followed by a localized suffix,
        /// built in ManageSavingsBar.
        /// </summary>
        string _totalSavingsCount;

        bool _showClippedSavings;

        /// <summary>
        /// Savings amount for the bar, stored with a leading "  =  " so the view can place it after
        /// the count.
        /// </summary>
        string _totalSavingsAmount;

        bool _isDetailsView_Visible;

        /// <summary>
        /// Set after a coupon is clipped; the "UpdateClippedSavings" message only rebuilds the
        /// tiles while it is true, and RefreshRecommendedCoupons clears it again.
        /// </summary>
        bool _updateSavings;

        bool _isCouponsView_Visible;

        bool _isWeeklyAdView_Visible;

        // All Savings Categories
        bool _isCategoriesExpanded;

        /// <summary>
        /// Backing field written by the WeeklyAdFlyerTitle setter; the getter builds its text
        /// afresh and does not read this field.
        /// </summary>
        string _weeklyAdFlyerTitle;

        WalletSheetViewModel _walletSheet = new WalletSheetViewModel();

        bool viewEnabled = true;
        bool _showDigitalCouponsTutorial;

        // Savings Coupon Categories Grid
        private List<string> _allCategories;

        // Offer item selected in MyCouponsView
        private SELLEZO.Models.Coupons.OffersItem _currentCoupon;

        /// <summary>
        /// Up to four unclipped coupons shown as tiles on the savings page, rebuilt by
        /// RefreshRecommendedCoupons.
        /// </summary>
        private ObservableRangeCollection<SELLEZO.Models.Coupons.OffersItem> _savingsPageCoupons;

        /// <summary>
        /// Coupons that are not for-you recommendations, after removal of repeated CouponIDs; the
        /// same instance is passed to Coupons.AllCouponsItems.
        /// </summary>
        private ObservableRangeCollection<SELLEZO.Models.Coupons.OffersItem> _allCoupons;

        private ObservableRangeCollection<SELLEZO.Models.MVVMModels.CouponCategory> _savingsCategoryItems = new ObservableRangeCollection<SELLEZO.Models.MVVMModels.CouponCategory>();

        private ObservableRangeCollection<SELLEZO.Models.MVVMModels.CouponCategory> _couponCategoryItems = new ObservableRangeCollection<SELLEZO.Models.MVVMModels.CouponCategory>();

        /// <summary>
        /// Coupons whose source offer has both a RecommendationGuid and a CatalogueGuid; replaced
        /// by a new, de-duplicated instance on each load and shared with
        /// Coupons.RecommendedCouponsItems.
        /// </summary>
        public ObservableRangeCollection<SELLEZO.Models.Coupons.OffersItem> RecommendedCoupons;

        // smart shopping list
        private SELLEZO.Models.SmartShoppingList.ShoppingListDisplay shoppingList;

        /// <summary>
        /// Set to true whenever the all-coupons view is opened through
        /// ExecuteViewAllCouponsCommand.
        /// </summary>
        public bool IsNavigatedFromPromo = false;

        /// <summary>
        /// Names the screen that opened the weekly ad; ExecuteBackCommand compares it against the
        /// HomePage and DOTW values and the text "SSLListDetailViewModel" to pick which tab to
        /// return to, then clears it.
        /// </summary>
        public string WeeklyAdFrom;

        /// <summary>
        /// Gate for pull-to-refresh: RefreshSavingsPageData does nothing while this is false.
        /// </summary>
        public bool isSavingsLoaded;

        private bool _storeSelected;

        private string _storeLabel;

        private string _usersStoreAddress;
        bool isWalletSheetVisible = true;

        private bool _showStoreDetails;

        private bool showPhoneNumberDialer;
        private string address;
        private string storeid;
        private string storePhoneNumber;
        private string storeDepartmentList;
        private string streetAddress1;
        private string workingHours;

        /// <summary>
        /// Zero-based page number passed to GetAllOffers with a page size of 100. Reset to 0 by
        /// InitEagleEye and pull-to-refresh, raised by one on each load-more request.
        /// </summary>
        private int _lazyLoadIndex;
        /// <summary>
        /// Becomes true when a page request returns no coupons, and stops further load-more
        /// requests until paging is reset.
        /// </summary>
        private bool _isLazyLoadingComplete;

        #endregion

        /// <summary>
        /// Bottom wallet sheet; ExecuteBackCommand lets it handle the back button while it is
        /// expanded.
        /// </summary>
        public WalletSheetViewModel WalletSheet
        {
            get { return _walletSheet; }
            set
            {
                _walletSheet = value;
                NotifyPropertyChanged("WalletSheet");
            }
        }


        public string CurrentCouponInactiveButton
        {
            get
            {
                return TranslateExtension.ProvideValue("CouponDetailMasterView3CouponAddedLabel");
            }
        }

        #region Getters
        /// <summary>
        /// Weekly ad is checked first, so if both sub view flags are true the weekly ad title wins
        /// over the coupons title.
        /// </summary>
        public string PageTitle
        {
            get
            {
                if (IsWeeklyAdView_Visible)
                    return TranslateExtension.ProvideValue("WeeklyAdBannerView1WeeklyAdLabel");
                if (IsCouponsView_Visible)
                    return TranslateExtension.ProvideValue("SavingsPage2CouponsLabel");
                return TranslateExtension.ProvideValue("SavingsPage1SavingsHeader");
            }
        }
        /// <summary>
        /// Both sub view setters raise change for this property, so the back button follows them
        /// without a separate update.
        /// </summary>
        public bool ShowBackButton
        {
            get
            {
                if (IsCouponsView_Visible || IsWeeklyAdView_Visible) return true;
                return false;
            }
        }
        public string SelectStore
        {
            get { 
                return "Select my " + ElveMex.BannerOutlet; 
            }
        }

        /// <summary>
        /// Width of one cell in the category grid, in device-independent units. The usable width
        /// holds cells of 79 units after a 60-unit margin; the remaining width less 58 is split
        /// evenly. For a 1080-pixel display at density 2.625 the width is 411, giving (411 - 60) /
        /// 79 = 4 columns and (411 - 58) / 4 = 88, returned as "88".
        /// </summary>
        public string CouponCategoriesWidth
        {
            get
            {
                int screenWidth = (int)(DeviceDisplay.MainDisplayInfo.Width / DeviceDisplay.MainDisplayInfo.Density);
                int numberOfCategories = (screenWidth - 60) / 79;
                int width = (screenWidth - 58) / numberOfCategories;
                return width.ToString();
            }
        }
        /// <summary>
        /// Toggle text for the category grid, chosen from the current expansion state.
        /// </summary>
        public string ExpandCategories
        {
            get
            {
                return IsCategoriesExpanded ? TranslateExtension.ProvideValue("CouponCategoriesView3ShowFewerCategoriesLabel") : TranslateExtension.ProvideValue("CouponCategoriesView2ShowAllCategoriesLabel");
            }
        }

        #endregion

        #region Setters
        public bool IsActiveCouponButton
        {
            get { return _isActiveCouponButton; }
            set
            {
                _isActiveCouponButton = value;
                NotifyPropertyChanged("IsActiveCouponButton");
            }
        }
        public bool IsSavingsPageBusy
        {
            get { return _isSavingsPageBusy; }
            set
            {
                _isSavingsPageBusy = value;
                NotifyPropertyChanged("IsSavingsPageBusy");
            }
        }
        public string TotalSavingsCount
        {
            get { return _totalSavingsCount; }
            set
            {
                _totalSavingsCount = value;
                NotifyPropertyChanged("TotalSavingsCount");
            }
        }
        public bool ShowClippedSavings
        {
            get { return _showClippedSavings; }
            set
            {
                _showClippedSavings = value;
                NotifyPropertyChanged("ShowClippedSavings");
            }
        }
        public string TotalSavingsAmount
        {
            get { return _totalSavingsAmount; }
            set
            {
                _totalSavingsAmount = value;
                NotifyPropertyChanged("TotalSavingsAmount");
            }
        }
        /// <summary>
        /// Opening the details view switches the header to the white theme and hides the wallet
        /// sheet; closing it restores the theme and shows the sheet again.
        /// </summary>
        public bool IsDetailsView_Visible
        {
            get { return _isDetailsView_Visible; }
            set
            {
                if (value)
                {
                    HeaderTheme = "WHITE";
                }
                else
                {
                    HeaderTheme = "THEME";
                }
                IsWalletSheetVisible = !value; //hide walletsheet

                _isDetailsView_Visible = value;
                NotifyPropertyChanged("IsDetailsView_Visible");
            }
        }
        public bool UpdateSavings
        {
            get { return _updateSavings; }
            set
            {
                _updateSavings = value;
                NotifyPropertyChanged("UpdateSavings");
            }
        }

        public bool IsCouponsView_Visible
        {
            get { return _isCouponsView_Visible; }
            set
            {
                _isCouponsView_Visible = value;
                NotifyPropertyChanged("IsCouponsView_Visible");
                NotifyPropertyChanged("ShowBackButton");
                NotifyPropertyChanged("PageTitle");
            }
        }

        public bool IsWeeklyAdView_Visible
        {
            get { return _isWeeklyAdView_Visible; }
            set
            {
                _isWeeklyAdView_Visible = value;
                NotifyPropertyChanged("IsWeeklyAdView_Visible");
                NotifyPropertyChanged("ShowBackButton");
                NotifyPropertyChanged("PageTitle");
            }
        }

        /// <summary>
        /// Besides its own change, this raises change for the toggle text and the grid items; the
        /// grid contents themselves are replaced by SetCouponCategories, which
        /// ExecuteExpandCategoriesCommand calls right after toggling.
        /// </summary>
        public bool IsCategoriesExpanded
        {
            get { return _isCategoriesExpanded; }
            set
            {
                _isCategoriesExpanded = value;
                NotifyPropertyChanged("IsCategoriesExpanded");
                NotifyPropertyChanged("ExpandCategories");
                NotifyPropertyChanged("SavingsCategoryItems");
            }
        }
        public string TileCoupon
        {
            get { return _tileCoupon; }
            set
            {
                _tileCoupon = value;
                NotifyPropertyChanged("TileCoupon");
            }
        }
        /// <summary>
        /// The getter ignores the backing field and always returns the banner text, a localized
        /// label and the stored address in title case, so an assignment changes nothing shown;
        /// callers use it to raise the change notification.
        /// </summary>
        public string WeeklyAdFlyerTitle
        {
            get {
                return ElveMex.BannerTxt + TranslateExtension.ProvideValue("WeeklyAdBannerView3WeeklyAdFlyerTitleLabel") + ApplicationSettings.WD_Address.ToTitleCase();
            }
            set
            {
                SetProperty(ref _weeklyAdFlyerTitle, value);
            }
        }

        public bool ShowDigitalCouponsTutorial
        {
            get { return _showDigitalCouponsTutorial; }
            set
            {
                _showDigitalCouponsTutorial = value;
                NotifyPropertyChanged("ShowDigitalCouponsTutorial");
            }
        }

        public bool ViewEnabled
        {
            get { return viewEnabled; }
            set
            {
                 SetProperty(ref viewEnabled, value);
            }
        }

        // Savings Coupon Categories Grid
        public List<string> AllCategories
        {
            get
            {
                return _allCategories;
            }
            set
            {
                SetProperty(ref _allCategories, value);
            }
        }

        // Offer item selected in MyCouponsView
        public SELLEZO.Models.Coupons.OffersItem CurrentCoupon
        {
            get
            {
                return _currentCoupon;
            }
            set
            {
                SetProperty(ref _currentCoupon, value);
            }
        }

        public WeeklyAdViewModel WeeklyAd { get; set; }

        public AllCouponsViewModel Coupons { get; set; }

        public ObservableRangeCollection<SELLEZO.Models.Coupons.OffersItem> SavingsPageCoupons
        {
            get
            {
                return _savingsPageCoupons;
            }
            set
            {
                _savingsPageCoupons = value;
                NotifyPropertyChanged("SavingsPageCoupons");
            }
        }

        public ObservableRangeCollection<SELLEZO.Models.Coupons.OffersItem> AllCoupons
        {
            get
            {
                return _allCoupons;
            }
            set
            {
                _allCoupons = value;
                NotifyPropertyChanged("AllCoupons");
            }
        }

        public ObservableRangeCollection<SELLEZO.Models.MVVMModels.CouponCategory> SavingsCategoryItems
        {
            get
            {
                return _savingsCategoryItems;
            }
            set
            {
                _savingsCategoryItems = value;
                NotifyPropertyChanged("SavingsCategoryItems");
            }
        }

        /// <summary>
        /// Replacing the category list also rebuilds the visible grid through SetCouponCategories,
        /// so the collapsed grid is trimmed to the new list at once.
        /// </summary>
        public ObservableRangeCollection<SELLEZO.Models.MVVMModels.CouponCategory> CouponCategoryItems
        {
            get
            {
                return _couponCategoryItems;
            }
            set
            {
                _couponCategoryItems = value;
                NotifyPropertyChanged("CouponCategoryItems");

                SetCouponCategories();
            }
        }
        #endregion

        #region Commands and Property


        // smart shopping list
        public ShoppingListDisplay ShoppingList
        {
            get
            {
                return shoppingList;
            }
            set
            {
                SetProperty(ref shoppingList, value);
            }
        }

        public bool IsWalletSheetVisible
        {
            get { return isWalletSheetVisible; }
            set { SetProperty(ref isWalletSheetVisible, value); }
        }

        /// <summary>
        /// iOS uses the brand colour for the store details border; other platforms use the brand
        /// white colour.
        /// </summary>
        public string StoreDetailsBorderColor
        {
            get
            {
                if (Device.RuntimePlatform == Device.iOS)
                {
                    return BrandColor;
                }
                return BrandWhiteColor;
            }
        }

        /// <summary>
        /// Banner text, the localized flyer label and the street address; the StreetAddress1 setter
        /// raises change for it.
        /// </summary>
        public string StreetAddress
        {
            get
            {
                return BannerText + TranslateExtension.ProvideValue("WeeklyAdBannerView3WeeklyAdFlyerTitleLabel") + StreetAddress1;
            }
        }


        public ICommand GetWeeklyAdsCommand { private set; get; }

        public ICommand SelectStorePage { private set; get; }

        public ICommand ShowStoreDetailsCommand { private set; get; }

        public bool StoreSelected
        {
            get { return _storeSelected; }
            set
            {
                SetProperty(ref _storeSelected, value);
            }
        }

        public string StoreLabel
        {
            get { return _storeLabel;  }
            set
            {
                SetProperty(ref _storeLabel, value);
            }
        }

        public string UsersStoreAddress
        {
            get { return _usersStoreAddress; }
            set
            {
                SetProperty(ref _usersStoreAddress, value);
            }
        }
        #endregion


        public ICommand ExpandCategoriesCommand { private set; get; }

        // All Coupons
        public ICommand LoadCouponCommand { private set; get; }

        // Details
        public ICommand BackCommand { private set; get; }

        public ICommand DetailsCommand { private set; get; }

        public ICommand CloseDetailPageCommand { private set; get; }

        // All Coupons
        public ICommand ViewAllCouponsCommand { private set; get; }

        public ICommand HelpCommand { private set; get; }

        public ICommand SeeAllCommand { private set; get; }
        public INavigation Navigation { set; get; }

        public ICommand PullToRefreshCommand { private set; get; }

        public ICommand LoadMoreCouponsCommand { private set; get; }

        public ICommand CloseTutorialModal { set; get; }

        // Change WalletSheet state when Swiped
        public ICommand OnSwipedCommand { set; get; }

        public ICommand ScanCommand { set; get; }

        /// <summary>
        /// Each read of these command properties returns a new Command instance wrapping the same
        /// method.
        /// </summary>
        public ICommand WeeklyAdCommand
        {
            get { return new Command(ShowWeeklyAds); }
        }

        public ICommand StoreNumberCallCommand
        {
            get { return new Command(CallStoreNumber); }
        }

        public ICommand GetDirectionsCommand
        {
            get { return new Command(GetDirectionsToStore); }
        }

        public ICommand ChangeStoreCommand
        {
            get { return new Command(async () => await ExecuteSelectStoreCommand()); }
        }

        public bool ShowPhoneNumberDialer
        {
            get { return showPhoneNumberDialer; }
            set { SetProperty(ref showPhoneNumberDialer, value); }
        }
        public string Address
        {
            get { return address; }
            set { SetProperty(ref address, value); }
        }
        public string StoreId
        {
            get { return storeid; }
            set { SetProperty(ref storeid, value); }
        }
        public string StorePhoneNumber
        {
            get { return storePhoneNumber; }
            set { SetProperty(ref storePhoneNumber, value); }
        }
        public string StoreDepartmentList
        {
            get { return storeDepartmentList; }
            set { SetProperty(ref storeDepartmentList, value); }
        }
        /// <summary>
        /// Also raises StreetAddress, which is derived from this value.
        /// </summary>
        public string StreetAddress1
        {
            get { return streetAddress1; }
            set
            {
                SetProperty(ref streetAddress1, value);
                NotifyPropertyChanged("StreetAddress");
            }
        }
        public string WorkingHours
        {
            get { return workingHours; }
            set { SetProperty(ref workingHours, value); }
        }

        public bool ShowStoreDetails
        {
            get { return _showStoreDetails; }
            set
            {
                _showStoreDetails = value;
                NotifyPropertyChanged("ShowStoreDetails");
            }
        }

        /// <summary>
        /// Commands are created before any data is loaded, so bindings can attach to them even if
        /// loading fails. The store fields are read first, then InitSavingsPage starts the coupon
        /// load, then connectivity and messaging handlers are attached. Any exception in these
        /// steps is logged with a localized message and construction still completes.
        /// </summary>
        public SavingsPageViewModel(INavigation navigation)
        {
            try
            {
                HelpAnalyticsString = "savings_help";
                Navigation = navigation;

                GetWeeklyAdsCommand = new Command(ExecuteGetWeeklyAdsCommand);
                HelpCommand = new Command(ExecuteHelpCommand);

                SelectStorePage = new Command<string>(async (page) => await ExecuteSelectStoreCommandAsync(page));
                ShowStoreDetailsCommand = new Command<string>((page) => ExecuteShowStoreDetailsCommandAsync(page));

                ExpandCategoriesCommand = new Command(ExecuteExpandCategoriesCommand);

                LoadCouponCommand = new Command<SELLEZO.Models.Coupons.OffersItem>(async (SELLEZO.Models.Coupons.OffersItem coupon) => await ExecuteLoadCouponCommand(coupon));

                // All Coupons View
                DetailsCommand = new Command<SELLEZO.Models.Coupons.OffersItem>(ExecuteDetailsCommand);

                BackCommand = new Command(ExecuteBackCommand);

                CloseDetailPageCommand = new Command(ExecuteCloseDetailPageCommand);

                // The view-all handler runs on a thread-pool thread through Task.Run rather than
                // on the caller's thread.
                ViewAllCouponsCommand = new Command<string>(async (string c) => await Task.Run(() => ExecuteViewAllCouponsCommand(c)));

                PullToRefreshCommand = new Command(ExecutePullToRefreshCommand);

                LoadMoreCouponsCommand = new Command(ExecuteLoadMoreCouponsCommand);

                ScanCommand = new Command(async () => await ExecuteScanCommand());

                // The command argument names the button that closed the tutorial; only
                // "StartSaving" also turns the tutorial off for good.
                CloseTutorialModal = new Command<string>((x) => CloseTutorialModalClicked(x));

                IsAnimation = false;

                IsRefreshing = false;

                ShowStoreDetails = false;

                // See all
                SeeAllCommand = new Command(() => WalletSheet.ExecuteClippedSavingsCommand("Open").ConfigureAwait(false));

                // Reads the stored store address so StoreSelected and the store label are set
                // before the weekly ad view model is built.
                UpdateStoreDetails();

                // Init Service
                InitSavingsPage();

                // Handling connectivity change.
                Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;

                RegisterMessagingCenter();
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, TranslateExtension.ProvideValue("HomePageErrorMessage8"), "Error loading savings page", "", ".ctor", true);
            }
        }

        /// <summary>
        /// Each subscription is preceded by an Unsubscribe for the same message and subscriber, so
        /// calling this again replaces handlers instead of adding a second copy.
        /// </summary>
        private void RegisterMessagingCenter()
        {
            MessagingCenter.Unsubscribe<string>(this, "UpdatedWebsiteStoreAddress");
            // The payload string is not read; the flyer title is raised again only when a store
            // address is stored.
            MessagingCenter.Subscribe<string>(this, "UpdatedWebsiteStoreAddress", (address) => {
                if (!string.IsNullOrEmpty(ApplicationSettings.WD_Address))
                {
                    WeeklyAdFlyerTitle = ApplicationSettings.WD_Address;
                    NotifyPropertyChanged("WeeklyAdFlyerTitle");
                }
            });

            MessagingCenter.Unsubscribe<string>(this, "UpdateClippedSavings");
            // Refreshes the bar from cached values, without a server call or a wallet sheet
            // update. The tiles are rebuilt only after a clip has set UpdateSavings.
            MessagingCenter.Subscribe<string>(this, "UpdateClippedSavings", async (sender) => {
                ManageSavingsBar(false,false);
                if (UpdateSavings)
                {
                    await RefreshRecommendedCoupons();
                }
            });

            MessagingCenter.Unsubscribe<string>(this, "HideShowWalletSheet");
            MessagingCenter.Subscribe<string>(this, "HideShowWalletSheet", (sender) =>
            {
                // Text equal to "true" in any letter case shows the sheet, any other text hides
                // it, and a null payload leaves it as it is.
                if (sender != null)
                    IsWalletSheetVisible = sender.ToLower() == "true";
            });
            MessagingCenter.Unsubscribe<string>(this, "UpdateAlcoholStatus");
            MessagingCenter.Subscribe<string>(this, "UpdateAlcoholStatus", async (sender) =>
            {
                // A change in this status reloads the whole coupon catalogue from the first page.
                await InitEagleEye().ConfigureAwait(false);
            });
        }

        #region Command Implementions

        // All Coupons - Details Button
        private async void ExecuteDetailsCommand(SELLEZO.Models.Coupons.OffersItem coupon)
        {
            // The chosen coupon becomes CurrentCoupon before the popup opens, so the detail view
            // and later commands can use it.
            CurrentCoupon = coupon;

            CouponDealDisplay details = new CouponDealDisplay
            {
                CouponID = coupon.Coupon.CouponID,
                Title = coupon.Coupon.DigitalSavingsValue,
                Description = coupon.Coupon.CouponDescription,
                ExpiryDate = coupon.Coupon.CouponEndDate, // this is converted to string on presentation
                Disclaimer = coupon.Coupon.CouponDisclaimer,
                ImageUrl = coupon.Coupon.CouponImageApp,
                Type = coupon.OfferType,
                IsCouponDealActive = coupon.IsLoaded,
                Coupon = coupon,
                ItemUPCInc = coupon.Coupon.ItemUPCInc,
                CouponMinimumProductSpend = coupon.Coupon.CouponMinimumProductSpend,
                CouponMinimumQuantity =  coupon.Coupon.CouponMinimumQuantity
            };

          // The button state is set only after the push completes, from the coupon's clipped flag.
          await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(new SELLEZO.Views.SmartShoppingList.CouponAndDealsDetailsView(this, details));
          IsActiveCouponButton = coupon.IsLoaded;
        }

        // All Coupons - Close Details
        private void ExecuteCloseDetailPageCommand()
        {
            if (IsDetailsView_Visible)
            {
                IsDetailsView_Visible = false;
            }
        }

        /// <summary>
        /// Back is consumed by the first layer found, in this order: the tutorial, an expanded
        /// wallet sheet, the coupons view, then the weekly ad levels.
        /// </summary>
        private void ExecuteBackCommand()
        {
            if (ShowDigitalCouponsTutorial)
            {
                ShowDigitalCouponsTutorial = false;
            }
            else if (WalletSheet.IsExpanded)
            {
                WalletSheet.OnBackButtonPressed();
            }
            else 
            {
                if (IsCouponsView_Visible)
                {
                    IsCouponsView_Visible = false;
                }
                else if (IsWeeklyAdView_Visible)
                {
                    // Crawl back up if more than 1 view is visible
                    if (ShowStoreDetails)
                    {
                        ShowStoreDetails = false;
                    }
                    else if (WeeklyAd.IsFlyersListVisible)
                    {
                        IsWeeklyAdView_Visible = false;
                        // When the weekly ad was opened from another screen, the matching tab is
                        // requested and the origin is cleared so a later back press does not
                        // repeat it. Home and the deal-of-the-week origin both send
                        // "View_HomeTab", differing only in the bool payload.
                        if (!string.IsNullOrEmpty(WeeklyAdFrom))
                        {
                            if (WeeklyAdFrom.Equals(SELLEZO.Settings.WeeklyAdFrom.HomePage.ToString()))
                            {
                                WeeklyAdFrom = string.Empty;
                                try
                                {

                                    MessagingCenter.Send<BaseViewModel, bool>(this, "View_HomeTab", false);
                                 }
                                catch (Exception ex)
                                {
                                    ErrorHelper.LoggingError(ex);
                                }
                            }
                            else if (WeeklyAdFrom.Equals(SELLEZO.Settings.WeeklyAdFrom.DOTW.ToString()))
                            {
                                WeeklyAdFrom = string.Empty;
                                try
                                {
                                    MessagingCenter.Send<BaseViewModel, bool>(this, "View_HomeTab", true);
                                }
                                catch (Exception ex)
                                {
                                    ErrorHelper.LoggingError(ex);
                                }
                            }
                            else if (WeeklyAdFrom.Equals("SSLListDetailViewModel"))
                            {
                                WeeklyAdFrom = string.Empty;
                                try
                                {
                                    MessagingCenter.Send<BaseViewModel>(this, "View_ListTab");
                                }
                                catch (Exception ex)
                                {
                                    ErrorHelper.LoggingError(ex);
                                }
                            }
                        }
                    }
                    else
                    {
                        // From an item detail, the flyer list and ad view are made visible again
                        // and the detail is hidden.
                        WeeklyAd.IsFlyersListVisible = true;
                        WeeklyAd.IsWeeklyAdViewVisible = true;

                        WeeklyAd.IsAdViewItemDetail_Visible = false;
                    }
                }
            }
        }

        // Smart Shopping List
        private async Task ExecuteScanCommand()
        {
            // SetClicked and ClickDone bracket the command under the key "ExecuteScanCommand", and
            // a true result from SetClicked ends the call at once; the finally block releases the
            // key on every exit path.
            if (elm.SetClicked("ExecuteScanCommand")) return;

            try
            {
                // With no store chosen the user is sent to pick a location instead of scanning.
                // The scanner is not opened a second time if one is already on the popup stack.
                if (string.IsNullOrEmpty(ApplicationSettings.WD_Address))
                {
                    await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(new SELLEZO.Views.SmartShoppingList.SSLSelectLocationWarning(SELLEZO.Enums.ChangeStoreFrom.SavingsScan), false);
                }
                else if (!Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Any(p => p is SELLEZO.Views.SmartShoppingList.SSLUPCScannerView))
                {
                    var camera = await Permissions.CheckStatusAsync<Permissions.Camera>();
                    // Camera access is checked and, if needed, requested once; a refusal returns
                    // without opening the scanner and without sending the analytics event.
                    if (camera != PermissionStatus.Granted)
                    {
                        camera = await Permissions.RequestAsync<Permissions.Camera>();
                        if (camera != PermissionStatus.Granted)
                        {
                            return;
                        }
                    }
                    ISSLCachingService sslCachingService = DependencyService.Get<ISSLCachingService>();
                    // The most recently modified shopping list is loaded through the caching
                    // service and stored in the backing field, so no change notification is raised
                    // for ShoppingList.
                    ShoppingList latestShoppingList = await SSLHelperInstance.LoadLatestModifiedShoppingListAsync(sslCachingService);
                    shoppingList = new ShoppingListDisplay(latestShoppingList);

                    await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(new SELLEZO.Views.SmartShoppingList.SSLUPCScannerView(shoppingList,"Savings"), false);
                }

                // Reached when the location warning was shown, when the scanner opened, and when a
                // scanner was already open.
                FirebaseEventHelper.SendAnalytics(FirebaseEvent.savings_scan);
            }
            catch (Exception ex)
            {
                Helpers.ErrorHelper.LoggingError(ex);
            }
            finally
            {
                elm.ClickDone("ExecuteScanCommand");
            }
        }

        /// <summary>
        /// The tutorial is always hidden. It is turned off permanently only for "StartSaving" while
        /// the setting is still enabled, which also resets the tab icon and saves the choice to the
        /// customer profile.
        /// </summary>
        private async void CloseTutorialModalClicked(string x)
        {
            ShowDigitalCouponsTutorial = false;
            if (x == "StartSaving" && ApplicationSettings.SavingsTutorialEnabled)
            {
                ApplicationSettings.SavingsTutorialEnabled = false;
                try
                {
                    if (Application.Current.MainPage != null)
                    {
                        ((MainPage)Application.Current.MainPage).SetIcon(TranslateExtension.ProvideValue("MainPage2SavingsTab"));
                    }

                    AccountSettingsServices httpServices = new AccountSettingsServices();

                    // The profile update sends the flag as false with the member id, the source
                    // "mobile" and the local time as text.
                    var parameters = new Dictionary<string, object>()
            {
                {"SavingsTutorialEnabled", false},
                {"MemberId", CustomerInfoHelper.Instance.GetCustomerMemberId()},
                {"LastUpdateSource", "mobile"},
                {"LastUpdateDate", DateTime.Now.ToString()}
            };
                    var response = await httpServices.SaveMobileCustomerInfo(parameters);

                    // The local copy of the flag is taken from the server's returned customer only
                    // on a successful response.
                    if (response != null && response.IsSuccess)
                    {
                        AppInfoHelper.Instance.SaveSavingsTutorial(response.Customer.SavingsTutorialEnabled);
                    }
                }
                catch (Exception ex)
                {
                    ErrorHelper.LoggingError(ex, "Error in closing savings tutorial.", "Error in closing savings tutorial.");
                }
            }
        }

        private void ExecuteGetWeeklyAdsCommand()
        {
            // Tracking failures are logged and do not stop the navigation below.
            try
            {
                DeepLinkHelper.TrackBranchEvent(BranchEventTypes.ViewAd);
                FirebaseEventHelper.SendAnalytics(FirebaseEvent.savings_nav_weekly);
            }
            catch (Exception ex)
            {
                Helpers.ErrorHelper.LoggingError(ex);
            }

            // The weekly ad opens only when a store is stored; otherwise only the events are sent.
            if (StoreSelected) IsWeeklyAdView_Visible = true;
        }

        /// <summary>
        /// Toggles the store details panel on and off.
        /// </summary>
        public void ExecuteShowStoreDetailsCommandAsync(string page)
        {
            ShowStoreDetails = !ShowStoreDetails;
        }

        /// <summary>
        /// The store picker opens only if one is not already on the modal stack. The change-store
        /// origin tells the picker whether a first store is being set or an existing one changed.
        /// </summary>
        public async Task ExecuteSelectStoreCommandAsync(string page)
        {
            
            try
            {
                // check if page is already open

                if (!(Application.Current.MainPage.Navigation.ModalStack.Any(p => p is SelectStorePage)))
                {
                    if (string.IsNullOrEmpty(ApplicationSettings.WD_Address))
                    {
                        HTTPStrings.ChangeStore = ChangeStoreFrom.SavingsNewStore;
                    }
                    else
                    {
                        HTTPStrings.ChangeStore = ChangeStoreFrom.WeeklyAd;
                    }
                    // Marks that the location service page is open before the picker is pushed.
                    ApplicationSettings.IslocationservicePage = true;
                    await Application.Current.MainPage.Navigation.PushModalAsync(new SelectStorePage(true));
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex);
            }
        }

        // All Coupons
        private async Task ExecuteLoadCouponCommand(SELLEZO.Models.Coupons.OffersItem coupon)
        {
            // The coupon is marked clipped before the request, so the button updates at once.
            // Being offline, a null response or an exception sets IsLoaded back to false. Only the
            // offline and null-response paths also reset IsActiveCouponButton.
            coupon.IsLoaded = true;
            IsActiveCouponButton = true;

            try
            {
                if (!ConnectivityHelper.DoIHaveInternet())
                {
                    ConnectivityHelper.DisplayToast(TranslateExtension.ProvideValue("InternetOfflineMessage"));
                    coupon.IsLoaded = false;
                    IsActiveCouponButton = false;
                    return;
                }

                var response = await SavingsHelper.ActivateOffer(coupon);

                // A non-null response counts as success.
                if (response != null)
                {
                    // Makes the next "UpdateClippedSavings" message rebuild the tiles, so the
                    // clipped coupon leaves them.
                    UpdateSavings = true;
                    if (App.Current.MainPage != null && App.Current.MainPage is MainPage)
                    {
                        ((MainPage)App.Current.MainPage).UpdateWalletSheetClippedSavings();
                    }
                    AppLogging.SuccessToast(TranslateExtension.ProvideValue("CouponsViewToastMessage1"));
                    // Refreshes the bar from SavingsHelper's current values without calling the
                    // savings API.
                    ManageSavingsBar(false);
                    DeepLinkHelper.TrackBranchEvent(BranchEventTypes.CouponActivation, coupon.Coupon.CouponID);
                    // The review request is started and not awaited.
                    StoreReviewHelper.RequestReview().ConfigureAwait(false);
                    FirebaseEventHelper.SendAnalytics(FirebaseEvent.savings_couponclipped);
                }
                else
                {
                    coupon.IsLoaded = false;
                    IsActiveCouponButton = false;
                    AppLogging.FailureToast(TranslateExtension.ProvideValue("SavingsPageErrorMessage4"));
                }
            }
            catch (Exception ex)
            {
                coupon.IsLoaded = false;
                ErrorHelper.LoggingError(ex,"Error loading coupon", "Error loading coupons");
                AppLogging.FailureToast(TranslateExtension.ProvideValue("SavingsPageErrorMessage4"));
            }
        }

        public async void ExecuteHelpCommand()
        {
            // Only one help popup is opened at a time; the store details panel is closed before it
            // appears.
            if (!Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Any(p => p is SELLEZO.Views.Help.HelpView))
            {
                ShowStoreDetails = false;
                await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(new SELLEZO.Views.Help.HelpView("Savings"));
            }
        }

        // ExpandGrid Button
        public void ExecuteExpandCategoriesCommand()
        {
            // Flips the grid between the two-row and full views; SetCouponCategories then replaces
            // the grid items.
            IsCategoriesExpanded = !IsCategoriesExpanded;

            SetCouponCategories();
        }

        // See All Button
        private void ExecuteViewAllCouponsCommand(string category = "All")
        {
            try
            {
                IsCouponsView_Visible = true;
                // The busy flag is cleared both after the work and in the finally block, so an
                // exception cannot leave the page busy.
                IsSavingsPageBusy = true;
                if (Coupons == null)
                {
                    Coupons = new AllCouponsViewModel(this);
                    NotifyPropertyChanged("Coupons");
                }
                else
                {
                    Coupons.CouponCategoriesSelectedItem = Coupons.CouponCategoryItems.FirstOrDefault(x => x.Title.ToUpper().Trim() == category.ToUpper().Trim());
                }
                IsSavingsPageBusy = false;
                IsNavigatedFromPromo = true;
                FirebaseEventHelper.SendAnalytics(FirebaseEvent.savings_nav_coupons);
            }
            catch (Exception ex)
            {
                Helpers.ErrorHelper.LoggingError(ex,TranslateExtension.ProvideValue("HomePageErrorMessage5"),"Error selecting coupons category", "", "ExecuteViewAllCouponsCommand", true);
            }
            finally
            {
                IsSavingsPageBusy = false;
            }
        }

        // Coupons Pull to Refresh Button
        private async void ExecutePullToRefreshCommand()
        {
            Coupons.IsCouponsRefreshing = true;
            _isLazyLoadingComplete = false;
            _lazyLoadIndex = 0;
            await GetAllCoupons(true);
        }

        // Coupons Load More Button
        private async void ExecuteLoadMoreCouponsCommand()
        {
            if (!_isLazyLoadingComplete)
            {
                _lazyLoadIndex++;
                Coupons.IsMoreCouponLoading = true;
                await GetAllCoupons(false);
            }
        }


        /// <summary>
        /// On getting internet access back the whole savings page is initialized again, including
        /// new coupons and weekly ad view models.
        /// </summary>
        private void Connectivity_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            if (e.NetworkAccess == NetworkAccess.Internet)
            {
                InitSavingsPage();
            }
        }

        /// <summary>
        /// Called when the chosen store changes. Store details are copied from the home page first,
        /// the store flags and labels are recomputed, then the flyer title is raised and the weekly
        /// ad reloads for the new store. WeeklyAd must already exist, which InitSavingsPage
        /// ensures.
        /// </summary>
        public void RefreshOnStoreChange()
        {
            LoadStoreLocatorInfoFromHomePage();
            UpdateStoreDetails();
            if (!string.IsNullOrEmpty(ApplicationSettings.WD_Address))
            {
                WeeklyAdFlyerTitle = ApplicationSettings.WD_Address;
                NotifyPropertyChanged("WeeklyAdFlyerTitle");
            }

            WeeklyAd.InitWeeklyAd();
            NotifyPropertyChanged("WeeklyAd");
        }


        /// <summary>
        /// A null or empty stored address means no store is selected, which also picks the "set
        /// store" label instead of "change store".
        /// </summary>
        private void UpdateStoreDetails()
        {
            UsersStoreAddress = ApplicationSettings.WD_Address;

            StoreSelected = !string.IsNullOrEmpty(ApplicationSettings.WD_Address);

            StoreLabel = string.IsNullOrEmpty(ApplicationSettings.WD_Address) ?
                TranslateExtension.ProvideValue("WeeklyAdBannerView2SetStoreLabel") :
                TranslateExtension.ProvideValue("WeeklyAdBannerView2ChangeStoreLabel") ;
        }


        // Savings Page
        // New backend implementation
        private void InitSavingsPage()
        {
            try
            {
                SetCouponCategories();

                Coupons = new AllCouponsViewModel(this);

                InitEagleEye().ConfigureAwait(false);

                WeeklyAd = new WeeklyAdViewModel(this);

                NotifyPropertyChanged("WeeklyAd");

                ManageSavingsBar(true);

                // The "ViewCoupons_Savings" subscription is replaced on each run; the message
                // argument is the category to open in the coupons view.
                MessagingCenter.Unsubscribe<MainPage, string>(this, "ViewCoupons_Savings");

                MessagingCenter.Subscribe<MainPage, string>(this, "ViewCoupons_Savings", (sender, arg) =>
                {
                    ExecuteViewAllCouponsCommand(arg);
                });

            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, TranslateExtension.ProvideValue("SavingsPageErrorMessage5"), "Error initializing savings page", "", "InitSavingsPage", true);
            }
        }

        // All Coupons implementation of InitialiseSavingsPage
        public async Task InitEagleEye()
        {
            try
            {
                // Clears IsInitComplete and starts from new empty collections, so bound lists are
                // replaced rather than appended to. Paging restarts, so the first page is loaded.
                SavingsHelper.IsInitComplete = false;
                _lazyLoadIndex = 0;
                _isLazyLoadingComplete = false;

                RecommendedCoupons = new ObservableRangeCollection<SELLEZO.Models.Coupons.OffersItem>();
                AllCoupons = new ObservableRangeCollection<SELLEZO.Models.Coupons.OffersItem>();
                SavingsPageCoupons = new ObservableRangeCollection<SELLEZO.Models.Coupons.OffersItem>();

                // Only one task is passed to WhenAll, so this waits for the first page load.
                var getAllCoupons = GetAllCoupons(false);
                await Task.WhenAll(getAllCoupons);

                NotifyPropertyChanged("Coupons");

                // Builds the four tiles and the savings bar from the lists just loaded; the call
                // is started without awaiting.
                RefreshRecommendedCoupons();
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, TranslateExtension.ProvideValue("SavingsPageErrorMessage5"), "Error Initiating coupons", "", "InitEagleEye", true);
            }
        }

        /// <summary>
        /// Assigns the selected category to itself, so the property setter of the coupons view
        /// model runs again over the updated lists.
        /// </summary>
        private void RefreshAllCoupons()
        {
            if (Coupons != null)
            {
                Coupons.CouponCategoriesSelectedItem = Coupons.CouponCategoriesSelectedItem;
            }
        }

        // Get and expire reuse coupons
        private async Task GetAllReuseCoupons()
        {
            try
            {
                var clippedCoupons = await ClippedSavingsModelDatabase.GetAllClippedSavingsAsync();

                if (clippedCoupons != null && clippedCoupons.Count > 0)
                {
                    var notClippedCoupons = clippedCoupons.Where(x => x.IsLoaded == false).ToList();
                    if (notClippedCoupons != null && notClippedCoupons.Count() > 0)
                    {
                        foreach (var coupon in notClippedCoupons)
                        {
                            var couponFound = RecommendedCoupons.FirstOrDefault(x => x.Coupon.CouponID == coupon.CampaignID) ??
                                                AllCoupons.FirstOrDefault(x => x.Coupon.CouponID == coupon.CampaignID);

                            if (couponFound != null)
                            {
                                couponFound.IsLoaded = false;
                                couponFound.Coupon.AccountID = coupon.AccountID;
                            }
                            await ClippedSavingsModelDatabase.DeleteClippedSavingsItem(coupon);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex);
            }
        }

        /// <summary>
        /// Loads one page of up to 100 offers at _lazyLoadIndex for the customer's wallet id.
        /// Offline it shows a toast and returns without changing the lists or paging state. An
        /// empty or missing page marks lazy loading complete; a non-empty page is split, merged,
        /// de-duplicated and shared with Coupons, and categories are rebuilt from it.
        /// </summary>
        private async Task GetAllCoupons(bool isRefresh)
        {
            try
            {
                if (!ConnectivityHelper.DoIHaveInternet())
                {
                    ConnectivityHelper.DisplayToast(TranslateExtension.ProvideValue("InternetOfflineMessage"));
                    return;
                }

                var accountId = CustomerInfoHelper.Instance.GetCustomerWalletId();

                var getAllOfferService = new EagleEyeServices();

                var couponResponse = await getAllOfferService.GetAllOffers(accountId, _lazyLoadIndex, 100);

                if (couponResponse != null && couponResponse.coupons != null && couponResponse.coupons.Count > 0)
                {
                    List<SELLEZO.Models.Coupons.OffersItem> recommendedCouponsList = new List<SELLEZO.Models.Coupons.OffersItem>();
                    List<SELLEZO.Models.Coupons.OffersItem> allCouponsList = new List<SELLEZO.Models.Coupons.OffersItem>();

                    foreach (var coupon in couponResponse.coupons)
                    {
                        // Each offer is turned into a new OffersItem; an offer with both a
                        // RecommendationGuid and a CatalogueGuid is treated as for-you, any other
                        // as a general coupon.
                        var couponItem = SavingsHelper.GetCouponItem(new SELLEZO.Models.Coupons.OffersItem(), coupon);

                        if (coupon?.RecommendationGuid != null && coupon?.CatalogueGuid != null)
                        {
                            couponItem.IsForYou = true;
                            recommendedCouponsList.Add(couponItem);
                        }
                        else
                        {
                            couponItem.IsForYou = false;
                            allCouponsList.Add(couponItem);
                        }
                    }

                    // Keep list of coupons being displayed in mem. on savings tile.
                    DealAndCouponHelper.AddCoupons(couponResponse.coupons);

                    (isRefresh ? (Action)(() =>
                    {
                        // A refresh replaces the current contents with this page; a normal load
                        // appends this page to what earlier pages loaded.
                        AllCoupons.ReplaceRange(new ObservableRangeCollection<SELLEZO.Models.Coupons.OffersItem>(allCouponsList));
                        RecommendedCoupons.ReplaceRange(new ObservableRangeCollection<SELLEZO.Models.Coupons.OffersItem>(recommendedCouponsList));
                    }) : (() =>
                    {
                        AllCoupons.AddRange(new ObservableRangeCollection<SELLEZO.Models.Coupons.OffersItem>(allCouponsList));
                        RecommendedCoupons.AddRange(new ObservableRangeCollection<SELLEZO.Models.Coupons.OffersItem>(recommendedCouponsList));
                    }))();

                    // Remove duplicate coupons with same CouponID.
                    // Keeps the first item for each CouponID in list order, so ids A, B, A become
                    // A, B. Both lists become new collection instances here, and are handed to the
                    // coupons view right after.
                    AllCoupons = new ObservableRangeCollection<SELLEZO.Models.Coupons.OffersItem>(AllCoupons.GroupBy(o => o.Coupon.CouponID)
                                                                                .Select(c => c.First())
                                                                                .ToList());
                    RecommendedCoupons = new ObservableRangeCollection<SELLEZO.Models.Coupons.OffersItem>(RecommendedCoupons.GroupBy(o => o.Coupon.CouponID)
                                                                                .Select(c => c.First())
                                                                                .ToList());
                    // The new de-duplicated instances are handed to the coupons view, so both
                    // views work on the same collections.
                    Coupons.AllCouponsItems = AllCoupons;
                    Coupons.RecommendedCouponsItems = RecommendedCoupons;
                    NotifyPropertyChanged("Coupons");

                 
                    // A first load with no selection selects a new "All" category so the coupons
                    // view has a filter.
                    if (Coupons!=null && Coupons.CouponCategoriesSelectedItem == null)
                    {
                        Coupons.CouponCategoriesSelectedItem = new Models.Category() { IsSelected = true, Title = "All" };
                    }
                   
                    // Get all Categories from All coupons and save it to everywhere
                    GetAllCategoriesAsync(AllCoupons);

                    FirebaseEventHelper.SendAnalytics(FirebaseEvent.savings_Loadcoupons);


                  
                }
                else
                {
                    _isLazyLoadingComplete = true;
                }


                // Pending promos are handled only while the coupons view is open.
                if (IsCouponsView_Visible)
                {
                    Coupons.ManagePromosAsync().ConfigureAwait(false);
                }
            }
            catch (Exception ex)
            {
                Helpers.ErrorHelper.LoggingError(ex, TranslateExtension.ProvideValue("SavingsPageErrorMessage9"), "Error Getting All coupons.", "", "GetAllCoupons", true);
            }
            finally
            {
                // Both loading indicators of the coupons view are cleared on every exit path,
                // including offline and errors.
                if (Coupons != null)
                {
                    Coupons.IsCouponsRefreshing = false;
                    Coupons.IsMoreCouponLoading = false;
                }
            }
        }

        /// <summary>
        /// Rebuilds the category grid and the coupons view's category filter from the coupons'
        /// groups, and stores the names locally. For groups "Produce", null, "Dairy", "Produce" the
        /// grid becomes "Picked for you", "Dairy", "Produce"; the filter becomes "All" followed by
        /// those three; the database gets "Dairy" and "Produce".
        /// </summary>
        private async Task GetAllCategoriesAsync(ObservableRangeCollection<SELLEZO.Models.Coupons.OffersItem> offersItems)
        {
            try
            {
                List<SELLEZO.Models.MVVMModels.CouponCategory> couponsCategoryList = new List<SELLEZO.Models.MVVMModels.CouponCategory>();
                List<CouponCategoryModel> categoryModel = new List<CouponCategoryModel>();

                // Holds each distinct JALVIRIODigitalGroup once, including a null or empty one if
                // present. The loop skips those, so only named groups reach the grid and the
                // database.
                AllCategories = offersItems.Select(c => c.Coupon.JALVIRIODigitalGroup).Distinct().ToList();

                List<SELLEZO.Models.MVVMModels.CouponCategory> allitems = new List<SELLEZO.Models.MVVMModels.CouponCategory>();

                foreach (var item in AllCategories)
                {
                    if (!string.IsNullOrEmpty(item))
                    {
                        allitems.Add(new SELLEZO.Models.MVVMModels.CouponCategory
                        {
                            CategoryName = item,
                            CategoryImage = SavingsHelper.GetCouponImage(item)
                        });

                        // Save it to Local DB
                        categoryModel.Add(new CouponCategoryModel
                        {
                            Name = item
                        });
                    }
                }

                // Named groups are sorted by name before "Picked for you" is put first, so that
                // entry always leads the grid.
                allitems = allitems.OrderBy(c => c.CategoryName).ToList();

                allitems.Insert(0, new SELLEZO.Models.MVVMModels.CouponCategory
                {
                    CategoryName = "Picked for you",
                    CategoryImage = SavingsHelper.GetCouponImage("Pickedforyou")
                });

                // Assigning through the property also runs SetCouponCategories, so the visible
                // grid updates here.
                CouponCategoryItems = new ObservableRangeCollection<SELLEZO.Models.MVVMModels.CouponCategory>(allitems);

                if (Coupons != null)
                {
                    List<SELLEZO.Models.Category> list = new List<SELLEZO.Models.Category>();
                    // Create categories with All first
                    list.Add(new SELLEZO.Models.Category { Title = "All", IsSelected = false });

                    foreach(var item in CouponCategoryItems)
                    {
                        list.Add(new SELLEZO.Models.Category { Title = item.CategoryName, IsSelected = false });
                    }
                    Coupons.CouponCategoryItems = new ObservableRangeCollection<SELLEZO.Models.Category>(list);


                    // With no earlier selection the first entry, "All", is selected; otherwise the
                    // entry with the same title, ignoring case, is selected from the new list so
                    // the selection stays on the new objects.
                    if (Coupons.CouponCategoriesSelectedItem == null)
                    {
                        Coupons.CouponCategoriesSelectedItem = Coupons.CouponCategoryItems.ElementAt(0);
                    }
                    else
                    {
                        Coupons.CouponCategoriesSelectedItem = Coupons.CouponCategoryItems.First(c => c.Title.ToUpper() == Coupons.CouponCategoriesSelectedItem.Title.ToUpper());
                    }
                }

         
             
                // Only named groups are saved, sorted by name; the "Picked for you" entry is not
                // stored.
                await CouponCategoryModelDatabase.RefreshCouponCategoryItems(categoryModel.OrderBy(c => c.Name).ToList());

            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex);
            }
        }

        // Setting Coupon Categories based on Screen Width and IsCategoriesExpanded flag.
        private void SetCouponCategories()
        {
            try
            {
                int screenWidth = (int)(DeviceDisplay.MainDisplayInfo.Width / DeviceDisplay.MainDisplayInfo.Density);
                int numberOfCategories = (screenWidth - 60) / 79;

                // No. of categories in first row times 2 for 2 rows.
                if (!IsCategoriesExpanded)
                {
                    SavingsCategoryItems.ReplaceRange(CouponCategoryItems.Take(2 * numberOfCategories));
                }
                else
                {
                    SavingsCategoryItems.ReplaceRange(CouponCategoryItems);
                }
            }
            catch (Exception ex)
            {
                Helpers.ErrorHelper.LoggingError(ex);
            }
        }
        /// <summary>
        /// Flags the location service page as open and announces the directions request before
        /// pushing the map popup for the stored address and postcode, joined as "address, zip". On
        /// failure the error is tracked with the customer's member and CRC ids and a toast is
        /// shown.
        /// </summary>
        private async void GetDirectionsToStore()
        {
            try
            {

                ApplicationSettings.IsLocationServicePageOpen = true;


                MessagingCenter.Send<BaseViewModel, string>(this, "View_Store_Directions", "SavingsPageViewModel");


                var newAddress = ApplicationSettings.WD_Address + ", " + ApplicationSettings.WD_Zip;
                ShowPhoneNumberDialer = true;
                HTTPStrings.MapDirectionsNativeAlert = true;

                await PopupNavigation.Instance.PushAsync(new SELLEZO.Views.Store.GetDirectionsNativeMapping(newAddress));

                FirebaseEventHelper.SendAnalytics(FirebaseEvent.SeeStoreDetails_GetDirectionsButton);
            }
            catch (Exception ex)
            {
                var propertyValue = new Dictionary<string, string>()
                {
                    { "ExceptionLocation", "SeeStoreDetailsViewModel.cs" },
                    { "Method", "ExecuteGetDirectionsCommand()" },
                    { "Parameters", $"MemberId: {CustomerInfoHelper.Instance.GetCustomerMemberId()}, " +
                                    $"CrcId: {CustomerInfoHelper.Instance.GetCustomerCRCNumber()} " }
                };

                AppLogging.TrackErrorAndAlertUser(ErrorType.Error, "Error in executing Get Directions", ex, propertyValue, MessageType.None, "Error in Executing Get Directions");

                ConnectivityHelper.DisplayToast("Failed to get Map Directions. Please try again.");
            }
        }

        /// <summary>
        /// Opens the phone dialer popup for the stored store number, flagged as coming from the
        /// list detail, after recording the tap.
        /// </summary>
        private async void CallStoreNumber()
        {
            ShowPhoneNumberDialer = true;
            FirebaseEventHelper.SendAnalytics(FirebaseEvent.SeeStoreDetails_StorePhNumberClicked);
            HTTPStrings.PhoneNumberDeviceDialerAlert = true;

            await PopupNavigation.Instance.PushAsync(new SELLEZO.Views.Profile.PhoneNumberDeviceDialer(StorePhoneNumber)
            {
                IsFromListDetail = true
            });
        }

        /// <summary>
        /// Selecting the weekly ad from the store panel only closes the panel.
        /// </summary>
        private void ShowWeeklyAds()
        {
            ShowStoreDetails = false;
        }

        /// <summary>
        /// Opens the store picker for a store change from the weekly ad; the SetClicked guard
        /// prevents a second picker while one push is in progress.
        /// </summary>
        public async Task ExecuteSelectStoreCommand()
        {
            if (elm.SetClicked("ExecuteSelectStoreCommand")) return;
           
            try
            {
                HTTPStrings.ChangeStore = ChangeStoreFrom.WeeklyAd;
                ApplicationSettings.IslocationservicePage = true;
                await Application.Current.MainPage.Navigation.PushModalAsync(new SelectStorePage(false));
            }
            catch (Exception ex)
            {
                Helpers.ErrorHelper.LoggingError(ex);
            }
            finally
            {
                elm.ClickDone("ExecuteSelectStoreCommand");
            }
        }

        // Public methods

        // Managing TotalSavings, Clipped Savings..
        public async void ManageSavingsBar(bool initAPI = false, bool updateWallet = false)
        {
            try
            {
                if (initAPI)
                {
                    await SavingsHelper.InitSavingsBar();
                }
                TotalSavingsAmount = "  =  " + SavingsHelper.GetDisplaySavingsAmount();
                TotalSavingsCount = SavingsHelper.TOTAL_CLIPPED_ITEM_COUNT.ToString() + TranslateExtension.ProvideValue("MyClippedSavingsBannerView2TotalSavingsCountLabel");
                ShowClippedSavings = SavingsHelper.ShowSavingsBar();

                // If coupons are being loaded, set the property as well
                if (Coupons != null)
                {
                    Coupons.TotalSavingsAmount = TotalSavingsAmount;
                    Coupons.TotalSavingsCount = TotalSavingsCount;
                    Coupons.ShowClippedSavings = ShowClippedSavings;
                }

                if (Application.Current.MainPage != null && Application.Current.MainPage is MainPage && updateWallet)
                {
                    ((MainPage)Application.Current.MainPage).UpdateWalletSheetClippedSavings();
                }
                
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, "Error in updating clipped savings.", "Error in updating clipped savings.");
            }
        }

        // All Coupons Implementation Replicated here to refresh current instance of Recommended Coupons (Savings Page).
        public async Task RefreshRecommendedCoupons()
        {
            try
            {
                await GetAllReuseCoupons();

                SavingsPageCoupons.ReplaceRange(RecommendedCoupons
                                                    .Where(x => x.IsLoaded == false)
                                                    .OrderBy(x => x.Coupon.CouponWeight)
                                                    .Take(4));

                if (SavingsPageCoupons.Count < 4)
                {
                    int count = 4 - SavingsPageCoupons.Count;
                    SavingsPageCoupons.AddRange(AllCoupons
                                                    .Where(x => x.IsLoaded == false)
                                                    .OrderBy(x => x.Coupon.CouponEndDate)
                                                    .Take(count));
                }

                Coupons.AllCouponsItems = AllCoupons;
                Coupons.RecommendedCouponsItems = RecommendedCoupons;

                if (IsCouponsView_Visible)
                {
                    RefreshAllCoupons();
                }

                ManageSavingsBar(false);

                UpdateSavings = false;
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex);
            }
        }

        /// <summary>
        /// A pending promo coupon or a coupon code received from an intent opens the coupons view
        /// on "All"; the savings bar is refreshed in either case.
        /// </summary>
        public void ManagePromosAsync()
        {
            try
            {
                // Check if Promos have been loaded and opening MyCouponsView
                if(Coupons.PromoCoupon != null || !string.IsNullOrWhiteSpace(ApplicationSettings.CouponCodeFromIntent))
                {
                    ExecuteViewAllCouponsCommand();
                }

                ManageSavingsBar(false);
            }
            catch(Exception ex)
            {
                ErrorHelper.LoggingError(ex);
            }
        }


        /// <summary>
        /// Passes the page's appearing event on to the wallet sheet.
        /// </summary>
        internal void OnAppearing()
        {
            WalletSheet.OnAppearing();
        }

        /// <summary>
        /// Copies the seven store fields from the home page's view model, so both tabs show the
        /// same store. MainPage must be the app's MainPage; errors are reported, not thrown.
        /// </summary>
        public void LoadStoreLocatorInfoFromHomePage()
        {
            try
            {
                var homePageViewModel = ((MainPage)Application.Current.MainPage).HomeContext();
                if (homePageViewModel != null)
                {
                    ShowPhoneNumberDialer = homePageViewModel.ShowPhoneNumberDialer;
                    Address = homePageViewModel.Address;
                    StoreId = homePageViewModel.StoreId;
                    StorePhoneNumber = homePageViewModel.StorePhoneNumber;
                    StoreDepartmentList = homePageViewModel.StoreDepartmentList;
                    StreetAddress1 = homePageViewModel.StreetAddress1;
                    WorkingHours = homePageViewModel.WorkingHours;

                }
            }
            catch (Exception ex)
            {
                Helpers.ErrorHelper.ReportError(ex,false, "", "", false, "LoadStoreLocatorInfoFromHomePage");
            }
        }
        #region  Refresh View

        private bool _IsRefreshing;

        public bool IsRefreshing
        {
            get { return _IsRefreshing; }
            set
            {
               SetProperty(ref _IsRefreshing, value);
            }
        }

        private bool _isAnimation;
        public bool IsAnimation
        {
            get { return _isAnimation; }
            set
            {
                SetProperty(ref _isAnimation, value);
            }
        }

        /// <summary>
        /// Each read returns a new command that runs RefreshSavingsPageData.
        /// </summary>
        public ICommand RefreshCommand
        {
            get
            {
                return new Command(async () => 
                {
                   await RefreshSavingsPageData();
                });
            }

        }

        // Changing to full view load
        // Clipped savings bar and wallet sheet should not refresh
        private async Task RefreshSavingsPageData()
        {
            if (!isSavingsLoaded)
                return;
         
            if (IsCouponsView_Visible || IsWeeklyAdView_Visible || IsDetailsView_Visible)
            {
                IsRefreshing = false;
                IsAnimation = false;

              
                return;
            }


            try
            {
                IsRefreshing = false;
                IsAnimation = true;

                if (Application.Current.MainPage != null)
                {
                    Application.Current.MainPage.IsEnabled = false;
                }


                await InitEagleEye();

                RemoveRefreshViewOnBack();
             
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, "Error in Refreshing Savings Page", "Error in Refreshing Savings Page.");
            }
            finally
            {
             
                RemoveRefreshViewOnBack();
             
            }
        }


        /// <summary>
        /// Re-enables the main page and stops the refresh spinner and animation; calling it more
        /// than once has the same result.
        /// </summary>
        public void RemoveRefreshViewOnBack()
        {
         
            if (Application.Current.MainPage != null)
            {
                Application.Current.MainPage.IsEnabled = true;
            }

            IsRefreshing = false;
            IsAnimation = false;
        }


        #endregion



    }
    #endregion
}
