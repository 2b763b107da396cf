/*
 * Hosts the app's five tab pages and routes navigation requests, back presses and shared wallet
 * and booster state between their view models. Each tab is a NavigationPage, and a tab's view
 * model is read by casting the BindingContext of that tab's top page, looked up by index, so the
 * index fields must match the tab order declared in XAML. The constructor marks the user as
 * enrolled, sets the tab icons and push registration, and subscribes to MessagingCenter messages
 * that switch tabs and run view model commands. Changing the current tab runs
 * OnCurrentPageChanged, which refreshes icons, closes help and inbox overlays and presents the new
 * tab through PresentPage. Presenting Home fetches booster offers (MBOs) and pushes them, along
 * with wallet points, to the wallet sheets of the Home, Savings, Rewards and list tabs, and
 * IsUnreadInbox is kept here and copied to whichever tab view model is presented.
 */
using System;
using System.Linq;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SELLEZO.Localization;
using SELLEZO.Controls;
using static SELLEZO.Constants.Themes;
using SELLEZO.ViewModels;
using SELLEZO.Helpers;
using SELLEZO.Settings;
using SELLEZO.ViewModels.SmartShoppingList;
using SELLEZO.ViewModels.Home;
using SELLEZO.ViewModels.Profile;
using SELLEZO.Services;
using SELLEZO.ViewModels.Rewards;
using SELLEZO.Models.Rewards;
using SELLEZO.Models.MVVMModels;
using SELLEZO.Constants;
using System.Threading.Tasks;

using SELLEZO.Data;
using Plugin.XamJam.Screen;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using SELLEZO.Models.EagleEye;
using AndroidSpecific = Xamarin.Forms.PlatformConfiguration.AndroidSpecific;

namespace SELLEZO.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainPage : ExtendedTabbedPage
    {
        /// <summary>
        /// Last set of booster offers assigned by GetAllMbo, InitMBOs or UpdateMBOs; after
        /// GetAllMbo it holds only unexpired offers, in sorted order.
        /// </summary>
        public RewardsOffers Rewards { get; set; }

        /// <summary>
        /// Positions of the tabs in Children, used with a NavigationPage cast wherever a tab's view
        /// model is needed. WalletTabIndex and RewardsTabIndex are both 2, so both name the same
        /// child, and ProfileTabIndex 4 is the last of five tabs.
        /// </summary>
        public int HomeTabIndex = 0;
        public int SavingsTabIndex = 1;
        public int WalletTabIndex = 2;
        public int RewardsTabIndex = 2;
        public int SSLTabIndex = 3;
        public int ProfileTabIndex = 4;
        /// <summary>
        /// Unread inbox flag computed by SetAwarenessDotAsync; PresentPage copies it to each tab's
        /// view model as that tab is presented, so tabs not yet shown pick up the latest value
        /// later.
        /// </summary>
        public bool IsUnreadInbox = false;

        /// <summary>
        /// IsFromWhichPage only changes behaviour for "ChangePassword" and "ChangePIN", both of
        /// which open the Profile tab; null, empty or any other value leaves the first tab
        /// selected.
        /// </summary>
        public MainPage(string IsFromWhichPage = null)
        {
            InitializeComponent();
            // The first tab became current while InitializeComponent added it; it is presented
            // now that every tab exists.
            PresentPage(this.CurrentPage.Title);

            ApplicationSettings.SetStatusBar(StatusBarStyle.Dark, Color.FromHex(ElveMex.ThemeColor));

            // Both flags are set here, before SaveAppUpdateLoginSettings runs at the end of the
            // constructor, so a first stored settings row records them as true.
            ApplicationSettings.IsSMSVerificationCodeValidated = true;
            ApplicationSettings.IsUserSetPasswordPIN = true;

			CustomerInfoHelper.Instance.SetCustomerToBeFullyEnrolledUser();

            // These calls prepare the tutorial state that the checks just below and in SetIcon
            // read. The bubble or dot icon variants mark tabs that still have a tutorial or banner
            // to show.
            AppInfoHelper.Instance.SetSSLSearchTooltipVisibility();
            AppInfoHelper.Instance.SetTutorialEnabled();
            if (AppInfoHelper.Instance.ShowSSLTutorial())
            {
                SmartShoppingListTab.IconImageSource = "listiconwithdot.png";
            }
            if (AppInfoHelper.Instance.ShowRewardsTutorial() || AppInfoHelper.Instance.ShowRewardsActivateBoosterBanner())
            {
                RewardsPageTab.IconImageSource = "Rewardstabinactivebubble.png";
            }
            if (AppInfoHelper.Instance.ShowSavingsTutorial())
            {
                SavingsTab.IconImageSource = "savingsinactivebubble.png";
            }

            // Updates the platform push registration with the customer's member id and CRC number
            // and turns notifications on; Get returns the implementation registered with
            // DependencyService.
            var rm = DependencyService.Get<IRegisterMobilePush>();
            rm.UpdateSubscriberKey(CustomerInfoHelper.Instance.GetCustomerMemberId());
            rm.UpdateCRCID(CustomerInfoHelper.Instance.GetCustomerCRCNumber());
            rm.UpdateNotificationOption(true);
            // Started without being awaited, so construction continues while the native and
            // database unread counts load, and the result is written to whichever tab is current
            // when it finishes.
            SetAwarenessDotAsync().ConfigureAwait(false);

            // These Android-specific settings stop swiping between tabs and place the tab bar at
            // the bottom; they have no effect on other platforms.
            AndroidSpecific.TabbedPage.SetIsSwipePagingEnabled(this, false);
            AndroidSpecific.TabbedPage.SetToolbarPlacement(this, AndroidSpecific.ToolbarPlacement.Bottom);

            // Each subscription is preceded by an Unsubscribe for the same message and sender
            // type, so this page holds one handler per message. MessagingCenter matches on the
            // message name and the sender type argument, so a message reaches a handler only when
            // it is sent with exactly that sender type. This handler re-reads the booster banner
            // flag and switches the Rewards icon between the bubble and plain inactive images.
            MessagingCenter.Unsubscribe<RewardsPageViewModel>(this, "Rewards_ShowActivateBoosterEnabled");
            MessagingCenter.Subscribe<RewardsPageViewModel>(this, "Rewards_ShowActivateBoosterEnabled", (obj) =>
            {
                if (AppInfoHelper.Instance.ShowRewardsActivateBoosterBanner())
                {
                    RewardsPageTab.IconImageSource = "Rewardstabinactivebubble.png";
                }
                else
                {
                    RewardsPageTab.IconImageSource = "Rewardstabinactive.png";
                }
            });

            MessagingCenter.Unsubscribe<BaseViewModel>(this, "View_Rewards_MBO");
            // Assigning CurrentPage runs OnCurrentPageChanged synchronously, which updates the
            // icons and presents the Rewards tab before the next line runs.
            MessagingCenter.Subscribe<BaseViewModel>(this, "View_Rewards_MBO", (BaseViewModel sender) =>
            {
                this.CurrentPage = this.Children[RewardsTabIndex];
                var npvm = ((NavigationPage)this.CurrentPage).CurrentPage.BindingContext as RewardsPageViewModel;
            });


            MessagingCenter.Unsubscribe<BaseViewModel>(this, "View_ListTab");
            // Opens the list tab and its list detail with the store detail shown, through
            // GotoShoppingList.
            MessagingCenter.Subscribe<BaseViewModel>(this, "View_ListTab", async (BaseViewModel sender) =>
            {
                await GotoShoppingList(true);
            });

            MessagingCenter.Unsubscribe<BaseViewModel>(this, "View_Coupons_Any");
            MessagingCenter.Subscribe<BaseViewModel>(this, "View_Coupons_Any", (BaseViewModel sender) =>
            {
                this.CurrentPage = this.Children[SavingsTabIndex];
            });

            MessagingCenter.Unsubscribe<BaseViewModel>(this, "View_Profile_Help");
            // Opens the Profile tab and runs its help command. The cast throws
            // InvalidCastException if the top page of the Profile navigation stack is bound to
            // something other than ProfilePageViewModel.
            MessagingCenter.Subscribe<BaseViewModel>(this, "View_Profile_Help", (BaseViewModel sender) =>
            {
                this.CurrentPage = this.Children[ProfileTabIndex];
                var npvm = (ProfilePageViewModel)((NavigationPage)this.CurrentPage).CurrentPage.BindingContext;
                npvm.ExecuteProfilePageCommand("HelpCommand").ConfigureAwait(true);
            });

            MessagingCenter.Unsubscribe<BaseViewModel>(this, "ExecutePersonalInfo");
            // Opens the Profile tab and reloads the profile information on its view model.
            MessagingCenter.Subscribe<BaseViewModel>(this, "ExecutePersonalInfo", (BaseViewModel sender) =>
            {
                this.CurrentPage = this.Children[ProfileTabIndex];
                var npvm = (ProfilePageViewModel)((NavigationPage)this.CurrentPage).CurrentPage.BindingContext;
                npvm.InitProfileInfo();
            });

            MessagingCenter.Unsubscribe<string>(this, "View_SavingsTab");
            MessagingCenter.Subscribe<string>(this, "View_SavingsTab", (sender) =>
            {
                this.CurrentPage = this.Children[SavingsTabIndex];
            });

            MessagingCenter.Unsubscribe<string>(this, "View_SSLTabList");
            // Opens the list tab and runs its command that goes to the list detail.
            MessagingCenter.Subscribe<string>(this, "View_SSLTabList", (sender) =>
            {
                this.CurrentPage = this.Children[SSLTabIndex];
                var npvm = (SSLListOrganizerViewModel)((NavigationPage)this.CurrentPage).CurrentPage.BindingContext;
                npvm.GoToListDetailCommand.Execute(null);
            });

            MessagingCenter.Unsubscribe<string>(this, "View_ProfileTab");
            MessagingCenter.Subscribe<string>(this, "View_ProfileTab", (sender) =>
            {
                this.CurrentPage = this.Children[ProfileTabIndex];
            });
            MessagingCenter.Unsubscribe<string>(this, "View_SSLTab");
            MessagingCenter.Subscribe<string>(this, "View_SSLTab", (sender) =>
            {
                this.CurrentPage = this.Children[SSLTabIndex];
            });

            MessagingCenter.Unsubscribe<BaseViewModel, string>(this, "View_Store_Directions");
            // Opens Profile and awaits the preferences command first. Only after that does it
            // store the message as the source of the store details request and show the store
            // details, so the preferences view is already open underneath them.
            MessagingCenter.Subscribe<BaseViewModel, string>(this, "View_Store_Directions", async (sender, message) =>
            {
                this.CurrentPage = this.Children[ProfileTabIndex];
                var npvm = (ProfilePageViewModel)((NavigationPage)this.CurrentPage).CurrentPage.BindingContext;
                await npvm.ExecuteProfilePageCommand("preferencesCommand");
                npvm.storeDetailsFrom = message;
                npvm.ExecuteSeeStoreDetailsCommand();
            });

            MessagingCenter.Unsubscribe<BaseViewModel, bool>(this, "View_HomeTab");
            // With hideStore true the handler switches to Home with store details closed. With
            // false it closes them and then runs StoreDetailsCommand, so the store details open
            // fresh.
            MessagingCenter.Subscribe<BaseViewModel, bool>(this, "View_HomeTab", (sender, hideStore) =>
            {
                this.CurrentPage = this.Children[HomeTabIndex];
                var homepageVM = (HomePageViewModel)((NavigationPage)this.Children[HomeTabIndex]).CurrentPage.BindingContext;
                homepageVM.ShowStoreDetails = false;
                if (!hideStore)
                {
                    homepageVM.StoreDetailsCommand.Execute(null);
                }
            });

            MessagingCenter.Unsubscribe<RewardsHelper, string>(this, "View_WeeklyAds");
            // The RewardsHelper variant with a string records where the weekly ad was requested
            // from and shows the weekly ad view on Savings. The similarly named ViewWeeklyAds
            // below, sent by a BaseViewModel, sets no source and also shows store details.
            MessagingCenter.Subscribe<RewardsHelper, string>(this, "View_WeeklyAds", (sender, message) =>
            {
                this.CurrentPage = this.Children[SavingsTabIndex];
                var context1 = (SavingsPageViewModel)((NavigationPage)this.CurrentPage).CurrentPage.BindingContext;
                context1.WeeklyAdFrom = message;
                context1.IsWeeklyAdView_Visible = true;
            });

            MessagingCenter.Unsubscribe<BaseViewModel>(this, "ViewWeeklyAds");
            MessagingCenter.Subscribe<BaseViewModel>(this, "ViewWeeklyAds", (sender) =>
            {
                this.CurrentPage = this.Children[SavingsTabIndex];
                var context1 = (SavingsPageViewModel)((NavigationPage)this.CurrentPage).CurrentPage.BindingContext;
                context1.IsWeeklyAdView_Visible = true;
                context1.ShowStoreDetails = true;
            });

            MessagingCenter.Unsubscribe<PromoBanner, string>(this, "ViewCoupons_Main");
            // ViewCoupons_Main has two separate subscriptions, one per sender type (PromoBanner
            // here, RewardsHelper below), and each handles it differently. This one switches to
            // Savings and then forwards the argument as ViewCoupons_Savings with this page as
            // sender, so only a subscriber typed on MainPage receives it, and it does so with the
            // Savings tab already current.
            MessagingCenter.Subscribe<PromoBanner, string>(this, "ViewCoupons_Main", (sender, arg) =>
            {
                this.CurrentPage = this.Children[SavingsTabIndex];
                MessagingCenter.Send(this, "ViewCoupons_Savings", arg);
            });

            MessagingCenter.Unsubscribe<RewardsHelper, string>(this, "ViewCoupons_Main");
            // The RewardsHelper variant runs ViewAllCouponsCommand on the Savings view model
            // directly, passing the argument.
            MessagingCenter.Subscribe<RewardsHelper, string>(this, "ViewCoupons_Main", (sender, arg) =>
            {
                this.CurrentPage = this.Children[SavingsTabIndex];
                var context1 = (SavingsPageViewModel)((NavigationPage)this.CurrentPage).CurrentPage.BindingContext;
                context1.ViewAllCouponsCommand.Execute(arg);
            });

            MessagingCenter.Unsubscribe<string>(this, "NewInboxReceived");
            // Recomputes the unread inbox flag each time a new inbox message arrives.
            MessagingCenter.Subscribe<string>(this, "NewInboxReceived", async (sender) =>
            {
                await SetAwarenessDotAsync();
            });
            MessagingCenter.Unsubscribe<RewardsHelper, string>(this, "View_Page_Main");
            // Routes a named destination to a tab and, in most cases, to a command on that tab's
            // view model; unknown names do nothing.
            MessagingCenter.Subscribe<RewardsHelper, string>(this, "View_Page_Main", (sender, view) =>
            {
                switch (view)
                {
                    // Switches to Home and opens the clipped savings popup, built from the Home
                    // wallet sheet, with animation.
                    case "View_ClippedSavings":
                        {
                            CurrentPage = Children[HomeTabIndex];
                            var vm = (HomePageViewModel)((NavigationPage)CurrentPage).CurrentPage.BindingContext;
                            PopupNavigation.Instance.PushAsync(new Views.Shared.MyClippedSavingPopUpView(vm.WalletSheet), true);
                        }
                        break;
                    case "View_PasswordChange":
                        CurrentPage = Children[ProfileTabIndex];
                        var npvmPC = (ProfilePageViewModel)((NavigationPage)CurrentPage).CurrentPage.BindingContext;
                        npvmPC.ProfilePageCommand.Execute("EditPasswordCommand");
                        break;
                    case "View_PointsHistory":
                        CurrentPage = Children[ProfileTabIndex];
                        var npvmRH = (ProfilePageViewModel)((NavigationPage)CurrentPage).CurrentPage.BindingContext;
                        npvmRH.PointsHistoryCommand.Execute(null);
                        break;
                    // For the ForYou and Fuel cases the tab is switched first and then a follow-up
                    // message is sent with this page as sender, for the target page to act on.
                    case "View_ForYou_Main":
                        CurrentPage = Children[SavingsTabIndex];
                        MessagingCenter.Send(this, "View_ForYou");
                        break;
                    case "View_Fuel_Main":
                        this.CurrentPage = this.Children[RewardsTabIndex];
                        MessagingCenter.Send(this, "View_Fuel");
                        break;
                    case "View_WeeklyAd_Main":
                        CurrentPage = Children[SavingsTabIndex];
                        var context = (SavingsPageViewModel)((NavigationPage)CurrentPage).CurrentPage.BindingContext;
                        context.GetWeeklyAdsCommand.Execute(null);
                        break;
                    // Only switches to the Rewards tab; no command is run.
                    case "View_MysteryBonus_Main":
                        CurrentPage = Children[RewardsTabIndex];
                        break;
                    // Repeats the list-tab presentation done in PresentPage. Here the timer
                    // callback reads ShowSSLTutorial again after the one-second delay, so the
                    // tutorial is shown only if it is still pending at that moment. ViewEnabled
                    // stays false until the callback runs.
                    case "ViewShoppingList_Main":
                        {
                            CurrentPage = Children[SSLTabIndex];
                            var lvm = (SSLListOrganizerViewModel)((NavigationPage)Children[SSLTabIndex]).CurrentPage.BindingContext;
                            if (lvm != null)
                            {
                                lvm.OnAppearing();
                                lvm.GetAllClippedCoupons().ConfigureAwait(false);

                                if (AppInfoHelper.Instance.ShowSSLTutorial())
                                {
                                    lvm.ViewEnabled = false;
                                    // Device.StartTimer runs the callback on the UI thread after
                                    // one second; returning false makes it fire only once.
                                    Device.StartTimer(new TimeSpan(0, 0, 1), () =>
                                    {
                                        lvm.ShowListTutorial = AppInfoHelper.Instance.ShowSSLTutorial();
                                        lvm.ViewEnabled = true;
                                        return false; // True = Repeat again, False = Stop the timer
                                    });
                                }
                            }
                        }
                        break;
                    // Acts on whichever tab is current, without switching, and toggles that tab's
                    // help page.
                    case "View_HelpPage":
                        var helpVm = ((NavigationPage)CurrentPage).CurrentPage.BindingContext as BaseViewModel;
                        helpVm.ToggleHelpPage.Execute(null);
                        break;
                    // Expands the Home wallet sheet without changing the current tab.
                    case "ViewWallet_Main":
                        HomePageViewModel model = (HomePageViewModel)((NavigationPage)Children[HomeTabIndex]).CurrentPage.BindingContext;
                        WalletSheetViewModel wallet = model.WalletSheet;
                        wallet.IsExpanded = true;
                        break;
                    default:
                        break;
                }
            });

            this.BarBackgroundColor = Color.FromHex(ElveMex.WhiteColor);


            if (!string.IsNullOrEmpty(IsFromWhichPage))
            {
                if (IsFromWhichPage == "ChangePassword")
                {
                    this.CurrentPage = this.Children[ProfileTabIndex];
                }
                else if (IsFromWhichPage == "ChangePIN")
                {
                    this.CurrentPage = this.Children[ProfileTabIndex];
                }
            }
            // A coupon code received from an app intent opens Savings with all coupons listed.
            // ClipCouponByQRCode does the same for a code that arrives later.
            if (!string.IsNullOrWhiteSpace(ApplicationSettings.CouponCodeFromIntent))
            {
                this.CurrentPage = this.Children[SavingsTabIndex];
                var context1 = ((NavigationPage)CurrentPage).CurrentPage.BindingContext as SavingsPageViewModel;
                context1.ViewAllCouponsCommand.Execute("ALL");
            }
            // Not awaited. It runs after the flags above are set and writes a row only if none is
            // stored.
            SaveAppUpdateLoginSettings();
        }

        /// <summary>
        /// Clips a promo banner's coupon by handing it to the Savings tab. Home's IsClipping is set
        /// for the whole operation and cleared in finally on every exit path, including the early
        /// returns and the catch.
        /// </summary>
        public async Task ActivatePromo(PromoBanner promo)
        {
            var rvm = (HomePageViewModel)((NavigationPage)this.Children[HomeTabIndex]).CurrentPage.BindingContext;
            if (rvm != null)
            {
                rvm.IsClipping = true;
            }

            try
            {
                // The coupon embedded in the banner is used first. Otherwise it is fetched by
                // ActionValue. A null result from either path shows the expired message and stops;
                // the finally below still clears the clipping state.
                var coupon = promo.GetCoupon();
                if (coupon == null)
                {
                    if (promo?.ActionValue != null)
                    {
                        var service = new EagleEyeServices();
                        coupon = await service.GetOfferById(promo.ActionValue);
                        if (coupon == null)
                        {
                            await Application.Current.MainPage.DisplayAlert("", TranslateExtension.ProvideValue("CouponExpiredPopUpMessage"), "OK");
                            return;
                        }
                    }
                    else {
                        await Application.Current.MainPage.DisplayAlert("", TranslateExtension.ProvideValue("CouponExpiredPopUpMessage"), "OK");
                        return;
                    }
                    
                }

                // A coupon already in the wallet is not handed over; the user only sees a toast.
                // Otherwise the Savings coupons receive the promo coupon and the remote clipping
                // flag before the tab switch, so both are in place when the switch presents
                // Savings through OnCurrentPageChanged.
                var isItem = await SavingsHelper.CheckItemExistInWalletAsync(coupon.CouponID);
                if (!isItem)
                {
                    var svm = (SavingsPageViewModel)((NavigationPage)this.Children[SavingsTabIndex]).CurrentPage.BindingContext;
                    svm.Coupons.PromoCoupon = coupon;
                    svm.Coupons.IsRemoteClipping = true;

                    this.CurrentPage = this.Children[SavingsTabIndex];
                }
                else
                {
                    AppLogging.Toast("Coupon Already Added.", false);
                }
            }
            catch (Exception ex)
            {
                // Any exception from the fetch, the wallet check or the view model casts is logged
                // with the translated Home error message instead of propagating.
                ErrorHelper.LoggingError(ex, TranslateExtension.ProvideValue("HomePageErrorMessage3"), "Error in adding item to Wallet.", "", "ActivatePromo", true);
            }
            finally
            {
                if (rvm != null)
                {
                    rvm.IsClipping = false;
                }
            }
        }

        /// <summary>
        /// Acts only while a coupon code from an intent is pending. In that case it always switches
        /// to Savings, but opens all coupons only when scanFrom is "Savings". scanFrom must not be
        /// null while a code is pending, because Equals is called on it.
        /// </summary>
        public void ClipCouponByQRCode(string scanFrom)
        {
            if (!string.IsNullOrWhiteSpace(ApplicationSettings.CouponCodeFromIntent))
            {
                this.CurrentPage = this.Children[SavingsTabIndex];
                if (scanFrom.Equals("Savings"))
                {
                    var context1 = ((NavigationPage)CurrentPage).CurrentPage.BindingContext as SavingsPageViewModel;
                    context1.ViewAllCouponsCommand.Execute("ALL");
                }
            }
        }

        /// <summary>
        /// Asks the list tab's view model to refresh its shopping list; the current tab does not
        /// change.
        /// </summary>
        public async Task UpdateShoppingList()
        {
            SSLListOrganizerViewModel context = (SSLListOrganizerViewModel)((NavigationPage)Children[SSLTabIndex]).CurrentPage.BindingContext;

            await context.UpdateShoppingList();
        }

        /// <summary>
        /// Switches to the list tab, which presents it, then opens the list detail. showStoreDetail
        /// is passed as the second argument to GoToListDetail, and the first argument is always
        /// false. A null binding context skips the detail step.
        /// </summary>
        public async Task GotoShoppingList(bool showStoreDetail = false)
        {
            this.CurrentPage = this.Children[SSLTabIndex];
            var context = (SSLListOrganizerViewModel)((NavigationPage)Children[SSLTabIndex]).CurrentPage.BindingContext;
            if (context != null)
            {
                await context.GoToListDetail(false, showStoreDetail);
            }
        }

        /// <summary>
        /// Only sets a flag on the Savings view model; the view model decides when and how the
        /// refresh runs.
        /// </summary>
        public void UpdateSavings()
        {
            SavingsPageViewModel context = (SavingsPageViewModel)((NavigationPage)Children[SavingsTabIndex]).CurrentPage.BindingContext;

            context.UpdateSavings = true;
        }

        /// <summary>
        /// These accessors return a tab's view model by casting the BindingContext of the top page
        /// of that tab's NavigationPage. The cast throws InvalidCastException if a page bound to
        /// another type has been pushed on top, and it returns null if the context is null.
        /// </summary>
        public HomePageViewModel HomeContext()
        {
            HomePageViewModel context = (HomePageViewModel)((NavigationPage)Children[HomeTabIndex]).CurrentPage.BindingContext;
            return context;
        }

        public SavingsPageViewModel SavingsContext()
        {
            SavingsPageViewModel context = (SavingsPageViewModel)((NavigationPage)Children[SavingsTabIndex]).CurrentPage.BindingContext;

            return context;
        }

        public RewardsPageViewModel RewardsContext()
        {
            // RewardsTabIndex is 2, the same child that WalletTabIndex names.
            RewardsPageViewModel context = (RewardsPageViewModel)((NavigationPage)Children[RewardsTabIndex]).CurrentPage.BindingContext;

            return context;
        }

        public ProfilePageViewModel ProfileContext()
        {
            ProfilePageViewModel context = (ProfilePageViewModel)((NavigationPage)Children[ProfileTabIndex]).CurrentPage.BindingContext;

            return context;
        }

        public SSLListOrganizerViewModel ListOrganiserContext()
        {
            SSLListOrganizerViewModel context = (SSLListOrganizerViewModel)((NavigationPage)Children[SSLTabIndex]).CurrentPage.BindingContext;

            return context;
        }

        /// <summary>
        /// Starts the Home view model's UpdateCOTWAsync without waiting for it, so this method
        /// returns before the update finishes.
        /// </summary>
        public void UpdateClippedSavings()
        {
            var context = (HomePageViewModel)((NavigationPage)Children[HomeTabIndex]).CurrentPage.BindingContext;
            context.UpdateCOTWAsync().ConfigureAwait(false);
        }

        /// <summary>
        /// Returns the Home tab's wallet sheet only; the Savings, Rewards and list view models each
        /// expose their own WalletSheet property.
        /// </summary>
        public WalletSheetViewModel GetWalletSheetContext()
        {
            var homeVM = (HomePageViewModel)((NavigationPage)Children[HomeTabIndex]).CurrentPage.BindingContext;
            WalletSheetViewModel ws = homeVM.WalletSheet;
            return ws;
        }

        /// <summary>
        /// Declared async void, so callers cannot await it, and exceptions are handled by the catch
        /// below. With initAPI true, the clipped-savings init flag is reset and InitSavingsBar is
        /// awaited first, so every wallet sheet refreshes from newly loaded values. With false, the
        /// sheets refresh from what WalletHelper already holds.
        /// </summary>
        public async void UpdateWalletSheetClippedSavings(bool initAPI = false)
        {
            try
            {
                var savingsVM = (SavingsPageViewModel)((NavigationPage)Children[SavingsTabIndex]).CurrentPage.BindingContext;
                var rewardsVM = (RewardsPageViewModel)((NavigationPage)Children[RewardsTabIndex]).CurrentPage.BindingContext;
                var homeVM = (HomePageViewModel)((NavigationPage)Children[HomeTabIndex]).CurrentPage.BindingContext;
                var listVM = (SSLListOrganizerViewModel)((NavigationPage)Children[SSLTabIndex]).CurrentPage.BindingContext;

                if (initAPI)
                {
                    WalletHelper.IsInitClippedSavings = false;
                    await WalletHelper.InitSavingsBar();
                }

                // Home, Savings, Rewards and the list tab are refreshed in that order, and
                // Profile's view model is not read here. A null view model is skipped.
                if (homeVM != null)
                {
                    WalletSheetViewModel ws = homeVM.WalletSheet;
                    ws.UpdateClippedSavings();
                }
                if (savingsVM != null)
                {
                    WalletSheetViewModel ws = savingsVM.WalletSheet;
                    ws.UpdateClippedSavings();
                }
                if (rewardsVM != null)
                {
                    WalletSheetViewModel ws = rewardsVM.WalletSheet;
                    ws.UpdateClippedSavings();
                }
                if (listVM != null)
                {
                    WalletSheetViewModel ws = listVM.WalletSheet;
                    ws.UpdateClippedSavings();
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, "Error in updating wallet card.", "Error in updating wallet card.", "", "UpdateWalletSheetClippedSavings", false);
            }
        }
        /// <summary>
        /// Reads wallet points from the local database once and passes that same value to each of
        /// the four wallet sheets, so they all show the same total. Declared async void, with
        /// exceptions logged rather than thrown.
        /// </summary>
        public async void UpdateWalletSheet()
        {
            try
            {
                var walletPoints = await WalletHelper.GetWalletPointsFromDatabase();

                var savingsVM = (SavingsPageViewModel)((NavigationPage)Children[SavingsTabIndex]).CurrentPage.BindingContext;
                var rewardsVM = (RewardsPageViewModel)((NavigationPage)Children[RewardsTabIndex]).CurrentPage.BindingContext;
                var homeVM = (HomePageViewModel)((NavigationPage)Children[HomeTabIndex]).CurrentPage.BindingContext;
                var listVM = (SSLListOrganizerViewModel)((NavigationPage)Children[SSLTabIndex]).CurrentPage.BindingContext;

                if (homeVM != null)
                {
                    WalletSheetViewModel ws = homeVM.WalletSheet;
                    ws.UpdateWalletSheet(walletPoints);
                }
                if (savingsVM != null)
                {
                    WalletSheetViewModel ws = savingsVM.WalletSheet;
                    ws.UpdateWalletSheet(walletPoints);
                }
                if (rewardsVM != null)
                {
                    WalletSheetViewModel ws = rewardsVM.WalletSheet;
                    ws.UpdateWalletSheet(walletPoints);
                }
                if (listVM != null)
                {
                    WalletSheetViewModel ws = listVM.WalletSheet;
                    ws.UpdateWalletSheet(walletPoints);
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, "Error in updating wallet card.", "Error in updating wallet card.", "", "UpdateWalletSheet", false);
            }
        }

        /// <summary>
        /// Stores the current SMS-verified and PIN-set flags only when no app update settings are
        /// stored yet, and leaves an existing row unchanged. Declared async void, so the
        /// constructor does not wait for the database.
        /// </summary>
        private async void SaveAppUpdateLoginSettings()
        {
            var appUpdateLoginSettings = await SaveAppUpdateSettings.GetAppUpdateSettingsAsync();

            if (appUpdateLoginSettings == null)
            {
                var saveAppUpdateSettingsItem = new AppUpdateLoginSettings()
                {
                    LocalSMSVerificationCodeValidationSettings = ApplicationSettings.IsSMSVerificationCodeValidated,
                    LocalUserSetPasswordPINSettings = ApplicationSettings.IsUserSetPasswordPIN
                };
                await SaveAppUpdateSettings.InsertAppUpdateSettingsItem(saveAppUpdateSettingsItem);
            }
        }

        /// <summary>
        /// Resets every tab icon to its inactive image, reapplies the bubble or dot variant for
        /// tabs with a pending tutorial or banner, then swaps in the active image for the tab whose
        /// title matches pageTitle. Titles are compared with translated resource strings, so the
        /// XAML tab titles must come from the same keys. An unmatched title leaves all tabs
        /// inactive and sends no analytics event. Example: on Rewards with its tutorial pending,
        /// Rewards shows Rewardtabsactivebubble.png, and Savings shows savingsinactivebubble.png if
        /// its own tutorial is also pending.
        /// </summary>
        public void SetIcon(string pageTitle)
        {
            HomePageTab.IconImageSource = "homeinactive.png";
            SavingsTab.IconImageSource = "savingsinactive.png";
            RewardsPageTab.IconImageSource = "Rewardstabinactive.png";
            SmartShoppingListTab.IconImageSource = "listicon.png";
            ProfileTab.IconImageSource = "Moreinactive.png";

            if (AppInfoHelper.Instance.ShowSSLTutorial())
            {
                SmartShoppingListTab.IconImageSource = "listiconwithdot.png";
            }
            if (AppInfoHelper.Instance.ShowSavingsTutorial())
            {
                SavingsTab.IconImageSource = "savingsinactivebubble.png";
            }
            if (AppInfoHelper.Instance.ShowRewardsTutorial() || AppInfoHelper.Instance.ShowRewardsActivateBoosterBanner())
            {
                RewardsPageTab.IconImageSource = "Rewardstabinactivebubble.png";
            }

            // Selected Tab Color
            this.SelectedTabColor = Color.FromHex(ElveMex.SelectedTabColor);
            this.UnselectedTabColor = Color.FromHex(ElveMex.UnSelectedTabColor);

            // Each matched tab sets the dark status bar in the theme color and sends its own
            // navigation analytics event.
            if (pageTitle == TranslateExtension.ProvideValue("MainPage1HomeTab"))
            {
                HomePageTab.IconImageSource = "homeactive.png";
                ApplicationSettings.SetStatusBar(StatusBarStyle.Dark, Color.FromHex(ElveMex.ThemeColor));
                FirebaseEventHelper.SendAnalytics(FirebaseEvent.nav_rewards, "");

                // On Android only, presenting Home asks its view model to show the location popup.
                if (Device.RuntimePlatform == Device.Android)
                {
                    var vm = ((NavigationPage)this.CurrentPage).CurrentPage.BindingContext as HomePageViewModel;
                    if (vm != null)
                    {
                        vm.ShowlocationPoup();
                    }


                }
            }
            else if (pageTitle == TranslateExtension.ProvideValue("MainPage2SavingsTab"))
            {
                SavingsTab.IconImageSource = "savingsactive.png";
                if (AppInfoHelper.Instance.ShowSavingsTutorial())
                {
                    SavingsTab.IconImageSource = "savingsactivebubble.png";
                }

                ApplicationSettings.SetStatusBar(StatusBarStyle.Dark, Color.FromHex(ElveMex.ThemeColor));
                FirebaseEventHelper.SendAnalytics(FirebaseEvent.nav_savings, "");
            }
            else if (pageTitle == TranslateExtension.ProvideValue("MainPage3RewardsTab"))
            {
                RewardsPageTab.IconImageSource = "Rewardtabsactive.png";
                if (AppInfoHelper.Instance.ShowRewardsTutorial() || AppInfoHelper.Instance.ShowRewardsActivateBoosterBanner())
                {
                    RewardsPageTab.IconImageSource = "Rewardtabsactivebubble.png";
                }

                ApplicationSettings.SetStatusBar(StatusBarStyle.Dark, Color.FromHex(ElveMex.ThemeColor));
                FirebaseEventHelper.SendAnalytics(FirebaseEvent.nav_rewardstab, "");
            }
            else if (pageTitle == TranslateExtension.ProvideValue("SSLPage30List"))
            {
                SmartShoppingListTab.IconImageSource = "listiconactive.png";
                if (AppInfoHelper.Instance.ShowSSLTutorial())
                {
                    SmartShoppingListTab.IconImageSource = "listiconactivewithdot.png";
                }

                ApplicationSettings.SetStatusBar(StatusBarStyle.Dark, Color.FromHex(ElveMex.ThemeColor));
                FirebaseEventHelper.SendAnalytics(FirebaseEvent.nav_smartshoppinglist, "");
            }
            else if (pageTitle == TranslateExtension.ProvideValue("MainPageMoreTab"))
            {
                ProfileTab.IconImageSource = "Moreactive.png";
                ApplicationSettings.SetStatusBar(StatusBarStyle.Dark, Color.FromHex(ElveMex.ThemeColor));
                FirebaseEventHelper.SendAnalytics(FirebaseEvent.nav_profile, "");
            }
        }

        /// <summary>
        /// Checks the native inbox count first and queries the local database only when that count
        /// is zero or less. Example: native 0 with 3 unread in the database gives true, while
        /// native 2 skips the database. The flag is stored on this page and written to the current
        /// tab's view model, which must derive from BaseViewModel, otherwise the last line throws
        /// NullReferenceException.
        /// </summary>
        public async Task SetAwarenessDotAsync()
        {
            var count = DependencyService.Get<IInboxManager>().getMessageCount();
            bool IsUnreadInboxUpdated = count > 0;
            if (!IsUnreadInboxUpdated)
            {
                IsUnreadInboxUpdated = await InboxNotificationModelDatabase.GetUnreadMessageCountAsync() > 0;
            }

            if (IsUnreadInboxUpdated)
            {
                IsUnreadInbox = true;
            }
            else
            {
                IsUnreadInbox = false;
            }

            (((NavigationPage)this.CurrentPage).CurrentPage.BindingContext as BaseViewModel).IsUnreadInbox = IsUnreadInbox;
        }

        /// <summary>
        /// True only when Children is non-empty and the current page is the child at HomeTabIndex.
        /// </summary>
        public bool IsHomePage()
        {
            if (this.Children != null && this.Children.Count > 0)
            {
                if (this.Children[HomeTabIndex] == this.CurrentPage)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Android only; on other platforms the press goes straight to the base handling. Checks
        /// run in a fixed order, and the first match consumes the press by returning true: pending
        /// native map or dialer alerts, then the help page, then inbox history, then tab-specific
        /// overlays. On a tab other than Home with nothing to close, the press switches to Home; on
        /// Home with nothing open, it falls through to the base behaviour.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            try
            {
                if (Device.RuntimePlatform == Device.Android)
                {
                    // Each alert flag is cleared before its message is sent, so a second press
                    // does not send it again.
                    if (HTTPStrings.MapDirectionsNativeAlert)
                    {
                        HTTPStrings.MapDirectionsNativeAlert = false;
                        MessagingCenter.Send("MapsGetDirections", "MapsGetDirections");
                        return true;
                    }
                    if (HTTPStrings.PhoneNumberDeviceDialerAlert)
                    {
                        HTTPStrings.PhoneNumberDeviceDialerAlert = false;
                        MessagingCenter.Send("PhoneNumberDialerClick", "PhoneNumberDialerClick");
                        return true;
                    }

                    var baseVM = ((NavigationPage)this.CurrentPage).CurrentPage.BindingContext as BaseViewModel;
                    // With the help page open and a positive web view popup count, the count drops
                    // by one and all popups are removed; with a count of zero, the help page is
                    // closed instead. The press is consumed either way.
                    if (baseVM != null && baseVM.ShowHelpPage)
                    {
                        if (HTTPStrings.AppWebViewPopupCount > 0)
                        {
                            HTTPStrings.AppWebViewPopupCount--;

                            PopupNavigation.Instance.PopAllAsync();

                            return true;
                        }
                        else { baseVM.ShowHelpPage = false; }

                        return true;
                    }

                    if (baseVM != null && baseVM.ShowInboxHistory)
                    {
                        baseVM.ShowInboxHistory = false;

                        return true;
                    }

                    // Home consumes the press only while its wallet sheet is expanded or store
                    // details are shown, and hands the close to the Home view model.
                    if (this.CurrentPage != null && this.CurrentPage.Title == TranslateExtension.ProvideValue("MainPage1HomeTab"))
                    {
                        var context = ((NavigationPage)this.CurrentPage).CurrentPage.BindingContext as HomePageViewModel;
                        if (context.WalletSheet.IsExpanded || context.ShowStoreDetails)
                        {
                            context.OnBackButtonPressed();
                            return true;
                        }
                    }
                    else if (this.CurrentPage != null && this.CurrentPage.Title != TranslateExtension.ProvideValue("MainPage1HomeTab"))
                    {

                        if (this.CurrentPage.Title == TranslateExtension.ProvideValue("MainPageMoreTab"))
                        {
                            var context = ((NavigationPage)this.CurrentPage).CurrentPage.BindingContext as ProfilePageViewModel;
                            if (context != null)
                            {
                                // A running refresh is removed first; then the back command runs
                                // if any profile sub-view is open.
                                if (context.IsRefreshing)
                                    context.RemoveRefreshViewOnBack();
                                if (context.ShowMyProfile || context.ShowPushNotification || context.IsProfileLegalView_Visible || context.ShowMyPreferences || context.SeeStoreDetailsPage || context.IsProfileLegalView_Visible)
                                {
                                    context.ExecuteBackCommand();
                                    return true;
                                }
                            }
                        }
                        else if (this.CurrentPage.Title == TranslateExtension.ProvideValue("MainPage2SavingsTab"))
                        {
                            var context = ((NavigationPage)this.CurrentPage).CurrentPage.BindingContext as SavingsPageViewModel;

                            if (context != null)
                            {

                                // A clipped savings popup on top of the popup stack is removed
                                // before any Savings view state is considered.
                                if (PopupNavigation.Instance.PopupStack.Any())
                                {
                                    if (PopupNavigation.Instance.PopupStack.Last() is Views.Shared.MyClippedSavingPopUpView clippedSavingsView)
                                    {
                                        PopupNavigation.Instance.RemovePageAsync(clippedSavingsView);
                                        return true;
                                    }

                                }

                                // Savings sub-views close in priority order: coupon details first,
                                // then any view with a back button, the coupon tutorial or an
                                // expanded wallet sheet, then a weekly ad item detail, and finally
                                // a return to the list when Savings was opened from list details.
                                if (context.IsDetailsView_Visible)
                                {
                                    context.CloseDetailPageCommand.Execute(null);
                                    this.CurrentPage = this.Children[SavingsTabIndex];
                                    return true;
                                }
                                else if (context.ShowBackButton || context.ShowDigitalCouponsTutorial || context.WalletSheet.IsExpanded)
                                {
                                    context.BackCommand.Execute(null);
                                    return true;
                                }
                                else if (context.WeeklyAd != null && context.WeeklyAd.IsAdViewItemDetail_Visible)
                                {
                                    context.WeeklyAd.IsAdViewItemDetail_Visible = false;
                                    this.CurrentPage = this.Children[SavingsTabIndex];

                                    return true;
                                }
                                else if (!string.IsNullOrEmpty(ApplicationSettings.SavingsPageFrom.ToString()) && ApplicationSettings.SavingsPageFrom.Equals(SavingsFrom.ListDetails.ToString()))
                                {
                                    // Not awaited; the press is consumed while the list tab and
                                    // its detail open.
                                    GotoShoppingList().ConfigureAwait(false);
                                    return true;
                                }
                            }
                        }

                        else if (this.CurrentPage.Title == TranslateExtension.ProvideValue("MainPage3RewardsTab"))
                        {
                            var context = ((NavigationPage)this.CurrentPage).CurrentPage.BindingContext as RewardsPageViewModel;
                            if (context != null)
                            {
                                // The Rewards and list tabs close their tutorial first, then an
                                // expanded wallet sheet.
                                if (context.ShowRewardsTutorial)
                                {
                                    context.CloseTutorialModal.Execute(null);
                                    return true;
                                }
                                if (context.WalletSheet.IsExpanded)
                                {
                                    context.OnBackButtonPressed();
                                    return true;
                                }
                            }
                        }
                        else if (this.CurrentPage.Title == TranslateExtension.ProvideValue("SSLPage30List"))
                        {
                            var context = ((NavigationPage)this.CurrentPage).CurrentPage.BindingContext as SSLListOrganizerViewModel;
                            if (context != null)
                            {
                                if (context.ShowListTutorial)
                                {
                                    context.CloseTutorialModal.Execute(null);
                                    return true;
                                }
                                if (context.WalletSheet.IsExpanded)
                                {
                                    context.OnBackButtonPressed();
                                    return true;
                                }
                            }
                        }
                        // Reached when no overlay on the current non-Home tab was closed, so the
                        // press returns the user to Home.
                        this.CurrentPage = this.Children[HomeTabIndex];
                        return true;

                    }

                }
            }
            catch (Exception ex)
            {
                // Any exception is logged, and the press then falls to the base handling below.
                ErrorHelper.LoggingError(ex, "", "", "", "OnBackButtonPressed", false);
            }

            return base.OnBackButtonPressed();
        }

        /// <summary>
        /// Runs on every change of CurrentPage, including assignments made by the MessagingCenter
        /// handlers above; assigning the tab that is already current raises no change. Icons and
        /// help state are updated before the new tab is presented.
        /// </summary>
        protected override void OnCurrentPageChanged()
        {
            base.OnCurrentPageChanged();
            SetIcon(CurrentPage.Title);
            ClearHelpPage();
            // The tab views read every tab by index, so none is presented before all are added.
            if (Children.Count > ProfileTabIndex)
                PresentPage(this.CurrentPage.Title);

            // Keeps the tabbed page's own title equal to the current tab's title.
            this.Title = this.CurrentPage.Title;
        }
        /// <summary>
        /// Copies the unread inbox flag to the presented tab's view model, then runs that tab's
        /// OnAppearing and any pending tutorial. Tutorials appear one second later through a
        /// one-shot timer, with ViewEnabled false until then. Profile gets nothing here beyond the
        /// inbox flag.
        /// </summary>
        void PresentPage(string pageTitle)
        {
            (((NavigationPage)this.CurrentPage).CurrentPage.BindingContext as BaseViewModel).IsUnreadInbox = IsUnreadInbox;
            if (pageTitle == TranslateExtension.ProvideValue("SSLPage30List"))
            {
                var vm = (SSLListOrganizerViewModel)((NavigationPage)Children[SSLTabIndex]).CurrentPage.BindingContext;
                if (vm != null)
                {
                    vm.OnAppearing();
                    // Loads the clipped coupons without awaiting them.
                    vm.GetAllClippedCoupons().ConfigureAwait(false);

                    if (AppInfoHelper.Instance.ShowSSLTutorial())
                    {
                        vm.ViewEnabled = false;
                        Device.StartTimer(new TimeSpan(0, 0, 1), () =>
                        {
                            vm.ShowListTutorial = true;
                            vm.ViewEnabled = true;
                            return false; // True = Repeat again, False = Stop the timer
                        });
                    }
                }
            }
            else if (pageTitle == TranslateExtension.ProvideValue("MainPage2SavingsTab"))
            {
                var savingsVM = (SavingsPageViewModel)((NavigationPage)Children[SavingsTabIndex]).CurrentPage.BindingContext;
                if (savingsVM != null)
                {
                    savingsVM.OnAppearing();
                    if (AppInfoHelper.Instance.ShowSavingsTutorial())
                    {
                        savingsVM.ViewEnabled = false;
                        Device.StartTimer(new TimeSpan(0, 0, 1), () =>
                        {
                            savingsVM.ShowDigitalCouponsTutorial = true;
                            savingsVM.ViewEnabled = true;
                            return false; // True = Repeat again, False = Stop the timer
                        });
                    }
                }
            }
            else if (pageTitle == TranslateExtension.ProvideValue("MainPage3RewardsTab"))
            {
                var rewardsVM = (RewardsPageViewModel)((NavigationPage)Children[RewardsTabIndex]).CurrentPage.BindingContext;
                if (rewardsVM != null)
                {
                    rewardsVM.OnAppearing();
                    if (AppInfoHelper.Instance.ShowRewardsTutorial())
                    {
                        rewardsVM.ViewEnabled = false;
                        Device.StartTimer(new TimeSpan(0, 0, 1), () =>
                        {
                            rewardsVM.ShowRewardsTutorial = true;
                            rewardsVM.ViewEnabled = true;
                            return false; // True = Repeat again, False = Stop the timer
                        });
                    }

                    // Rewards also refreshes whether the booster help card is shown, whether or
                    // not the tutorial runs.
                    rewardsVM.ShowBoosterHelpCard = AppInfoHelper.Instance.ShowRewardsBoosterHelpCard();
                }
            }
            else if (pageTitle == TranslateExtension.ProvideValue("MainPage1HomeTab"))
            {
                var homeVM = (HomePageViewModel)((NavigationPage)Children[HomeTabIndex]).CurrentPage.BindingContext;
                if (homeVM != null)
                {
                    // Presenting Home starts the wallet sheet initialization without awaiting it,
                    // then fetches booster offers for all wallet sheets.
                    homeVM.OnAppearing();
                    InitWalletSheet(homeVM);

                    GetAllMbo();
                }
            }
        }

        /// <summary>
        /// Awaits the Home wallet sheet's own initialization, then pushes the database wallet
        /// points to all four wallet sheets through UpdateWalletSheet.
        /// </summary>
        private async Task InitWalletSheet(HomePageViewModel homeVM)
        {
            await homeVM.WalletSheet.InitWalletSheet();
            this.UpdateWalletSheet();
        }

        /// <summary>
        /// Runs on every tab change, so a help page or inbox history left open on the newly current
        /// tab is closed, and it broadcasts CloseCouponDetailsPage with a string sender.
        /// </summary>
        void ClearHelpPage()
        {
            (((NavigationPage)this.CurrentPage).CurrentPage.BindingContext as BaseViewModel).ShowHelpPage = false;
            (((NavigationPage)this.CurrentPage).CurrentPage.BindingContext as BaseViewModel).ShowInboxHistory = false;
            MessagingCenter.Send("CloseCouponDetailsPage", "CloseCouponDetailsPage");
        }

        /// <summary>
        /// Uses the given offers or, when rewards is null, fetches them through RewardsHelper.
        /// Offers whose end date is now or earlier are removed in place, which also changes a
        /// passed-in list. The rest are sorted active first, then app-exclusive, then latest end
        /// date. Example: A inactive exclusive ending on the 10th, B active non-exclusive ending on
        /// the 5th and C active exclusive ending on the 3rd sort as C, B, A. InitMBOs runs only
        /// when the offers and their MBOs list are non-null.
        /// </summary>
        public async void GetAllMbo(RewardsOffers rewards = null)
        {
            try
            {
                this.Rewards = rewards ?? await new RewardsHelper().GetRewardOffers();

                if (this.Rewards != null && this.Rewards.MBOs != null)
                {
                    // Remove expired rewards

                    this.Rewards.MBOs?.RemoveAll(x => x.Reward.CouponEndDate <= DateTime.Now);
                    this.Rewards.MBOs = this.Rewards.MBOs?.OrderByDescending(x => x.IsActive).ThenByDescending(x => x.Reward.AppExclusive).ThenByDescending(x => x.Reward.CouponEndDate).ToList();
                    InitMBOs(this.Rewards);
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, "Error in fetching MBOs.", "Error in fetching MBOs.", "", "GetAllMbo", false);
            }
        }
        
        /// <summary>
        /// Derives the booster state from the first offer and writes it to each wallet sheet. Lists
        /// coming from GetAllMbo are sorted, so the first offer is an active one whenever any offer
        /// is active.
        /// </summary>
        public void InitMBOs(RewardsOffers rewards)
        {
            try
            {
                var savingsVM = (SavingsPageViewModel)((NavigationPage)Children[SavingsTabIndex]).CurrentPage.BindingContext;
                var rewardsVM = (RewardsPageViewModel)((NavigationPage)Children[RewardsTabIndex]).CurrentPage.BindingContext;
                var homeVM = (HomePageViewModel)((NavigationPage)Children[HomeTabIndex]).CurrentPage.BindingContext;
                var listVM = (SSLListOrganizerViewModel)((NavigationPage)Children[SSLTabIndex]).CurrentPage.BindingContext;

                bool empty = false, hasbooster = false, hasbosteractive = false;
                int all = 0;
                string boosterPoints = string.Empty;

                this.Rewards = rewards;

                // An empty list sets the empty flag, with total 0 and empty points. Otherwise the
                // total is the count, and the first offer decides the rest: if it is active,
                // CurrentActiveMBO is true and NoActiveMBOs false; if it is inactive, the reverse.
                // Example: three offers with an active first one give total 3, CurrentActiveMBO
                // true, and ActiveMBO set to that first offer.
                if (rewards == null || rewards.MBOs?.Count() == 0)
                {
                    empty = true;

                }
                else
                {
                    all = rewards.MBOs.Count();

                    // The booster points come from the first offer's DigitalSavingsValue, whether
                    // or not that offer is active.
                    var mbo = rewards.MBOs?.FirstOrDefault();
                    boosterPoints = mbo.Reward.DigitalSavingsValue;
                    hasbooster = mbo?.IsActive ?? false;

                    if (mbo.IsActive)
                    {
                        hasbosteractive = false;
                    }
                    else
                    {
                        hasbosteractive = true;
                    }
                }

                // Each wallet sheet gets its own ObservableRangeCollection over the same offers;
                // only Home also asks its view model to load the customer's booster through
                // GetCustomerMbo.
                if (homeVM != null)
                {
                    WalletSheetViewModel ws = homeVM.WalletSheet;
                    ws.AvailableMBOffers = new Helpers.ObservableRangeCollection<RewardsOffer>(rewards.MBOs);
                    ws.CurrentActiveMBO = hasbooster;
                    ws.NoActiveMBOs = hasbosteractive;
                    ws.IsEmptyMBOVisible = empty;
                    ws.TotalMBOs = all;
                    ws.ActiveMBOfferPoints = boosterPoints;
                    SetActiveMBO(rewards, ws);
                    homeVM.GetCustomerMbo();
                }

                if (savingsVM != null)
                {
                    WalletSheetViewModel ws = savingsVM.WalletSheet;
                    ws.AvailableMBOffers = new Helpers.ObservableRangeCollection<RewardsOffer>(rewards.MBOs);
                    ws.CurrentActiveMBO = hasbooster;
                    ws.NoActiveMBOs = hasbosteractive;
                    ws.IsEmptyMBOVisible = empty;
                    ws.TotalMBOs = all;
                    ws.ActiveMBOfferPoints = boosterPoints;
                    SetActiveMBO(rewards, ws);
                }
                if (rewardsVM != null)
                {
                    WalletSheetViewModel ws = rewardsVM.WalletSheet;
                    ws.AvailableMBOffers = new Helpers.ObservableRangeCollection<RewardsOffer>(rewards.MBOs);
                    ws.ActiveMBOfferPoints = boosterPoints;
                    ws.CurrentActiveMBO = hasbooster;
                    ws.NoActiveMBOs = hasbosteractive;
                    ws.IsEmptyMBOVisible = empty;
                    ws.TotalMBOs = all;
                    SetActiveMBO(rewards, ws);
                }

                if (listVM != null)
                {
                    WalletSheetViewModel ws = listVM.WalletSheet;
                    ws.AvailableMBOffers = new Helpers.ObservableRangeCollection<RewardsOffer>(rewards.MBOs);
                    ws.ActiveMBOfferPoints = boosterPoints;
                    ws.CurrentActiveMBO = hasbooster;
                    ws.NoActiveMBOs = hasbosteractive;
                    ws.IsEmptyMBOVisible = empty;
                    ws.TotalMBOs = all;
                    SetActiveMBO(rewards, ws);
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, "Error when initializing mbos.", "Error when initializing mbos.", "", "InitMBOs", false);

            }
        }

        /// <summary>
        /// Sets ActiveMBO to the first offer only when CurrentActiveMBO is true; otherwise any
        /// earlier ActiveMBO is left as it was.
        /// </summary>
        private void SetActiveMBO(RewardsOffers rewards, WalletSheetViewModel ws)
        {
            if (ws.CurrentActiveMBO)
            {
                ws.ActiveMBO = rewards.MBOs?.FirstOrDefault();
            }
        }

        /// <summary>
        /// Refreshes the booster state after a change, without sorting or filtering, so the first
        /// offer in the given order decides whether an active booster is shown. Unlike InitMBOs, it
        /// leaves IsEmptyMBOVisible and TotalMBOs untouched. With an empty or null MBOs list, the
        /// access to the first offer throws, and the catch below logs the exception.
        /// </summary>
        public void UpdateMBOs(RewardsOffers rewards)
        {
            try
            {
                var savingsVM = (SavingsPageViewModel)((NavigationPage)Children[SavingsTabIndex]).CurrentPage.BindingContext;
                var rewardsVM = (RewardsPageViewModel)((NavigationPage)Children[RewardsTabIndex]).CurrentPage.BindingContext;
                var homeVM = (HomePageViewModel)((NavigationPage)Children[HomeTabIndex]).CurrentPage.BindingContext;
                var listVM = (SSLListOrganizerViewModel)((NavigationPage)Children[SSLTabIndex]).CurrentPage.BindingContext;

                this.Rewards = rewards;
                var empty = false;
                string boosterPoints = string.Empty;
                var mbo = rewards.MBOs?.FirstOrDefault();
                boosterPoints = mbo.Reward.DigitalSavingsValue;

                // Here empty means that the first offer is inactive, not that the list is empty;
                // it sets NoActiveMBOs and clears CurrentActiveMBO on every sheet.
                if (mbo.IsActive)
                {
                    empty = false;
                }
                else
                {
                    empty = true;
                }

                if (homeVM != null)
                {
                    WalletSheetViewModel ws = homeVM.WalletSheet;
                    ws.AvailableMBOffers = new Helpers.ObservableRangeCollection<RewardsOffer>(this.Rewards.MBOs);
                    ws.ActiveMBOfferPoints = boosterPoints;
                    ws.CurrentActiveMBO = !empty;
                    ws.NoActiveMBOs = empty;
                    SetActiveMBO(rewards, ws);
                }
                if (savingsVM != null)
                {
                    WalletSheetViewModel ws = savingsVM.WalletSheet;
                    ws.AvailableMBOffers = new Helpers.ObservableRangeCollection<RewardsOffer>(this.Rewards.MBOs);
                    ws.ActiveMBOfferPoints = boosterPoints;
                    ws.CurrentActiveMBO = !empty;
                    ws.NoActiveMBOs = empty;
                    SetActiveMBO(rewards, ws);
                }
                if (rewardsVM != null)
                {
                    WalletSheetViewModel ws = rewardsVM.WalletSheet;
                    ws.AvailableMBOffers = new Helpers.ObservableRangeCollection<RewardsOffer>(this.Rewards.MBOs);
                    ws.ActiveMBOfferPoints = boosterPoints;
                    ws.CurrentActiveMBO = !empty;
                    ws.NoActiveMBOs = empty;
                    SetActiveMBO(rewards, ws);
                }
                if (listVM != null)
                {
                    WalletSheetViewModel ws = listVM.WalletSheet;
                    ws.AvailableMBOffers = new Helpers.ObservableRangeCollection<RewardsOffer>(this.Rewards.MBOs);
                    ws.ActiveMBOfferPoints = boosterPoints;
                    ws.CurrentActiveMBO = !empty;
                    ws.NoActiveMBOs = empty;
                    SetActiveMBO(rewards, ws);
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, "Error in updating mbos.", "Error in updating mbos.", "", "UpdateMBOs", false);
            }
        }
    }
}
