using Acr.UserDialogs;
using Newtonsoft.Json;
using Plugin.Connectivity;
using Plugin.Messaging;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using SELLEZO.Constants;
using SELLEZO.Data;
using SELLEZO.Enums;
using SELLEZO.Helpers;
using SELLEZO.Helpers.JALVIRIO;
using SELLEZO.Localization;
using SELLEZO.Models;
using SELLEZO.Models.Coupons;
using SELLEZO.Models.EagleEye;
using SELLEZO.Models.MVVMModels;
using SELLEZO.Models.Recipes;
using SELLEZO.Models.Recipes.DomainModels;
using SELLEZO.Models.Rewards;
using SELLEZO.Models.JALVIRIO;
using SELLEZO.Models.SmartShoppingList;
using SELLEZO.Models.SmartShoppingList.ProductSearch;
using SELLEZO.Services;
using SELLEZO.Services.Recipes;
using SELLEZO.Services.Recipes.Caching;
using SELLEZO.Services.SmartShoppingList;
using SELLEZO.Services.SmartShoppingList.Caching;
using SELLEZO.Services.SmartShoppingList.ShoppingListService;
using SELLEZO.Settings;
using SELLEZO.ViewModels.Rewards;
using SELLEZO.ViewModels.SmartShoppingList;
using SELLEZO.Views;
using SELLEZO.Views.ATTPromptPages;
using SELLEZO.Views.Recipes;
using SELLEZO.Views.Profile;
using SELLEZO.Views.Recommendations;
using SELLEZO.Views.Shared;
using SELLEZO.Views.SmartShoppingList;
using SELLEZO.Views.Store;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Essentials;
using MainPage = SELLEZO.Views.MainPage;

namespace SELLEZO.ViewModels.Home
{
    /// <summary>
    /// Members such as SetProperty, NotifyPropertyChanged, ShowOrHideBusyIndicator, Toast,
    /// SSLHelperInstance, BannerText, ShowMainPage and elm are used without being declared here, so
    /// they come from the base chain; most handlers rely on elm.SetClicked and elm.ClickDone as a
    /// per-handler guard.
    /// </summary>
    public class HomePageViewModel : SSLViewModel
    {
        #region PrivateFields

        /// <summary>
        /// Hash string of the last promo list that GetPromoBannersFromCache fully processed; an
        /// identical hash on a non-refresh call makes that method return before touching any bound
        /// property, and it is only updated after a pass completes.
        /// </summary>
        private string prevPromoHash = string.Empty;
        /// <summary>
        /// Resolved in the constructor and used for adding and removing favorites and for adding
        /// products to the selected shopping list.
        /// </summary>
        private ISSLListOrganizerService sslOrganizerService;
        public ShoppingListDisplay selectedShoppingList;
        private ProductDisplay productDisplay;
        /// <summary>
        /// This instance belongs to the view model itself; OpenView works on the wallet sheet
        /// context taken from MainPage instead, so expanding one does not change the other.
        /// </summary>
        private WalletSheetViewModel _walletSheet = new WalletSheetViewModel();
        private RewardsHelper helper = new RewardsHelper();

        /// <summary>
        /// Debounce flag shared by ViewProductDetails and PromoTilesClipCommandExecute: each sets
        /// it after opening something and clears it after a fixed delay, so a tap on either kind of
        /// item during that delay is ignored.
        /// </summary>
        private bool hasClicked = false;
        /// <summary>
        /// This class only reads the flag; while it is false, OnAppearing skips reloading points
        /// and banners and RefreshHomePageData returns at once, and its value is also passed as
        /// both force flags to GetRecommendations on refresh.
        /// </summary>
        public bool isHomeLoaded = false;
        /// <summary>
        /// Resolved in the constructor and resolved again in OpenView and
        /// ExecuteSearchGlassCommand; the methods that depend on it check it for null before use,
        /// except the favorites and recommendation loads, which assume the constructor already set
        /// it.
        /// </summary>
        private ISSLCachingService sslCachingService;
        private string _currentShoppingListName;
        private string _userGreetings1;
        private string _userGreetings2;
        private string _userGreetingsIcon;
        private bool _showGreetings2;

        private bool _availableBoosters;

        private ObservableCollection<ProductDisplay> productList;
        private List<Favorite> favorites;
        private ShoppingList _selectedShoppingList;
        private ShoppingListDisplay shoppingList;

        /// <summary>
        /// The three recipe services are resolved once, when the instance is created;
        /// recipeCachingService serves the category lookup in RecipeClickActionMethodAsync and
        /// recipeCacheService serves the recipe lookup in GetRecipeById, both through the same
        /// interface.
        /// </summary>
        private IRecipeCachingService recipeCachingService = DependencyService.Get<IRecipeCachingService>();
        private IRecipeService recipeService = DependencyService.Get<IRecipeService>();
        private IRecipeCachingService recipeCacheService = DependencyService.Get<IRecipeCachingService>();

        #endregion

        /// <summary>
        /// Filled by SetSSLDealExpirationDate from a forced refresh of the cached "GetSSLSettings"
        /// collection.
        /// </summary>
        public List<SSLSettings> Settings { get; set; }

        #region Public Fields

        public string CurrentShoppingListName
        {
            get => _currentShoppingListName;
            set => SetProperty(ref _currentShoppingListName, value);
        }

        /// <summary>
        /// The setter raises the change even when the same instance is assigned again.
        /// </summary>
        public WalletSheetViewModel WalletSheet
        {
            get => _walletSheet;
            set
            {
                _walletSheet = value;
                NotifyPropertyChanged(nameof(WalletSheet));
            }
        }

        public string UserGreetings1
        {
            get => _userGreetings1;
            set => SetProperty(ref _userGreetings1, value);
        }

        public string UserGreetings2
        {
            get => _userGreetings2;
            set => SetProperty(ref _userGreetings2, value);
        }

        public string UserGreetingsIcon
        {
            get => _userGreetingsIcon;
            set => SetProperty(ref _userGreetingsIcon, value);
        }

        public bool ShowGreetings2
        {
            get => _showGreetings2;
            set => SetProperty(ref _showGreetings2, value);
        }

        public bool AvailableBoosters
        {
            get => _availableBoosters;
            set => SetProperty(ref _availableBoosters, value);
        }

        private PromoBanner _alertMessage;

        public PromoBanner AlertMessage
        {
            get => _alertMessage;
            set => SetProperty(ref _alertMessage, value);
        }

        private PromoBanner _greeting1 = new PromoBanner();

        public PromoBanner Greeting1
        {
            get => _greeting1;
            set => SetProperty(ref _greeting1, value);
        }

        private PromoBanner _greeting2 = new PromoBanner();

        public PromoBanner Greeting2
        {
            get => _greeting2;
            set => SetProperty(ref _greeting2, value);
        }

        private int _carouselIndex;

        public int CarouselIndex
        {
            get => _carouselIndex;
            set => SetProperty(ref _carouselIndex, value);
        }

        /// <summary>
        /// Height is derived from the screen width on every read; for example a width of 414 gives
        /// 414 / 1.3184713375796178, about 314.
        /// </summary>
        private const double _promoCarouselAspect = 1.3184713375796178;

        public double PromoCarouselHeight => AppDimension.Width / _promoCarouselAspect;

        private bool _isCarouselUserInteracting;

        public bool IsCarouselUserInteracting {
            get => _isCarouselUserInteracting;
            set => SetProperty(ref _isCarouselUserInteracting, value);
        }

        /// <summary>
        /// A range collection so GetPromoBannersFromCache can swap all banners with one
        /// ReplaceRange call instead of one notification per item.
        /// </summary>
        private ObservableRangeCollection<PromoBanner> _promoBanners = new ObservableRangeCollection<PromoBanner>();
        public ObservableRangeCollection<PromoBanner> PromoBanners
        {
            get => _promoBanners;
            set => SetProperty(ref _promoBanners, value);
        }

        /// <summary>
        /// Declared as ObservableCollection but started as a range collection;
        /// GetPromoBannersFromCache replaces the whole collection when tiles arrive rather than
        /// editing it.
        /// </summary>
        private ObservableCollection<PromoBanner> _promoTiles = new ObservableRangeCollection<PromoBanner>();
        public ObservableCollection<PromoBanner> PromoTiles
        {
            get => _promoTiles;
            set => SetProperty(ref _promoTiles, value);
        }

        private List<ProductResult> _pickedforyou;

        public List<ProductResult> PickedForYou
        {
            get => _pickedforyou;
            set => SetProperty(ref _pickedforyou, value);
        }

        private List<ProductResult> _buyitagain;

        public List<ProductResult> BuyItAgain
        {
            get => _buyitagain;
            set => SetProperty(ref _buyitagain, value);
        }

        /// <summary>
        /// Price types are fetched from the "GetSSLPriceTypes" cache entry inside
        /// GetRecommendations and passed to MaptoProduct for pricing each item.
        /// </summary>
        List<PriceType> priceTypes;

        private ObservableCollection<ProductDisplay> _pickedForYouProducts =
            new ObservableCollection<ProductDisplay>();

        public ObservableCollection<ProductDisplay> PickedForYouProducts
        {
            get => _pickedForYouProducts;
            set => SetProperty(ref _pickedForYouProducts, value);
        }

        private ObservableCollection<ProductDisplay> _buyItAgainProducts = new ObservableCollection<ProductDisplay>();

        public ObservableCollection<ProductDisplay> BuyItAgainProducts
        {
            get => _buyItAgainProducts;
            set => SetProperty(ref _buyItAgainProducts, value);
        }

        private List<ProductDisplay> Products = new List<ProductDisplay>();

        private WalletPoints _rewardPoints = new WalletPoints();

        public WalletPoints RewardPoints
        {
            get => _rewardPoints;
            set => SetProperty(ref _rewardPoints, value);
        }

        private string _mysteryBonusworkSpentText;

        public string MysteryBonusworkSpentText
        {
            get => _mysteryBonusworkSpentText;
            set => SetProperty(ref _mysteryBonusworkSpentText, value);
        }

        private string _mysteryBonusworkSpentImage;

        public string MysteryBonusworkSpentImage
        {
            get => _mysteryBonusworkSpentImage;
            set => SetProperty(ref _mysteryBonusworkSpentImage, value);
        }

        private string _rewardBoostersText;

        public string RewardBoostersText
        {
            get => _rewardBoostersText;
            set => SetProperty(ref _rewardBoostersText, value);
        }

        private string _rewardBoostersImage;

        public string RewardBoostersImage
        {
            get => _rewardBoostersImage;
            set => SetProperty(ref _rewardBoostersImage, value);
        }

        private OffersItem _couponofweekItems = new OffersItem();
        public OffersItem CouponOfWeekItems
        {
            get => _couponofweekItems;
            set => SetProperty(ref _couponofweekItems, value);
        }

        private PromoBanner _dealsOfTheWeek = new PromoBanner();

        /// <summary>
        /// Setting a deal of the week always hides its header, whether the value is the placeholder
        /// from LoadDefaultItems or real promo data.
        /// </summary>
        public PromoBanner DealsOfTheWeek
        {
            get => _dealsOfTheWeek;
            set
            {
                SetProperty(ref _dealsOfTheWeek, value);
                IsDealsOfTheWeekHeaderVisible = false;
            }
        }

        private PromoBanner _couponsOfTheWeek = new PromoBanner();

        /// <summary>
        /// Same rule as DealsOfTheWeek: any assignment hides the coupon-of-the-week header.
        /// </summary>
        public PromoBanner CouponsOfTheWeek
        {
            get => _couponsOfTheWeek;
            set
            {
                SetProperty(ref _couponsOfTheWeek, value);
                IsCouponsOfTheWeekHeaderVisible = false;
            }
        }

        /// <summary>
        /// Replaced wholesale whenever a "GetRecipeList" message arrives with a non-null list.
        /// </summary>
        private List<RecipeDisplay> currentRecipeList = new List<RecipeDisplay>();

        private ObservableRangeCollection<RecipeDisplay> _recommendedRecipeDisplay = new ObservableRangeCollection<RecipeDisplay>();

        public ObservableCollection<ProductDisplay> ProductList
        {
            get { return productList; }
            set
            {
                SetProperty(ref productList, value);
            }
        }

        /// <summary>
        /// Each read of this property builds a new Command around UpdateFavorite.
        /// </summary>
        public ICommand FavoriteCommand
        {
            get
            {
                return new Command(UpdateFavorite);
            }
        }

        public List<Favorite> Favorites
        {
            get { return favorites; }
            set
            {
                SetProperty(ref favorites, value);
            }
        }


        public ShoppingList SelectedShoppingList
        {
            get => _selectedShoppingList;
            set => SetProperty(ref _selectedShoppingList, value);
        }

        private bool _showStoreDetails;

        public bool ShowStoreDetails
        {
            get => _showStoreDetails;
            set 
            { 
                _showStoreDetails = value;
                NotifyPropertyChanged(nameof(ShowStoreDetails));
            }
        }

        private bool _showStoreDetailButton;

        public bool ShowStoreDetailButton
        {
            get => _showStoreDetailButton;
            set
            {
                _showStoreDetailButton = value;
                NotifyPropertyChanged(nameof(ShowStoreDetailButton));
            }
        }

        private bool _showToolBarIcon;

        public bool ShowToolBarIcon
        {
            get => _showToolBarIcon;
            set
            {
                _showToolBarIcon = value;
                NotifyPropertyChanged(nameof(ShowToolBarIcon));
            }
        }

        private bool _showPhoneNumberDialer;

        public bool ShowPhoneNumberDialer
        {
            get => _showPhoneNumberDialer;
            set
            {
                _showPhoneNumberDialer = value;
                NotifyPropertyChanged(nameof(ShowPhoneNumberDialer));
            }
        }

        private string _address;

        public string Address
        {
            get => _address;
            set => SetProperty(ref _address, value);
        }

        private string _storeid;

        public string StoreId
        {
            get => _storeid;
            set => SetProperty(ref _storeid, value);
        }

        private string _storePhoneNumber;

        public string StorePhoneNumber
        {
            get => _storePhoneNumber;
            set => SetProperty(ref _storePhoneNumber, value);
        }

        private string _storeDepartmentList;

        public string StoreDepartmentList
        {
            get => _storeDepartmentList;
            set => SetProperty(ref _storeDepartmentList, value);
        }

        private List<ProductResult> _allDeals;

        public List<ProductResult> AllDeals
        {
            get => _allDeals;
            set => SetProperty(ref _allDeals, value);
        }

        private string _streetAddress1;

        public string StreetAddress1
        {
            get => _streetAddress1;
            set
            {
                SetProperty(ref _streetAddress1, value);
                NotifyPropertyChanged(nameof(StreetAddress));
            }
        }

        /// <summary>
        /// Computed from the base BannerText, a translated label and StreetAddress1; since it has
        /// no backing field, the StreetAddress1 setter raises its change notification.
        /// </summary>
        public string StreetAddress => BannerText + TranslateExtension.ProvideValue("WeeklyAdBannerView3WeeklyAdFlyerTitleLabel") + StreetAddress1;

        private string _workingHours;

        public string WorkingHours
        {
            get => _workingHours;
            set => SetProperty(ref _workingHours, value);
        }

        private bool _showAnnouncementAlertBar;

        public bool ShowAnnouncementAlertBar
        {
            get { return _showAnnouncementAlertBar; }
            set
            {
                SetProperty(ref _showAnnouncementAlertBar, value);
            }
        }

        private int _rowHeight;

        public int RowHeight
        {
            get => _rowHeight;
            set => SetProperty(ref _rowHeight, value);
        }

        /// <summary>
        /// For example a width of 380 gives 380 / 1.2459016393442623, about 305.
        /// </summary>
        private const double _dealOfWeekCarouselAspect = 1.2459016393442623;

        public double DealOfWeekCarouselHeight => AppDimension.Width / _dealOfWeekCarouselAspect;

        #endregion

        #region Properties

        private bool _isPickedForYouVisible;

        public bool IsPickedForYouVisible
        {
            get { return _isPickedForYouVisible; }
            set { SetProperty(ref _isPickedForYouVisible, value); }
        }

        private bool _isBuyItAgainVisible;

        public bool IsBuyItAgainVisible
        {
            get { return _isBuyItAgainVisible; }
            set { SetProperty(ref _isBuyItAgainVisible, value); }
        }

        private bool _isRecipeVisible;

        public bool IsRecipeVisible
        {
            get { return _isRecipeVisible; }
            set { SetProperty(ref _isRecipeVisible, value); }
        }

        /// <summary>
        /// Static, so the value is shared by every instance; ExecuteSearchGlassCommand sets it to
        /// true before opening the list search.
        /// </summary>
        public static bool IsHomePage { get; set; }

        private bool _isDealsOfTheWeekHeaderVisible;

        public bool IsDealsOfTheWeekHeaderVisible
        {
            get => _isDealsOfTheWeekHeaderVisible;
            set => SetProperty(ref _isDealsOfTheWeekHeaderVisible, value);
        }

        private bool _isCouponsOfTheWeekHeaderVisible;

        public bool IsCouponsOfTheWeekHeaderVisible
        {
            get => _isCouponsOfTheWeekHeaderVisible;
            set => SetProperty(ref _isCouponsOfTheWeekHeaderVisible, value);
        }

        private bool _isPickedForYouAllVisible;

        public bool IsPickedForYouAllVisible
        {
            get => _isPickedForYouAllVisible;
            set => SetProperty(ref _isPickedForYouAllVisible, value);
        }

        private bool _isPickedForYouPageBusy;

        public bool IsPickedForYouPageBusy
        {
            get => _isPickedForYouPageBusy;
            set => SetProperty(ref _isPickedForYouPageBusy, value);
        }


        private bool _isFavorite;

        public bool IsFavorite
        {
            get { return _isFavorite; }
            set { SetProperty(ref _isFavorite, value); }
        }

        private bool _isDealOfTheWeekVisible;

        public bool IsDealOfTheWeekVisible
        {
            get { return _isDealOfTheWeekVisible; }
            set { SetProperty(ref _isDealOfTheWeekVisible, value); }
        }

        private bool _isCouponOfTheWeekVisible;

        public bool IsCouponOfTheWeekVisible
        {
            get { return _isCouponOfTheWeekVisible; }
            set { SetProperty(ref _isCouponOfTheWeekVisible, value); }
        }

        private bool _showPromoBannerDots;

        public bool ShowPromoBannerDots
        {
            get { return _showPromoBannerDots; }
            set { SetProperty(ref _showPromoBannerDots, value); }
        }

        private bool _showDealOfWeekDots;
        public bool ShowDealOfWeekDots
        {
            get { return _showDealOfWeekDots; }
            set { SetProperty(ref _showDealOfWeekDots, value); }
        }

        private bool _showCouponOfWeekDots;
        public bool ShowCouponOfWeekDots
        {
            get { return _showCouponOfWeekDots; }
            set { SetProperty(ref _showCouponOfWeekDots, value); }
        }

        private bool _isHomeBusy;
        public bool IsHomeBusy
        {
            get { return _isHomeBusy; }
            set { SetProperty(ref _isHomeBusy, value); }
        }

        private bool _isClipping;
        public bool IsClipping
        {
            get { return _isClipping; }
            set { SetProperty(ref _isClipping, value); }
        }

        public static int PointSectionView { get; set; }
        public static int MysteryBonusView { get; set; }
        public static int PickedForYouDealsView { get; set; }
        public static int DealOfWeekView { get; set; }
        public static int BuyItAgainView { get; set; }
        public static int CouponOfWeekView { get; set; }
        public static int RecommendedRecipesView { get; set; }
        public static int PromoTilesView { get; set; }

        /// <summary>
        /// The getter is hard-coded to false, so anything bound to it stays hidden.
        /// </summary>
        public bool IsPointsHistoryVisible
        {
            get { return false; }
        }

        public ShoppingListDisplay ShoppingList
        {
            get { return shoppingList; }
            set { SetProperty(ref shoppingList, value); }
        }

        private bool _firstCouponClipped;

        public bool FirstCouponClipped
        {
            get { return _firstCouponClipped; }
            set { SetProperty(ref _firstCouponClipped, value); }
        }

        private string _firstName;

        public string FirstName
        {
            get { return _firstName; }
            set { SetProperty(ref _firstName, value); }
        }

        private string _title;
        public string title
        {

            get { return _title; }
            set { SetProperty(ref _title, value); }
        }

        private string _message;
        public string message
        {
            get { return _message; }
            set { SetProperty(ref _message, value); }
        }

        private string _expires;
        public string expires
        {
            get { return _expires; }
            set { SetProperty(ref _expires, value); }
        }

        private string _DisplayImage;

        public string DisplayImage
        {
            get { return _DisplayImage; }
            set { SetProperty(ref _DisplayImage, value); }
        }

        /// <summary>
        /// Instance guard for PullAndActivateEE10Off80Coupon; once set, later calls on the same
        /// instance return at once.
        /// </summary>
        private bool _clpppedFirstCoupon = false;
        private bool _isAdded;

        /// <summary>
        /// Raises the change notification even when the value does not change.
        /// </summary>
        public bool IsAdded
        {
            get { return _isAdded; }
            set
            {
                _isAdded = value;
                NotifyPropertyChanged(nameof(IsAdded));
            }
        }

        private RecipeDisplay selectedRecipe;
        public RecipeDisplay SelectedRecipe
        {
            get { return selectedRecipe; }
            set { SetProperty(ref selectedRecipe, value); }
        }

        private RecipeCategoryListResult recipeCategoryListResult;

        #endregion

        #region Public Properties

        public ICommand StoreNumberCallCommand { get; private set; }

        public ICommand SearchGlassCommand { get; private set; }

        public ICommand AddToSSLListCommand { get; private set; }

        public ICommand WeeklyAdCommand { get; private set; }

        public ICommand GetDirectionsCommand { get; private set; }

        public ICommand StoreDetailsCommand { get; private set; }

        public ICommand ChangeStoreCommand { get; private set; }

        public ICommand PointsHistoryCommand { get; private set; }

        public ICommand InvokeCommand { get; set; }

        public ICommand SeeAllCommand { get; private set; }

        public ICommand OnTapSeeMyUsuals { get; private set; }

        public ICommand OnTapSeePickedForYou { get; private set; }

        public ICommand BackCommand { get; private set; }

        public ICommand OnTapSeeAllRecipes { get; set; }
        public ICommand AnnouncementActionCommand { get; private set; }

        public ICommand PageActionCommand { get; private set; }
        public ICommand ActivateCouponOfWeek { get; set; }
        /// <summary>
        /// Like the other expression-bodied commands here, a new Command is created on every read.
        /// </summary>
        public ICommand ViewProductDetailsCommand => new Command(ViewProductDetails);

        public ICommand PromoTilesClipCommand { get; set; }

        public ICommand GreetingCommand { get; set; }

        public ICommand OnTapGestureRecognizerTapped { get; set; }

        public ICommand SelectShoppingListCommand { get; set; }

        public ICommand FavoriteTappedCommand => new Command(FavoriteTappedCommandMethod);

        public ICommand RecipeClickCommand => new Command(RecipeClickActionMethodAsync);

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
            set { SetProperty(ref _isAnimation, value); }
        }

        /// <summary>
        /// Pull-to-refresh entry point; RefreshHomePageData does nothing until isHomeLoaded is
        /// true.
        /// </summary>
        public ICommand RefreshCommand => new Command(async () => await RefreshHomePageData());

        #endregion

        #region Public Events

        /// <summary>
        /// ExecuteSearchGlassCommand attaches the list detail view's ShowSearchScreen to this event
        /// and raises it before the detail popup is pushed.
        /// </summary>
        public event SSLActionHandler PerformSearchAnimation;

        #endregion


        /// <summary>
        /// Most loads below are started without being awaited, so the constructor returns before
        /// promo, points, recipe and recommendation data arrive; only the favorites load is waited
        /// for.
        /// </summary>
        public HomePageViewModel()
        {
            try
            {
                // Built from the cached customer first name and shown on the enrollment welcome
                // content.
                FirstName = $"Thanks for enrolling " + CustomerInfoHelper.Instance.GetCustomerFirstName() + "!";
                // PullAndActivateEE10Off80Coupon is async void, so the constructor continues while
                // the enrollment coupon is fetched and activated.
                if (ApplicationSettings.IsUserNetNewUserPreEnrolledUserBefore)
                {
                    PullAndActivateEE10Off80Coupon();
                }
                // Both week sections start visible; InitPromoBanners hides each one later if it
                // still shows the placeholder image set by LoadDefaultItems.
                FirstCouponClipped = true;
                IsCouponOfTheWeekVisible = true;
                IsDealOfTheWeekVisible = true;
                // At this point _availableBoosters is still false, so the mystery-bonus card text
                // depends only on the wallet sheet's available offers.
                GetCustomerMbo();
                // Placeholders go in before any cached data so the carousel and the week sections
                // have content on first render.
                LoadDefaultItems();
                // Sets the default greeting; GetGreetingsFromDatabase may replace it once
                // Greeting1 and Greeting2 arrive with the promo data.
                InitializeGreetings();
                OnTapGestureRecognizerTapped = new Command(OnTapGestureRecognizerClicked);
                SelectShoppingListCommand = new Command(ExecuteSelectShoppingListCommand);
                PointsHistoryCommand = new Command(async () => await ExecutePointsHistoryCommand());
                InvokeCommand = new Command(InvokeCommandClicked);
                SeeAllCommand = new Command(ExcecuteSeeAllCommand);
                OnTapSeeMyUsuals = new Command<RecommendedProductType>(
                    (RecommendedProductType type) => { OnTapSeeAllRecommendedProducts(type); });
                OnTapSeePickedForYou = new Command<RecommendedProductType>(
                    (RecommendedProductType type) => { OnTapSeeAllRecommendedProducts(type); });
                BackCommand = new Command(ExecuteBackCommand);
                OnTapSeeAllRecipes = new Command(OnTapSeeAllRecipesClicked);
                StoreDetailsCommand = new Command(ExecuteStoreDetailsCommand);
                SearchGlassCommand = new Command(ExecuteSearchGlassCommand);
                ChangeStoreCommand = new Command(async () => await ExecuteChangeStoreCommand());
                AddToSSLListCommand = new Command((param) => AddToSSLList(param));
                WeeklyAdCommand = new Command(ExecuteGetWeeklyAdsCommand);
                StoreNumberCallCommand = new Command(() => { ExecuteStoreNumberCallCommand(); });
                GetDirectionsCommand = new Command(() => { ExecuteGetDirectionsCommand(); });
                AnnouncementActionCommand = new Command<PromoBanner>((PromoBanner promo) => { AnnouncementAction(promo); });
                PageActionCommand = new Command(PageAction);
                // Activates a coupon of the week: IsLoaded is treated as already clipped or in
                // progress, is set to true before the network calls to block repeat taps, is reset
                // to false when the offer cannot be fetched or activated, and is finally set from
                // a fresh wallet check so it reflects the real wallet state.
                ActivateCouponOfWeek = new Command<OffersItem>(async (coupon) =>
                {
                    // A null, empty or whitespace coupon id makes the tap do nothing;
                    // coupon.Coupon itself must not be null here.
                    if (!string.IsNullOrWhiteSpace(coupon.Coupon.CouponID))
                    {
                        try
                        {
                            if (coupon.IsLoaded)
                            {
                                AppLogging.Toast(TranslateExtension.ProvideValue("HomePageErrorMessage1"), false);
                                return;
                            }

                            AppLogging.Toast(TranslateExtension.ProvideValue("HomePageErrorMessage2"), false);

                            coupon.IsLoaded = true;
                            var EE = new EagleEyeServices();
                            EECoupon Coupon = await EE.GetOfferById(coupon.Coupon.CouponID);
                            // Activation is only attempted when the offer lookup returns a coupon;
                            // a null lookup and a failed activation both end in the same error
                            // toast.
                            EEWalletCoupon EEWallet = Coupon != null ? await SavingsHelper.ActivateOffer(new OffersItem{Coupon = Coupon},null) : null;
                            if (EEWallet == null)
                            {
                                AppLogging.Toast(TranslateExtension.ProvideValue("HomePageErrorMessage3"), false);
                                coupon.IsLoaded = false;
                                return;
                            }
                            // The wallet is re-checked instead of assuming success, so a coupon
                            // that did not reach the wallet shows as not clipped.
                            bool existCoupon = await SavingsHelper.CheckItemExistInWalletAsync(coupon.Coupon.CouponID);
                            coupon.IsLoaded = existCoupon;

                            var eventProperties = new Dictionary<string, string>
                            {
                                { "cotw_clipped", coupon.Coupon.CouponName },
                                { "crc_ID", CustomerInfoHelper.Instance.GetCustomerCRCNumber() },
                                { "member_ID", CustomerInfoHelper.Instance.GetCustomerMemberId() },
                                { "store_ID", CustomerInfoHelper.Instance.GetCustomerStoreId() },
                            };

                            // Analytics are sent only after a successful activation; the catch
                            // path resets IsLoaded so the user can try again.
                            FirebaseEventHelper.SendAnalytics(FirebaseEvent.rewards_cotw, eventProperties);

                        }
                        catch (Exception ex)
                        {
                            ErrorHelper.LoggingError(ex, TranslateExtension.ProvideValue("HomePageErrorMessage3"), "Error in Activating Coupon.", logFirebase: true);
                            coupon.IsLoaded = false;
                        }
                    }
                });

                GreetingCommand = new Command<PromoBanner>(async (PromoBanner item) => { await GreetingCommandExecute(item); });
                PromoTilesClipCommand = new Command<PromoBanner>( async (PromoBanner item) => { await PromoTilesClipCommandExecute(item); });

                // Both services must be resolved before the loads below, since
                // SetSSLDealExpirationDate, GetFavoritesAsync, InitPromoBanners and
                // GetRecommendations use them.
                sslCachingService = DependencyService.Get<ISSLCachingService>();
                sslOrganizerService = DependencyService.Get<ISSLListOrganizerService>();

                // Started without awaiting; ConfigureAwait here does not make the constructor
                // wait, so SelectedShoppingList may still be null when recommendations are first
                // mapped.
                LoadLatestModifiedShoppingListAsync().ConfigureAwait(false);
                SetSSLDealExpirationDate();
                // Runs on the thread pool; InitWalletPoints and GetPromoBannersFromCache post
                // their bound-property changes to the main thread, and points are loaded before
                // banners. HTTPStrings.MyPromoBanners is passed as the initialLoad flag.
                Task.Run(async () =>
                {
                    await InitWalletPoints(true);
                    await InitPromoBanners(HTTPStrings.MyPromoBanners);
                });
                // Blocks the constructor until the favorites list is fetched with a forced
                // refresh; wrapping the call in Task.Run keeps its awaits off the caller's
                // synchronization context while Wait blocks.
                Task.Run(() => GetFavoritesAsync(true)).Wait();
                GetRecommendedRecipe().ConfigureAwait(false);
                // No busy indicator on first load, but deals and usuals are force-refreshed from
                // their source.
                GetRecommendations(false, true).ConfigureAwait(false);
                IsPickedForYouPageBusy = false;
                IsAnimation = false;
                IsRefreshing = false;
                CarouselIndex = 0;

                // Timer scrolling functionality
                Device.StartTimer(TimeSpan.FromSeconds(5), () =>
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        if (PromoBanners.Any() && !IsCarouselUserInteracting)
                        {
                            CarouselIndex = (CarouselIndex + 1) % PromoBanners.Count();
                        }
                    });
                    return true; // Keeps the timer running.
                });
                // Reads store address, departments, hours and phone from ApplicationSettings; when
                // no address is saved, the store detail button is hidden and the toolbar icon
                // shown instead.
                UpdateStoreDetails();
                RegisterMessagingCenter();
            }
            catch (Exception ex)
            {
                // Any exception here is logged and the remaining initialization steps after the
                // failing one do not run.
                ErrorHelper.LoggingError(ex, "Error in HomePage constructor.", "Error in HomePage constructor.");
            }
        }

        /// <summary>
        /// Each Unsubscribe comes before its Subscribe so that calling this more than once leaves
        /// one handler per message for this instance.
        /// </summary>
        private void RegisterMessagingCenter()
        {
            try
            {
                MessagingCenter.Unsubscribe<RewardsPageViewModel>(this, "AvailableBooster_Update");
                // Writes the backing field, so no change notification for AvailableBoosters is
                // raised; GetCustomerMbo then rebuilds the mystery-bonus card text and image from
                // the new value.
                MessagingCenter.Subscribe<RewardsPageViewModel>(this, "AvailableBooster_Update", (obj) =>
                {
                    _availableBoosters = obj.ShowActivateBooster;
                    GetCustomerMbo();
                });

                MessagingCenter.Unsubscribe<RecipeDisplay>(this, "RefreshRecommendedRecipe");
                // Two subscriptions share the name "RefreshRecommendedRecipe" but differ by sender
                // type: a RecipeDisplay sender updates the favorite flag of the matching recipe in
                // place, while a string sender is handled separately below.
                MessagingCenter.Subscribe<RecipeDisplay>(this, "RefreshRecommendedRecipe", (sender) =>
                {
                    if (sender != null)
                    {
                        var recipe = sender;
                        var existingRecipe = RecommendedRecipeDisplay?.FirstOrDefault(x => x.RecipeId == recipe.RecipeId);
                        if (existingRecipe != null)
                        {
                            existingRecipe.RecipeFavorite = recipe.RecipeFavorite;
                        }
                    }
                });

                MessagingCenter.Unsubscribe<List<RecipeDisplay>>(this, "GetRecipeList");
                MessagingCenter.Subscribe<List<RecipeDisplay>>(this, "GetRecipeList", (sender) =>
                {
                    if (sender != null)
                    {
                        currentRecipeList = sender;
                    }
                });

                MessagingCenter.Unsubscribe<string>(this, "RefreshRecommendedRecipe");
                // Only the exact string "Favorite" reloads the recommended recipes; any other
                // string sender is ignored.
                MessagingCenter.Subscribe<string>(this, "RefreshRecommendedRecipe", async (sender) =>
                {
                    if (sender == "Favorite")
                    {
                        await GetRecommendedRecipe();
                    }
                });

                MessagingCenter.Unsubscribe<RecipeDisplay>(this, "RefreshListForLikeDislike");
                // Replaces the matching recipe in the recommended list through UpdateRecipeDisplay
                // so like and dislike changes show on the home screen.
                MessagingCenter.Subscribe<RecipeDisplay>(this, "RefreshListForLikeDislike", (sender) =>
                {
                    if (sender != null)
                    {
                        var recipe = sender;
                        UpdateRecipeDisplay(recipe);
                    }
                });

                MessagingCenter.Unsubscribe<string>(this, "RefreshHomeRecommendations");
                // The shopping list is reloaded first so MaptoProduct can mark items already in
                // it. The sender picks the flags: null gives no progress indicator, "FromSearch"
                // gives none either, "Refresh" shows progress and forces a favorites reload, and
                // any other string shows progress only; deals and usuals are never force-refreshed
                // from here.
                MessagingCenter.Subscribe<string>(this, "RefreshHomeRecommendations", async (sender) =>
                {

                    await LoadLatestModifiedShoppingListAsync();
                    bool IsRedHotDealsSelected = false;
                    if(sender != null && sender!= "FromSearch")
                    {
                        IsRedHotDealsSelected = true;
                    }
                    bool ForceFavoriteRefresh = false;
                    if (sender != null && sender == "Refresh")
                    {
                        ForceFavoriteRefresh = true;
                    }
                    await GetRecommendations(IsRedHotDealsSelected, false, ForceFavoriteRefresh);
                });

                MessagingCenter.Unsubscribe<BaseViewModel>(this, "ChangeFirstName");
                // Recomputes the greeting text from Greeting1 and Greeting2, which pick up the
                // changed first name through ApplicationSettings.UserFirstName.
                MessagingCenter.Subscribe<BaseViewModel>(this, "ChangeFirstName", (sender) =>
                {
                    GetGreetingsFromDatabase();
                });

                MessagingCenter.Unsubscribe<string>(this, "UpdateAlcoholStatus");
                // Reruns recommendations with progress so the alcohol filter in the picked-for-you
                // list is applied again for the new eligibility, without forcing a cache refresh.
                MessagingCenter.Subscribe<string>(this, "UpdateAlcoholStatus", async (sender) =>
                {
                    await GetRecommendations(true, false, false).ConfigureAwait(false);
                });
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, "Error in HomePage messaging centers.", "Error in HomePage messaging centers.");
            }
        }

        /// <summary>
        /// Async void, so callers do not wait for it. When the settings list is empty or null, the
        /// global flag is left as it was; when the "ShowExpirationDate" key is missing, the null
        /// value converts to false.
        /// </summary>
        public async void SetSSLDealExpirationDate()
        {
            Settings = await sslCachingService.GetCollectionAsync<SSLSettings>("GetSSLSettings", forceRefresh: true);
            if (Settings?.Count > 0)
            {
                var settings = Settings?.FirstOrDefault(x => x.SettingsKey == "ShowExpirationDate");
                HTTPStrings.Global.ShowSSLDealExpirationDate = Convert.ToBoolean(settings?.SettingsValue);
            }
        }

        /// <summary>
        /// Any page-level tap closes the store detail panel.
        /// </summary>
        private void PageAction(object obj)
        {
            ShowStoreDetails = false;
        }

        /// <summary>
        /// Only promos whose ActionDescription2 equals "URL" in any letter case do anything:
        /// ActionValue2 is opened in the browser without awaiting, and an analytics event follows.
        /// Other action types are ignored.
        /// </summary>
        private void AnnouncementAction(PromoBanner promo)
        {
            if (elm.SetClicked(nameof(AnnouncementAction)))
            {
                return;
            }
            try
            {
                if (promo != null)
                {
                    if (promo.ActionDescription2?.ToUpper() == "URL")
                    {
                        Xamarin.Essentials.Browser.OpenAsync(promo.ActionValue2);
                        FirebaseEventHelper.SendAnalytics(FirebaseEvent.rewards_Alert, "");
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex);
            }
            finally
            {
                elm.ClickDone(nameof(AnnouncementAction));
            }
        }

        /// <summary>
        /// Handles a named destination after fixed waits of 5 or 7 seconds; the cast of the main
        /// page throws when it is not MainPage, and that error is only reported. An unrecognised
        /// option does nothing.
        /// </summary>
        public async void OpenView(string option)
        {
            try
            {
                WalletSheetViewModel walletsheet =
                  ((MainPage)Application.Current.MainPage).GetWalletSheetContext();

                switch (option)
                {
                    case "WALLET":
                        {
                            await Task.Delay(5000);
                            walletsheet.IsExpanded = true;
                            return;
                        }
                    case "MYSTERYBONUS":
                        {
                            await Task.Delay(5000);
                            walletsheet.IsExpanded = true;
                            // The mystery-bonus carousel is opened only when the sheet already
                            // holds at least one available offer; otherwise the sheet is just
                            // expanded.
                            if (walletsheet.AvailableMBOffers.Count > 0)
                            {
                                walletsheet.ShowMBOCarousel = true;
                            }
                            return;
                        }
                    case "SHOPPINGLIST":
                        {
                            var listOrganizerViewModel =
                              ((MainPage)Application.Current.MainPage).ListOrganiserContext();
                            await Task.Delay(7000);
                            sslCachingService = DependencyService.Get<ISSLCachingService>();
                            if (sslCachingService == null)
                                return;
                            List<ShoppingList> shoppingLists =
                              await sslCachingService.GetCollectionAsync<ShoppingList>("GetShoppingLists",
                                memberId: CustomerInfoHelper.Instance.GetCustomerMemberId());
                            if (shoppingLists?.Count > 0)
                            {
                                // Picks the list with the latest modified time; for example
                                // entries A at 10:00 and B at 12:00 give B's id. An empty
                                // dictionary yields a default pair whose key is null.
                                var modifiedDateDictionary = await sslCachingService.GetAsync<Dictionary<string, DateTime>>("ListModifiedDates", memberId: CustomerInfoHelper.Instance.GetCustomerMemberId());
                                string preSelectedShoppingListId = modifiedDateDictionary.OrderByDescending(x => x.Value).FirstOrDefault().Key;

                                await listOrganizerViewModel.LoadShoppingList(true, false);
                                // The organizer's lists are reloaded first so the matching entry
                                // exists; the match goes from the saved id to the cached list and
                                // then to the organizer's wrapper by Id.
                                listOrganizerViewModel.SelectedShoppingList =
                                  listOrganizerViewModel.ShoppingLists.FirstOrDefault(x =>
                                    x.ShoppingList.Id.Equals(shoppingLists.FirstOrDefault(y =>
                                      y.Id.ToString().Equals(preSelectedShoppingListId)).Id));

                                SSLListDetail listDetail = new SSLListDetail(listOrganizerViewModel,
                                listOrganizerViewModel.SelectedShoppingList, false);
                                await PopupNavigation.Instance.PushAsync(listDetail);
                                return;
                            }

                            // No lists at all, so AddToSSLList opens the list chooser when no list
                            // is selected.
                            AddToSSLList(null);
                            return;
                        }
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex);
            }
        }

        /// <summary>
        /// Toggles the store panel; opening it also broadcasts "ShowGreetings".
        /// </summary>
        public void ExecuteStoreDetailsCommand()
        {
            ShowStoreDetails = !ShowStoreDetails;
            if(ShowStoreDetails)
            {
                MessagingCenter.Send<BaseViewModel>(this, "ShowGreetings");
            }
        }

        /// <summary>
        /// Opens the search on the current shopping list: the store panel is closed first, a saved
        /// store address is required, and without any list the chooser is opened instead.
        /// </summary>
        public async void ExecuteSearchGlassCommand()
        {
            if (elm.SetClicked(nameof(ExecuteSearchGlassCommand)))
            {
                return;
            }
            try
            {
                if (ShowStoreDetails)
                {
                    ExecuteStoreDetailsCommand();
                }
                var listOrganizerViewModel = ((MainPage)Application.Current.MainPage).ListOrganiserContext();

                sslCachingService = DependencyService.Get<ISSLCachingService>();
                // Set before the null checks, so the flag is true even when the method returns
                // early.
                IsHomePage = true;
                if (sslCachingService == null || listOrganizerViewModel == null)
                    return;
                // Without a chosen store, searching is blocked and a location warning popup starts
                // the store selection from the home search.
                if (string.IsNullOrEmpty(ApplicationSettings.WD_Address))
                {
                    await PopupNavigation.Instance.PushAsync(new SSLSelectLocationWarning(ChangeStoreFrom.HomeSearch), false);
                    return;
                }
                await listOrganizerViewModel.LoadLatestModifiedShoppingListAsync();
                if (listOrganizerViewModel.ShoppingLists?.Count > 0)
                {
                    // Writes the backing field, so no ShoppingList change notification is raised.
                    shoppingList = listOrganizerViewModel.SelectedShoppingList;
                    SSLListDetail listDetail = new SSLListDetail(listOrganizerViewModel,
                                listOrganizerViewModel.SelectedShoppingList, false);
                    // The handler is attached and raised before the popup is pushed, so the detail
                    // view opens straight into its search screen.
                    PerformSearchAnimation += listDetail.ShowSearchScreen;
                    PerformSearchAnimation?.Invoke(null);
                    await PopupNavigation.Instance.PushAsync(listDetail);
                    return;
                }

                AddToSSLList(null);
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, "Error in HomePage search.", "Error in HomePage search.");
            }
            finally
            {
                elm.ClickDone(nameof(ExecuteSearchGlassCommand));
            }
        }

        /// <summary>
        /// Loads the picked-for-you and buy-it-again rows. The busy indicator shows only when
        /// isShowProgress is true and no pull-to-refresh animation is running, and the same test
        /// hides it in finally.
        /// </summary>
        public async Task GetRecommendations(bool isShowProgress = true, bool forceDealsUsualsRefresh = false, bool forceFavoriteRefresh = false)
        {
            try
            {
                if(!IsAnimation && isShowProgress)
                    await ShowOrHideBusyIndicator(true);

                Products.Clear();
                // Favorites are loaded first because MaptoProduct uses them to mark favorite
                // items.
                await GetFavoritesAsync(forceRefresh: forceFavoriteRefresh);

                // top 10 deals
                Task<List<ProductResult>> myDeals = sslCachingService.GetCollectionAsync<ProductResult>("GetMyDeals",
                  forceRefresh: forceDealsUsualsRefresh, memberId: CustomerInfoHelper.Instance.GetCustomerMemberId());

                // to buy it again
                Task<List<ProductResult>> myUsuals = sslCachingService.GetCollectionAsync<ProductResult>("GetMyUsuals",
                  forceRefresh: forceDealsUsualsRefresh, memberId: CustomerInfoHelper.Instance.GetCustomerMemberId());

                // Both cache reads were started before this await, so they run at the same time.
                await Task.WhenAll(myDeals, myUsuals);
                var MyDeals = myDeals.Result;
                var MyUsuals = myUsuals.Result;

                // The row is hidden first and shown only when data arrives, so an empty result or
                // an exception leaves it hidden.
                IsPickedForYouVisible = false;
                if (MyDeals != null && MyDeals.Count > 0)
                {
                    // Without alcohol promo eligibility, items with CatDesc "Alcohol" are dropped
                    // before taking the first 10; for example 15 deals with 3 alcohol items give
                    // 12, of which 10 are shown.
                    if (CustomerInfoHelper.Instance.IsAlcoholPromoEligible())
                    {
                        PickedForYou = new List<ProductResult>(MyDeals.Take(10));
                    }
                    else
                    {
                        PickedForYou = new List<ProductResult>(MyDeals.FindAll(a => a.CatDesc != "Alcohol").Take(10));
                    }
                    priceTypes = await sslCachingService.GetCollectionAsync<PriceType>("GetSSLPriceTypes");
                    PickedForYouProducts = new ObservableCollection<ProductDisplay>(MaptoProduct(PickedForYou, priceTypes));
                    Products.Clear();
                    IsPickedForYouVisible = true;
                }

                // Same pattern as above: hidden first, shown only with data, capped at 10 items
                // and not filtered by category.
                IsBuyItAgainVisible = false;

                if (MyUsuals != null && MyUsuals.Count > 0)
                {
                    BuyItAgain = new List<ProductResult>(MyUsuals.Take(10));
                    priceTypes = await sslCachingService.GetCollectionAsync<PriceType>("GetSSLPriceTypes");
                    BuyItAgainProducts = new ObservableCollection<ProductDisplay>(MaptoProduct(BuyItAgain, priceTypes));
                    IsBuyItAgainVisible = true;
                }
            }
            catch(Exception ex)
            {
                ErrorHelper.LoggingError(ex, "Error in GetRecommendations.", "Error in GetRecommendations.");
            }
            finally
            {
                if (!IsAnimation && isShowProgress)
                    await ShowOrHideBusyIndicator(false);
            }
        }

        /// <summary>
        /// Toggles a product's favorite state, shows a toast for the result, broadcasts
        /// "RefreshShoppingList" on success and reloads favorites with a forced refresh at the end;
        /// the busy indicator is hidden again in finally whatever happens.
        /// </summary>
        public async void UpdateFavorite(object param)
        {
            bool isSuccess = false;
            List<Product> favoritesProduct = new List<Product>();
            try
            {
           
                await ShowOrHideBusyIndicator(true);
                var productDisplay = param as ProductDisplay;

                if (productDisplay.IsFavorite)
                {
                    // Removal only proceeds when the favorites list has entries; with an empty
                    // list nothing is removed and no toast is shown.
                    if (favorites?.Count > 0)
                    {
            
                        // Takes the favorite id from the favorites list by WD code, replacing the
                        // id stored on the display item.
                        var fav = favorites.Where(Favorite => Favorite.ProductWDCode == productDisplay.ProductWDCode);
                        if (fav.Any())
                        {
                            productDisplay.IsFavorite = true;
                            productDisplay.FavoriteID = fav.FirstOrDefault().Id;
                        }

                        isSuccess = await sslOrganizerService.RemoveFavorite(productDisplay.FavoriteID);
                        if (isSuccess)
                        {
                            //Cross page communication
                            MessagingCenter.Send<string>("Refresh", "RefreshShoppingList");
                            productDisplay.IsFavorite = false;
                            await ShowOrHideBusyIndicator(false);
                            Toast.ShowToastAsync(ToastType.Success, Strings.FAVITEM_REMOVED);
                        }
                        else
                        {
                            await ShowOrHideBusyIndicator(false);
                            Toast.ShowToastAsync(ToastType.Error, Strings.FAVITEM_REMOVED_FAILED);
                        }
                    }
                }
                else
                {
                    // A product not yet in the current list is given a new id and used directly as
                    // the favorite.
                    if (!productDisplay.IsAddedInCurrentShoppingList)
                    {
                        productDisplay.Product.ProductId = Guid.NewGuid().ToString();
                        productDisplay.Product.CreatedBy = CustomerInfoHelper.Instance.GetCustomerMemberId();
                        productDisplay.Product.CreatedDate = DateTime.Now;
                        favoritesProduct.Add(productDisplay.Product);
                    }
                    else
                    {
                        // The product is already in the current list, so a clone gets the new id
                        // and the list entry keeps its own ProductId.
                        var product = productDisplay.Product.Clone();
                        product.ProductId = Guid.NewGuid().ToString();
                        product.CreatedBy = CustomerInfoHelper.Instance.GetCustomerMemberId();
                        product.CreatedDate = DateTime.Now;
                        favoritesProduct.Add(product);
                    }
                    isSuccess = await sslOrganizerService.AddFavorite(favoritesProduct);
                    if (isSuccess)
                    {
                        // The new ProductId becomes the FavoriteID until the next favorites load,
                        // when the remove path looks the id up again by WD code.
                        productDisplay.FavoriteID = favoritesProduct.FirstOrDefault()?.ProductId;
                        // Cross Page Communication
                        MessagingCenter.Send<string>("Refresh", "RefreshShoppingList");
                        productDisplay.IsFavorite = true;
                        await ShowOrHideBusyIndicator(false);
                        Toast.ShowToastAsync(ToastType.Success, Strings.FAVITEM_ADDED);

                    }
                    else
                    {
                        await ShowOrHideBusyIndicator(false);
                        Toast.ShowToastAsync(ToastType.Error, Strings.FAVITEM_ADD_FAILED);
                    }
                }
                await GetFavoritesAsync(forceRefresh: true);
            }

            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex);
            }
            finally
            {
                await ShowOrHideBusyIndicator(false);
            }
        }

        /// <summary>
        /// Pushes the points history popup only when one is not already on the popup stack; a
        /// second tap while it is open does nothing.
        /// </summary>
        public async Task ExecutePointsHistoryCommand()
        {
            try
            {
                if (!PopupNavigation.Instance.PopupStack.Any(p => p is PointsHistoryPage))
                {
                    await PopupNavigation.Instance.PushAsync(new PointsHistoryPage("Rewards"));
                    FirebaseEventHelper.SendAnalytics(FirebaseEvent.rewards_pointshistory, "");
                    return;
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, "Error in selecting points history page.", "Error in selecting points history page.");
            }
        }

        /// <summary>
        /// Async void, called from OnAppearing. Recommendations are reloaded only when a list was
        /// selected before and the latest modified list now has a different Id; the first load,
        /// with no previous list, does not trigger them.
        /// </summary>
        private async void ManageSelectedList()
        {
            try
            {
                ShoppingList list = SelectedShoppingList;
                /// when current list is changed it will load deals/usuals.
                /// when current list from DB is changed then it should refresh.
                if (sslCachingService == null)
                    return;

                SelectedShoppingList = await SSLHelperInstance.LoadLatestModifiedShoppingListAsync(sslCachingService);
                CurrentShoppingListName = SelectedShoppingList?.Name;
                if (SelectedShoppingList != null && list != null)
                {
                    if (list.Id != SelectedShoppingList.Id)
                    {
                        await GetRecommendations();
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex);
            }
        }

        /// <summary>
        /// Closes the store panel and broadcasts "GetInbox" with false each time the page appears;
        /// points and banners reload only once the home screen has loaded.
        /// </summary>
        public async void OnAppearing()
        {
            try
            {
                ShowStoreDetails = false;
                MessagingCenter.Send<BaseViewModel, bool>(this, "GetInbox", false);

                if (isHomeLoaded)
                {
                    await InitWalletPoints(true);
                    // HTTPStrings.MyPromoBanners is the initialLoad flag; GetPromoBannersFromCache
                    // sets it to false as soon as a promo gets past the personalization filter, so
                    // later visits skip the forced refresh.
                    await InitPromoBanners(HTTPStrings.MyPromoBanners);
                }
                WalletSheet.OnAppearing();
                // Not awaited, so OnAppearing returns before the shopping list check finishes.
                ManageSelectedList();
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, "Error in HomePageViewModel OnAppearing.", "Error in HomePageViewModel OnAppearing.");
            }
        }

        public void ExcecuteSeeAllCommand()
        {
            IsPickedForYouAllVisible = true;
        }

        /// <summary>
        /// Loads the recommended products before pushing the page so it opens filled; when the
        /// tracking transparency service asks for it, its prompt is pushed above.
        /// </summary>
        private async void OnTapSeeAllRecommendedProducts(RecommendedProductType productType)
        {
            if (elm.SetClicked(nameof(OnTapSeeAllRecommendedProducts)))
            {
                return;
            }
            try
            {
                var recommendedProductsPage = new RecommendedProductsView(productType);
                await recommendedProductsPage.LoadRecommendedProducts(this);
                await PopupNavigation.Instance.PushAsync(recommendedProductsPage);

                if (DependencyService.Get<IAppTrackingTransparencyService>().ShouldShowPrompt())
                {
                    await PopupNavigation.Instance.PushAsync(new ATTPrePermissionPromptPage());
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex);
            }
            finally
            {
                elm.ClickDone(nameof(OnTapSeeAllRecommendedProducts));
            }
        }

        public void ExecuteBackCommand()
        {
            IsPickedForYouAllVisible = false;
        }

        /// <summary>
        /// Needs a selected shopping list; without one the guard is released and nothing opens. A
        /// second tap within 800 ms of opening is ignored through hasClicked.
        /// </summary>
        private async void ViewProductDetails(object param)
        {
            if (elm.SetClicked(nameof(ViewProductDetails)))
            {
                return;
            }
            if (SelectedShoppingList == null)
            {
                elm.ClickDone(nameof(ViewProductDetails));
                return;
            }

            try
            {
                if (!hasClicked)
                {
                    var productDisplay = param as ProductDisplay;
                    await PopupNavigation.Instance.PushAsync(new SSLListProductDetailsView(productDisplay));
                    hasClicked = true;
                }
                await Task.Delay(800);
                await Task.Run(() => { hasClicked = false; });
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex);
            }
            finally
            {
                elm.ClickDone(nameof(ViewProductDetails));
            }
        }

        /// <summary>
        /// The flags are set before the modal store page opens so that page knows it came from the
        /// home header.
        /// </summary>
        async Task ExecuteChangeStoreCommand()
        {
            if (elm.SetClicked(nameof(ExecuteChangeStoreCommand)))
            {
                return;
            }
            try
            {
                ApplicationSettings.IslocationservicePage = true;
                HTTPStrings.ChangeStore = ChangeStoreFrom.HomeHeader;
                await Application.Current.MainPage.Navigation.PushModalAsync(new SelectStorePage(true));
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, "", "");
            }
            finally
            {
                elm.ClickDone(nameof(ExecuteChangeStoreCommand));
            }
        }

        /// <summary>
        /// Greetings without ActionDescription2 are ignored; others are handed to
        /// RewardsHelper.ExecutePromoAction with the "Greeting" source.
        /// </summary>
        private async Task GreetingCommandExecute(PromoBanner greeting)
        {
            if (elm.SetClicked(nameof(GreetingCommandExecute)))
            {
                return;
            }
            try
            {
                if (greeting != null && greeting.ActionDescription2 != null)
                {
                    RewardsHelper helper = new RewardsHelper();
                    await helper.ExecutePromoAction(greeting, "Greeting", true);
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, "Error in executing greeting command.", "Error in executing greeting command.");
            }
            finally
            {
                elm.ClickDone(nameof(GreetingCommandExecute));
            }
        }

        /// <summary>
        /// Tiles with ActionDescription "Coupon", in any letter case, send a tile analytics event
        /// and are activated through MainPage.ActivatePromo; every other tile goes through
        /// RewardsHelper.ExecutePromoAction with the "PromoTile" source. A repeat tap within one
        /// second is ignored through hasClicked.
        /// </summary>
        private async Task PromoTilesClipCommandExecute(PromoBanner coupon)
        {
            if (elm.SetClicked(nameof(PromoTilesClipCommandExecute)))
            {
                return;
            }
            try
            {
                if (!hasClicked)
                {
                    RewardsHelper helper = new RewardsHelper();

                    if (coupon != null && coupon.ActionDescription?.Equals("Coupon", StringComparison.InvariantCultureIgnoreCase) == true)
                    {
                        var eventProperties = new Dictionary<string, string>
                        {
                            { "crc_ID", CustomerInfoHelper.Instance.GetCustomerCRCNumber() },
                            { "member_ID", CustomerInfoHelper.Instance.GetCustomerMemberId() },
                            { "store_ID", CustomerInfoHelper.Instance.GetCustomerStoreId() },
                            { "promobanner_TileID", coupon.TileId },
                            { "promobanner_TileDescription", coupon.TileDescription },

                        };

                        FirebaseEventHelper.SendAnalytics(FirebaseEvent.home_promotiles, eventProperties);
                        // ActivatePromo is called only when the current main page is MainPage;
                        // otherwise the coupon tile tap only sends analytics.
                        if (Application.Current.MainPage != null && Application.Current.MainPage is MainPage)
                        {
                            await ((MainPage)Application.Current.MainPage).ActivatePromo(coupon);
                        }
                    }
                    else
                    {
                        await helper.ExecutePromoAction(coupon, "PromoTile", false);
                    }

                    hasClicked = true;                                      
                }

                await Task.Delay(1000);
                await Task.Run(() => { hasClicked = false; });
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, "", "");
            }
            finally
            {
                elm.ClickDone(nameof(PromoTilesClipCommandExecute));
            }
        }

        /// <summary>
        /// Only a null address blocks the message; an empty address still sends "View_WeeklyAds"
        /// with the home page as the source.
        /// </summary>
        public void ExecuteGetWeeklyAdsCommand()
        {
            if (ApplicationSettings.WD_Address != null)
            {
                MessagingCenter.Send(helper, "View_WeeklyAds", WeeklyAdFrom.HomePage.ToString());
            }
        }

        /// <summary>
        /// Sets the dialer flags before pushing the dialer popup with the formatted
        /// StorePhoneNumber built by UpdateStoreDetails.
        /// </summary>
        private async void ExecuteStoreNumberCallCommand()
        {
            ShowPhoneNumberDialer = true;
            FirebaseEventHelper.SendAnalytics(FirebaseEvent.SeeStoreDetails_StorePhNumberClicked, "");
            HTTPStrings.PhoneNumberDeviceDialerAlert = true;
            await PopupNavigation.Instance.PushAsync(new PhoneNumberDeviceDialer(StorePhoneNumber));
        }

        /// <summary>
        /// Builds the destination from WD_Address, a comma and WD_Zip, sets the native-map flags
        /// and pushes the directions popup; any failure shows a retry toast.
        /// </summary>
        private async void ExecuteGetDirectionsCommand()
        {
            if (elm.SetClicked(nameof(ExecuteGetDirectionsCommand)))
            {
                return;
            }
            try
            {
                MessagingCenter.Send<BaseViewModel, string>(this, "View_Store_Directions", "HomePageViewModel");
                ApplicationSettings.IsLocationServicePageOpen = true;
                string location = $"{ApplicationSettings.WD_Address}, {ApplicationSettings.WD_Zip}";
                ShowPhoneNumberDialer = true;
                HTTPStrings.MapDirectionsNativeAlert = true;
                await PopupNavigation.Instance.PushAsync(new GetDirectionsNativeMapping(location));
                FirebaseEventHelper.SendAnalytics(FirebaseEvent.SeeStoreDetails_GetDirectionsButton, "");
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, "", "");
                ConnectivityHelper.DisplayToast("Failed to get Map Directions. Please try again.");
            }
            finally
            {
                elm.ClickDone(nameof(ExecuteGetDirectionsCommand));
            }
        }

        private void InvokeCommandClicked()
        {
            try
            {
                MessagingCenter.Send<BaseViewModel>(this, "View_Rewards_MBO");
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, "", "");
            }
        }

        #region Parsing Data
        /// <summary>
        /// Fetches the enrollment offer once per instance, adds it to the wallet when it is not
        /// already there, and fills the title, message, expiry and image fields on the main thread;
        /// the value returned by GetEnrollmentOffer is used as the offer id.
        /// </summary>
        private async void PullAndActivateEE10Off80Coupon()
        {
            try
            {
                if (_clpppedFirstCoupon)
                {
                    return;
                }
                // Set before any await, so a second call made while the first is still running
                // also returns early.
                _clpppedFirstCoupon = true;

                var Coupon = await new EagleEyeServices().GetEnrollmentOffer();
                var existingCoupon = SavingsHelper.CheckItemExistInWalletAsync(Coupon);
                var getCoupon = new EagleEyeServices().GetOfferById(Coupon);
                // The wallet check and the offer lookup run at the same time.
                await Task.WhenAll(existingCoupon, getCoupon);
                if (getCoupon.Result != null)
                {
                    if (existingCoupon.Result == false)
                    {
                        // Activation is started without being awaited, so the display fields below
                        // are filled without waiting for it.
                        var  activateCoupon = SavingsHelper.ActivateOffer(new OffersItem { Coupon = getCoupon.Result },null);
                    }
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        if (getCoupon.Result != null)
                        {
                            // The expiry is formatted as month/day/year with two-digit month and
                            // day.
                            expires = getCoupon.Result.CouponEndDate.ToString("MM/dd/yyyy");
                            title = getCoupon.Result.DigitalSavingsValue;
                            message = getCoupon.Result.CouponDescription;
                            DisplayImage = getCoupon.Result.CouponImageApp;
                        }
                    });
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, "Error in Activating EE 10Off80Coupon.", "Error in Activating EE 10Off80Coupon.");
            }
        }
        #endregion

        /// <summary>
        /// Handles the welcome coupon tap: marks the coupon as clipped, shows a toast, sets
        /// ShowMainPage and the saved setting, and then pushes the location services popup without
        /// awaiting it.
        /// </summary>
        private void OnTapGestureRecognizerClicked()
        {
            FirstCouponClipped = true;
            AppLogging.Toast(TranslateExtension.ProvideValue("HomePageErrorMessage4"), false);
            Task.Delay(2000);
            ShowMainPage = true;
            ApplicationSettings.IsUserNetNewUserPreEnrolledWelcomeSaveCouponClicked = true;
            PopupNavigation.Instance.PushAsync(new LocationServicesPopUpPage());
        }

        /// <summary>
        /// Shows the chooselist panel for user to select or change list
        /// </summary>
        private async void ExecuteSelectShoppingListCommand(object param)
        {
            // Only one list chooser can be open at a time; a tap while one is on the popup stack
            // is ignored.
            if (!PopupNavigation.Instance.PopupStack.Any(p => p is SSLChooseListView))
                await PopupNavigation.Instance.PushAsync(new SSLChooseListView(this, null, true));
        }

        /// <summary>
        /// With no selected list, the chooser opens with the tapped product, which may be null, so
        /// the user picks or creates a list first; with a list and a product, the product is added.
        /// </summary>
        private async void AddToSSLList(object param)
        {
            try
            {
                if (SelectedShoppingList == null)
                {
                    ProductDisplay deals = param as ProductDisplay;
                    await PopupNavigation.Instance.PushAsync(new SSLChooseListView(this, deals));
                    return;
                }

                if (param != null)
                {
                    ProductDisplay deals = param as ProductDisplay;
                    await AddToShoppingList(deals);
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex);
            }
        }

        /// <summary>
        /// Only with a saved store address are the store fields filled and the detail button shown;
        /// without one, the row height is 0 and the toolbar icon is shown instead. The phone number
        /// is formatted either way when one is saved.
        /// </summary>
        public void UpdateStoreDetails()
        {
            List<string> departmentList = new List<string>();

            if (!string.IsNullOrEmpty(ApplicationSettings.WD_Address))
            {
                // Keeps only Pharmacy, Taproom, Floral and Alcohol, matched exactly after a plain
                // comma split; for example "Bakery,Pharmacy,Floral" gives "Pharmacy, Floral",
                // while a space after a comma stops the next name from matching.
                foreach (string department in ApplicationSettings.WD_DepartmentList.Split(",").ToList())
                {
                    if (department == "Pharmacy" || department == "Taproom" || department == "Floral" || department == "Alcohol")
                    {
                        departmentList.Add(department);
                    }
                }

                RowHeight = 44;

                //Removes store name from streetaddress
                if (!string.IsNullOrEmpty(ApplicationSettings.WD_ShoppingCenterAddress) && ApplicationSettings.WD_ShoppingCenterAddress.ToUpper() != "LIQUOR")
                {
                    StreetAddress1 = ApplicationSettings.WD_ShoppingCenterAddress.ToTitleCase();
                }
                else
                {
                    StreetAddress1 = ApplicationSettings.WD_Address.ToTitleCase();
                    StreetAddress1 = StreetAddress1.Substring(StreetAddress1.IndexOf(' ') + 1);
                }

                StoreDepartmentList = string.Join(", ", departmentList);
                Address = ApplicationSettings.WD_Address.ToTitleCase();
                // The store number is shown with a " - #" prefix after the address.
                StoreId = " - #" + ApplicationSettings.UserStoreID;
                SetStoresWorkingHours();
                ShowStoreDetailButton = true;
                ShowToolBarIcon = false;
            }
            else
            {
                ShowStoreDetailButton = false;
                ShowToolBarIcon = true;
                RowHeight = 0;
            }
            if (!string.IsNullOrEmpty(ApplicationSettings.WD_StorePhone))
            {
                // The stored phone must be all digits to convert to a number; for example
                // "1234567890" becomes "+1 (123) 456 - 7890".
                StorePhoneNumber = "+1 " + string.Format("{0:(###) ### - ####}", Convert.ToInt64(ApplicationSettings.WD_StorePhone));
            }
        }

        /// <summary>
        /// Picks only today's hours from the comma-separated WD_WorkingHours. Two layouts are
        /// handled: entries starting "MON - THU:" are read as weekday, Friday, Saturday and Sunday
        /// entries, and any other layout as weekday, Saturday and Sunday entries.
        /// DayOfWeek.ToString gives English day names whatever the culture.
        /// </summary>
        private void SetStoresWorkingHours()
        {
            if (ApplicationSettings.WD_WorkingHours != null)
            {
                string[] hoursArray = ApplicationSettings.WD_WorkingHours.Split(',');
                string SunHours;
                string FriHours;
                string SatHours;

                //Get Today's Day Name
                string DayOfWeek = DateTime.Now.DayOfWeek.ToString();

                // Reset first so that a day with no matching entry shows an empty string instead
                // of stale hours.
                WorkingHours = string.Empty;

                if (hoursArray.Length >= 1 && hoursArray[0] != null)
                {
                    //Check for Monday through Thursday, otherwise defauld to Friday
                    if (hoursArray[0].Contains("MON - THU:"))
                    {
                        // Replace strips only the label, so the text that follows keeps its
                        // leading space; for example "MON - THU: 7AM-9PM" gives " 7AM-9PM" on
                        // Monday to Thursday.
                        FriHours = hoursArray[0].Replace("MON - THU:", string.Empty);
                        if (DayOfWeek != "Saturday" && DayOfWeek != "Sunday" && DayOfWeek != "Friday")
                        {
                            WorkingHours += FriHours;
                        }
                        // Friday's hours stand in the next entry, after "FRI - SAT:" or "FRI:".
                        else if (DayOfWeek == "Friday" && hoursArray.Length >= 2)
                        {
                            WorkingHours += hoursArray[1].Replace("FRI - SAT:", string.Empty).Replace("FRI:", string.Empty);
                        }
                    }
                    else
                    {
                        // In the weekday layout the first entry covers Monday to Friday after its
                        // "MON - FRI:" label is removed.
                        FriHours = hoursArray[0].Replace("MON - FRI:", string.Empty);
                        if (DayOfWeek != "Saturday" && DayOfWeek != "Sunday")
                        {
                            WorkingHours += FriHours;
                        }
                    }
                }

                // A Saturday entry needs 3 entries in the Monday-to-Thursday layout and 2 in the
                // weekday layout.
                if (hoursArray.Length >= (hoursArray[0].Contains("MON - THU:") ? 3 : 2) && hoursArray[1] != null)
                {
                    //Check for Monday through Thursday, otherwise defauld to Friday
                    if (hoursArray[0].Contains("MON - THU:"))
                    {
                        SatHours = hoursArray[2].Replace("SAT:", string.Empty);
                        if (DayOfWeek == "Saturday")
                        {
                            WorkingHours += SatHours;
                        }
                    }
                    else
                    {
                        SatHours = hoursArray[1].Replace("SAT:", string.Empty);
                        if (DayOfWeek == "Saturday")
                        {
                            WorkingHours += SatHours;
                        }
                    }

                }

                // A Sunday entry needs 4 entries in the Monday-to-Thursday layout and 3 in the
                // weekday layout; for example "MON - FRI: 7AM-10PM,SAT: 8AM-9PM,SUN: 9AM-8PM" on a
                // Sunday gives " 9AM-8PM".
                if (hoursArray.Length >= (hoursArray[0].Contains("MON - THU:") ? 4 : 3) && hoursArray[2] != null)
                {
                    //Check for Monday through Thursday, otherwise defauld to Friday
                    if (hoursArray[0].Contains("MON - THU:"))
                    {
                        SunHours = hoursArray[3].Replace("SUN:", string.Empty);
                        if (DayOfWeek == "Sunday")
                        {
                            WorkingHours += SunHours;
                        }
                    }
                    else
                    {
                        SunHours = hoursArray[2].Replace("SUN:", string.Empty);
                        if (DayOfWeek == "Sunday")
                        {
                            WorkingHours += SunHours;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns 0, 1 or 2, since the upper bound of Next is exclusive; the result indexes the
        /// three-element icon arrays in InitializeGreetings.
        /// </summary>
        private static int GetEmojis()
        {
            Random rnd = new Random();
            int myRandomNo = rnd.Next(0, 3);
            return myRandomNo;
        }

        /// <summary>
        /// Builds the default greeting from the enrollment customer JSON: a birthday matching
        /// today's day and month wins and returns at once; otherwise the time of day picks a label
        /// and one of three random icons.
        /// </summary>
        private void InitializeGreetings()
        {
            try
            {
                var emojiPerTimeOfDay = GetEmojis();

                // Null values and unknown members in the stored JSON are ignored rather than
                // causing a deserialization failure.
                JsonSerializerSettings settings = new JsonSerializerSettings
                {
                    NullValueHandling = NullValueHandling.Ignore,
                    MissingMemberHandling = MissingMemberHandling.Ignore
                };

                GetCustomerResponseV3 customer = JsonConvert.DeserializeObject<GetCustomerResponseV3>(ApplicationSettings.EnrollmentCustomerInfo, settings);
                if (customer != null && customer.Customer != null)
                {
                    if (customer.Customer.BirthDate.Day == DateTime.Today.Day)
                    {
                        if (customer.Customer.BirthDate.Month == DateTime.Today.Month)
                        {
                            UserGreetingsIcon = "🎂";
                            UserGreetings1 = TranslateExtension.ProvideValue("HomePageGreetingHappyBirthdayLabel") + customer.Customer.FirstName;
                            return;
                        }
                    }
                }

                //Good Morning
                if (DateTime.Now.TimeOfDay > new TimeSpan(5, 0, 0) && DateTime.Now.TimeOfDay <= new TimeSpan(11, 59, 59))
                {
                    string[] emojiGoodMorning = { "☕", "🥞", "🍩" };
                    UserGreetingsIcon = emojiGoodMorning[emojiPerTimeOfDay];
                    UserGreetings1 = TranslateExtension.ProvideValue("HomePageGreetingGoodMorningLabel") + customer.Customer.FirstName;
                }
                //Good Afternoon
                else if (DateTime.Now.TimeOfDay > new TimeSpan(12, 0, 0) && DateTime.Now.TimeOfDay <= new TimeSpan(17, 59, 59))
                {
                    string[] emojiGoodAfternoon = { "🥪", "🍕", "🌭" };
                    UserGreetingsIcon = emojiGoodAfternoon[emojiPerTimeOfDay];
                    UserGreetings1 = TranslateExtension.ProvideValue("HomePageGreetingGoodAfternoonLabel") + customer.Customer.FirstName;
                }
                //Good Evening
                else if ((DateTime.Now.TimeOfDay > new TimeSpan(18, 0, 0) && DateTime.Now.TimeOfDay <= new TimeSpan(23, 59, 59)) || (DateTime.Now.TimeOfDay <= new TimeSpan(4, 59, 59)))
                {
                    string[] emojiGoodEvening = { "🍝", "🥗", "🌮" };
                    UserGreetingsIcon = emojiGoodEvening[emojiPerTimeOfDay];
                    UserGreetings1 = TranslateExtension.ProvideValue("HomePageGreetingGoodEveningLabel") + customer.Customer.FirstName;
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, "Error in initializing greetings.", "Error in greetings.");
            }
        }

        /// <summary>
        /// Returns without changes when the caching service is not resolved; otherwise the latest
        /// modified list becomes SelectedShoppingList and its name is shown.
        /// </summary>
        private async Task LoadLatestModifiedShoppingListAsync()
        {
            if (sslCachingService == null)
                return;

            SelectedShoppingList = await SSLHelperInstance.LoadLatestModifiedShoppingListAsync(sslCachingService);
            CurrentShoppingListName = SelectedShoppingList?.Name;
        }

        /// <summary>
        /// Writes the backing field, so no Favorites change notification is raised; MaptoProduct
        /// and UpdateFavorite read the field directly.
        /// </summary>
        private async Task GetFavoritesAsync(bool forceRefresh = false)
        {
            favorites = await sslCachingService.GetCollectionAsync<Favorite>("GetFavorites",
                forceRefresh: forceRefresh, memberId: CustomerInfoHelper.Instance.GetCustomerMemberId());
        }

        /// <summary>
        /// Turns recommendation results into display items in the same order. An item already in
        /// the selected list reuses that list's Product and is marked as added; otherwise a new
        /// Product is mapped. Favorite flags come from the favorites list by WD code, pricing comes
        /// from the price types, and the promo end date is always taken from the result.
        /// </summary>
        List<ProductDisplay> MaptoProduct(List<ProductResult> productResult, List<PriceType> priceTypes)
        {
            bool isAlcoholPromoEnabled = CustomerInfoHelper.Instance.IsAlcoholPromoEligible();
            var mapped = new List<ProductDisplay>();

            foreach (var result in productResult)
            {
                ProductDisplay productDisplay;
                // With no selected list or no products in it, every item is mapped as new and none
                // is marked as added.
                Product product = SelectedShoppingList?.Products?.FirstOrDefault(x => x.ProductWDCode == result.ProductWDCode);
                if (product == null)
                {
                    product = MapProductResultToProduct(result);
                    productDisplay = new ProductDisplay(product);
                }
                else
                {
                    productDisplay = new ProductDisplay(product);
                    productDisplay.IsAddedInCurrentShoppingList = true;
                }
                if (favorites?.Count > 0)
                {
                    var fav = favorites.Where(Favorite => Favorite.ProductWDCode == productDisplay.ProductWDCode);
                    if (fav.Any())
                    {
                        productDisplay.IsFavorite = true;
                        productDisplay.FavoriteID = fav.FirstOrDefault().Id;
                    }
                }

                // Alcohol promo eligibility is read once before the loop and passed to every
                // pricing call.
                UpdatePricingProperties(productDisplay.Product.PriceType, productDisplay, priceTypes, isAlcoholPromoEnabled);
                productDisplay.Product.PromoEnddate = result.PromoEnddate;
                mapped.Add(productDisplay);

            }
            return mapped;
        }

        /// <summary>
        /// Placeholder week sections and carousel banner; InitPromoBanners compares against these
        /// image names to decide whether a week section is still empty and must be hidden.
        /// </summary>
        void LoadDefaultItems()
        {
            try
            {
                DealsOfTheWeek = new PromoBanner
                {
                    ImageUrl = "defaultdealofweek.png",
                    ActionValue = string.Empty,
                    ActionDescription = string.Empty,
                };

                CouponOfWeekItems = new OffersItem
                {
                    Coupon = new EECoupon
                    {
                        CouponImageApp = "defaultcouponofweek.png",
                        DigitalSavingsValue = "Check back",
                        CouponDescription = "soon for the Coupon of \nthe Week!",
                    },
                    IsLoaded = false,
                };

                string promoBannerImageEnglish = "defaultpromobanner.png";
                var currentCulture = DependencyService.Get<ILocalize>().GetCurrentCultureInfo();
                // Any culture whose English name contains "Spanish", such as "Spanish (Mexico)",
                // gets the Spanish placeholder banner.
                if(currentCulture.EnglishName.Contains("Spanish"))
                {
                    promoBannerImageEnglish = "defaultpromobanneres.png";
                }

                PromoBanners = new ObservableRangeCollection<PromoBanner>(new List<PromoBanner> {
                   new PromoBanner {
                       ImageUrl = promoBannerImageEnglish,
                       ActionValue = string.Empty,
                       ActionDescription = string.Empty,
                    }
                });
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, "", "");
            }
        }

        /// <summary>
        /// A collapsed wallet sheet is left alone; when it is expanded, it handles the back press,
        /// and an open store panel is closed in the same press.
        /// </summary>
        public void OnBackButtonPressed()
        {
            if (WalletSheet.IsExpanded)
            {
                WalletSheet.OnBackButtonPressed();
            }
            if (ShowStoreDetails)
            {
                ShowStoreDetails = false;
            }
        }

        /// <summary>
        /// After the base behavior, shows the details of the currently selected shopping list.
        /// </summary>
        protected override void ToastCommandMethod()
        {
            base.ToastCommandMethod();
            SSLHelperInstance.ShowSelectedShoppingListDetails(SelectedShoppingList);
        }

        /// <summary>
        /// Only marks the coupon of the week as clipped when it is found in the wallet; a coupon
        /// missing from the wallet keeps its current IsLoaded value.
        /// </summary>
        internal async System.Threading.Tasks.Task UpdateCOTWAsync()
        {
            var cotw = CouponOfWeekItems;
            if (cotw != null)
            {
                var existCoupon = await SavingsHelper.CheckItemExistInWalletAsync(cotw.Coupon.CouponID);
                if (existCoupon)
                {
                    cotw.IsLoaded = existCoupon;
                }
            }
        }

        /// <summary>
        /// Card priority: available boosters first, then the count of available mystery-bonus
        /// offers, then the no-offers text; for example 3 offers give the first text, "3" and the
        /// second text joined together.
        /// </summary>
        public void GetCustomerMbo()
        {
            try
            {
                if (_availableBoosters)
                {
                    this.MysteryBonusworkSpentImage = "HomeRewardsBooster.png";
                    this.MysteryBonusworkSpentText = TranslateExtension.ProvideValue("HomePageNewRewardsBoostersText");
                }
                else if (WalletSheet?.AvailableMBOffers?.Count > 0)
                {
                    this.MysteryBonusworkSpentText = TranslateExtension.ProvideValue("HomePageAvailableMBOPointsText1") + WalletSheet.AvailableMBOffers.Count + TranslateExtension.ProvideValue("HomePageAvailableMBOPointsText2");
                    this.MysteryBonusworkSpentImage = "RewardsMysterybonusCard.png";
                }
                else
                {
                    MysteryBonusworkSpentText = TranslateExtension.ProvideValue("HomePageNoMBOPointsText");
                    MysteryBonusworkSpentImage = "RewardsMysterybonusCard.png";
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, "Error in fetching MBOs.", "Error in fetching MBOs.");
            }
        }

        /// <summary>
        /// Expects SelectedShoppingList to be set, which AddToSSLList checks. A product already in
        /// the list only shows an error toast naming the list; otherwise it gets a new id and
        /// creator, is added, and on success the lists are force-refreshed, the selected list is
        /// matched again by Id and other pages are told to refresh.
        /// </summary>
        public async Task AddToShoppingList(ProductDisplay productDisplay)
        {
            await ShowOrHideBusyIndicator(true);
            bool isAdded = false;
            if (!productDisplay.IsAddedInCurrentShoppingList)
            {
                try
                {
                    // The flag is set before the add call, so a second tap while the call runs
                    // takes the already-added path.
                    productDisplay.IsAddedInCurrentShoppingList = true;
                    productDisplay.Product.ProductId = Guid.NewGuid().ToString();
                    productDisplay.Product.CreatedBy = CustomerInfoHelper.Instance.GetCustomerMemberId();
                    productDisplay.Product.CreatedDate = DateTime.Now;

                    isAdded = await sslOrganizerService.AddProduct(productDisplay.Product, SelectedShoppingList.Id.ToString());
                    if (isAdded)
                    {
                        var shoppingLists =
                                    await sslCachingService.GetCollectionAsync<ShoppingList>("GetShoppingLists",
                                        forceRefresh: true, memberId: CustomerInfoHelper.Instance.GetCustomerMemberId());

                        SelectedShoppingList = shoppingLists?.FirstOrDefault(x => x.Id.Equals(SelectedShoppingList.Id));

                        MessagingCenter.Send<string>("Refresh", "UpdateCurrentShoppingListFromCache");
                        MessagingCenter.Send<string>("Refresh", "UpdateShoppingLists");
                        await ShowOrHideBusyIndicator(false);
                        ShowActionToast(Strings.ITEM_ADDED, ToastLength.Long, 24, Strings.VIEW);
                    }
                    else
                    {
                        await ShowOrHideBusyIndicator(false);
                        Toast.ShowToastAsync(ToastType.Error, "There is an error when trying to add items to shopping list.");
                    }

                }
                catch (Exception ex)
                {
                    ErrorHelper.LoggingError(ex, "", "");
                }
                finally
                {
                    await ShowOrHideBusyIndicator(false);
                }
            }
            else
            {
                await ShowOrHideBusyIndicator(false);
                Toast.ShowToastAsync(ToastType.Error, string.Format(Strings.PRODUCT_EXIST, SelectedShoppingList.Name));
            }
        }

        /// <summary>
        /// Shows the location services popup only to fully enrolled users with no saved store
        /// address, when the location page is not already open and the main page is showing.
        /// </summary>
        public async void ShowlocationPoup()
        {
            var CusomerInfo = CustomerInfoHelper.Instance.IsFullyEnrolledUser();
            if (CusomerInfo
                && !ApplicationSettings.IsLocationServicePageOpen && string.IsNullOrEmpty(ApplicationSettings.WD_Address) && ShowMainPage)
            {
                await PopupNavigation.Instance.PushAsync(new LocationServicesPopUpPage());
            }
        }

        /// <summary>
        /// Reads points from the API when callAPI is true and from the local database otherwise,
        /// then assigns them on the main thread; InitAPICompleted is set in finally, so it becomes
        /// true even when loading fails.
        /// </summary>
        public async Task InitWalletPoints(bool callAPI = true)
        {
            WalletPoints _point;
            try
            {
                _point = new WalletPoints();
                if (callAPI)
                {
                    _point = await new RewardsHelper().GetWalletAccountPoints();
                }
                else
                {
                    _point = await new RewardsHelper().GetWalletPointsFromDatabase();
                }

                Device.BeginInvokeOnMainThread(() =>
                {
                    RewardPoints = _point;
                });
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, TranslateExtension.ProvideValue("HomePageErrorMessage6"), "Error in loading Wallet Points.", logFirebase: true);
            }
            finally
            {
                AppLogging.InitAPICompleted = true;
            }
        }

        /// <summary>
        /// Reads promos from the cache first; then, even if that failed, an initial load forces a
        /// refresh of "GetRewardsPromotions", fetches personalized tiles when any promos exist and
        /// reads the cache again with the hash check bypassed.
        /// </summary>
        private async Task InitPromoBanners(bool initialLoad)
        {
            try
            {
                await GetPromoBannersFromCache();
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, TranslateExtension.ProvideValue("HomePageErrorMessage7"), "Error loading reward cards.", logFirebase: true);
            }
            finally
            {
                try
                {
                    if (initialLoad)
                    {
                        var bannersPromo = await sslCachingService.GetCollectionAsync<PromoBannerModel>("GetRewardsPromotions", forceRefresh: initialLoad);
                        if (bannersPromo.Count > 0)
                        {
                            RestServices apiServices = new RestServices();
                            await apiServices.GetPersonalizedTiles();
                            await GetPromoBannersFromCache(initialLoad);
                        }
                    }
                    //Load AC Coupon Header
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        //Hide Promo Banner if there was no ACtive Coupon
                        if(DealsOfTheWeek != null && DealsOfTheWeek.ImageUrl == "defaultdealofweek.png")
                        {
                            IsDealOfTheWeekVisible = false;
                        }

                        if(CouponOfWeekItems != null && CouponOfWeekItems.Coupon.CouponImageApp== "defaultcouponofweek.png")
                        {
                            IsCouponOfTheWeekVisible = false;
                        }
                    });
                }
                catch (Exception ex)
                {
                    ErrorHelper.LoggingError(ex, TranslateExtension.ProvideValue("HomePageErrorMessage7"), "Error loading reward cards.", logFirebase: true);
                }
            }
        }

        /// <summary>
        /// Sorts cached promo records into the home screen sections, skipping all work when the
        /// serialized data hashes the same as the last processed data and this is not a refresh.
        /// </summary>
        private async Task GetPromoBannersFromCache(bool isRefresh = false)
        {
            // ActionDescription values that put an active promo into the main carousel, compared
            // ignoring case.
            var dealAndCoupons = new List<string>(new[] { "URL", "MysteryBonus", "Offer", "ForYou", "Fuel", "WeeklyAd", "Coupon", "MessageOnly", "ActivateCoupon", "ActivateOffer", "WalletPages", "ViewClippedSavings", "ChangePin", "ChangePassword", "PointsHistory", "StoreLocator", "HelpPages", "ShoppingList", "ListStarter", "Recipes" });
            var dealsOfTheWeek = new List<string>(new[] { "DealsOfTheWeek", "DealOfTheWeek" });
            var couponsOfTheWeek = new List<string>(new[] { "CouponsOfTheWeek", "CouponOfTheWeek" });
            // TileDescription values that mark a promo as a tile; this check comes before the
            // coupon and carousel checks, so a tile never lands in those lists.
            var promoTileItems = new List<string> { "InfiniteTile1", "InfiniteTile2", "InfiniteTile3", "InfiniteTile4" };

            List<PromoBanner> promotions = new List<PromoBanner>();
            List<PromoBanner> dealsoftheweek = new List<PromoBanner>();
            List<PromoBanner> couponsoftheweek = new List<PromoBanner>();
            List<PromoBanner> promotiles = new List<PromoBanner>();
            PromoBanner alertMessage = null;
            PromoBanner greeting1 = null;
            PromoBanner greeting2 = null;
            try
            {
                List<PromoBannerModel> data = await sslCachingService.GetCollectionAsync<PromoBannerModel>("GetRewardsPromotions");

                // An empty or null cache result leaves every section and the stored hash
                // untouched.
                if (data != null && data.Any())
                {
                    string currentHash = JsonConvert.SerializeObject(data).GetHashCode().ToString();

                    if (prevPromoHash == currentHash && !isRefresh)
                    {
                        return;
                    }

                    var currentCulture = DependencyService.Get<ILocalize>().GetCurrentCultureInfo();
                    // In Spanish, Spanish promos plus every coupon-of-the-week record are kept; in
                    // any other culture only English promos are kept.
                    if (currentCulture.EnglishName.Contains("Spanish"))
                    {
                        data = data.Where(X => X.Language == "Spanish" || X.ActionDescription == "CouponsOfTheWeek").ToList();
                    }
                    else
                    {
                        data = data.Where(X => X.Language == "English").ToList();
                    }
                    PromoBanner promodata = null;
                    PersonalizedPromosResponse personalPromos = JsonConvert.DeserializeObject<PersonalizedPromosResponse>(ApplicationSettings.PersonalizedPromos);
                    // A missing stored personalized-promo list is replaced by an empty response,
                    // so every personalized promo is skipped.
                    if (null == personalPromos)
                    {
                        personalPromos = new PersonalizedPromosResponse();
                    }
                    foreach (var value in data)
                    {
                        // A personalized promo is kept only when its Id is in the stored personal
                        // promo list.
                        if (value.PersonalizedPromo)
                        {
                            if (personalPromos.PersonalPromos?.Where(X => X == value.Id).FirstOrDefault() == null)
                            {
                                continue;
                            }
                        }
                        //Setting MyPromoBanners to False if data is retrieved via Rest API

                        HTTPStrings.MyPromoBanners = false;
                        try
                        {
                            // Empty text fields get defaults: Banner becomes -1, Rank 0 and each
                            // date DateTime.MinValue; a value that fails to convert logs the error
                            // and skips that promo.
                            promodata = new PromoBanner
                            {
                                ActionId = value.ActionId,
                                ActionValue = value.ActionValue,
                                ActionDescription = value.ActionDescription,
                                ActionId2 = value.ActionId2,
                                ActionValue2 = value.ActionValue2,
                                ActionDescription2 = value.ActionDescription2,
                                Banner = string.IsNullOrEmpty(value?.Banner) ? -1 : Convert.ToInt16(value.Banner),
                                CreateDateTime = string.IsNullOrEmpty(value?.CreateDateTime) ? DateTime.MinValue : Convert.ToDateTime(value.CreateDateTime),
                                EndDateTime = string.IsNullOrEmpty(value?.EndDateTime) ? DateTime.MinValue : Convert.ToDateTime(value.EndDateTime),
                                Id = value.Id,
                                ImageUrl = value.ImageUrl,
                                Rank = string.IsNullOrEmpty(value?.Rank) ? 0 : Convert.ToInt16(value.Rank),
                                StartDateTime = string.IsNullOrEmpty(value?.StartDateTime) ? DateTime.MinValue : Convert.ToDateTime(value.StartDateTime),
                                UpdateDateTime = string.IsNullOrEmpty(value?.LastUpdateDateTime) ? DateTime.MinValue : Convert.ToDateTime(value.LastUpdateDateTime),
                                Enabled = value.Enabled,
                                TileId = value.TileId,
                                TileDescription = value.TileDescription,
                                CouponObject = value.EECouponObject,
                                
                            };
                        }
                        catch (Exception ex)
                        {
                            ErrorHelper.LoggingError(ex);
                            continue;
                        }
                        
                        // Active means started at or before now and ending after now; a promo with
                        // no end date gets DateTime.MinValue and is never shown, while one with no
                        // start date counts as started.
                        if (promodata.StartDateTime.CompareTo(DateTime.Now) <= 0)
                        {
                            if (promodata.EndDateTime.CompareTo(DateTime.Now) > 0)
                            {
                                //Alert Banner
                                if (value.ActionDescription == "AlertBar")
                                {
                                    alertMessage = promodata;
                                }
                                //Greeting Banner left
                                else if (value.ActionDescription == "Greeting1")
                                {
                                    greeting1 = promodata;
                                }
                                //Greeting Banner right
                                else if (value.ActionDescription == "Greeting2")
                                {
                                    greeting2 = promodata;
                                }
                                else if (promoTileItems.Contains(value.TileDescription, StringComparer.CurrentCultureIgnoreCase))
                                {
                                    promotiles.Add(promodata);
                                }
                                else if (couponsOfTheWeek.Contains(value.ActionDescription, StringComparer.CurrentCultureIgnoreCase))
                                {
                                    couponsoftheweek.Add(promodata);
                                }
                                //Promo banners
                                else if (dealAndCoupons.Contains(value.ActionDescription, StringComparer.CurrentCultureIgnoreCase))
                                {
                                    promotions.Add(promodata);
                                }
                                else if (dealsOfTheWeek.Contains(value.ActionDescription, StringComparer.CurrentCultureIgnoreCase))
                                {
                                    dealsoftheweek.Add(promodata);
                                }
                            }
                        }

                    }

                    Device.BeginInvokeOnMainThread(() =>
                    {
                        // The alert bar is hidden first and shown again only when an active alert
                        // promo was found.
                        ShowAnnouncementAlertBar = false;
                        if (promotions.Count > 0)
                        {
                            // Filter the list and exclude any items with promoTileItems
                            promotions = promotions.Where(item => !promoTileItems.Contains(item.TileDescription)).ToList();

                            // Add the filtered list to the PromoBanners collection
                            if (promotions != null && promotions.Count > 0)
                            {
                                // The carousel keeps its current banners when no carousel promos
                                // survive; dots appear only with more than one banner.
                                PromoBanners.ReplaceRange(promotions);
                            }
                            ShowPromoBannerDots = PromoBanners != null && PromoBanners.Any()
                                && PromoBanners.Count > 1 ? true : false;
                        }
                        if (promotiles.Count > 0)
                        {
                            PromoTiles = new ObservableCollection<PromoBanner>(promotiles);
                        }

                        if (dealsoftheweek.Count > 0)
                        {
                            //We take the first coupon in Deal of the week in case there is more than one
                            if( dealsoftheweek != null && dealsoftheweek.Count > 0)
                            {
                                this.IsDealOfTheWeekVisible = true;
                            }
                            else this.IsDealOfTheWeekVisible = false;
                            // Only the first deal of the week is shown when several are active.
                            DealsOfTheWeek = dealsoftheweek.FirstOrDefault();
                            ShowDealOfWeekDots = DealsOfTheWeek != null ? true : false;
                        }


                        if (alertMessage != null)
                        {
                            AlertMessage = alertMessage;
                            ShowAnnouncementAlertBar = true;
                        }
                        // Both greetings are assigned even when null, and the greeting text is
                        // rebuilt from them.
                        Greeting1 = greeting1;
                        Greeting2 = greeting2;
                        GetGreetingsFromDatabase();
                    });

                    //Load CotW depending on the IDs needed;
                    if (couponsoftheweek.Count > 0)
                    {
                        OffersServices offersServices = new OffersServices();
                        if (couponsoftheweek.Any())
                        {
                            var couponItems = new List<OffersItem>();
                            foreach (var item in couponsoftheweek)
                            {
                                // A coupon embedded in the promo is used when present; otherwise
                                // the offer is fetched by the promo's ActionValue, and promos
                                // whose coupon cannot be found are left out.
                                var cotw = item.GetCoupon();

                                if (cotw == null)
                                {
                                    EagleEyeServices eesr = new EagleEyeServices();
                                    cotw = await eesr.GetOfferById(item.ActionValue);
                                }

                                if (cotw != null)
                                {
                                    // Each coupon's clipped state comes from a wallet check, one
                                    // promo at a time.
                                    var existCoupon =
                                    await SavingsHelper.CheckItemExistInWalletAsync(cotw.CouponID);

                                    couponItems.Add(new OffersItem
                                    {
                                        Coupon = cotw,
                                        IsLoaded = existCoupon,
                                    });
                                }
                            }

                            Device.BeginInvokeOnMainThread(() =>
                            {
                                if (couponItems !=null && couponItems.Count > 0)
                                {
                                    this.IsCouponOfTheWeekVisible = true;
                                }
                                else this.IsCouponOfTheWeekVisible = false;
                                // Only the first coupon of the week is displayed; with none found,
                                // the section is hidden and CouponOfWeekItems becomes null.
                                CouponOfWeekItems = couponItems.FirstOrDefault();
                                ShowCouponOfWeekDots = false;
                            });

                        }
                    }
                    // Stored only after a full pass, so an exception thrown earlier leads to a
                    // full retry on the next call.
                    prevPromoHash = currentHash;
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex);
            }
        }

        /// <summary>
        /// Builds the greeting lines from the promo greetings, falling back to the time-based
        /// greeting when Greeting1 is missing or has no ActionValue.
        /// </summary>
        void GetGreetingsFromDatabase()
        {
            if (Greeting1 != null)
            {
                if (string.IsNullOrEmpty(Greeting1.ActionValue))
                {
                    InitializeGreetings();
                }
                else
                {
                    UserGreetingsIcon = "🎉";
                }

                var userGreeting = Greeting1.ActionValue;
                // A value containing "|" is split so that the second part is the icon and the
                // third the text; for example "a|★|Hello [fname]!" gives the icon "★" and the text
                // "Hello [fname]!".
                if (Greeting1.ActionValue?.Contains("|") == true)
                {
                    string[] greeting = Greeting1.ActionValue.Split('|');
                    UserGreetingsIcon = greeting[1];
                    userGreeting = greeting[2].Trim();
                }
                // "[fname]" is replaced by the saved first name; a null value keeps the greeting
                // that InitializeGreetings set.
                UserGreetings1 = userGreeting?.Replace("[fname]", ApplicationSettings.UserFirstName) ?? UserGreetings1;
            }
            else
            {
                InitializeGreetings();
            }

            // The second line is hidden unless Greeting2 exists, and then shows its ActionValue
            // with the first name filled in.
            ShowGreetings2 = false;
            if (Greeting2 != null)
            {
                UserGreetings2 = Greeting2.ActionValue?.Replace("[fname]", ApplicationSettings.UserFirstName);
                ShowGreetings2 = true;
            }
        }
        #region Recipe

        /// <summary>
        /// A result replaces the recommended recipe collection and shows the section; a null result
        /// or an exception hides it.
        /// </summary>
        public async Task GetRecommendedRecipe()
        {
            try
            {
                var eeservice = new EagleEyeServices();
                RecipeListResult receipeListModel = await eeservice.GetRecommendedRecipes();
                if (receipeListModel !=null)
                {
                    IsRecipeVisible = true;
                    RecommendedRecipeDisplay = new ObservableRangeCollection<RecipeDisplay>(RecipeModelConverter.ToRecommendedRecipeDisplayModel(receipeListModel));
                }
                else
                {
                    IsRecipeVisible = false;
                }
            }
            catch (Exception ex)
            {
                IsRecipeVisible = false;
                ErrorHelper.LoggingError(ex, "Error", "");
            }
        }
        /// <summary>
        /// Recipe data is fetched before the recipe main page is pushed, so the page opens filled;
        /// the analytics event follows the push.
        /// </summary>
        public async void OnTapSeeAllRecipesClicked()
        {
            if (elm.SetClicked(nameof(OnTapSeeAllRecipesClicked)))
            {
                return;
            }
            try
            {
                var recipeMainPage = new Views.Recipes.MainPage();
                
                await recipeMainPage.FetchRecipeMainPageAPIData();
                await PopupNavigation.Instance.PushAsync(recipeMainPage);

                FirebaseEventHelper.SendAnalytics(FirebaseEvent.rewards_RecipesAll, "");
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex);
            }
            finally
            {
                elm.ClickDone(nameof(OnTapSeeAllRecipesClicked));
            }
        }

        /// <summary>
        /// Loads the recipe categories from the cache, then opens the detail view only when it
        /// reports that its data fetch succeeded; otherwise the busy indicator is hidden and an
        /// offline toast is shown.
        /// </summary>
        private async void RecipeClickActionMethodAsync(object param)
        {
            if (elm.SetClicked(nameof(RecipeClickActionMethodAsync)))
            {
                return;
            }
            try
            {
                RecipeDisplay recipe = param as RecipeDisplay;
                if (recipe != null)
                {
                    recipeCategoryListResult = await recipeCachingService.GetAsync<RecipeCategoryListResult>("RecipeCategory", 7, true);
                    SingleRecipeDetailView detailView = new SingleRecipeDetailView(recipe);
                    if (await detailView.SetCategoriesAndFetchRecipeAPIData(recipeCategoryListResult.Items))
                    {
                        await PopupNavigation.Instance.PushAsync(detailView);
                        FirebaseEventHelper.SendAnalytics(FirebaseEvent.rewards_Recipes, "");
                    }
                    else
                    {
                        await ShowOrHideBusyIndicator(false);
                        Toast.ShowToastAsync(ToastType.Error, TranslateExtension.ProvideValue("InternetOfflineMessage"), ToastLength.Short);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex);
                await ShowOrHideBusyIndicator(false);
            }
            finally
            {
                elm.ClickDone(nameof(RecipeClickActionMethodAsync));
            }
        }

        /// <summary>
        /// Opens a recipe whose id was saved in ApplicationSettings.RecipeIdFromIntent; the id is
        /// cleared only when the recipe is found, so a failed lookup is tried again on the next
        /// call.
        /// </summary>
        public async Task GotoRecipe()
        {
            try
            {
                if (!string.IsNullOrEmpty(ApplicationSettings.RecipeIdFromIntent))
                {
                    await GetRecipeById(ApplicationSettings.RecipeIdFromIntent);
                    if (selectedRecipe != null)
                    {
                        ApplicationSettings.RecipeIdFromIntent = string.Empty;
                        RecipeClickCommand.Execute(selectedRecipe);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, "Error in HomePageViewModel GotoRecipe.", "Error in HomePageViewModel GotoRecipe.");
            }
        }

        /// <summary>
        /// Queries up to 40 recipes, page 0, ordered "newest", filtered by the given RecipeID, and
        /// keeps the first match; selectedRecipe is cleared before the result is checked, so a
        /// failed lookup after the query leaves it null.
        /// </summary>
        private async Task GetRecipeById(string recipeID)
        {
            try
            {
                //This is a temp fix as by default we are always showing top 40 as we are doing filteration at client end
                RecipeListPostData listPostData = new RecipeListPostData(int.Parse(Constants.HTTPStrings.JALVIRIO.BANNER_ID), CustomerInfoHelper.Instance.GetCustomerMemberId(), 0, 40, "newest");
                listPostData.RecipeID = recipeID;
                RecipeListResult result = await recipeCacheService.GetAsync<RecipeListResult>("ListRecipe", 7, true, listPostData);
                selectedRecipe = null;
                if (result != null)
                {
                    if (result.Recipes?.Count > 0)
                    {
                        selectedRecipe = new RecipeDisplay(result.Recipes.FirstOrDefault());
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, "Error in HomePageViewModel GetRecipeById.", "Error in HomePageViewModel GetRecipeById.");
            }
        }
        /// <summary>
        /// Requests the opposite of the recipe's current favorite state; only the exact response
        /// "Success" updates the local flag, broadcasts "RefreshFavoriteList" and sends analytics,
        /// and any other response shows a failure toast.
        /// </summary>
        private async void FavoriteTappedCommandMethod(object param)
        {
            if (elm.SetClicked(nameof(FavoriteTappedCommandMethod)))
            {
                return;
            }
            try
            {
                RecipeDisplay recipe = param as RecipeDisplay;
                if (recipe != null)
                {
                    await ShowOrHideBusyIndicator(true);
                    SaveRecipeFavorites saveRecipeFavorites = new SaveRecipeFavorites();
                    saveRecipeFavorites.RecipeFavorite = !recipe.RecipeFavorite;
                    bool isFavorite = saveRecipeFavorites.RecipeFavorite;
                    saveRecipeFavorites.RecipeID = recipe.RecipeId;
                    string result = await recipeService.SaveFavorites(saveRecipeFavorites);
                    if (result == "Success")
                    {
                        //Recipe response is a pass by reference type, hence need not refresh back the recorde
                        recipe.RecipeFavorite = isFavorite;
                        MessagingCenter.Send(recipe, "RefreshFavoriteList");
                        var eventProperties = new Dictionary<string, string>
                            {
                               { "recipe ID", recipe?.RecipeId },
                                { "crc_ID", CustomerInfoHelper.Instance.GetCustomerCRCNumber() },
                                { "member_ID", CustomerInfoHelper.Instance.GetCustomerMemberId() },
                                { "store_ID", CustomerInfoHelper.Instance.GetCustomerStoreId() },
                             };

                        FirebaseEventHelper.SendAnalytics(FirebaseEvent.recipes_favorite, eventProperties);
                    }
                    else
                    {
                        await FailedToSaveFavorite();
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex);
            }
            finally
            {
                elm.ClickDone(nameof(FavoriteTappedCommandMethod));
                await ShowOrHideBusyIndicator(false);
            }
        }
        /// <summary>
        /// The message depends on connectivity: a general error when connected and the offline
        /// message when not.
        /// </summary>
        private async Task FailedToSaveFavorite()
        {
            await ShowOrHideBusyIndicator(false);
            if (CrossConnectivity.Current.IsConnected)
            {
                Toast.ShowToastAsync(ToastType.Error, TranslateExtension.ProvideValue("NotWorkingText"), ToastLength.Short);
            }
            else
            {
                Toast.ShowToastAsync(ToastType.Error, TranslateExtension.ProvideValue("InternetOfflineMessage"), ToastLength.Short);
            }
        }
        /// <summary>
        /// Replaces the recipe with the same RecipeId and rebuilds the collection so bound views
        /// refresh; a recipe not in the list changes nothing.
        /// </summary>
        public void UpdateRecipeDisplay(RecipeDisplay recipe)
        {
            var list = RecommendedRecipeDisplay.ToList();
            var pos = list.FindIndex(x => x.RecipeId.Equals(recipe.RecipeId));
            if (pos >= 0)
            {
                list[pos] = recipe;
                RecommendedRecipeDisplay = new ObservableRangeCollection<RecipeDisplay>(list);
                NotifyPropertyChanged("RecommendedRecipeDisplay");
            }
        }

        /// <summary>
        /// The setter raises its change notification on every assignment.
        /// </summary>
        public ObservableRangeCollection<RecipeDisplay> RecommendedRecipeDisplay
        {
            get { return _recommendedRecipeDisplay; }
            set
            {
                this._recommendedRecipeDisplay = value;
                NotifyPropertyChanged(nameof(RecommendedRecipeDisplay));
            }
        }
        #endregion

        /// <summary>
        /// Full pull-to-refresh: the page is disabled while points, forced promo data, the
        /// mystery-bonus card, the shopping list, recipes and forced recommendations reload, and
        /// RemoveRefreshViewOnBack re-enables it whatever happens.
        /// </summary>
        private async System.Threading.Tasks.Task RefreshHomePageData()
        {
            //Only refresh if home has been loaded.
            if (!isHomeLoaded)
            {
                return;
            }
            try
            {
                IsRefreshing = false;
                // With IsAnimation true, GetRecommendations skips its busy indicator even though
                // progress is requested, so only the refresh animation shows.
                IsAnimation = true;

                if (Application.Current.MainPage != null)
                {
                    Application.Current.MainPage.IsEnabled = false;
                }
                //Get the rest 
                LoadDefaultItems();
                await InitWalletPoints(true);
                await InitPromoBanners(true);
                GetCustomerMbo();
                await LoadLatestModifiedShoppingListAsync();
                await GetRecommendedRecipe();
                // isHomeLoaded is true here, so deals, usuals and favorites are all
                // force-refreshed.
                await GetRecommendations(true, isHomeLoaded, isHomeLoaded);
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, "", "");
            }
            finally
            {
                RemoveRefreshViewOnBack();
            }
        }

        /// <summary>
        /// Re-enables the main page and clears both refresh flags; it also serves as the cleanup
        /// for RefreshHomePageData.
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
    }
}
