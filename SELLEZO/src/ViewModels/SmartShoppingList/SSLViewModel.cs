/*
 * Abstract base view model for shopping-list screens. It holds the bindable header and toolbar
 * state, and exposes back and toolbar commands that call virtual methods subclasses override. It
 * also sets price, deal, coupon and offer flags on product and favorite displays from a list of
 * price types. Limits are read from the settings collection served by ISSLCachingService. A
 * Rg.Plugins.Popup busy indicator is pushed and removed on the popup stack. A timed action toast
 * shares one timer field and one set of toast properties across every ShowActionToast call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using static SELLEZO.Constants.Themes;
using SELLEZO.Controls;
using SELLEZO.Enums;
using SELLEZO.Helpers;
using SELLEZO.Models.Recipes;
using SELLEZO.Models.Recipes.DomainModels;
using SELLEZO.Models.SmartShoppingList;
using SELLEZO.Models.SmartShoppingList.ProductSearch;
using SELLEZO.Services.SmartShoppingList.Caching;
using SELLEZO.Views.SmartShoppingList;
using System.Timers;
using SELLEZO.Constants;

namespace SELLEZO.ViewModels.SmartShoppingList
{
    public abstract class SSLViewModel : BaseViewModel
    {
        #region Services
        /// <summary>
        /// Resolved once in the constructor; both settings lookups use it, so a missing
        /// DependencyService registration fails at their first call.
        /// </summary>
        private readonly ISSLCachingService sslCachingService;
        #endregion

        #region Helpers
        protected readonly SSLHelper SSLHelperInstance;
        private bool isSmallerDisplay;
        public bool IsSmallerDisplay
        {
            get => isSmallerDisplay;
            set => SetProperty(ref isSmallerDisplay, value);
        }
        #endregion

        #region Public Methods

        public SSLViewModel()
        {
            SetHeaderTheme();
            sslCachingService = DependencyService.Get<ISSLCachingService>();
            SSLHelperInstance = new SSLHelper();
            // Marks narrow screens: a width of 320 gives true and 321 gives false.
            IsSmallerDisplay = AppDimension.Width <= 320;
        }

        private void SetHeaderTheme()
        {
            // Every SSL screen starts with the "RED" theme; SSLToolBarLeftIcon reads HeaderTheme,
            // so it must be set before that getter runs.
            HeaderTheme = "RED";
        }

        #endregion

        public delegate void SSLActionHandler(object param);

        private bool _hasBackNavigation;

        public bool HasBackNavigation
        {
            get => _hasBackNavigation;
            set => SetProperty(ref _hasBackNavigation, value);
        }

        /// <summary>
        /// Left arrow in SSL header icon.
        /// </summary>
        public string SSLToolBarLeftIcon
        {
            get
            {
                if (HeaderTheme.ToUpper().Equals("WHITE"))
                {
                    return "leftarrowicon.png";
                }

                return "leftarrowicon.png";
            }
        }

        private bool _useRightSideToolbarImage;

        public bool UseRightSideToolbarImage
        {
            get => _useRightSideToolbarImage;
            set => SetProperty(ref _useRightSideToolbarImage, value);
        }

        private string _sslToolBarRightIcon;

        public string SSLToolBarRightIcon
        {
            get => _sslToolBarRightIcon;
            set => SetProperty(ref _sslToolBarRightIcon, value);
        }

        private bool _useRightSideToolbarLabel;

        public bool UseRightSideToolbarLabel
        {

            get => _useRightSideToolbarLabel;
            set => SetProperty(ref _useRightSideToolbarLabel, value);
        }

        private string _sslRightSideToolbarLabel;

        public string SSlRightSideToolbarLabel
        {
            get => _sslRightSideToolbarLabel;
            set => SetProperty(ref _sslRightSideToolbarLabel, value);
        }

        private ICommand _backPressedCommand;

        /// <summary>
        /// Created on first read and then cached, so every binding gets the same Command instance.
        /// </summary>
        public ICommand BackPressedCommand =>
                _backPressedCommand ?? (_backPressedCommand = new Command(async() => await BackPressed()));

        /// <summary>
        /// Default back action pops the main page's navigation stack and returns the popped page;
        /// screens that need cleanup or confirmation override it.
        /// </summary>
        protected virtual async Task<Page> BackPressed()
        {
             return await Application.Current.MainPage.Navigation.PopAsync();
           
        }
       

        private ICommand _toolBarRightImageCommand;
        public ICommand ToolBarRightImageCommand =>
            _toolBarRightImageCommand ?? (_toolBarRightImageCommand = new Command(async () => await ToolBarRightImageClick()));

        /// <summary>
        /// No-op by default, so the right toolbar image does nothing unless a subclass overrides
        /// this.
        /// </summary>
        protected virtual Task ToolBarRightImageClick()
        {
            return Task.CompletedTask;
        }

        private ICommand _toolBarRightLabelCommand;
        public ICommand ToolBarRightLabelCommand =>
          _toolBarRightLabelCommand ?? (_toolBarRightLabelCommand = new Command(async () => await ToolBarRightLabelClick()));

        /// <summary>
        /// No-op by default, like the image click; subclasses that show the right toolbar label
        /// override it.
        /// </summary>
        protected virtual Task ToolBarRightLabelClick()
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Sets display flags on productDisplay from the price type whose Id equals pricingType,
        /// falling back to Id 1. With ids {1, 2, 5} and pricingType 7, the Id 1 entry drives the
        /// flags. A null or empty priceTypes leaves productDisplay unchanged.
        /// </summary>
        public void UpdatePricingProperties(int pricingType, ProductDisplay productDisplay, List<PriceType> priceTypes, bool showCouponFlagForAlcohol)
        {
            if (priceTypes?.Count > 0)
            {
                var activePriceType = priceTypes.FirstOrDefault(x => x.Id == pricingType);
                if (activePriceType == null)
                {
                    // Id 1 is the fallback whenever the requested pricing type is not in the list.
                    activePriceType = priceTypes.FirstOrDefault(x => x.Id == 1);
                }

                if(activePriceType != null)
                {
                    productDisplay.IsDealAvailable = activePriceType.Banner;
                    // Alcohol items never show a coupon flag unless showCouponFlagForAlcohol is
                    // true; the category is matched exactly against "Alcohol", case included.
                    if(!showCouponFlagForAlcohol && productDisplay.Category == "Alcohol")
                    {
                        productDisplay.IsCouponAvailable = false;
                    } else 
                    {
                        productDisplay.IsCouponAvailable = productDisplay.Product?.HasCoupons == true;
                    }

                    // A blank Copy leaves IsOfferTextVisible and OfferText as they were; they are
                    // not reset here.
                    if(!string.IsNullOrWhiteSpace(activePriceType.Copy))
                    {
                        productDisplay.IsOfferTextVisible = true;
                        productDisplay.OfferText = activePriceType.Copy;
                    }

                    productDisplay.IsPriceVisible = !activePriceType.HidePrice;
                    productDisplay.IsSalePriceVisible = activePriceType.SalesPrice;
                    productDisplay.IsFullPriceVisible = activePriceType.FullPrice;
                    // Both prices show together only when the price type sets both SalesPrice and
                    // FullPrice.
                    productDisplay.IsCompletePriceVisible = activePriceType.SalesPrice && activePriceType.FullPrice;
                } else 
                {
                    // With no match and no Id 1 entry, only the price, full price and offer-text
                    // flags are set, so the regular price shows with no offer. Deal, coupon and
                    // sale flags keep their earlier values.
                    productDisplay.IsPriceVisible = true;
                    productDisplay.IsFullPriceVisible = true;
                    productDisplay.IsOfferTextVisible = false;
                }
            }
        }

        /// <summary>
        /// Same rules as UpdatePricingProperties, but the price type id comes from
        /// favoriteDisplay.Favorite.PriceType and the coupon flag from the favorite.
        /// favoriteDisplay and its Favorite must be non-null before the lookup.
        /// </summary>
        public void UpdateFavoritesPricingProperties(List<PriceType> priceTypes, FavoriteDisplay favoriteDisplay, bool showCouponFlagForAlcohol)
        {
            if (priceTypes?.Count > 0)
            {
                var activePriceType = priceTypes.FirstOrDefault(x => x.Id == favoriteDisplay.Favorite.PriceType);
                if (activePriceType == null)
                {
                    activePriceType = priceTypes.FirstOrDefault(x => x.Id == 1);
                }

                if (activePriceType != null)
                {
                    favoriteDisplay.IsDealAvailable = activePriceType.Banner;
                    if (!showCouponFlagForAlcohol && favoriteDisplay.Category == "Alcohol")
                    {
                        favoriteDisplay.IsCouponAvailable = false;
                    }
                    else
                    {
                        favoriteDisplay.IsCouponAvailable = favoriteDisplay?.Favorite?.HasCoupons == true;
                    }

                    if (!string.IsNullOrWhiteSpace(activePriceType.Copy))
                    {
                        favoriteDisplay.IsOfferTextVisible = true;
                        favoriteDisplay.OfferText = activePriceType.Copy;
                    }

                    favoriteDisplay.IsPriceVisible = !activePriceType.HidePrice;
                    favoriteDisplay.IsSalePriceVisible = activePriceType.SalesPrice;
                    favoriteDisplay.IsFullPriceVisible = activePriceType.FullPrice;
                    favoriteDisplay.IsCompletePriceVisible = activePriceType.SalesPrice && activePriceType.FullPrice;
                }
                else
                {
                    favoriteDisplay.IsPriceVisible = true;
                    favoriteDisplay.IsFullPriceVisible = true;
                    favoriteDisplay.IsOfferTextVisible = false;
                }
            }
        }

        /// <summary>
        /// Pushes one SSLBusyIndicator for true and removes them for false. Any exception is passed
        /// to ErrorHelper.ReportError and not rethrown, so callers never see a failure here.
        /// </summary>
        public async Task ShowOrHideBusyIndicator(bool isScreenBusy)
        {
            try
            {
                // A busy indicator anywhere in the stack counts as shown, and a hide request removes
                // it even under another popup. Two show requests that overlap can each push one, so
                // a hide removes every busy indicator still on the stack.
                var isBusyIndicatorOn = PopupNavigation.Instance.PopupStack.Any(p => p is SSLBusyIndicator);
                if (isScreenBusy && !isBusyIndicatorOn)
                {
                    await PopupNavigation.Instance.PushAsync(new SSLBusyIndicator(this));
                }
                else if (!isScreenBusy && isBusyIndicatorOn)
                {
                    // ToList snapshots the matches so removals do not change the sequence being
                    // iterated. The Contains check skips any indicator already removed while an
                    // earlier await was pending.
                    foreach (var popup in PopupNavigation.Instance.PopupStack.Where(p => p is SSLBusyIndicator).ToList())
                    {
                        if (PopupNavigation.Instance.PopupStack.Contains(popup))
                        {
                            await PopupNavigation.Instance.RemovePageAsync(popup);
                        }
                    }
                }
                else if (PopupNavigation.Instance.PopupStack.Count > 1 && PopupNavigation.Instance.PopupStack[PopupNavigation.Instance.PopupStack.Count - 2] is SSLBusyIndicator && PopupNavigation.Instance.PopupStack.Last() is ToastPopup)
                {
                    foreach (var page in PopupNavigation.Instance.PopupStack)
                    {
                        if (page is SSLBusyIndicator busyIndicatorPopup)
                        {
                            await PopupNavigation.Instance.RemovePageAsync(busyIndicatorPopup, false);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex, false);
            }
        }

        /// <summary>
        /// Reads "MaxSSLLists" from the "GetSSLSettings" collection, requested with
        /// IsCachingEnabled false. A missing setting or null collection yields 0, because
        /// Convert.ToInt32 of null is 0. A non-numeric value throws FormatException.
        /// </summary>
        public async Task<int> GetMaxListsCount()
        {
            var sslSettings = await sslCachingService.GetCollectionAsync<SSLSettings>("GetSSLSettings", null, IsCachingEnabled: false);
            var maxListCount = sslSettings?.FirstOrDefault(x => x.SettingsKey == "MaxSSLLists");
            var maxListCountValue = Convert.ToInt32(maxListCount?.SettingsValue);
            return maxListCountValue;
        }

        /// <summary>
        /// Reads "MaxProductsInSSL" the same way; 0 means no usable setting, and
        /// IsProductsLimitReached then treats the list as unlimited.
        /// </summary>
        public async Task<int> GetMaxProductsCount()
        {
            var sslSettings = await sslCachingService.GetCollectionAsync<SSLSettings>("GetSSLSettings", null, IsCachingEnabled: false);
            var maxProductCount = sslSettings?.FirstOrDefault(x => x.SettingsKey == "MaxProductsInSSL");
            var maxProductCountValue = Convert.ToInt32(maxProductCount?.SettingsValue);
            return maxProductCountValue;
        }

        /// <summary>
        /// Builds a Product from a search result; result must not be null. Quantity always starts
        /// at 1. ProductWDCode goes through Convert.ToInt32 and PrimaryUPC through ToString.
        /// </summary>
        public Product MapProductResultToProduct(ProductResult result)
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
                FrontImage = string.IsNullOrWhiteSpace(result.FrontImage) ? "genericitemicon.png" : result.FrontImage,
                FrontThumbImage = string.IsNullOrWhiteSpace(result.FrontThumbImage) ? "genericitemicon.png" : result.FrontThumbImage,
                LeftImage = string.IsNullOrWhiteSpace(result.LeftImage) ? "genericitemicon.png" : result.LeftImage,
                LeftThumbImage = string.IsNullOrWhiteSpace(result.LeftThumbImage) ? "genericitemicon.png" : result.LeftThumbImage,
                RightImage = string.IsNullOrWhiteSpace(result.RightImage) ? "genericitemicon.png" : result.RightImage,
                RightThumbImage = string.IsNullOrWhiteSpace(result.RightThumbImage) ? "genericitemicon.png" : result.RightThumbImage,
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
        /// Always returns a list, never null; null or empty input gives an empty list, and order
        /// follows the input.
        /// </summary>
        public List<RecipeDisplay> ConvertRecipesToRecipesDisplays(List<Recipe> recipes)
        {
            List<RecipeDisplay> recipeDisplays = new List<RecipeDisplay>();

            if (recipes?.Count > 0)
            {
                recipes.ForEach(x =>
                {
                    recipeDisplays.Add(new RecipeDisplay(x));
                });
            }
            return recipeDisplays;
        }

        /// <summary>
        /// Returns true and shows SSLSettingsWarningView when the list already holds at least the
        /// configured maximum. With a limit of 50 and 50 products it blocks; with a limit of 0 it
        /// never blocks. selectedShoppingList.Products must be non-null.
        /// </summary>
        public async Task<bool> IsProductsLimitReached(ShoppingList selectedShoppingList)
        {
            int maxProductsCountLimit = await GetMaxProductsCount();
            if (maxProductsCountLimit > 0 && (selectedShoppingList.Products.Count >= maxProductsCountLimit))
            {
                // The busy indicator is cleared first, so it is not left stacked under the warning
                // popup.
                await ShowOrHideBusyIndicator(false);
                await PopupNavigation.Instance.PushAsync(new SSLSettingsWarningView("MaxProductsInSSL", maxProductsCountLimit), false);
                return true;
            }

            return false;
        }

       #region SSLActions
        #region Properties

        private string toastIcon;
        public string ToastIcon
        {
            get => toastIcon;
            set => SetProperty(ref toastIcon, value);
        }

        private string toastBorderColor;
        public string ToastBorderColor
        {
            get => toastBorderColor;
            set => SetProperty(ref toastBorderColor, value);
        }

        private string toastBackgrounColor;
        public string ToastBackgrounColor
        {
            get => toastBackgrounColor;
            set => SetProperty(ref toastBackgrounColor, value);
        }

        private string message;
        public string Message
        {
            get => message;
            set => SetProperty(ref message, value);
        }

        private string actionText;
        public string ActionText
        {
            get => actionText;
            set => SetProperty(ref actionText, value);
        }

        /// <summary>
        /// Starts true, so the toast shows its action unless a subclass hides it.
        /// </summary>
        private bool isActionVisible = true;
        public bool IsActionVisible
        {
            get => isActionVisible;
            set => SetProperty(ref isActionVisible, value);
        }

        private Thickness toastMargin;
        public Thickness ToastMargin
        {
            get => toastMargin;
            set => SetProperty(ref toastMargin, value);
        }

        private bool isActionToastVisible;
        public bool IsActionToastVisible
        {
            get => isActionToastVisible;
            set => SetProperty(ref isActionToastVisible, value);
        }

        #endregion

        #region Commands
        public ICommand ToastCommand
        {
            get
            {
                // A new Command is built on every read, unlike the cached toolbar commands.
                return new Command(ToastCommandMethod);
            }
        }
        /// <summary>
        /// Tracks clicks by name through ClickRegulator; SetClicked and ClickDone below are thin
        /// wrappers over it.
        /// </summary>
        protected readonly ClickRegulator elm = new ClickRegulator();

        /// <summary>
        /// The view model's own click guard: elm's SetClicked and ClickDone.
        /// </summary>
        protected bool SetClicked(string name) => elm.SetClicked(name);
        protected void ClickDone(string name) => elm.ClickDone(name);
        #endregion

        #region Command Methods

        /// <summary>
        /// Hides the toast immediately. The timer keeps running and sets the flag false again when
        /// it elapses.
        /// </summary>
        protected virtual void ToastCommandMethod()
        {
            IsActionToastVisible = false;
        }
        #endregion

        #region ToastConfigs
        private Timer toastTimer;

        /// <summary>
        /// Shows the action toast with fixed success styling and starts or restarts its auto-hide
        /// timer. toastBottomMargin becomes the bottom margin, for example 80 gives Thickness(10,
        /// 24, 10, 80) on Android. Android also gets 10 on each side, and iOS gets none.
        /// </summary>
        protected void ShowActionToast(string message, ToastLength toastLength, int toastBottomMargin, string actionText)
        {
            Message = message;
            ActionText = actionText;
            IsActionToastVisible = true;
            //For iPhone SE taskbar is too tall
            if (Device.RuntimePlatform == Device.iOS)
            {
                ToastMargin = new Thickness(0, 24, 0, toastBottomMargin);
            }
            else
            {
                ToastMargin = new Thickness(10, 24, 10, toastBottomMargin);
            }
            ToastBorderColor = ElveMex.ToastSuccessBorderColor;
            ToastBackgrounColor = ElveMex.ToastSuccessBackgroudColor;
            ToastIcon = "greenSuccessIcon";

            if (toastTimer == null)
            {
                // The interval is the ToastLength value in seconds: an enum value of 3 gives 3000
                // ms. AutoReset false makes it fire once.
                toastTimer = new Timer((int)toastLength * 1000);
                toastTimer.AutoReset = false;
                toastTimer.Enabled = true;
                toastTimer.Start();
                toastTimer.Elapsed += ToastTimer_Elapsed;
            }
            else
            {
                // A second toast while the timer still exists restarts the countdown from zero. It
                // keeps the interval chosen when the timer was created, so this call's toastLength
                // is not used.
                toastTimer.Stop();
                toastTimer.Start();
            }
        }

        /// <summary>
        /// System.Timers.Timer raises Elapsed off the UI thread, so the work is marshalled to the
        /// main thread before changing the bound IsActionToastVisible.
        /// </summary>
        private void ToastTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                toastTimer.Stop();
                toastTimer.Enabled = false;
                // Unsubscribing and clearing the field lets the next ShowActionToast build a fresh
                // timer with its own length.
                toastTimer.Elapsed -= ToastTimer_Elapsed;
                toastTimer = null;
                IsActionToastVisible = false;
            });
        }

        #endregion
        #endregion

    }
}
