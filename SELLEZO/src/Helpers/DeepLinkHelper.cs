/*
 * Routes incoming deep-link URLs to tabs and view-model commands of the app's tabbed MainPage, and
 * reports a fixed set of user actions to Branch as events tagged with customer, store and build
 * data. DeepLinkRouting lowercases and parses the link, unwraps a nested "link" parameter, then
 * picks a tab or command from the path and query, leaving handoff values such as coupon or recipe
 * ids in ApplicationSettings. TrackBranchEvent builds one event per handled enum value and sends
 * it through the shared Branch instance. Both methods catch every exception and hand it to
 * ErrorHelper.LoggingError rather than rethrowing.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using BranchXamarinSDK;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using SELLEZO.Controls;
using SELLEZO.Settings;
using SELLEZO.ViewModels;
using SELLEZO.ViewModels.Home;
using SELLEZO.ViewModels.Profile;
using SELLEZO.ViewModels.SmartShoppingList;
using SELLEZO.Views;
using SELLEZO.Views.SmartShoppingList;

namespace SELLEZO.Helpers
{
    public class DeepLinkHelper
    {
        /// <summary>
        /// Lazy with the default constructor builds the instance on first read of Instance and is
        /// thread-safe for that first creation.
        /// </summary>
        private static readonly Lazy<DeepLinkHelper> _instanceHolder = new Lazy<DeepLinkHelper>(() => new DeepLinkHelper());

        public static DeepLinkHelper Instance => _instanceHolder.Value;

        #region Routing 

        /// <summary>
        /// Being async void, callers cannot await routing; any exception is handled by the catch
        /// below. The whole link is lowercased before parsing, so path and query keys are matched
        /// in lowercase and ids such as cid reach settings lowercased.
        /// </summary>
        public static async void DeepLinkRouting(string deeplink, IntentMode mode)
        {
            try
            {
                Uri uri = new Uri(deeplink.ToLower());
                // The original-case link is stored first; it is cleared only once a MainPage
                // exists and the path is longer than "/", so in other cases it stays in settings.
                ApplicationSettings.BranchDeepLinkURL = deeplink;
                var query = HttpUtility.ParseQueryString(uri.Query);
                // When the link wraps another URL in a "link" parameter, the inner URL replaces
                // the outer one and only its query is used from here on.
                if (query.ContainsKey("link"))
                {
                    uri = new Uri(query["link"]);
                    query = HttpUtility.ParseQueryString(uri.Query);
                }
                // A bare root path "/" has length 1 and routes nothing; "/coupons" becomes
                // "coupons" after trimming.
                if (uri.AbsolutePath.Length > 1)
                {
                    var path = uri.AbsolutePath.Trim().TrimStart('/');
                    MainPage MP = Application.Current.MainPage as MainPage;
                    if (MP != null)
                    {
                        // This value is not used by the routing below.
                        Page page = Application.Current.MainPage.Navigation.ModalStack.LastOrDefault();
                        // Only the topmost popup is dismissed, and only when it is not the busy
                        // indicator, so a running busy overlay stays visible.
                        if (PopupNavigation.Instance.PopupStack.Any() && PopupNavigation.Instance.PopupStack.LastOrDefault()?.GetType() != typeof(SSLBusyIndicator))
                            await PopupNavigation.Instance.PopAsync();
                        ApplicationSettings.BranchDeepLinkURL = string.Empty;
                        // Item routes need both the path and its id key; a path without the key,
                        // e.g. "coupons" with no cid, falls through to the switch and opens the
                        // general view for that path.
                        if (path == "coupons" && query.ContainsKey("cid"))
                        {
                            ApplicationSettings.CouponCodeFromIntent = query["cid"];
                            // Only the tab changes here; the coupon id is left in settings and
                            // nothing in this method opens the coupon itself.
                            MP.CurrentPage = MP.Children[MP.SavingsTabIndex];
                        }
                        else if (path == "recipes" && query.ContainsKey("recipeid"))
                        {
                            ApplicationSettings.RecipeIdFromIntent = query["recipeid"];
                            MP.CurrentPage = MP.Children[MP.HomeTabIndex];
                            // A direct cast throws InvalidCastException if the tab is not a
                            // NavigationPage, and "as" yields null if the binding context differs,
                            // making the next call throw; both end in the catch block.
                            HomePageViewModel homePageVM = (((NavigationPage)MP.CurrentPage).CurrentPage.BindingContext as HomePageViewModel);
                            await homePageVM.GotoRecipe();
                        }
                        else if (path == "liststarters" && query.ContainsKey("liststarterid"))
                        {
                            // Unlike the other routes, the current tab is not switched to the list
                            // tab before calling into its view model.
                            SSLListOrganizerViewModel listOrganizer = (((NavigationPage)MP.Children[MP.SSLTabIndex]).CurrentPage.BindingContext as SSLListOrganizerViewModel);
                            // The task is not awaited, so routing returns immediately and
                            // exceptions the task raises later do not reach this catch.
                            listOrganizer.GotoListStarter(query["liststarterid"]).ConfigureAwait(false);
                        }
                        else
                        {
                            SavingsPageViewModel savingsPageVM = null;
                            HomePageViewModel homePageVM = null;
                            switch (path)
                            {
                                case "home":
                                    MP.CurrentPage = MP.Children[MP.HomeTabIndex];
                                    break;
                                case "profile":
                                    MP.CurrentPage = MP.Children[MP.ProfileTabIndex];
                                    ProfilePageViewModel profilePageVM = (MP.CurrentPage as NavigationPage).CurrentPage.BindingContext as ProfilePageViewModel;
                                    profilePageVM.ProfilePageCommand.Execute("MyProfileCommand");
                                    break;
                                case "weeklyad":
                                    MP.CurrentPage = MP.Children[MP.SavingsTabIndex];
                                    savingsPageVM = (((NavigationPage)MP.CurrentPage).CurrentPage.BindingContext as SavingsPageViewModel);
                                    savingsPageVM.GetWeeklyAdsCommand.Execute(null);
                                    break;
                                case "coupons":
                                    MP.CurrentPage = MP.Children[MP.SavingsTabIndex];
                                    savingsPageVM = (((NavigationPage)MP.CurrentPage).CurrentPage.BindingContext as SavingsPageViewModel);
                                    savingsPageVM.ViewAllCouponsCommand.Execute("ALL");
                                    break;
                                case "mysterybonus":
                                    MP.CurrentPage = MP.Children[MP.HomeTabIndex];
                                    homePageVM = (((NavigationPage)MP.CurrentPage).CurrentPage.BindingContext as HomePageViewModel);
                                    // The wallet sheet always expands, but the carousel opens only
                                    // when at least one offer is available.
                                    homePageVM.WalletSheet.IsExpanded = true;
                                    if (homePageVM.WalletSheet.AvailableMBOffers.Count > 0)
                                        homePageVM.WalletSheet.ShowMBOCarousel = true;
                                    break;
                                case "rewards":
                                    MP.CurrentPage = MP.Children[MP.RewardsTabIndex];
                                    break;
                                case "recipes":
                                    MP.CurrentPage = MP.Children[MP.HomeTabIndex];
                                    homePageVM = (((NavigationPage)MP.CurrentPage).CurrentPage.BindingContext as HomePageViewModel);
                                    homePageVM.OnTapSeeAllRecipes.Execute(null);
                                    break;
                                case "liststarters":
                                    SSLListOrganizerViewModel listOrganizer = (((NavigationPage)MP.Children[MP.SSLTabIndex]).CurrentPage.BindingContext as SSLListOrganizerViewModel);
                                    // An empty id is passed when the link names list starters
                                    // without a specific liststarterid.
                                    listOrganizer.GotoListStarter("").ConfigureAwait(false);
                                    break;
                                // Any unrecognised path lands on the home tab.
                                default:
                                    MP.CurrentPage = MP.Children[MP.HomeTabIndex];
                                    break;
                            }
                        }
                        path = null;
                        MP = null;
                    }
                    query = null;
                }
            }
            catch (Exception e)
            {
                // Errors are logged and swallowed, so a malformed URL (UriFormatException) or a
                // missing tab leaves the app on its current page.
                ErrorHelper.LoggingError(e, "Error in DeepLinkHelper DeepLinkRouting.", "Error in DeepLinkHelper DeepLinkRouting.", "", "DeepLinkRouting");
            }
        }
        #endregion

        #region Events for Branch Integration

        /// <summary>
        /// The message is read only for CouponActivation, where it becomes the coupon code; for any
        /// enum value without a case, branchEvent stays null and nothing is sent.
        /// </summary>
        public static void TrackBranchEvent(BranchEventTypes eventType, string message = "")
        {
            try
            {
                BranchEvent branchEvent = null;
                switch (eventType)
                {
                    case BranchEventTypes.Login:
                        branchEvent = new BranchEvent("Login");
                        branchEvent.SetAlias("Log-in");
                        branchEvent.SetDescription("login");
                        break;
                    case BranchEventTypes.CompleteRegistration:
                        // This is the one case built from the SDK's standard event type; the
                        // others use custom event names.
                        branchEvent = new BranchEvent(BranchEventType.COMPLETE_REGISTRATION);
                        branchEvent.SetAlias("Complete Registration");
                        branchEvent.SetDescription("registration");
                        break;
                    case BranchEventTypes.MysteryBonusActivation:
                        branchEvent = new BranchEvent("Mystery Bonus Activation");
                        branchEvent.SetAlias("Mystery Bonus Activation");
                        branchEvent.SetDescription("mysterybonus");
                        break;
                    case BranchEventTypes.ViewAd:
                        branchEvent = new BranchEvent("View Ad");
                        branchEvent.SetAlias("Weekly Ad View");
                        branchEvent.SetDescription("weeklyad");
                        break;
                    case BranchEventTypes.CouponActivation:
                        branchEvent = new BranchEvent("Coupon Activation");
                        branchEvent.SetAlias("Coupon Activation");
                        branchEvent.SetDescription("coupons");
                        branchEvent.SetCoupon(message);
                        break;
                }
                if (branchEvent != null)
                {
                    // The same five custom data keys are attached to every event, whichever case
                    // built it.
                    branchEvent.AddCustomData("crc_ID", CustomerInfoHelper.Instance.GetCustomerCRCNumber());
                    branchEvent.AddCustomData("member_ID", CustomerInfoHelper.Instance.GetCustomerMemberId());
                    branchEvent.AddCustomData("store_ID", CustomerInfoHelper.Instance.GetCustomerStoreId());
                    branchEvent.AddCustomData("StoreRelease_ID", DependencyService.Get<Services.IAppVersionAndBuild>().GetBuildNumber());
                    // DateTime.Now.ToString() gives device local time in the current culture's
                    // format, so the text layout can differ between devices.
                    branchEvent.AddCustomData("TodayDate_ID", DateTime.Now.ToString());

                    Branch branch = Branch.GetInstance();
                    // If Branch.GetInstance returns null the event is dropped without any log
                    // entry.
                    branch?.SendEvent(branchEvent);
                }
            }
            catch (Exception e)
            {
                // Failures while reading customer data or sending the event are logged and do not
                // propagate to the caller.
                ErrorHelper.LoggingError(e, "Error in DeepLinkHelper TrackBranchEvent.", "Error in DeepLinkHelper TrackBranchEvent.", "", "TrackBranchEvent");
            }
        }

        #endregion
    }
}
