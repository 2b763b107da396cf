/*
 * Builds the home screen. The constructor blocks while it fetches remote configuration that says
 * which grid row each home section takes. It falls back to a fixed layout when a value is missing,
 * zero or duplicated, then places the eight section views and subscribes to a ShowGreetings
 * message. OnAppearing decides whether the main page shows, may push a location popup on iOS,
 * handles any pending deep link or shortcut once, and scrolls to the top. Scrolling and the
 * message both animate a greetings row between auto height and zero. Page and view model share the
 * row values through the view model's static properties.
 */
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SELLEZO.Helpers;
using SELLEZO.Services;
using SELLEZO.Settings;
using SELLEZO.ViewModels;
using SELLEZO.ViewModels.Store;
using SELLEZO.ViewModels.Home;
using SELLEZO.ViewModels.ATTPrompt;
using Microsoft.AppCenter.Analytics;

namespace SELLEZO.Views.Home
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomePage : ContentPage
    {
        /// <summary>
        /// Last committed collapse animation; both completion callbacks below reassign it.
        /// </summary>
        private Animation hideGreetings;
        /// <summary>
        /// Last committed expand animation for the greetings row.
        /// </summary>
        private Animation showGreetings;
        /// <summary>
        /// View model set as BindingContext; the scroll and message handlers read its
        /// ShowStoreDetails flag.
        /// </summary>
        HomePageViewModel currentContext;

        public HomePage()
        {
            InitializeComponent();

            // Assigning one instance to both keeps the field and the bindings on the same view
            // model.
            BindingContext = currentContext = new HomePageViewModel();

            currentContext.HeaderTheme = "RED";

            // Runs the fetch on a thread-pool task and blocks on Wait, so the constructor does not
            // go on until the static row values are set; the row placement below depends on them.
            Task.Run(async () =>
            {
                try
                {
                    // Paired with the end event in finally, so start and end are both tracked
                    // whether the fetch succeeds, falls back or throws.
                    Analytics.TrackEvent("GetFirebaseConfigHomeS");

                    var AppTrackingPromptPage = await DependencyService.Get<IRemoteConfigurationService>().GetAsync<string>("AppTrackingPrePromptPage");
                    var Points = await DependencyService.Get<IRemoteConfigurationService>().GetAsync<int>("PointSectionView");
                    var Mystery = await DependencyService.Get<IRemoteConfigurationService>().GetAsync<int>("MysteryBonusView");
                    var PickedForYou = await DependencyService.Get<IRemoteConfigurationService>().GetAsync<int>("PickedForYouDealsView");
                    var Deals = await DependencyService.Get<IRemoteConfigurationService>().GetAsync<int>("DealOfWeekView");
                    var BuyIt = await DependencyService.Get<IRemoteConfigurationService>().GetAsync<int>("BuyItAgainView");
                    var Coupon = await DependencyService.Get<IRemoteConfigurationService>().GetAsync<int>("CouponOfWeekView");
                    var Recipes = await DependencyService.Get<IRemoteConfigurationService>().GetAsync<int>("RecommendedRecipesView");
                    var PromoTiles = await DependencyService.Get<IRemoteConfigurationService>().GetAsync<int>("PromoTilesView");

                    // A null string or a zero int counts as missing; if any one of the nine values
                    // is missing, all of them take the defaults instead of mixing remote and
                    // default rows.
                    if (AppTrackingPromptPage == null || Points == 0 || Mystery == 0 || PickedForYou == 0 || Deals == 0 || BuyIt == 0 || Coupon == 0 || Recipes == 0 || PromoTiles == 0)
                    {
                        // Defaults put the sections in rows 2 through 9, with promo tiles in row 8
                        // ahead of recipes in row 9.
                        AppTrackingViewModel.AppTrackingPromptPage = "A";
                        HomePageViewModel.PointSectionView = 2;
                        HomePageViewModel.MysteryBonusView = 3;
                        HomePageViewModel.PickedForYouDealsView = 4;
                        HomePageViewModel.DealOfWeekView = 5;
                        HomePageViewModel.BuyItAgainView = 6;
                        HomePageViewModel.CouponOfWeekView = 7;
                        HomePageViewModel.RecommendedRecipesView = 9;
                        HomePageViewModel.PromoTilesView = 8;

                        return;
                    }

                    AppTrackingViewModel.AppTrackingPromptPage = AppTrackingPromptPage;
                    HomePageViewModel.PointSectionView = Points;
                    HomePageViewModel.MysteryBonusView = Mystery;
                    HomePageViewModel.PickedForYouDealsView = PickedForYou;
                    HomePageViewModel.DealOfWeekView = Deals;
                    HomePageViewModel.BuyItAgainView = BuyIt;
                    HomePageViewModel.CouponOfWeekView = Coupon;
                    HomePageViewModel.RecommendedRecipesView = Recipes;
                    HomePageViewModel.PromoTilesView = PromoTiles;

                    return;
                }
                catch (Exception e)
                {
                    // On an exception the static properties keep whatever values they already
                    // held, and the distinctness check below still runs on them.
                    ErrorHelper.LoggingError(e, "Firebase Get Remote Config Error", "Error getting Home remote config.");
                    return;
                }
                finally
                {
                    Analytics.TrackEvent("GetFirebaseConfigHomeE");
                }
            }).Wait();

            List<int> numList = new List<int>();
            numList.Add(HomePageViewModel.PointSectionView);
            numList.Add(HomePageViewModel.MysteryBonusView);
            numList.Add(HomePageViewModel.PickedForYouDealsView);
            numList.Add(HomePageViewModel.DealOfWeekView);
            numList.Add(HomePageViewModel.BuyItAgainView);
            numList.Add(HomePageViewModel.CouponOfWeekView);
            numList.Add(HomePageViewModel.RecommendedRecipesView);
            numList.Add(HomePageViewModel.PromoTilesView);

            // Two sections in one row would overlap, so any duplicate rejects the whole remote
            // layout. Example: Points 2 and Mystery 2 give 7 distinct values out of 8, so the
            // fixed rows below are used.
            bool allHaveDifferentValues = numList.Distinct().Count() == numList.Count;

            if (allHaveDifferentValues)
            {
                PointsSection.SetValue(Grid.RowProperty, HomePageViewModel.PointSectionView);
                MysteryBonus.SetValue(Grid.RowProperty, HomePageViewModel.MysteryBonusView);
                PickedForYouDeals.SetValue(Grid.RowProperty, HomePageViewModel.PickedForYouDealsView);
                DealOfWeek.SetValue(Grid.RowProperty, HomePageViewModel.DealOfWeekView);
                BuyItAgain.SetValue(Grid.RowProperty, HomePageViewModel.BuyItAgainView);
                CouponOfWeek.SetValue(Grid.RowProperty, HomePageViewModel.CouponOfWeekView);
                RecommendedRecipes.SetValue(Grid.RowProperty, HomePageViewModel.RecommendedRecipesView);
                PromoTiles.SetValue(Grid.RowProperty, HomePageViewModel.PromoTilesView);
            }
            else
            {
                // Same rows as the fallback above, set directly on the views without changing the
                // static properties.
                PointsSection.SetValue(Grid.RowProperty, 2);
                MysteryBonus.SetValue(Grid.RowProperty, 3);
                PickedForYouDeals.SetValue(Grid.RowProperty, 4);
                DealOfWeek.SetValue(Grid.RowProperty, 5);
                BuyItAgain.SetValue(Grid.RowProperty, 6);
                CouponOfWeek.SetValue(Grid.RowProperty, 7);
                RecommendedRecipes.SetValue(Grid.RowProperty, 9);
                PromoTiles.SetValue(Grid.RowProperty, 8);
            }

            NavigationPage.SetHasNavigationBar(this, false);

            try
            {
                // Unsubscribing first keeps at most one ShowGreetings handler registered for this
                // page instance.
                MessagingCenter.Unsubscribe<BaseViewModel>(this, "ShowGreetings");
                MessagingCenter.Subscribe<BaseViewModel>(this, "ShowGreetings", (sender) =>
                {
                    // Store details showing collapses the greetings row; otherwise the row is
                    // expanded.
                    if (currentContext != null)
                    {
                        if (currentContext.ShowStoreDetails)
                        {
                            HideGreetings();
                        }
                        else
                        {
                            ShowGreetings();
                        }
                    }
                });
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex);
            }
        }

        /// <summary>
        /// async void, so errors have to be caught here; the two try blocks keep a scroll failure
        /// apart from the setup above.
        /// </summary>
        protected async override void OnAppearing()
        {
            base.OnAppearing();

            try
            {
                // Starts as true and turns false only for a user who passes the helper's check and
                // has not yet clicked the welcome coupon setting; that same case hides the main
                // page.
                currentContext.FirstCouponClipped = true;
                // net new user or pre-enrolled user
                if (CustomerInfoHelper.Instance.IsUserNetNewUserPreEnrolledUserBefore()
                    && !ApplicationSettings.IsUserNetNewUserPreEnrolledWelcomeSaveCouponClicked)
                {
                    currentContext.FirstCouponClipped = false;
                    currentContext.ShowMainPage = false;

                    FirebaseEventHelper.SendAnalytics(FirebaseEvent.signup_firstcoupon, "");
                }
                else
                {
                    currentContext.ShowMainPage = true;
                }

                // The popup is pushed only on iOS, for fully enrolled users, when the location
                // page is not already open, no address is stored and the main page is visible.
                if (Device.RuntimePlatform == "iOS" &&
                    CustomerInfoHelper.Instance.IsFullyEnrolledUser() &&
                    !ApplicationSettings.IsLocationServicePageOpen && 
                    string.IsNullOrEmpty(ApplicationSettings.WD_Address) && currentContext.ShowMainPage)
                {
                    await PopupNavigation.Instance.PushAsync(new LocationServicesPopUpPage(), true);
                }

                
                // The link is cleared after routing so it is handled once and not again on the
                // next appearance.
                if (!string.IsNullOrEmpty(ApplicationSettings.BranchDeepLinkURL))
                {
                    DeepLinkHelper.DeepLinkRouting(ApplicationSettings.BranchDeepLinkURL, IntentMode.DeepLink);
                    ApplicationSettings.BranchDeepLinkURL = string.Empty;
                }

                // Same handle-once pattern for a pending app shortcut, opened through the view
                // model.
                if (!string.IsNullOrEmpty(ApplicationSettings.AppShortcutLink))
                {
                    currentContext.OpenView(ApplicationSettings.AppShortcutLink);
                    ApplicationSettings.AppShortcutLink = "";

                }

                // Sits inside the same try, so the loaded flags stay unset if any earlier step
                // throws.
                currentContext.isHomeLoaded = true;
                AppLogging.InitPageAppeared = true;

            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, "Error in Home page OnAppearing.", "Error in Home page OnAppearing.");
            }

            try
            {
                // Animates back to the top each time the page appears; at offset 0 the scroll
                // handler can expand the greetings.
                await svHelp.ScrollToAsync(0, 0, true);
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex);
            }
        }

        /// <summary>
        /// Two thresholds leave a dead band. At ScrollY 5 or less with store details hidden,
        /// greetings expand; above 50 and below the content height they collapse; between them, for
        /// example at ScrollY 30, nothing changes.
        /// </summary>
        void svHelp_Scrolled(object sender, ScrolledEventArgs e)
        {
            if (e.ScrollY <= 5 && !currentContext.ShowStoreDetails)
                ShowGreetings();
            else
            {
                var SView = sender as ScrollView;
                if (SView != null)
                {
                    var ActualHeight = SView.ContentSize.Height;
                    if (ActualHeight > e.ScrollY && e.ScrollY > 50)
                        HideGreetings();
                }
            }
        }

        void ShowGreetings()
        {
            // Runs only when collapsed; an Auto row reports Value 1, so an expanded row never
            // restarts the animation.
            if (GeetingsSection.Height.Value == 0)
            {
                // The callback ignores the animated value d and sets Auto on every tick, at 16 ms
                // steps over 4000 ms; when finished, hideGreetings is pointed at this animation.
                showGreetings = new Animation(d => GeetingsSection.Height = new GridLength(1, GridUnitType.Auto), 0, 1, Easing.SpringIn, () => { hideGreetings = showGreetings; });
                // Show and hide both commit under the same handle name on this page.
                showGreetings.Commit(this, "Hide Greetings", 16, 4000);
            }
        }

        void HideGreetings()
        {
            // Runs only when the row has non-zero height, so an already collapsed row is left
            // alone.
            if (GeetingsSection.Height.Value != 0)
            {
                // Sets an absolute zero height on each tick; the finish callback clears
                // hideGreetings.
                hideGreetings = new Animation(d => GeetingsSection.Height = new GridLength(0, GridUnitType.Absolute), 0, 1, Easing.SpringIn, () => { hideGreetings = null; });
                hideGreetings.Commit(this, "Hide Greetings", 16, 4000);
            }
        }

        /// <summary>
        /// Makes the same ShowStoreDetails choice as the ShowGreetings message handler; the sender
        /// argument is not read.
        /// </summary>
        void buy(BaseViewModel sender)
        {
            if (currentContext != null)
            {
                if (currentContext.ShowStoreDetails)
                {
                    HideGreetings();
                }
                else
                {
                    ShowGreetings();
                }
            }
        }
    }
}
