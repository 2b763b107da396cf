/*
 * Backs the profile screen: one view model switches among sub-panels (profile, personal info,
 * password, notifications, preferences, legal pages, store details) by setting visibility flags,
 * and ExecuteBackCommand closes them again in a fixed order of precedence. Store data flows from
 * persisted ApplicationSettings into display strings. UpdateStoreDetails and SetStoresWorkingHours
 * fill the summary card, while ExecuteSeeStoreDetailsCommand builds a StoreRoot that SetData
 * parses into per-day store, liquor and pharmacy hours and formatted phone numbers. Interests load
 * from the account service in InitData into myInterestsData, taps collect pending changes in
 * selectedMyInterestsData, and ExecuteSaveMyInterestsCommand sends only those. MessagingCenter
 * links this model to other screens in both directions, and the constructor starts wallet and
 * preference loading without waiting for either.
 */
namespace SELLEZO.ViewModels.Profile
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows.Input;
    using System.Xml.Serialization;

    using Acr.UserDialogs;
    using Flurl.Http.Configuration;

    using Newtonsoft.Json;

    using Plugin.Messaging;

    using Rg.Plugins.Popup.Extensions;
    using Rg.Plugins.Popup.Services;

    using Xamarin.Essentials;
    using Xamarin.Forms;

    using SELLEZO.Constants;
    using static SELLEZO.Constants.Themes;
    using SELLEZO.Data;
    using SELLEZO.Enums;
    using SELLEZO.Helpers;
    using SELLEZO.Localization;
    using SELLEZO.Models;
    using SELLEZO.Models.MVVMModels;
    using SELLEZO.Models.Profile;
    using SELLEZO.Models.JALVIRIO;
    using SELLEZO.Models.Stores.MyStore1;
    using SELLEZO.Services;
    using static SELLEZO.Services.OffersServices;
    using SELLEZO.Settings;
    using SELLEZO.Views;
    using SELLEZO.Views.Help;
    using SELLEZO.Views.Login;
    using SELLEZO.Views.Profile;
    using SELLEZO.Views.Shared;
    using SELLEZO.Views.Store;

    using static SELLEZO.Constants.HTTPStrings;

    /// <summary>
    /// Owns the personal-info and password child view models and drives their visibility flags from
    /// ExecuteProfilePageCommand and ExecuteBackCommand, so those two objects share the screen's
    /// navigation state with this class.
    /// </summary>
    public class ProfilePageViewModel : BaseViewModel
    {
        #region Public Variables

        /// <summary>
        /// Gates closing a legal web page. While it is false, a back press on an open legal page
        /// only sets it to true, so the web view closes on the following press.
        /// </summary>
        public bool isReadytoBack = false;

        /// <summary>
        /// RefreshProfilePageData returns at once while this is false. This class never sets it, so
        /// pull-to-refresh does nothing until an outside caller sets it to true.
        /// </summary>
        public bool isProfileLoaded = false;

        private string _headerLabel;

        private string _firstName;

        private string _lastName;

        private string _emailId;

        private string _phoneNumber;

        private string _totalPoints;

        private bool _showBackButton;

        /// <summary>
        /// Name of the screen that opened store details. ExecuteBackCommand compares it with three
        /// view model names to decide whether back leaves preferences for another tab, and then
        /// resets it to empty.
        /// </summary>
        public string storeDetailsFrom = string.Empty;

        private List<string> _stateList;

        private ChangePersonalInfoViewModel _changePersonalInfoViewModel;

        private ChangePasswordViewModel _changePasswordViewModel;

        public string RightTap => "chevright.png";

        private string _webViewTitle;

        private bool _isProfileLegalView_Visible;

        private bool _isLegalWebViewVisible;

        private string _webViewLink;

        private string _isPushEnabled;

        private bool _showPushNotification;

        private bool _isAppSettingsOpen;

        private bool _showMyPreferences;

        private bool _showMyProfile;

        private bool _showPersonalInfo;

        private bool _showPasswordChange;

        private bool _isPharmacyVisible;

        private bool _isPharmacyClicked;

        private string _seeStoreDetailsPageHeader;

        private bool _seeStoreDetailsPage;

        private string _changeMyStoreButtonText;

        private string _noStoreTextMessage;

        private bool _isSeeStoreDetailsButtonVisible;

        private bool _showPhoneNumberDialer;

        private bool _showChangeMyStorePage;

        public string BorderGrayColor => "#ebe9e9";

        private string _bannerTypeHeaderText;

        private bool _isPharmacyHoursVisible;

        private string _pharmacyStorePhoneNumber;

        private string _mondayToFridayPharmacyStoreWorkingHours;

        private string _monToFridayPharmacyWorkHours;

        private string _saturdayPharmacyStoreWorkingHours;

        private string _sundayPharmacyStoreWorkingHours;

        private bool _isLiquorHoursVisible;

        private string _locationTypeDescription;

        private string _storeOpenstoday;

        private string _storePhoneNumber;

        private bool _isStoreHoursVisible;

        private string _mondayToFridayStoreWorkingHours;

        private string _fridayToSaturdayStoreWorkingHours;

        private string _monToFridayStoreWorkHours;

        private string _saturdayStoreWorkingHours;

        private string _sundayStoreWorkingHours;

        private string _mondayToFridayLiquorStoreWorkingHours;

        private string _mondayToFridayLiquorWorkingHours;

        private string _fridayToSaturdayLiquorStoreWorkingHours;

        private string _saturdayLiquorStoreWorkingHours;

        private string _sundayLiquorStoreWorkingHours;

        private string _liquorPhoneNumber;

        private bool _isMyPreferenceBusy;

        private bool _enableSave;

        private string _address;

        private string _storeid;

        private string _streetAddress1;

        private string _city;

        private string _workingHours;

        private string _changeStore;

        private StoreRoot _store;

        private ObservableCollection<MyInterests> _myInterestItems;

        /// <summary>
        /// Starts as an empty WalletPoints so bindings have an object to read before
        /// InitWalletPoints assigns the loaded value.
        /// </summary>
        private WalletPoints _rewardPoints = new WalletPoints();

        public ProfilePageViewModel()
        {
            // ExecuteProfilePageCommand and ExecuteBackCommand dereference these two child view
            // models without null checks, so they are created before anything else in the
            // constructor.
            this.ChangePasswordViewModelP = new ChangePasswordViewModel();
            this.ChangePersonalInfoViewModelP = new ChangePersonalInfoViewModel();
            this.PointsHistoryCommand = new Command(async () => await this.ExecutePointsHistoryCommand());
            this.ProfilePageCommand = new Command<string>(async (command) => await this.ExecuteProfilePageCommand(command));
            this.BackCommand = new Command(this.ExecuteBackCommand);
            this.StorePhoneCallNowCommand = new Command(this.ExecuteStorePhoneCallNowCommand);
            this.ChangeStoreCommand = new Command(async () => await this.ExecuteChangeStoreCommand());
            this.GetDirectionsCommand = new Command(() => this.ExecuteGetDirectionsCommand());
            this.StoreNumberCallCommand = new Command(() => this.ExecuteStoreNumberCallCommand());
            this.LiquorNumberCallCommand = new Command(() => this.ExecuteLiquorNumberCallCommand());
            this.PharmacyStoreNumberCallCommand = new Command(() => this.ExecutePharmacyStoreNumberCallCommand());
            // The tapped MyInterests instance is passed straight through.
            // ExecuteSelectMyInterestCommandAsync relies on it being the same object held in
            // myInterestsData.
            this.SelectMyInterestCommand = new Command<MyInterests>((MyInterests message) => this.ExecuteSelectMyInterestCommandAsync(message));
            this.SeeStoreDetailsCommand = new Command(() => this.ExecuteSeeStoreDetailsCommand());
            this.SaveMyInterestsCommand = new Command(async () => await this.ExecuteSaveMyInterestsCommand());
            this.OnTapSeeAllRecipes = new Command(this.OnTapSeeAllRecipesClicked);
            // Sets both the shared ApplicationSettings.isPushEnabled flag and the localized on/off
            // label before the view first binds.
            this.CheckPushEnabled();
            // The header is the localized prefix followed directly by BannerText, with no
            // separator added here.
            this.SeeStoreDetailsPageHeader = this.MyPreferences1My + this.BannerText;
            string text = TranslateExtension.ProvideValue("MyPreferences19NoStoreText");
            string text2 = TranslateExtension.ProvideValue("LocationServicesPopUpPage3Store");
            // Built from two localized fragments around ElveMex.BannerTxt, so any spacing between
            // the parts must come from the fragments themselves.
            this.NoStoreTextMessage = text + ElveMex.BannerTxt + text2;

            this.IsRefreshing = false;
            this.IsAnimation = false;
            this.IsPharmacyVisible = true;

            try
            {
                // Started without awaiting. RewardPoints is read from the local database and may
                // be assigned after the constructor returns, and errors are caught inside
                // InitWalletPoints, so this try block only sees synchronous failures.
                this.InitWalletPoints(false).ConfigureAwait(false);

                // InitData is async void, so control comes back here at its first await and the
                // preference list fills in later. Exceptions raised after that point do not reach
                // this catch.
                this.InitData();
                this.IsMyPreferenceBusy = false;
                this.EnableSave = false;
                // Fills the store summary from persisted settings. It runs again whenever the
                // UpdatedWebsiteStoreAddress message arrives.
                this.UpdateStoreDetails();

                Dictionary<string, string> States = ListConstants.GetStates();
                // Only the state names, which are the dictionary values, are kept for the list.
                // The keys are dropped.
                this.StateList = new List<string>(States.Values);
                this.RegisterMessagingCenter();
            }
            catch (Exception ex)
            {
                // Any failure in this block is logged and construction still completes, so some
                // bound values may stay at their defaults.
                ErrorHelper.LoggingError(ex);
            }
        }

        /// <summary>
        /// A non-empty WD_Address means a store has been chosen. Without one, the button text asks
        /// the user to select a store and the details button is hidden, while the address and hours
        /// fields keep their earlier values.
        /// </summary>
        public void UpdateStoreDetails()
        {
            if (!string.IsNullOrEmpty(ApplicationSettings.WD_Address))
            {
                this.ChangeMyStoreButtonText = this.MyPreferences2ChangeMyStoreButton;
                this.IsSeeStoreDetailsButtonVisible = true;

                // Prefers the shopping-center line as the street text unless it is empty or equals
                // LIQUOR in any letter case.
                if (!string.IsNullOrEmpty(ApplicationSettings.WD_ShoppingCenterAddress) && ApplicationSettings.WD_ShoppingCenterAddress.ToUpper() != "LIQUOR")
                {
                    this.StreetAddress1 = ApplicationSettings.WD_ShoppingCenterAddress.ToTitleCase();
                }
                else
                {
                    this.StreetAddress1 = ApplicationSettings.WD_Address.ToTitleCase();
                    // Drops everything through the first space: "123 Main Street" becomes "Main
                    // Street". With no space, IndexOf gives -1, so Substring(0) keeps the whole
                    // string.
                    this.StreetAddress1 = this.StreetAddress1.Substring(this.StreetAddress1.IndexOf(' ') + 1);
                }

                this.Address = ApplicationSettings.WD_Address.ToTitleCase();
                // Example: store ID 1234 is shown as " - #1234".
                this.StoreId = " - #" + ApplicationSettings.UserStoreID;
                this.ChangeStore = TranslateExtension.ProvideValue("Profile5ChangeTextAID");
                // Example: city Springfield, state IL and zip 62701 give "Springfield, IL. 62701".
                this.City = ApplicationSettings.WD_City + ", " + ApplicationSettings.WD_State + ". " + ApplicationSettings.WD_Zip;

                // Computes only today's hours for the summary card, from the same persisted
                // settings.
                this.SetStoresWorkingHours();
            }
            else
            {
                this.ChangeMyStoreButtonText = TranslateExtension.ProvideValue("LocationServicesPopUpPage3SelectMy") + ElveMex.BannerTxt + TranslateExtension.ProvideValue("LocationServicesPopUpPage3Store");
                this.IsSeeStoreDetailsButtonVisible = false;
            }
        }

        private void RegisterMessagingCenter()
        {
            // Unsubscribing first keeps repeated registrations on this instance from stacking
            // duplicate handlers.
            MessagingCenter.Unsubscribe<string>(this, "UpdatedWebsiteStoreAddress");
            MessagingCenter.Subscribe<string>(this, "UpdatedWebsiteStoreAddress", (address) =>
            {
                // The message payload is ignored. Fresh values are reread from
                // ApplicationSettings.
                this.UpdateStoreDetails();
            });

            MessagingCenter.Unsubscribe<string>(this, "PhoneNumberDialerBackButton");
            MessagingCenter.Subscribe<string>(this, "PhoneNumberDialerBackButton", (sender) =>
            {
                // Clearing this flag lets ExecuteBackCommand close the store details page on the
                // next back press.
                this.ShowPhoneNumberDialer = false;
            });
        }

        /// <summary>
        /// When callAPI is true, the points are fetched through the rewards service. When it is
        /// false, the copy stored in the local database is read. Errors are logged with a localized
        /// user message instead of being thrown to the caller.
        /// </summary>
        public async Task InitWalletPoints(bool callAPI = false)
        {
            try
            {
                if (callAPI)
                {
                    this.RewardPoints = await new RewardsHelper().GetWalletAccountPoints();
                }
                else
                {
                    this.RewardPoints = await new RewardsHelper().GetWalletPointsFromDatabase();
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, TranslateExtension.ProvideValue("HomePageErrorMessage6"), "Error in loading Wallet Points.", string.Empty, "InitWalletPoints", isForAppCenter: true);
            }
            finally
            {
                // Runs on success and failure alike, so InitAPICompleted is set even when loading
                // fails.
                AppLogging.InitAPICompleted = true;
            }
        }

        #endregion

        public void CheckPushEnabled()
        {
            // Asks the platform service for the current registration state on each call, so the
            // label follows changes the user made in system settings.
            ApplicationSettings.isPushEnabled = DependencyService.Get<IDeviceServices>().registeredForNotifications();

            this.IsPushEnabled = ApplicationSettings.isPushEnabled ? TranslateExtension.ProvideValue("ProfileNotificationOnLabel") : TranslateExtension.ProvideValue("ProfileNotificationOffLabel");
        }

        /// <summary>
        /// Marks the pharmacy entry as clicked, then opens one store listing on Android and a
        /// different listing on every other platform.
        /// </summary>
        public void DownloadPharmacyApp()
        {
            this.IsPharmacyClicked = true;
            if (Device.RuntimePlatform == Device.Android)
            {
                Launcher.OpenAsync(new Uri("https://play.google.com/store/apps/details?id=com.example.rx.android&hl=en_US&gl=US"));
            }
            else
            {
                Launcher.OpenAsync(new Uri(" https://apps.apple.com/us/app/example-rx/id000000000"));
            }
        }

        /// <summary>
        /// Dispatches on the command string sent from the view. Most cases raise a visibility flag
        /// that the view binds to, and ExecuteBackCommand later lowers it. A string that matches no
        /// case changes nothing except ShowBackButton.
        /// </summary>
        public async Task ExecuteProfilePageCommand(string command)
        {
            switch (command)
            {
                #region My Profile, My Profile -> Personal Info, My Profile-->Change password

                // Entering My Profile hides both child forms, so the profile list shows instead of
                // a sub-form left open earlier.
                case "MyProfileCommand":
                    this.ShowMyProfile = true;
                    this.ChangePersonalInfoViewModelP.ShowPersonalInfo = false;
                    this.ChangePasswordViewModelP.ShowPasswordChange = false;
                    break;
                #endregion

                case "NotificationCommand":
                    this.ShowPushNotification = true;
                    break;

                case "preferencesCommand":
                    // Tells the preferences view to scroll back to its top each time the panel is
                    // opened.
                    MessagingCenter.Send<string>("MyPreferencesScrollToTop", "MyPreferencesScrollToTop");
                    this.ShowMyPreferences = true;
                    this.IsMyPreferenceBusy = false;
                    // This header is a literal English string, not a localized one.
                    this.HeaderLabel = "My preferences";
                    break;

                case "HelpCommand":
                    // Skips the push when a HelpView is already on the popup stack, so rapid taps
                    // cannot stack duplicate help popups.
                    if (!Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Any(p => p is SELLEZO.Views.Help.HelpView))
                    {
                        await PopupNavigation.Instance.PushAsync(new SELLEZO.Views.Help.HelpView("Profile"), true);
                    }
                    break;

                case "LegalCommand":
                    this.IsProfileLegalView_Visible = true;
                    break;

                case "LogOutCommand":
                    await this.ExecuteLogOutCommand();
                    break;

                case "EditPersonalInfoCommand":
                    // Scrolls the personal info form to the top and reloads its fields through the
                    // child view model each time it opens.
                    MessagingCenter.Send<string>("ScrollToTop", "PIScrollToTop");
                    this.ChangePersonalInfoViewModelP.ShowPersonalInfo = true;
                    this.ChangePersonalInfoViewModelP.InitPersonalInfo();

                    break;

                case "EditPasswordCommand":
                    this.ChangePasswordViewModelP.ShowPasswordChange = true;
                    break;

                case "PharmacyCommand":

                    this.DownloadPharmacyApp();
                    break;

                case "OpenSettings":
                    var packageName = AppInfo.PackageName;
                    DependencyService.Get<IDeviceServices>().OpenAppSettings(packageName);

                    // Only Android marks device settings as open. While that flag is true,
                    // ExecuteBackCommand leaves the notification panel showing.
                    if (Device.RuntimePlatform == Device.Android)
                    {
                        this.IsAppSettingsOpen = true;
                    }

                    break;

                case "NotificationHistory":

                    OnToggleNotificationPage();
                    break;

                case "Termsandconditions":
                    // Each legal case sets the link, the visibility flag and a localized title,
                    // which the web view binds together. Closing the page afterwards goes through
                    // the isReadytoBack step in ExecuteBackCommand.
                    this.WebViewLink = JALVIRIO.rewardsPolicyURL;
                    this.IsLegalWebViewVisible = true;
                    this.WebViewTitle = TranslateExtension.ProvideValue("HelpPage15TermsAndConditionsButton");
                    break;

                case "Termsofuse":
                    this.WebViewLink = JALVIRIO.termsPolicyURL;
                    this.IsLegalWebViewVisible = true;
                    this.WebViewTitle = TranslateExtension.ProvideValue("HelpPage16TermsOfUseButton");
                    break;

                case "Privacypolicy":
                    this.WebViewLink = JALVIRIO.privacyPolicyURL;
                    this.IsLegalWebViewVisible = true;
                    this.WebViewTitle = TranslateExtension.ProvideValue("HelpPage17PrivacyPolicyButton");
                    break;

                case "Couponpolicy":
                    this.WebViewLink = JALVIRIO.couponPolicyURL;
                    this.IsLegalWebViewVisible = true;
                    this.WebViewTitle = TranslateExtension.ProvideValue("HelpPage18CouponPolicyButton");
                    break;
            }
            // Runs after every case, including unknown commands, so the back button shows whenever
            // any command is handled.
            this.ShowBackButton = true;
        }

        /// <summary>
        /// Dials the chain-wide JALVIRIO.PhoneNumber, and only when the device can place calls.
        /// Analytics is sent before dialing.
        /// </summary>
        private void ExecuteCallNowCommand()
        {
            try
            {
                IPhoneCallTask phoneDialer = CrossMessaging.Current.PhoneDialer;
                if (phoneDialer.CanMakePhoneCall)
                {
                    FirebaseEventHelper.SendAnalytics(FirebaseEvent.help_callnow, "");
                    phoneDialer.MakePhoneCall(JALVIRIO.PhoneNumber);
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex);
            }
        }

        /// <summary>
        /// Handles one back press by closing the innermost visible panel. The My Profile block is
        /// checked first and on its own. After it, at most one of the legal, notification and
        /// preferences branches runs, so one press can act on My Profile and one of those panels
        /// together.
        /// </summary>
        public void ExecuteBackCommand()
        {
            if (this.ShowMyProfile)
            {
                // The password form outranks personal info. Each form is cleared before it is
                // hidden, so reopening it starts empty.
                if (this.ChangePasswordViewModelP.ShowPasswordChange)
                {
                    this.ChangePasswordViewModelP.ClearFields();
                    this.ChangePasswordViewModelP.ShowPasswordChange = false;
                }
                else if (this.ChangePersonalInfoViewModelP.ShowPersonalInfo)
                {
                    this.ChangePersonalInfoViewModelP.ClearInputFields();
                    this.ChangePersonalInfoViewModelP.IsWrongDob = false;
                    this.ChangePersonalInfoViewModelP.ShowPersonalInfo = false;
                }
                else
                {
                    // Leaving My Profile rereads the name, email and phone from the cached
                    // customer JSON, so the summary shows the latest cached data.
                    this.InitProfileInfo();
                    this.ShowMyProfile = false;
                }
            }
            if (this.IsProfileLegalView_Visible)
            {
                if (this.IsLegalWebViewVisible)
                {
                    if (isReadytoBack is true)
                    {
                        this.IsLegalWebViewVisible = false;
                        this.HeaderLabel = "Legal";
                    }
                    else
                    {
                        this.isReadytoBack = true;
                    }
                }
                else
                {
                    this.IsProfileLegalView_Visible = false;
                }
            }
            else if (this.ShowPushNotification)
            {
                // While device settings are marked open, back does not close the notification
                // panel.
                if (!this.IsAppSettingsOpen)
                {
                    this.ShowPushNotification = false;
                }
            }
            else if (this.ShowMyPreferences)
            {
                // The store details and change-store sub-pages are closed before preferences
                // itself.
                if (this.SeeStoreDetailsPage || this.ShowChangeMyStorePage)
                {
                    this.ShowChangeMyStorePage = false;
                    // While a dialer or directions popup is up, the press only closes the
                    // change-store page and keeps store details showing.
                    if (!this.ShowPhoneNumberDialer)
                    {
                        this.SeeStoreDetailsPage = false;
                        this.HeaderLabel = "My preferences";
                        this.ShowBackButton = true;

                        if (!string.IsNullOrEmpty(this.storeDetailsFrom))
                        {
                            // When store details was opened from the home, list detail or savings
                            // screen, back returns there by closing preferences and messaging
                            // which tab to show.
                            if (this.storeDetailsFrom.Equals("HomePageViewModel") || this.storeDetailsFrom.Equals("SSLListDetailViewModel") || storeDetailsFrom.Equals("SavingsPageViewModel"))
                            {
                                try
                                {
                                    this.ShowMyPreferences = false;
                                    if (this.storeDetailsFrom.Equals("SSLListDetailViewModel"))
                                    {
                                        // Each origin has its own message name. Only the home tab
                                        // message carries an extra false argument.
                                        MessagingCenter.Send((BaseViewModel)this, "View_ListTab");
                                    }
                                    else if (this.storeDetailsFrom.Equals("SavingsPageViewModel"))
                                    {
                                        MessagingCenter.Send((BaseViewModel)this, "ViewWeeklyAds");
                                    }
                                    else
                                    {
                                        MessagingCenter.Send((BaseViewModel)this, "View_HomeTab", false);
                                    }

                                    // Both exits return early. The finally block still clears
                                    // storeDetailsFrom, so a later back press takes the ordinary
                                    // path.
                                    return;
                                }
                                catch (Exception ex)
                                {
                                    ErrorHelper.LoggingError(ex);
                                    return;
                                }
                                finally
                                {
                                    this.storeDetailsFrom = string.Empty;
                                }
                            }
                        }

                        this.ShowPhoneNumberDialer = false;
                    }
                }
                else
                {
                    this.ShowMyPreferences = false;
                    this.ShowBackButton = false;
                    this.ShowPhoneNumberDialer = false;
                    // With no sub-page open, back leaves preferences, hides the back button and
                    // restores the header to the first and last name joined by one space.
                    this.HeaderLabel = this.FirstName + " " + this.LastName;
                }
            }
        }

        /// <summary>
        /// Guards against pushing a second PointsHistoryPage. Analytics is sent only after the push
        /// completes without throwing.
        /// </summary>
        public async Task ExecutePointsHistoryCommand()
        {
            try
            {
                if (!Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Any(p => p is PointsHistoryPage))
                {
                    await PopupNavigation.Instance.PushAsync(new PointsHistoryPage(""), true);
                    FirebaseEventHelper.SendAnalytics(FirebaseEvent.profile_pointshistory, "");
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, "Error in selecting points history page.", "Error in selecting points history page.", string.Empty, "ExecutePointsHistoryCommand");
            }
        }

        /// <summary>
        /// Clears the local inbox data, the per-member default-list marker and both navigation
        /// stacks, then resets the customer session and replaces the main page with a fresh
        /// onboarding page.
        /// </summary>
        public async Task ExecuteLogOutCommand()
        {
            try
            {
                await InboxNotificationModelDatabase.DeleteAllInboxMessageAsync();

                DependencyService.Get<IInboxManager>().markAllMessagesDeleted();

                FirebaseEventHelper.SendAnalytics(FirebaseEvent.profile_logout, "");

                // The key embeds the member ID, so it has to be built before CleanAfterLogOut runs
                // further down. For example, member 42 gives "Default list created42".
                string DefaultListKey = "Default list created" + CustomerInfoHelper.Instance.GetCustomerMemberId();
                if (Application.Current.Properties.ContainsKey(DefaultListKey))
                {
                    Application.Current.Properties.Remove(DefaultListKey);
                }

                // Both stacks are copied with ToList first, because removing pages while
                // enumerating the live stack would change it during the loop.
                var pagesList = Application.Current.MainPage.Navigation.NavigationStack.ToList();
                foreach (var page in pagesList)
                {
                    Application.Current.MainPage.Navigation.RemovePage(page);
                }
                var modalPagesList = Application.Current.MainPage.Navigation.ModalStack.ToList();
                foreach (var page in modalPagesList)
                {
                    Application.Current.MainPage.Navigation.RemovePage(page);
                }
                CustomerInfoHelper.Instance.CleanAfterLogOut();
                Application.Current.MainPage = new NavigationPage(new OnboardingPage());
            }
            catch (Exception ex)
            {
                // Even when an earlier step fails, the session is still cleaned and onboarding is
                // shown, so a failed step still ends logged out.
                ErrorHelper.LoggingError(ex);

                CustomerInfoHelper.Instance.CleanAfterLogOut();
                Application.Current.MainPage = new NavigationPage(new OnboardingPage());
            }
        }

        public ObservableCollection<MyInterests> MyInterestItems
        {
            get
            {
                return this._myInterestItems;
            }
            set
            {
                this._myInterestItems = value;
                this.NotifyPropertyChanged("MyInterestItems");
            }
        }

        /// <summary>
        /// Turns the StoreRoot in Store into display strings: per-day hours for the store, its
        /// linked liquor store and its pharmacy, a today line, and formatted phone numbers. It is
        /// async void, so callers continue at its first await. Exceptions are caught here, and the
        /// phone numbers then fall back to unformatted text.
        /// </summary>
        public async void SetData()
        {
            try
            {
                // Stays empty unless the child store fetch returns a store. An empty value makes
                // the liquor section below be skipped.
                string liquorWorkingHours = string.Empty;
                // A nonzero ChildStore identifies a linked liquor store whose hours are fetched
                // separately. Zero skips the fetch, and IsLiquorHoursVisible stays false.
                this.IsLiquorHoursVisible = false;
                if (!string.IsNullOrEmpty(this.Store.ChildStore.ToString()) && this.Store.ChildStore != 0)
                {
                    GetMyStore storeInfo = new GetMyStore();
                    // A null result leaves liquor hours hidden and liquorWorkingHours empty, while
                    // the liquor phone may still be set just below.
                    MyStoreRoot Store = await storeInfo.GetStore(this.Store.ChildStore.ToString(), true);
                    if (Store != null)
                    {
                        this.IsLiquorHoursVisible = true;
                        liquorWorkingHours = Store.WorkingHours;
                    }

                    if (!string.IsNullOrEmpty(this.Store.ChildPhone))
                    {
                        // Example: ChildPhone "5551234567" becomes "+1 (555) 123 - 4567". Text
                        // containing non-digits makes Convert.ToInt64 throw and sends control to
                        // the catch.
                        this.LiquorPhoneNumber = "+1 " + string.Format("{0:(###) ### - ####}", Convert.ToInt64(this.Store.ChildPhone));
                    }
                }

                // The labels are reset to the Mon-Fri and Saturday defaults on every call, so a
                // label switched by a previous MON - THU layout does not linger.
                this.MondayToFridayStoreWorkingHours = TranslateExtension.ProvideValue("StoreLocatorDetailsPage6MonToFri");
                this.MondayToFridayPharmacyStoreWorkingHours = TranslateExtension.ProvideValue("StoreLocatorDetailsPage6MonToFri");
                this.FridayToSaturdayStoreWorkingHours = TranslateExtension.ProvideValue("StoreLocatorDetailsPage7Saturday");
                // Starts as the localized today prefix. The matching day's store hours and then
                // liquor hours are appended with no separator.
                this.StoreOpensToday = TranslateExtension.ProvideValue("MyPreferences19HoursToday");
                this.BannerTypeHeaderText = ElveMex.BannerTxt;

                this.MondayToFridayLiquorStoreWorkingHours = TranslateExtension.ProvideValue("StoreLocatorDetailsPage6MonToFri");
                this.FridayToSaturdayLiquorStoreWorkingHours = TranslateExtension.ProvideValue("StoreLocatorDetailsPage7Saturday");
                // Enum ToString yields English day names such as "Friday" in every culture, which
                // the string comparisons below depend on.
                string today = DateTime.Now.DayOfWeek.ToString();

                // Description
                this.LocationTypeDescription = this.Store.Location.LocationTypeDescription;

                // Store Hours
                this.IsStoreHoursVisible = true;
                // Example: "MON - FRI: 7AM - 10PM,SAT: 7AM - 10PM,SUN: 8AM - 9PM" splits into
                // three entries. On a Wednesday, MonToFridayStoreWorkHours and the appended text
                // are " 7AM - 10PM", with the leading space kept.
                if (this.Store.WorkingHours != null)
                {
                    string[] storeHours = this.Store.WorkingHours.Split(',');
                    if (storeHours.Length >= 1 && storeHours[0] != null)
                    {
                        // A MON - THU first entry switches the label and moves Saturday and Sunday
                        // one index later, to 2 and 3. Index 1 is not read in that layout here.
                        if (storeHours[0].Contains("MON - THU:"))
                        {
                            this.MondayToFridayStoreWorkingHours = TranslateExtension.ProvideValue("StoreLocatorDetailsPage11MonToThur");
                            this.MonToFridayStoreWorkHours = storeHours[0].Replace("MON - THU:", string.Empty);

                            // In the MON - THU layout nothing is appended on a Friday, because
                            // Friday falls outside the first entry.
                            if (today != "Saturday" && today != "Sunday" && today != "Friday")
                            {
                                this.StoreOpensToday += this.MonToFridayStoreWorkHours;
                            }
                        }
                        else
                        {
                            this.MonToFridayStoreWorkHours = storeHours[0].Replace("MON - FRI:", string.Empty);

                            if (today != "Saturday" && today != "Sunday")
                            {
                                this.StoreOpensToday += this.MonToFridayStoreWorkHours;
                            }
                        }
                    }

                    // Saturday is read only when the list is long enough: three entries in the MON
                    // - THU layout, two otherwise.
                    if (storeHours.Length >= (storeHours[0].Contains("MON - THU:") ? 3 : 2) && storeHours[1] != null)
                    {
                        if (storeHours[0].Contains("MON - THU:"))
                        {
                            this.FridayToSaturdayStoreWorkingHours = TranslateExtension.ProvideValue("StoreLocatorDetailsPage12FriToSat");
                            this.SaturdayStoreWorkingHours = storeHours[2].Replace("SAT:", string.Empty);

                            if (today == "Saturday")
                            {
                                this.StoreOpensToday += this.SaturdayStoreWorkingHours;
                            }
                        }
                        else
                        {
                            this.SaturdayStoreWorkingHours = storeHours[1].Replace("SAT:", string.Empty);

                            if (today == "Saturday")
                            {
                                this.StoreOpensToday += this.SaturdayStoreWorkingHours;
                            }
                        }
                    }

                    // Sunday needs four entries in the MON - THU layout and three otherwise. A
                    // shorter list leaves SundayStoreWorkingHours holding whatever an earlier call
                    // set.
                    if (storeHours.Length >= (storeHours[0].Contains("MON - THU:") ? 4 : 3) && storeHours[2] != null)
                    {
                        if (storeHours[0].Contains("MON - THU:"))
                        {
                            this.SundayStoreWorkingHours = storeHours[3].Replace("SUN:", string.Empty);

                            if (today == "Sunday")
                            {
                                this.StoreOpensToday += this.SundayStoreWorkingHours;
                            }
                        }
                        else
                        {
                            this.SundayStoreWorkingHours = storeHours[2].Replace("SUN:", string.Empty);

                            if (today == "Sunday")
                            {
                                this.StoreOpensToday += this.SundayStoreWorkingHours;
                            }
                        }
                    }
                }

                // Liquor Store Hours
                if (!string.IsNullOrEmpty(liquorWorkingHours))
                {
                    // Liquor hours use the same layouts and indexes as the store hours, fill the
                    // liquor properties and also append to StoreOpensToday.
                    string[] liquorStoreHours = liquorWorkingHours.Split(',');
                    if (liquorStoreHours.Length >= 1 && liquorStoreHours[0] != null)
                    {
                        if (liquorStoreHours[0].Contains("MON - THU:"))
                        {
                            this.MondayToFridayLiquorStoreWorkingHours = TranslateExtension.ProvideValue("StoreLocatorDetailsPage11MonToThur");
                            this.MonToFridayLiquorStoreWorkHours = liquorStoreHours[0].Replace("MON - THU:", string.Empty);

                            if (today != "Saturday" && today != "Sunday" && today != "Friday")
                            {
                                this.StoreOpensToday += this.MonToFridayLiquorStoreWorkHours;
                            }
                        }
                        else
                        {
                            this.MonToFridayLiquorStoreWorkHours = liquorStoreHours[0].Replace("MON - FRI:", string.Empty);

                            if (today != "Saturday" && today != "Sunday")
                            {
                                this.StoreOpensToday += this.MonToFridayLiquorStoreWorkHours;
                            }
                        }
                    }

                    if (liquorStoreHours.Length >= (liquorStoreHours[0].Contains("MON - THU:") ? 3 : 2) && liquorStoreHours[1] != null)
                    {
                        if (liquorStoreHours[0].Contains("MON - THU:"))
                        {
                            this.FridayToSaturdayLiquorStoreWorkingHours = TranslateExtension.ProvideValue("StoreLocatorDetailsPage12FriToSat");
                            this.SaturdayLiquorStoreWorkingHours = liquorStoreHours[2].Replace("SAT:", string.Empty);

                            if (today == "Saturday")
                            {
                                this.StoreOpensToday += this.SaturdayLiquorStoreWorkingHours;
                            }
                        }
                        else
                        {
                            this.SaturdayLiquorStoreWorkingHours = liquorStoreHours[1].Replace("SAT:", string.Empty);

                            if (today == "Saturday")
                            {
                                this.StoreOpensToday += this.SaturdayLiquorStoreWorkingHours;
                            }
                        }
                    }

                    if (liquorStoreHours.Length >= (liquorStoreHours[0].Contains("MON - THU:") ? 4 : 3) && liquorStoreHours[2] != null)
                    {
                        if (liquorStoreHours[0].Contains("MON - THU:"))
                        {
                            this.SundayLiquorStoreWorkingHours = liquorStoreHours[3].Replace("SUN:", string.Empty);

                            if (today == "Sunday")
                            {
                                this.StoreOpensToday += this.SundayLiquorStoreWorkingHours;
                            }
                        }
                        else
                        {
                            this.SundayLiquorStoreWorkingHours = liquorStoreHours[2].Replace("SUN:", string.Empty);

                            if (today == "Sunday")
                            {
                                this.StoreOpensToday += this.SundayLiquorStoreWorkingHours;
                            }
                        }
                    }
                }

                // Pharmacy hours use the same layouts but never add to StoreOpensToday. An empty
                // value hides the pharmacy section.
                if (!string.IsNullOrEmpty(this.Store.PharmacyHours))
                {
                    this.IsPharmacyHoursVisible = true;

                    // Unlike the store and liquor blocks, the pharmacy block never compares the
                    // day, so every day's values are always filled.
                    string[] pharmacyStoreHours = this.Store.PharmacyHours.Split(',');
                    if (pharmacyStoreHours.Length >= 1 && pharmacyStoreHours[0] != null)
                    {
                        if (pharmacyStoreHours[0].Contains("MON - THU:"))
                        {
                            this.MondayToFridayPharmacyStoreWorkingHours = TranslateExtension.ProvideValue("StoreLocatorDetailsPage11MonToThur");
                            this.MonToFridayPharmacyWorkHours = pharmacyStoreHours[0].Replace("MON - THU:", string.Empty);
                        }
                        else
                        {
                            this.MonToFridayPharmacyWorkHours = pharmacyStoreHours[0].Replace("MON - FRI:", string.Empty);
                        }
                    }

                    if (pharmacyStoreHours.Length >= (pharmacyStoreHours[0].Contains("MON - THU:") ? 3 : 2) && pharmacyStoreHours[1] != null)
                    {
                        if (pharmacyStoreHours[0].Contains("MON - THU:"))
                        {
                            this.SaturdayPharmacyStoreWorkingHours = pharmacyStoreHours[2].Replace("SAT:", string.Empty);
                        }
                        else
                        {
                            this.SaturdayPharmacyStoreWorkingHours = pharmacyStoreHours[1].Replace("SAT:", string.Empty);
                        }
                    }

                    if (pharmacyStoreHours.Length >= (pharmacyStoreHours[0].Contains("MON - THU:") ? 4 : 3) && pharmacyStoreHours[2] != null)
                    {
                        if (pharmacyStoreHours[0].Contains("MON - THU:"))
                        {
                            this.SundayPharmacyStoreWorkingHours = pharmacyStoreHours[3].Replace("SUN:", string.Empty);
                        }
                        else
                        {
                            this.SundayPharmacyStoreWorkingHours = pharmacyStoreHours[2].Replace("SUN:", string.Empty);
                        }
                    }
                }
                else
                {
                    this.IsPharmacyHoursVisible = false;
                }

                // Store phone uses the same "+1 (###) ### - ####" pattern as the liquor and
                // pharmacy numbers.
                if (this.Store.Phone != null)
                {
                    this.StorePhoneNumber = "+1 " + string.Format("{0:(###) ### - ####}", Convert.ToInt64(this.Store.Phone));
                }

                if (!string.IsNullOrEmpty(this.Store.Pharmacy.PharmacyPhone))
                {
                    this.PharmacyStorePhoneNumber = "+1 " + string.Format("{0:(###) ### - ####}", Convert.ToInt64(this.Store.Pharmacy.PharmacyPhone));
                }

                // ChildPhone is formatted again here outside the ChildStore check, so the liquor
                // number is set even when ChildStore is zero.
                if (!string.IsNullOrEmpty(this.Store.ChildPhone))
                {
                    this.LiquorPhoneNumber = "+1 " + string.Format("{0:(###) ### - ####}", Convert.ToInt64(this.Store.ChildPhone));
                }
            }
            catch (Exception ex)
            {
                // A string argument ignores the numeric format, so these produce "+1 " followed by
                // the raw value, for example "+1 555-123-4567".
                if (this.Store.Pharmacy.PharmacyPhone != null)
                {
                    this.PharmacyStorePhoneNumber = "+1 " + string.Format("{0:(###) ### - ####}", this.Store.Pharmacy.PharmacyPhone);
                }

                if (this.Store.Phone != null)
                {
                    this.StorePhoneNumber = "+1 " + string.Format("{0:(###) ### - ####}", this.Store.Phone);
                }

                if (!string.IsNullOrEmpty(this.Store.ChildPhone))
                {
                    this.LiquorPhoneNumber = "+1 " + string.Format("{0:(###) ### - ####}", this.Store.ChildPhone);
                }

                ErrorHelper.LoggingError(ex);
            }
        }

        /// <summary>
        /// Loads the customer's saved interests and rebuilds MyInterestItems. Being async void, it
        /// returns to its caller as soon as the service call starts.
        /// </summary>
        private async void InitData()
        {
            if (this.MyInterestItems != null)
            {
                // Clearing the list before nulling it empties the bound list at once, so old
                // choices disappear while the reload is pending.
                this.MyInterestItems.Clear();
                this.MyInterestItems = null;
            }

            AccountSettingsServices accountSettings = new AccountSettingsServices();
            // ConfigureAwait(true) resumes on the captured context, so the bound list below is
            // assigned there.
            var data = await accountSettings.GetCustomerPreferenceAsync().ConfigureAwait(true);

            try
            {
                if (data != null && data.CustomerPreference != null)
                {
                    // Each of the 13 entries pairs a localized label with an API field name.
                    // InterestAPIDataName later becomes the dictionary key sent by
                    // ExecuteSaveMyInterestsCommand.
                    this.myInterestsData = new List<MyInterests>()
                    {
                        new MyInterests { InterestName = this.MyPreferences6DairyFreeItem, IsInterestItemSelected = data.CustomerPreference.interestDairyFree, InterestAPIDataName = "interestDairyFree" },
                        new MyInterests { InterestName = this.MyPreferences7GlutenFreeItem, IsInterestItemSelected = data.CustomerPreference.interestGlutenFree, InterestAPIDataName = "interestGlutenFree" },
                        new MyInterests { InterestName = this.MyPreferences8GrillingFreeItem, IsInterestItemSelected = data.CustomerPreference.interestGrilling, InterestAPIDataName = "interestGrilling" },
                        new MyInterests { InterestName = this.MyPreferences9GroceryDeliveryItem, IsInterestItemSelected = data.CustomerPreference.interestGroceryDelivery, InterestAPIDataName = "interestGroceryDelivery" },
                        new MyInterests { InterestName = this.MyPreferences10HappyHourItem, IsInterestItemSelected = data.CustomerPreference.interestHappyHour, InterestAPIDataName = "interestHappyHour" },
                        new MyInterests { InterestName = this.MyPreferences11KidsAndBabyItem, IsInterestItemSelected = data.CustomerPreference.interestKidsBaby, InterestAPIDataName = "interestKidsBaby" },
                        new MyInterests { InterestName = this.MyPreferences12LowCarbItem, IsInterestItemSelected = data.CustomerPreference.interestLowCarb, InterestAPIDataName = "interestLowCarb" },
                        new MyInterests { InterestName = this.MyPreferences13OrganicItem, IsInterestItemSelected = data.CustomerPreference.interestOrganic, InterestAPIDataName = "interestOrganic" },
                        new MyInterests { InterestName = this.MyPreferences14PetsItem, IsInterestItemSelected = data.CustomerPreference.interestPets, InterestAPIDataName = "interestPets" },
                        new MyInterests { InterestName = this.MyPreferences15RecipesItem, IsInterestItemSelected = data.CustomerPreference.interestRecipes, InterestAPIDataName = "interestRecipes" },
                        new MyInterests { InterestName = this.MyPreferences16SavingsItem, IsInterestItemSelected = data.CustomerPreference.interestSavings, InterestAPIDataName = "interestSavings" },
                        new MyInterests { InterestName = this.MyPreferences17VeganItem, IsInterestItemSelected = data.CustomerPreference.interestVegan, InterestAPIDataName = "interestVegan" },
                        new MyInterests { InterestName = this.MyPreferences18VegetarianItem, IsInterestItemSelected = data.CustomerPreference.interestVegetarian, InterestAPIDataName = "interestVegetarian" }
                    };
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex);
            }

            // Runs even when data is null or building the list failed, and then reuses whatever
            // myInterestsData held before, which is an empty list the first time.
            this.MyInterestItems = new ObservableCollection<MyInterests>(this.myInterestsData);
        }

        /// <summary>
        /// Fills WorkingHours with today's hours only, taken from the persisted WD_WorkingHours,
        /// for the store summary. SetData builds the full per-day breakdown for the details page.
        /// </summary>
        private void SetStoresWorkingHours()
        {
            if (ApplicationSettings.WD_WorkingHours != null)
            {
                string[] storeHours = ApplicationSettings.WD_WorkingHours.Split(',');
                string sundayHours;
                string monToFriHours;
                string satHours;
                string today = DateTime.Now.DayOfWeek.ToString();
                // Reset first, so repeated calls from UpdateStoreDetails do not pile text onto the
                // previous result.
                this.WorkingHours = string.Empty;

                if (storeHours.Length >= 1 && storeHours[0] != null)
                {
                    if (storeHours[0].Contains("MON - THU:"))
                    {
                        monToFriHours = storeHours[0].Replace("MON - THU:", string.Empty);

                        // In the MON - THU layout, Friday is outside this range: its hours stand
                        // in the next entry, after "FRI - SAT:" or "FRI:".
                        if (today != "Saturday" && today != "Sunday" && today != "Friday")
                        {
                            this.WorkingHours += monToFriHours;
                        }
                        else if (today == "Friday" && storeHours.Length >= 2)
                        {
                            // Example: "FRI - SAT: 7AM - 11PM" and "FRI: 7AM - 11PM" both reduce
                            // to " 7AM - 11PM".
                            this.WorkingHours += storeHours[1].Replace("FRI - SAT:", string.Empty).Replace("FRI:", string.Empty);
                        }
                    }
                    else
                    {
                        monToFriHours = storeHours[0].Replace("MON - FRI:", string.Empty);

                        if (today != "Saturday" && today != "Sunday")
                        {
                            this.WorkingHours += monToFriHours;
                        }
                    }
                }

                // The Saturday index is 2 in the MON - THU layout and 1 otherwise, matching
                // SetData.
                if (storeHours.Length >= (storeHours[0].Contains("MON - THU:") ? 3 : 2) && storeHours[1] != null)
                {
                    if (storeHours[0].Contains("MON - THU:"))
                    {
                        satHours = storeHours[2].Replace("SAT:", string.Empty);

                        if (today == "Saturday")
                        {
                            this.WorkingHours += satHours;
                        }
                    }
                    else
                    {
                        satHours = storeHours[1].Replace("SAT:", string.Empty);

                        if (today == "Saturday")
                        {
                            this.WorkingHours += satHours;
                        }
                    }
                }

                // On a Sunday with only two entries in the MON - FRI layout this test fails, so
                // WorkingHours stays empty.
                if (storeHours.Length >= (storeHours[0].Contains("MON - THU:") ? 4 : 3) && storeHours[2] != null)
                {
                    if (storeHours[0].Contains("MON - THU:"))
                    {
                        sundayHours = storeHours[3].Replace("SUN:", string.Empty);

                        if (today == "Sunday")
                        {
                            this.WorkingHours += sundayHours;
                        }
                    }
                    else
                    {
                        sundayHours = storeHours[2].Replace("SUN:", string.Empty);

                        if (today == "Sunday")
                        {
                            this.WorkingHours += sundayHours;
                        }
                    }
                }
            }
        }

        #region Commands

        /// <summary>
        /// Sends only the interests toggled since the last successful save. With nothing pending it
        /// just sets and clears the busy flag.
        /// </summary>
        public async Task ExecuteSaveMyInterestsCommand()
        {
            try
            {
                this.IsMyPreferenceBusy = true;
                if (this.selectedMyInterestsData != null && this.selectedMyInterestsData.Count() > 0)
                {
                    Dictionary<string, object> data = new Dictionary<string, object>();
                    data.Add("memberId", CustomerInfoHelper.Instance.GetCustomerMemberId());

                    string banner = string.Empty;
                    banner = "WD";
                    // The banner value sent is a fixed literal, not taken from ElveMex.
                    data.Add("banner", banner);

                    // Remove duplicates  
                    this.selectedMyInterestsData = this.selectedMyInterestsData.Distinct().ToList();
                    // Dictionary.Add throws on a repeated key, so the pending list is
                    // de-duplicated before each InterestAPIDataName is added once.
                    foreach (var item in this.selectedMyInterestsData)
                    {
                        // Example: toggling Vegan on yields memberId, banner and interestVegan set
                        // to true.
                        data.Add(item.InterestAPIDataName, item.IsInterestItemSelected);
                    }

                    AccountSettingsServices accountSettings = new AccountSettingsServices();
                    var response = await accountSettings.SaveCustomerPreferenceAsync(data);

                    // Pending changes are cleared only when the response carries a status.
                    // Otherwise they stay queued for the next save.
                    if (response != null && response.status != null)
                    {
                        this.selectedMyInterestsData.Clear();
                    }

                    FirebaseEventHelper.SendAnalytics(FirebaseEvent.ProfilePage_SaveMyInterests);
                }

                this.IsMyPreferenceBusy = false;
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex);
            }
        }

        /// <summary>
        /// Opens store selection as a modal unless a SelectStorePage is already on the modal stack.
        /// </summary>
        public async Task ExecuteChangeStoreCommand()
        {
            try
            {
                if (Application.Current.MainPage.Navigation.ModalStack.Any(p => p is SelectStorePage))
                {
                    return;
                }

                ApplicationSettings.IslocationservicePage = true;
                // Records that the store change started from preferences. ShowChangeMyStorePage
                // then lets a back press in preferences close this flow's panel state.
                HTTPStrings.ChangeStore = ChangeStoreFrom.MyPreferences;
                this.ShowChangeMyStorePage = true;
                FirebaseEventHelper.SendAnalytics(FirebaseEvent.profile_favoritelocationchange, "");
                await Application.Current.MainPage.Navigation.PushModalAsync(new SelectStorePage(true));
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, "Error in selecting store page", "Error in selecting store page.", string.Empty, "ExecuteChangeStoreCommand");
            }
        }

        /// <summary>
        /// Rebuilds a StoreRoot from the persisted store settings instead of fetching it, then
        /// hands it to SetData for parsing.
        /// </summary>
        public void ExecuteSeeStoreDetailsCommand()
        {
            this.SeeStoreDetailsPage = true;

            this.BannerTypeHeaderText = ElveMex.BannerTxt;
            // The header is the literal "My " followed by BannerText.
            this.HeaderLabel = "My " + this.BannerText;

            StoreRoot myStore = new StoreRoot
            {
                WeeklyAds = ApplicationSettings.FlyerID,
                Phone = ApplicationSettings.WD_StorePhone,
                Chain_ID = ApplicationSettings.UserChainID,
                StoreInformation = ApplicationSettings.WD_Description,
                Distance = ApplicationSettings.WD_Distance,
                StoreName = ApplicationSettings.WD_Name,
                StoreBannerTypDesc = ApplicationSettings.WD_StoreBannerDescription,
                WorkingHours = ApplicationSettings.WD_WorkingHours,
                PharmacyHours = ApplicationSettings.WD_PharmacyHours,
                ParentStore = ApplicationSettings.ParentStoreID,
                ChildPhone = ApplicationSettings.ChildPhone,
                StoreOpenDate = ApplicationSettings.WD_StoreOpenDate
            };

            // An empty ChildStore setting becomes 0, which SetData treats as having no linked
            // liquor store. Non-numeric text makes Convert.ToInt32 throw.
            if (!string.IsNullOrWhiteSpace(ApplicationSettings.ChildStore))
            {
                myStore.ChildStore = Convert.ToInt32(ApplicationSettings.ChildStore);
            }
            else
            {
                myStore.ChildStore = 0;
            }

            // The street address goes to AddressLine2 and the shopping-center line to
            // AddressLine1. ExecuteGetDirectionsCommand reads AddressLine2.
            Address address = new Address
            {
                Zipcode = ApplicationSettings.WD_Zip,
                AddressLine2 = ApplicationSettings.WD_Address,
                AddressLine1 = ApplicationSettings.WD_ShoppingCenterAddress,
                City = ApplicationSettings.WD_City,
                State = ApplicationSettings.WD_State
            };

            Pharmacy pharmacy = new Pharmacy
            {
                PharmacyPhone = ApplicationSettings.WD_PharmacyPhone,
                PharmacyHours = ApplicationSettings.WD_PharmacyHours
            };

            SELLEZO.Location location = new SELLEZO.Location
            {
                Latitude = ApplicationSettings.WD_Latitude,
                Longitude = ApplicationSettings.WD_Longitude,
                LocationTypeDescription = ApplicationSettings.WD_LoactionTypeDescription
            };

            myStore.Address = address;
            myStore.Pharmacy = pharmacy;
            myStore.Location = location;
            this.Store = myStore;
            // SetData is async void, so this message can go out before the liquor hours finish
            // loading.
            this.SetData();
            MessagingCenter.Send<string>("SeeStoreDetailsView", "SeeStoreDetailsView");
        }

        /// <summary>
        /// Toggles one interest in the pending list. Example: with Vegan false, one tap gives
        /// pending [Vegan], Vegan true and EnableSave true. A second tap gives pending [], Vegan
        /// false and EnableSave false.
        /// </summary>
        private void ExecuteSelectMyInterestCommandAsync(MyInterests message)
        {
            if (this.MyInterestItems != null && this.myInterestsData != null)
            {
                if (this.selectedMyInterestsData != null && this.selectedMyInterestsData.Count() > 0 && this.selectedMyInterestsData.Any(x => x.InterestName == message.InterestName))
                {
                    // Remove matches by reference. This works because the bound collection holds
                    // the same instances as myInterestsData.
                    this.selectedMyInterestsData.Remove(message);
                }
                else
                {
                    this.selectedMyInterestsData.Add(message);
                }

                // Flips the stored flag. Because message is that same object, its own
                // IsInterestItemSelected flips as well.
                this.myInterestsData.Where(X => X.InterestName == message.InterestName).FirstOrDefault().IsInterestItemSelected = !message.IsInterestItemSelected;

                this.MyInterestItems.Clear();
                // A new collection replaces the bound one, so the view shows the changed flag.
                this.MyInterestItems = new ObservableCollection<MyInterests>(this.myInterestsData);

                if (this.selectedMyInterestsData?.Any() == true)
                {
                    this.EnableSave = true;
                }
                else
                {
                    this.EnableSave = false;
                }

                this.NotifyPropertyChanged("EnableSave");
                this.NotifyPropertyChanged("MyInterestItems");
            }
        }

        /// <summary>
        /// Sets ShowPhoneNumberDialer, so a back press keeps store details open while the dialer
        /// popup shows. The PhoneNumberDialerBackButton message clears the flag.
        /// </summary>
        private async void ExecuteStoreNumberCallCommand()
        {
            this.ShowPhoneNumberDialer = true;
            FirebaseEventHelper.SendAnalytics(FirebaseEvent.SeeStoreDetails_StorePhNumberClicked);

            // The shared dialer alert flag is raised before the popup is pushed.
            HTTPStrings.PhoneNumberDeviceDialerAlert = true;
            await PopupNavigation.Instance.PushAsync(new PhoneNumberDeviceDialer(this.StorePhoneNumber));
        }

        /// <summary>
        /// Same flow as the store number, with the liquor phone and its own analytics event.
        /// </summary>
        private async void ExecuteLiquorNumberCallCommand()
        {
            this.ShowPhoneNumberDialer = true;
            FirebaseEventHelper.SendAnalytics(FirebaseEvent.SeeStoreDetails_LiquorPhNumberClicked);

            HTTPStrings.PhoneNumberDeviceDialerAlert = true;
            await PopupNavigation.Instance.PushAsync(new PhoneNumberDeviceDialer(this.LiquorPhoneNumber));
        }

        /// <summary>
        /// Same flow as the store number, with the pharmacy phone and its own analytics event.
        /// </summary>
        private async void ExecutePharmacyStoreNumberCallCommand()
        {
            this.ShowPhoneNumberDialer = true;
            FirebaseEventHelper.SendAnalytics(FirebaseEvent.SeeStoreDetails_PharmacyStorePhNumberClicked);

            HTTPStrings.PhoneNumberDeviceDialerAlert = true;
            await PopupNavigation.Instance.PushAsync(new PhoneNumberDeviceDialer(this.PharmacyStorePhoneNumber));
        }

        /// <summary>
        /// Reuses ShowPhoneNumberDialer for the directions popup, so back behaves as it does while
        /// the dialer is open.
        /// </summary>
        private async void ExecuteGetDirectionsCommand()
        {
            try
            {
                ApplicationSettings.IsLocationServicePageOpen = true;
                // Example: AddressLine2 "123 Main Street" and Zipcode 62701 give "123 Main Street,
                // 62701".
                string address = this.Store.Address.AddressLine2 + ", " + this.Store.Address.Zipcode;

                this.ShowPhoneNumberDialer = true;
                HTTPStrings.MapDirectionsNativeAlert = true;
                await PopupNavigation.Instance.PushAsync(new GetDirectionsNativeMapping(address));

                FirebaseEventHelper.SendAnalytics(FirebaseEvent.SeeStoreDetails_GetDirectionsButton);
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex);

                // On any failure the user sees a toast, and analytics is not sent.
                ConnectivityHelper.DisplayToast("Failed to get Map Directions. Please try again.");
            }
        }

        /// <summary>
        /// Dials JALVIRIO.PhoneNumber, not the selected store's number, and only when the device
        /// can place calls.
        /// </summary>
        private void ExecuteStorePhoneCallNowCommand()
        {
            try
            {
                IPhoneCallTask phoneDialer = CrossMessaging.Current.PhoneDialer;
                if (phoneDialer.CanMakePhoneCall)
                {
                    FirebaseEventHelper.SendAnalytics(FirebaseEvent.help_callnow, "");
                    phoneDialer.MakePhoneCall(JALVIRIO.PhoneNumber);
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex);
            }
        }

        #endregion

        #region Personal Info

        /// <summary>
        /// Refreshes the name, email and phone from the cached enrollment JSON. Null fields keep
        /// their earlier values, and an empty cache changes nothing.
        /// </summary>
        public void InitProfileInfo()
        {
            try
            {
                if (!string.IsNullOrEmpty(ApplicationSettings.EnrollmentCustomerInfo))
                {
                    // Ignoring nulls and unknown members lets JSON with extra or missing fields
                    // still deserialize.
                    var jsonSerializerSettings = new JsonSerializerSettings
                    {
                        NullValueHandling = NullValueHandling.Ignore,
                        MissingMemberHandling = MissingMemberHandling.Ignore
                    };
                    var customerInfo = JsonConvert.DeserializeObject<GetCustomerResponseV3>(ApplicationSettings.EnrollmentCustomerInfo, jsonSerializerSettings);

                    if (customerInfo != null && customerInfo.Customer != null)
                    {
                        if (customerInfo.Customer.FirstName != null)
                        {
                            this.FirstName = customerInfo.Customer.FirstName;
                        }

                        if (customerInfo.Customer.LastName != null)
                        {
                            this.LastName = customerInfo.Customer.LastName;
                        }

                        if (!string.IsNullOrEmpty(ApplicationSettings.UserMobilePhoneNumber))
                        {
                            // Example: "5551234567" becomes "555-123-4567". A non-numeric value
                            // throws, and the exception is logged before EmailId is set on this
                            // call.
                            this.PhoneNumber = string.Format("{0:###-###-####}", Convert.ToInt64(ApplicationSettings.UserMobilePhoneNumber));
                        }

                        if (customerInfo.Customer.EmailAddress != null)
                        {
                            this.EmailId = customerInfo.Customer.EmailAddress;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex);
            }
        }

        #endregion

        #region Commands for the List

        public List<string> StateList
        {
            get
            {
                return this._stateList;
            }
            set
            {
                this._stateList = value;
                NotifyPropertyChanged("StateList");
            }
        }

        public WalletPoints RewardPoints
        {
            get
            {
                return this._rewardPoints;
            }
            set
            {
                this.SetProperty(ref this._rewardPoints, value, "RewardPoints");
            }
        }

        public string HeaderLabel
        {
            get
            {
                return this._headerLabel;
            }
            set
            {
                this.SetProperty(ref this._headerLabel, value, "HeaderLabel");
            }
        }

        public string FirstName
        {
            get
            {
                return this._firstName;
            }
            set
            {
                this.SetProperty(ref this._firstName, value, "FirstName");
            }
        }

        public string LastName
        {
            get
            {
                return this._lastName;
            }
            set
            {
                this.SetProperty(ref this._lastName, value, "LastName");
            }
        }

        public string EmailId
        {
            get
            {
                return this._emailId;
            }
            set
            {
                this.SetProperty(ref this._emailId, value, "EmailId");
            }
        }

        public string PhoneNumber
        {
            get
            {
                return this._phoneNumber;
            }
            set
            {
                this.SetProperty(ref this._phoneNumber, value, "PhoneNumber");
            }
        }

        public ICommand OnTapSeeAllRecipes { get; set; }

        public string TotalPoints
        {
            get
            {
                return this._totalPoints;
            }
            set
            {
                this.SetProperty(ref this._totalPoints, value, "TotalPoints");
            }
        }

        public bool ShowBackButton
        {
            get
            {
                return this._showBackButton;
            }
            set
            {
                this._showBackButton = value;
                NotifyPropertyChanged("ShowBackButton");
            }
        }

        /// <summary>
        /// The setter raises no change notification. In this class the instance is assigned only in
        /// the constructor.
        /// </summary>
        public ChangePersonalInfoViewModel ChangePersonalInfoViewModelP
        {
            get
            {
                return this._changePersonalInfoViewModel;
            }
            set
            {
                this._changePersonalInfoViewModel = value;
            }
        }

        public ChangePasswordViewModel ChangePasswordViewModelP
        {
            get
            {
                return this._changePasswordViewModel;
            }
            set
            {
                this._changePasswordViewModel = value;
            }
        }

        public string WebViewTitle
        {
            get
            {
                return this._webViewTitle;
            }
            set
            {
                this.SetProperty(ref this._webViewTitle, value, "WebViewTitle");
            }
        }

        public bool IsProfileLegalView_Visible
        {
            get
            {
                return this._isProfileLegalView_Visible;
            }
            set
            {
                this._isProfileLegalView_Visible = value;
                NotifyPropertyChanged("IsProfileLegalView_Visible");
            }
        }

        public bool IsLegalWebViewVisible
        {
            get
            {
                return this._isLegalWebViewVisible;
            }
            set
            {
                this._isLegalWebViewVisible = value;
                NotifyPropertyChanged("IsLegalWebViewVisible");
            }
        }

        public string WebViewLink
        {
            get
            {
                return this._webViewLink;
            }
            set
            {
                this._webViewLink = value;
                NotifyPropertyChanged("WebViewLink");
            }
        }

        public string IsPushEnabled
        {
            get
            {
                return this._isPushEnabled;
            }
            set
            {
                this._isPushEnabled = value;
                NotifyPropertyChanged("IsPushEnabled");
            }
        }

        public bool ShowPushNotification
        {
            get
            {
                return this._showPushNotification;
            }
            set
            {
                this._showPushNotification = value;
                NotifyPropertyChanged("ShowPushNotification");
            }
        }

        public bool IsAppSettingsOpen
        {
            get
            {
                return this._isAppSettingsOpen;
            }
            set
            {
                this._isAppSettingsOpen = value;
                NotifyPropertyChanged("IsAppSettingsOpen");
            }
        }

        public bool ShowMyPreferences
        {
            get
            {
                return this._showMyPreferences;
            }
            set
            {
                this._showMyPreferences = value;
                NotifyPropertyChanged("ShowMyPreferences");
            }
        }

        /// <summary>
        /// Each localized string is looked up on every read, not cached.
        /// </summary>
        public string MyPreferences2ChangeMyStoreButton => TranslateExtension.ProvideValue("MyPreferences2ChangeMyStoreButton");

        public string MyPreferences6DairyFreeItem => TranslateExtension.ProvideValue("MyPreferences6DairyFreeItem");

        public string MyPreferences7GlutenFreeItem => TranslateExtension.ProvideValue("MyPreferences7GlutenFreeItem");

        public string MyPreferences8GrillingFreeItem => TranslateExtension.ProvideValue("MyPreferences8GrillingFreeItem");

        public string MyPreferences9GroceryDeliveryItem => TranslateExtension.ProvideValue("MyPreferences9GroceryDeliveryItem");

        public string MyPreferences10HappyHourItem => TranslateExtension.ProvideValue("MyPreferences10HappyHourItem");

        public string MyPreferences11KidsAndBabyItem => TranslateExtension.ProvideValue("MyPreferences11KidsAndBabyItem");

        public string MyPreferences12LowCarbItem => TranslateExtension.ProvideValue("MyPreferences12LowCarbItem");

        public string MyPreferences13OrganicItem => TranslateExtension.ProvideValue("MyPreferences13OrganicItem");

        public string MyPreferences14PetsItem => TranslateExtension.ProvideValue("MyPreferences14PetsItem");

        public string MyPreferences15RecipesItem => TranslateExtension.ProvideValue("MyPreferences15RecipesItem");

        public string MyPreferences16SavingsItem => TranslateExtension.ProvideValue("MyPreferences16SavingsItem");

        public string MyPreferences17VeganItem => TranslateExtension.ProvideValue("MyPreferences17VeganItem");

        public string MyPreferences18VegetarianItem => TranslateExtension.ProvideValue("MyPreferences18VegetarianItem");

        public bool ShowMyProfile
        {
            get
            {
                return this._showMyProfile;
            }
            set
            {
                this._showMyProfile = value;
                NotifyPropertyChanged("ShowMyProfile");
            }
        }

        public bool ShowPersonalInfo
        {
            get
            {
                return this._showPersonalInfo;
            }
            set
            {
                this._showPersonalInfo = value;
                NotifyPropertyChanged("ShowPersonalInfo");
            }
        }

        public bool ShowPasswordChange
        {
            get
            {
                return this._showPasswordChange;
            }
            set
            {
                this._showPasswordChange = value;
                NotifyPropertyChanged("ShowPasswordChange");
            }
        }

        public bool IsPharmacyVisible
        {
            get
            {
                return this._isPharmacyVisible;
            }
            set
            {
                this._isPharmacyVisible = value;
                NotifyPropertyChanged("IsPharmacyVisible");
            }
        }

        public bool IsPharmacyClicked
        {
            get
            {
                return this._isPharmacyClicked;
            }
            set
            {
                this._isPharmacyClicked = value;
                NotifyPropertyChanged("IsPharmacyClicked");
            }
        }

        public string MyPreferences1My => TranslateExtension.ProvideValue("MyPreferences1My");

        public string SeeStoreDetailsPageHeader
        {
            get
            {
                return this._seeStoreDetailsPageHeader;
            }
            set
            {
                this.SetProperty(ref this._seeStoreDetailsPageHeader, value, "SeeStoreDetailsPageHeader");
            }
        }

        public bool SeeStoreDetailsPage
        {
            get
            {
                return this._seeStoreDetailsPage;
            }
            set
            {
                this._seeStoreDetailsPage = value;
                NotifyPropertyChanged("SeeStoreDetailsPage");
            }
        }

        public string ChangeMyStoreButtonText
        {
            get
            {
                return this._changeMyStoreButtonText;
            }
            set
            {
                this.SetProperty(ref this._changeMyStoreButtonText, value, "ChangeMyStoreButtonText");
            }
        }

        public string NoStoreTextMessage
        {
            get
            {
                return this._noStoreTextMessage;
            }
            set
            {
                this.SetProperty(ref this._noStoreTextMessage, value, "NoStoreTextMessage");
            }
        }

        public bool IsSeeStoreDetailsButtonVisible
        {
            get
            {
                return this._isSeeStoreDetailsButtonVisible;
            }
            set
            {
                this.SetProperty(ref this._isSeeStoreDetailsButtonVisible, value, "IsSeeStoreDetailsButtonVisible");
            }
        }

        public bool ShowPhoneNumberDialer
        {
            get
            {
                return this._showPhoneNumberDialer;
            }
            set
            {
                this._showPhoneNumberDialer = value;
                NotifyPropertyChanged("ShowPhoneNumberDialer");
            }
        }

        public bool ShowChangeMyStorePage
        {
            get
            {
                return this._showChangeMyStorePage;
            }
            set
            {
                this._showChangeMyStorePage = value;
                NotifyPropertyChanged("ShowChangeMyStorePage");
            }
        }

        public string banner => ElveMex.BannerName;

        public string BannerTypeHeaderText
        {
            get
            {
                return this._bannerTypeHeaderText;
            }
            set
            {
                this._bannerTypeHeaderText = value;
                NotifyPropertyChanged("BannerTypeHeaderText");
            }
        }

        public bool IsPharmacyHoursVisible
        {
            get
            {
                return this._isPharmacyHoursVisible;
            }
            set
            {
                this._isPharmacyHoursVisible = value;
                NotifyPropertyChanged("IsPharmacyHoursVisible");
            }
        }

        public string PharmacyStorePhoneNumber
        {
            get
            {
                return this._pharmacyStorePhoneNumber;
            }
            set
            {
                this.SetProperty(ref this._pharmacyStorePhoneNumber, value, "PharmacyStorePhoneNumber");
            }
        }

        public string MondayToFridayPharmacyStoreWorkingHours
        {
            get
            {
                return this._mondayToFridayPharmacyStoreWorkingHours;
            }
            set
            {
                this.SetProperty(ref this._mondayToFridayPharmacyStoreWorkingHours, value, "MondayToFridayPharmacyStoreWorkingHours");
            }
        }

        /// <summary>
        /// Holds the pharmacy hours text. MondayToFridayPharmacyStoreWorkingHours holds the
        /// matching day-range label.
        /// </summary>
        public string MonToFridayPharmacyWorkHours
        {
            get
            {
                return this._monToFridayPharmacyWorkHours;
            }
            set
            {
                this._monToFridayPharmacyWorkHours = value;
                NotifyPropertyChanged("MonToFridayPharmacyWorkHours");
            }
        }

        public string SaturdayPharmacyStoreWorkingHours
        {
            get
            {
                return this._saturdayPharmacyStoreWorkingHours;
            }
            set
            {
                this._saturdayPharmacyStoreWorkingHours = value;
                NotifyPropertyChanged("SaturdayPharmacyStoreWorkingHours");
            }
        }

        public string SundayPharmacyStoreWorkingHours
        {
            get
            {
                return this._sundayPharmacyStoreWorkingHours;
            }
            set
            {
                this._sundayPharmacyStoreWorkingHours = value;
                NotifyPropertyChanged("SundayPharmacyStoreWorkingHours");
            }
        }

        public bool IsLiquorHoursVisible
        {
            get
            {
                return this._isLiquorHoursVisible;
            }
            set
            {
                this._isLiquorHoursVisible = value;
                NotifyPropertyChanged("IsLiquorHoursVisible");
            }
        }

        public string LocationTypeDescription
        {
            get
            {
                return this._locationTypeDescription;
            }
            set
            {
                this.SetProperty(ref this._locationTypeDescription, value, "LocationTypeDescription");
            }
        }

        /// <summary>
        /// The today line built in SetData: the localized prefix plus today's store hours and then
        /// liquor hours.
        /// </summary>
        public string StoreOpensToday
        {
            get
            {
                return this._storeOpenstoday;
            }
            set
            {
                this.SetProperty(ref this._storeOpenstoday, value, "StoreOpensToday");
            }
        }

        public string StorePhoneNumber
        {
            get
            {
                return this._storePhoneNumber;
            }
            set
            {
                this.SetProperty(ref this._storePhoneNumber, value, "StorePhoneNumber");
            }
        }

        public bool IsStoreHoursVisible
        {
            get
            {
                return this._isStoreHoursVisible;
            }
            set
            {
                this._isStoreHoursVisible = value;
                NotifyPropertyChanged("IsStoreHoursVisible");
            }
        }

        /// <summary>
        /// Day-range label, Mon-Fri or Mon-Thu. The hours themselves are in
        /// MonToFridayStoreWorkHours.
        /// </summary>
        public string MondayToFridayStoreWorkingHours
        {
            get
            {
                return this._mondayToFridayStoreWorkingHours;
            }
            set
            {
                this.SetProperty(ref this._mondayToFridayStoreWorkingHours, value, "MondayToFridayStoreWorkingHours");
            }
        }

        public string FridayToSaturdayStoreWorkingHours
        {
            get
            {
                return this._fridayToSaturdayStoreWorkingHours;
            }
            set
            {
                this.SetProperty(ref this._fridayToSaturdayStoreWorkingHours, value, "FridayToSaturdayStoreWorkingHours");
            }
        }

        public string MonToFridayStoreWorkHours
        {
            get
            {
                return this._monToFridayStoreWorkHours;
            }
            set
            {
                this.SetProperty(ref this._monToFridayStoreWorkHours, value, "MonToFridayStoreWorkHours");
            }
        }

        public string SaturdayStoreWorkingHours
        {
            get
            {
                return this._saturdayStoreWorkingHours;
            }
            set
            {
                this.SetProperty(ref this._saturdayStoreWorkingHours, value, "SaturdayStoreWorkingHours");
            }
        }

        public string SundayStoreWorkingHours
        {
            get
            {
                return this._sundayStoreWorkingHours;
            }
            set
            {
                this.SetProperty(ref this._sundayStoreWorkingHours, value, "SundayStoreWorkingHours");
            }
        }

        public string MondayToFridayLiquorStoreWorkingHours
        {
            get
            {
                return this._mondayToFridayLiquorStoreWorkingHours;
            }
            set
            {
                this.SetProperty(ref this._mondayToFridayLiquorStoreWorkingHours, value, "MondayToFridayLiquorStoreWorkingHours");
            }
        }

        /// <summary>
        /// Backed by _mondayToFridayLiquorWorkingHours. Its day-range label is in
        /// MondayToFridayLiquorStoreWorkingHours.
        /// </summary>
        public string MonToFridayLiquorStoreWorkHours
        {
            get
            {
                return this._mondayToFridayLiquorWorkingHours;
            }
            set
            {
                this.SetProperty(ref this._mondayToFridayLiquorWorkingHours, value, "MonToFridayLiquorStoreWorkHours");
            }
        }

        public string FridayToSaturdayLiquorStoreWorkingHours
        {
            get
            {
                return this._fridayToSaturdayLiquorStoreWorkingHours;
            }
            set
            {
                this.SetProperty(ref this._fridayToSaturdayLiquorStoreWorkingHours, value, "FridayToSaturdayLiquorStoreWorkingHours");
            }
        }

        public string SaturdayLiquorStoreWorkingHours
        {
            get
            {
                return this._saturdayLiquorStoreWorkingHours;
            }
            set
            {
                this.SetProperty(ref this._saturdayLiquorStoreWorkingHours, value, "SaturdayLiquorStoreWorkingHours");
            }
        }

        public string SundayLiquorStoreWorkingHours
        {
            get
            {
                return this._sundayLiquorStoreWorkingHours;
            }
            set
            {
                this.SetProperty(ref this._sundayLiquorStoreWorkingHours, value, "SundayLiquorStoreWorkingHours");
            }
        }

        public string LiquorPhoneNumber
        {
            get
            {
                return this._liquorPhoneNumber;
            }
            set
            {
                this.SetProperty(ref this._liquorPhoneNumber, value, "LiquorPhoneNumber");
            }
        }

        public bool IsMyPreferenceBusy
        {
            get
            {
                return this._isMyPreferenceBusy;
            }
            set
            {
                this._isMyPreferenceBusy = value;
                NotifyPropertyChanged("IsMyPreferenceBusy");
            }
        }

        public bool EnableSave
        {
            get
            {
                return this._enableSave;
            }
            set
            {
                this._enableSave = value;
                NotifyPropertyChanged("EnableSave");
            }
        }

        public string Address
        {
            get
            {
                return this._address;
            }
            set
            {
                this.SetProperty(ref this._address, value, "Address");
            }
        }

        public string StoreId
        {
            get
            {
                return this._storeid;
            }
            set
            {
                this.SetProperty(ref this._storeid, value, "StoreId");
            }
        }

        public string StreetAddress1
        {
            get
            {
                return this._streetAddress1;
            }
            set
            {
                this.SetProperty(ref this._streetAddress1, value, "StreetAddress1");
            }
        }

        public string City
        {
            get
            {
                return this._city;
            }
            set
            {
                this.SetProperty(ref this._city, value, "City");
            }
        }

        /// <summary>
        /// Today's hours for the summary card, built by SetStoresWorkingHours.
        /// </summary>
        public string WorkingHours
        {
            get
            {
                return this._workingHours;
            }
            set
            {
                this.SetProperty(ref this._workingHours, value, "WorkingHours");
            }
        }

        public string ChangeStore
        {
            get
            {
                return this._changeStore;
            }
            set
            {
                this.SetProperty(ref this._changeStore, value, "ChangeStore");
            }
        }

        /// <summary>
        /// Assigned by ExecuteSeeStoreDetailsCommand before SetData runs. SetData and
        /// ExecuteGetDirectionsCommand dereference it and its Address, Location and Pharmacy
        /// without null checks.
        /// </summary>
        public StoreRoot Store
        {
            get
            {
                return this._store;
            }

            set
            {
                this.SetProperty(ref this._store, value, "Store");
            }
        }

        /// <summary>
        /// Example: "MON - FRI: 7AM - 10PM,SAT: 8AM - 9PM" returns the two entries on separate
        /// lines. A null Store or empty hours give an empty string.
        /// </summary>
        public string StoreHours
        {
            get
            {
                if (this.Store != null)
                {
                    if (!string.IsNullOrEmpty(this.Store.WorkingHours))
                    {
                        return this.Store.WorkingHours.Replace(",", Environment.NewLine);
                    }

                    return string.Empty;
                }

                return string.Empty;
            }
        }

        public ICommand PointsHistoryCommand { get; private set; }

        public ICommand ProfilePageCommand { get; private set; }

        public ICommand BackCommand { get; private set; }

        public ICommand StorePhoneCallNowCommand { get; private set; }

        public ICommand SaveButtonClick { get; private set; }

        public ICommand ChangeStoreCommand { get; private set; }

        public ICommand GetDirectionsCommand { get; private set; }

        public ICommand PharmacyStoreNumberCallCommand { get; private set; }

        public ICommand StoreNumberCallCommand { get; private set; }

        public ICommand LiquorNumberCallCommand { get; private set; }

        public ICommand SaveMyInterestsCommand { get; private set; }

        public ICommand SeeStoreDetailsCommand { get; private set; }

        public ICommand SelectMyInterestCommand { get; private set; }

        /// <summary>
        /// Full interest list built by InitData and updated by taps. The bound MyInterestItems is
        /// rebuilt from it.
        /// </summary>
        private List<MyInterests> myInterestsData = new List<MyInterests>();

        /// <summary>
        /// Interests toggled since the last successful save. ExecuteSaveMyInterestsCommand sends
        /// them and clears the list once the service answers with a status.
        /// </summary>
        private List<MyInterests> selectedMyInterestsData = new List<MyInterests>();

        bool _IsRefreshing;
        public bool IsRefreshing
        {
            get
            {
                return _IsRefreshing;
            }
            set
            {
                SetProperty(ref _IsRefreshing, value);
            }
        }

        bool _isAnimation;

        public bool IsAnimation
        {
            get
            {
                return _isAnimation;
            }
            set
            {
                SetProperty(ref _isAnimation, value);
            }
        }

        /// <summary>
        /// Each read creates a new Command wrapping RefreshProfilePageData.
        /// </summary>
        public ICommand RefreshCommand
        {
            get
            {
                return new Command(async () =>
                {
                    await this.RefreshProfilePageData();
                });
            }
        }


        /// <summary>
        /// Reloads the push state, profile info, wallet points from the API and preferences, with
        /// the main page disabled meanwhile.
        /// </summary>
        private async Task RefreshProfilePageData()
        {
            if (!this.isProfileLoaded)
            {
                return;
            }

            try
            {
                // IsRefreshing goes false at once and IsAnimation carries the busy indicator for
                // the rest of the refresh.
                IsRefreshing = false;
                IsAnimation = true;

                if (Application.Current.MainPage != null)
                {
                    // Disabling the main page blocks taps while the data reloads.
                    Application.Current.MainPage.IsEnabled = false;
                }

                this.CheckPushEnabled();
                this.InitProfileInfo();
                await this.InitWalletPoints(true).ConfigureAwait(true);
                // InitData is not awaited, so preferences may still be loading when the delay
                // ends.
                this.InitData();
                // Keeps the refresh animation visible for at least one second.
                await Task.Delay(1000);
                this.RemoveRefreshViewOnBack();
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex);
            }
            finally
            {
                // The finally call re-enables the page and stops the animation even after an
                // exception. On success it runs a second time, which only sets the same fixed
                // values again.
                this.RemoveRefreshViewOnBack();
            }
        }

        /// <summary>
        /// Re-enables the main page and clears both refresh flags. Calling it more than once has
        /// the same result as calling it once.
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

        /// <summary>
        /// IsBusy blocks a second tap while recipe data loads. The page is pushed only after its
        /// data fetch finishes, and IsBusy is reset on success and on failure.
        /// </summary>
        async void OnTapSeeAllRecipesClicked()
        {
            try
            {
                if (IsBusy)
                {
                    return;
                }

                IsBusy = true;

                var recipeMainPage = new SELLEZO.Views.Recipes.MainPage();

                await recipeMainPage.FetchRecipeMainPageAPIData();

                await PopupNavigation.Instance.PushAsync(recipeMainPage);

                IsBusy = false;
            }
            catch (Exception ex)
            {
                IsBusy = false;
                ErrorHelper.ReportError(ex, additionalInfo: nameof(OnTapSeeAllRecipesClicked));
            }
        }

        #endregion
    }
}
