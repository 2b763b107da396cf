/*
 * Sets up the application. The constructor fixes the franchise and source, registers home-screen
 * shortcuts, loads the XAML, enables experimental features and runs startup settings, theme and
 * connectivity checks. Lifecycle overrides start App Center analytics and remote configuration on
 * start, toggle the global toast flag on sleep and resume, and save login flags on sleep. Branch
 * session callbacks and app link requests both end in routing. Branch data becomes a deep link
 * path for DeepLinkHelper, while shortcut links are stored in ApplicationSettings.AppShortcutLink
 * and, when needed, opened through the Home tab's view model.
 */
using System;
using SELLEZO.Constants;
using SELLEZO.Helpers;
using SELLEZO.Settings;
using SELLEZO.Views;
using SELLEZO.Localization;
using Xamarin.Forms;
using BranchXamarinSDK;
using System.Collections.Generic;
using SELLEZO.Data;

using Plugin.AppShortcuts;
using Plugin.AppShortcuts.Icons;
// Analytics
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using SELLEZO.Services;
namespace SELLEZO
{
    public partial class App : Application, IBranchSessionInterface
    {
        #region Declarations and Error Sink
        #region Declarations
        /// <summary>
        /// Static, so these values are shared by every part of the app for the life of the process.
        /// </summary>
        public static Boolean hasnavigationBar;
        public static string duplicateUserNewMobileNumber;
        public static CouponsModel.Coupon activatedCouponFromPromoSlider;

        public const string AppShortcutUriBase = "asfs://appshortcutsformssample/";
        public const string ShortcutOption1 = "WALLET";
        public const string ShortcutOption2 = "MYSTERYBONUS";
        public const string ShortcutOption3 = "SHOPPINGLIST";
        #endregion

        #region Error Sink for App.xaml.cs
        #endregion
        #endregion

        #region Constructors

        /// <summary>
        /// Constructor and code behind setup variables and themes.
        /// There are more items in the resources file for specific themes.
        /// Settings are also prefetched during this time from the
        /// client device.
        /// </summary>
        public App()
        {
            //v2.1 HERE set by design of franchise
            Themes.Franchise = "WD";
            HTTPStrings.source = "prod";

            // AppShortcuts Related
            AddShortcuts();

            // AddShortcuts is async void, so the constructor reaches this line as soon as
            // AddShortcuts hits its first await, and shortcut setup finishes in the background.
            InitializeComponent();

            //v2.1 Enable experimental mode
            Device.SetFlags(new[] { "RadioButton_Experimental", "SwipeView_Experimental", "Brush_Experimental", "Shapes_Experimental" });

            // Runs after InitializeComponent, so the XAML resources are loaded before settings,
            // strings and the theme are applied.
            InitializeAppNow();

            new AppInitHelper().Begin(false);
        }

        /// <summary>
        /// Branch session callback. It builds an optional query string from the first of recipeid,
        /// cid or liststarterid that has a non-empty value, then routes a deep link. On a first
        /// session the path comes from the first referring parameters and an is_first_session
        /// analytics event is sent. Otherwise a clicked Branch link uses data's $deeplink_path and
        /// an unclicked one uses +non_branch_link. Any exception, including a bool.Parse failure,
        /// is logged and swallowed.
        /// </summary>
        public void InitSessionComplete(Dictionary<string, object> data)
        {
            try
            {
                var data_p = BranchXamarinSDK.Branch.GetInstance().GetFirstReferringParams();
                var data_l = BranchXamarinSDK.Branch.GetInstance().GetLastReferringParams();
                string parameters = string.Empty;
                // Only one parameter is kept, in this priority: data holding both recipeid "12"
                // and cid "5" yields "?recipeid=" plus data["recipeid"].Varchar(), and cid is
                // ignored.
                if (data.ContainsKey("recipeid") && !String.IsNullOrEmpty(data["recipeid"]?.ToString()))
                {
                    parameters = "?recipeid=" + data["recipeid"].Varchar();
                }
                else if (data.ContainsKey("cid") && !String.IsNullOrEmpty(data["cid"]?.ToString()))
                {
                    parameters = "?cid=" + data["cid"].Varchar();
                }
                else if (data.ContainsKey("liststarterid") && !String.IsNullOrEmpty(data["liststarterid"]?.ToString()))
                {
                    parameters = "?liststarterid=" + data["liststarterid"].Varchar();
                }
                

                // Branch flags differ by platform. On Android the value must parse as a bool, and
                // bool.Parse throws otherwise. On iOS any string other than "0" counts as true.
                if (data.ContainsKey("+is_first_session")
                    && ((Device.RuntimePlatform == Device.Android && bool.Parse(data["+is_first_session"].ToString()))
                        || (Device.RuntimePlatform == Device.iOS && data["+is_first_session"].ToString() != "0")))
                {
                    // Customer identifiers sent with the first-session analytics event; the deep
                    // link path is added below only when one exists.
                    Dictionary<string, string> _isfirstsession = new Dictionary<string, string>(){
                        { "crc_ID", CustomerInfoHelper.Instance.GetCustomerCRCNumber() },
                        { "member_ID", CustomerInfoHelper.Instance.GetCustomerMemberId() },
                        { "store_ID", CustomerInfoHelper.Instance.GetCustomerStoreId() }
                    };
                    // On a first session the path is read from the first referring parameters, not
                    // from data, and the chosen query string is appended.
                    if (data_p.ContainsKey("$deeplink_path"))
                    {
                        var _deeplink = data_p["$deeplink_path"].Varchar() + parameters;
                        DeepLinkHelper.DeepLinkRouting(_deeplink, IntentMode.DeepLink);
                        _isfirstsession.Add("deeplink_path", _deeplink);
                    }
                    
                    // Sent on every first session, whether or not a deep link was routed.
                    FirebaseEventHelper.SendAnalytics(FirebaseEvent.is_first_session, _isfirstsession);
                }
                else if (data.ContainsKey("+clicked_branch_link"))
                {
                    if ((Device.RuntimePlatform == Device.Android && bool.Parse(data["+clicked_branch_link"].ToString()))
                        || (Device.RuntimePlatform == Device.iOS && data["+clicked_branch_link"].ToString() != "0"))
                    {
                        // A clicked link routes only a non-empty $deeplink_path; a missing or
                        // empty path routes nothing.
                        if (data.ContainsKey("$deeplink_path") && !String.IsNullOrEmpty(data["$deeplink_path"].Varchar()))
                        {
                            var _deeplink = data["$deeplink_path"].Varchar() + parameters;
                            DeepLinkHelper.DeepLinkRouting(_deeplink, IntentMode.DeepLink);
                        }
                    }
                    else if ((Device.RuntimePlatform == Device.Android && !bool.Parse(data["+clicked_branch_link"].ToString()))
                        || (Device.RuntimePlatform == Device.iOS && data["+clicked_branch_link"].ToString() == "0"))
                    {
                        // A link that did not come from Branch is routed from +non_branch_link,
                        // with the same query string appended.
                        if (data.ContainsKey("+non_branch_link"))
                        {
                            var deepLink = data["+non_branch_link"].Varchar() + parameters;
                            DeepLinkHelper.DeepLinkRouting(deepLink, IntentMode.DeepLink);
                        }
                    }
                }
            }
            catch (Exception err)
            {
                ErrorHelper.LoggingError(err, "Error in App.cs InitSessionComplete.", "Error in App.cs InitSessionComplete.", "", "InitSessionComplete");
            }
        }
		public void CloseSessionComplete()
		{
        }

        public void SessionRequestError(BranchError error)
        {
        }

        /// <summary>
        /// Method to initialize some settings at application start
        /// and load some settings that depend on those settings. 
        /// </summary>
        static void InitializeAppNow()
        {
            // Set before the try block, so the version is recorded even if the initialization
            // below throws.
            ApplicationSettings.AppVersion = 20;  //Change For Actual Release

            try
            {
                //Custom Initialization Calls Start Here
                var initialSettings = new InitialSettings();
                var httpStrings = new HTTPStrings();
                var themes = new Themes();

                //Call the init methods
                initialSettings.DoIntialSettings();
                httpStrings.SetStrings();
                themes.SetTheme();

                // Runs after SetTheme, so whatever SetTheme assigns is already in place when
                // Themes.ElveMex.ThemeColor is read.
                ApplicationSettings.SetStatusBar(StatusBarStyle.Dark, Color.FromHex(Themes.ElveMex.ThemeColor));

                // Being offline is not an error here: the user gets a toast and startup goes on.
                if (!ConnectivityHelper.DoIHaveInternet())
                {
                    ConnectivityHelper.DisplayToast(TranslateExtension.ProvideValue("InternetOfflineMessage"));
                }
            }
            catch (Exception err)
            {
                // Any failure in the steps above is logged, and startup continues without
                // rethrowing.
                ErrorHelper.LoggingError(err, "Server Error", "Server Error during initialization.", "", "InitializeAppNow", true);
            }
        }

        /// <summary>
        /// Execute Remote Configuration Call
        /// </summary>
        public async void ExecuteRemoteConfiguration()
        {
            try
            {
                // The start and end events bracket the fetch, and the end event sits in finally so
                // it is sent even when the fetch throws.
                Microsoft.AppCenter.Analytics.Analytics.TrackEvent("FirebaseFetchActivateS");

                // DependencyService supplies the platform implementation of
                // IRemoteConfigurationService. An exception here is logged, not rethrown, since
                // nothing awaits this async void method.
                await DependencyService.Get<IRemoteConfigurationService>().FetchAndActivateAsync();
            }
            catch (Exception err)
            {
                ErrorHelper.LoggingError(err, "Firebase Remote Config Error", "Fetch and activate error.", "", "ExecuteRemoteConfiguration");
            }
            finally
            {
                Microsoft.AppCenter.Analytics.Analytics.TrackEvent("FirebaseFetchActivateE");
            }
        }

        /// <summary>
        /// App Property used to setup shortcuts
        /// </summary>
        async void AddShortcuts()
        {
            try
            {
                // Nothing is registered on platforms where shortcuts are not supported.
                if (CrossAppShortcuts.IsSupported)
                {
                    // Every existing shortcut is removed first, so repeated launches do not pile
                    // up copies of the same three shortcuts.
                    var shortupList = await CrossAppShortcuts.Current.GetShortcuts();
                    foreach (var item in shortupList)
                    {
                        //remove exist the shortcut
                        await CrossAppShortcuts.Current.RemoveShortcut(item.ShortcutId);
                    }

                    // Label and Description share one localized string. The Uri is the base plus
                    // the option name that OnAppLinkRequestReceived later compares against.
                    var shortcut = new Shortcut
                    {
                        Label = TranslateExtension.ProvideValue("AppShortcutWalletOption"),
                        Description = TranslateExtension.ProvideValue("AppShortcutWalletOption"),
                        Icon = new CustomIcon("shortcuticonwallet"),
                        Uri = AppShortcutUriBase + ShortcutOption1
                    };
                    await CrossAppShortcuts.Current.AddShortcut(shortcut);

                    var shortcut2 = new Shortcut
                    {
                        Label = TranslateExtension.ProvideValue("AppShortcutMysteryBonusOption"),
                        Description = TranslateExtension.ProvideValue("AppShortcutMysteryBonusOption"),
                        Icon = new CustomIcon("ShortcutMBOIcon"),
                        Uri = AppShortcutUriBase + ShortcutOption2
                    };
                    await CrossAppShortcuts.Current.AddShortcut(shortcut2);

                    var shortcut3 = new Shortcut
                    {
                        Label = TranslateExtension.ProvideValue("AppShortcutShoppingListOption"),
                        Description = TranslateExtension.ProvideValue("AppShortcutShoppingListOption"),
                        Icon = new CustomIcon("shortcuticonlist"),
                        Uri = AppShortcutUriBase + ShortcutOption3
                    };
                    await CrossAppShortcuts.Current.AddShortcut(shortcut3);
                }
            }
            catch (Exception err)
            {
                // A failure stops adding the remaining shortcuts, and the ones already added stay.
                ErrorHelper.LoggingError(err, "", "", "", "AddShortcuts");
            }
        }
        #endregion

        #region Events

        /// <summary>
        /// On Start Event of the overall app
        /// </summary>
        protected override void OnStart()
        {
            //v2.1 HERE Initial NLIP setup
            try
            {
                CustomerInfoHelper custInfoFunct = CustomerInfoHelper.Instance;

                var appCenterId = "";
                // Toast checking is turned on at start and resume and off in OnSleep.
                HTTPStrings.Global.ToastChecking = true;
                appCenterId = "android={ANDROID_APP_SECRET};ios={IOS_APP_SECRET};";

                if (!string.IsNullOrWhiteSpace(appCenterId))
                {

                    // App Center is started with Analytics and Crashes before any event below is
                    // tracked. The OnStart event carries the member, CRC and store ids in one
                    // Parameters string.
                    AppCenter.Start(appCenterId, typeof(Analytics), typeof(Crashes));
                    Analytics.SetEnabledAsync(true);

                    ApplicationSettings.IsAppCenterAnalyticsEnabled = true;

                    var properties = new Dictionary<string, string>
                    {

                        {"Parameters",$"MemberId: " +CustomerInfoHelper.Instance.GetCustomerMemberId()+ ", CrcId: "
                            +CustomerInfoHelper.Instance.GetCustomerCRCNumber()+", StoreId: "+CustomerInfoHelper.Instance.GetCustomerStoreId()}
                    };
                    Analytics.TrackEvent("OnStart", properties);
                }
                // Tracked outside the if, so it is sent whether or not the block above ran.
                Analytics.TrackEvent("Open Application");

                // Not awaited: remote configuration runs in the background while OnStart returns.
                ExecuteRemoteConfiguration();
            }
            catch (Exception err)
            {
                ErrorHelper.LoggingError(err, "", "", "", "OnStart");
            }
        }

        /// <summary>
        /// On Sleep Event of the overall app
        /// </summary>
        protected override void OnSleep()
        {
            // Note On Android, this can kill the app while it's
            // still running and the user switches to another app.
            // Handle your pause logic here.
            SaveConnectionData();
            // SaveConnectionData is async void, so this line can run before the settings have been
            // stored.
            HTTPStrings.Global.ToastChecking = false;

            base.OnSleep();
        }

        protected override void OnResume()
        {
            HTTPStrings.Global.ToastChecking = true;
        }

        /// <summary>
        /// Handles shortcut URIs: the base is stripped and the rest is treated as a shortcut
        /// option. A null URI, or one equal to the base, goes to the default handler. Any other URI
        /// without the base is stored unchanged.
        /// </summary>
        protected override void OnAppLinkRequestReceived(Uri uri)
        {
            var uri1 = uri?.ToString().Replace(AppShortcutUriBase, "");
            if (!string.IsNullOrEmpty(uri1))
            {
                try
                {
                    // The Home page opens the shortcut's view from this setting when it appears.
                    ApplicationSettings.AppShortcutLink = uri1;
                    // Our main page is a Multi-Page<Page>!!!
                    // We have to update the reference to the MainPage!
                    Page mypage = MainPage;
                    // Routing needs the tabbed MainPage; with any other main page the link stays
                    // stored and nothing more happens here.
                    var parentpage = mypage as MainPage;
                    if (parentpage == null)
                        return;

                    // The lambda runs later on the main thread, outside the surrounding try block.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        if (!string.IsNullOrEmpty(ApplicationSettings.AppShortcutLink))
                        {
                            var AppShortcutLinkData = ApplicationSettings.AppShortcutLink;
                            // If WALLET, MYSTERYBONUS or SHOPPINGLIST
                            if (AppShortcutLinkData == ShortcutOption1 || AppShortcutLinkData == ShortcutOption2 || AppShortcutLinkData == ShortcutOption3)
                            {
                                // wasOnHome is taken before switching tabs, and it decides below
                                // whether the view must be opened directly.
                                var homeTab = parentpage.Children[parentpage.HomeTabIndex];
                                bool wasOnHome = parentpage.CurrentPage == homeTab;
                                parentpage.CurrentPage = homeTab; // This method of routing only works with MultiPage<Page>ss
                                // Already on Home, the page does not appear again, so the view is opened here.
                                if (wasOnHome && ((NavigationPage)homeTab).CurrentPage.BindingContext is ViewModels.Home.HomePageViewModel homeVM)
                                {
                                    // Cleared before opening, so the Home page does not open the
                                    // same view again the next time it appears.
                                    ApplicationSettings.AppShortcutLink = "";
                                    homeVM.OpenView(AppShortcutLinkData);
                                }
                            }
                        }
                    });
                }
                catch (Exception err)
                {
                    ErrorHelper.LoggingError(err, "", "", "", "OnAppLinkRequestReceived");
                }
            }
            else
                base.OnAppLinkRequestReceived(uri);
        }

        // Store 'For app update' login data
        async void SaveConnectionData()
        {
            // Copies the SMS verification and password/PIN flags from ApplicationSettings; it is
            // called from OnSleep without being awaited.
            var loginData = new AppUpdateLoginSettings();
            
            loginData.LocalSMSVerificationCodeValidationSettings = ApplicationSettings.IsSMSVerificationCodeValidated;
            loginData.LocalUserSetPasswordPINSettings = ApplicationSettings.IsUserSetPasswordPIN;
            await SaveAppUpdateSettings.InsertAppUpdateSettingsItem(loginData);
        }
        #endregion
    }
}
