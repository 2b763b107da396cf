/*
 * View model behind the rewards tab, which loads wallet points, booster and deal offers, and
 * drives the popups the tab opens. The constructor builds the two tutorials and commands, then
 * starts the wallet-point and booster loads without waiting for them. InitRewardsBoosters rebuilds
 * AllBoosters and RewardList and decides whether the activate-booster prompt shows. OnAppearing,
 * pull-to-refresh and the "UpdatedWebsiteStoreAddress" message all lead into RefreshRewards or
 * UpdateBoosterChanges, which reload boosters and pass them to the main page. Boosters are
 * activated one at a time under the IsRewardsBusy guard, and the prompt state is saved to
 * ApplicationSettings and broadcast over MessagingCenter.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;
using SELLEZO.Constants;
using SELLEZO.Helpers;
using SELLEZO.Localization;
using SELLEZO.Models.Tutorial;
using SELLEZO.Views.Shared;
using System.Threading.Tasks;
using SELLEZO.Settings;
using SELLEZO.Models.Rewards;
using SELLEZO.Views.Tutorials;
using Rg.Plugins.Popup.Services;
using SELLEZO.ViewModels.Tutorial;
using SELLEZO.Views.Rewards;
using System.ComponentModel;
using System.Globalization;
using System.Net.Http;
using SELLEZO.Models;
using SELLEZO.Models.EagleEye;
using SELLEZO.Services;
using SELLEZO.Models.AccountSettings;
using System.Net.Http.Headers;
using Plugin.DeviceInfo;
using static SELLEZO.Services.OffersServices;
using SELLEZO.Models.MVVMModels;
using static SELLEZO.Constants.Themes;
using Microsoft.AppCenter.Crashes;
using Plugin.Connectivity;
using SELLEZO.Views.RewardsTab;
using SELLEZO.Views;
using SELLEZO.Views.Help;

namespace SELLEZO.ViewModels.Rewards
{
    public class RewardsPageViewModel : BaseViewModel
    {
        #region Properties
        /// <summary>
        /// Debounce flag for ExecuteHelpCommand: it is cleared when the help popup is pushed and
        /// set again about two seconds later.
        /// </summary>
        public bool AllowTap = true;
        WalletSheetViewModel _walletSheet = new WalletSheetViewModel();
        public WalletSheetViewModel WalletSheet

        {
            get => _walletSheet;
            set
            {
                _walletSheet = value;
                NotifyPropertyChanged("WalletSheet");
            }
        }

        public string banner => ElveMex.BannerName;

        WalletPoints _rewardPoints = new WalletPoints();
        public bool isRewardsLoaded = false;
        /// <summary>
        /// Parsed points-expiry date. It keeps its default value until InitWalletPoints reads an
        /// expiry date, and ShowPointsExpiringInformation measures against it.
        /// </summary>
        DateTime ExpDate;
        public WalletPoints RewardPoints
        {
            get => _rewardPoints;
            set => SetProperty(ref _rewardPoints, value);
        }

        bool _showRewardsTutorial;
        public bool ShowRewardsTutorial
        {
            get => _showRewardsTutorial;
            set
            {
                _showRewardsTutorial = value;
                NotifyPropertyChanged("ShowRewardsTutorial");
            }
        }


        bool viewEnabled = true;
        public bool ViewEnabled
        {
            get => viewEnabled;
            set => SetProperty(ref viewEnabled, value);
        }

        bool _showActivateBooster;

        public bool ShowActivateBooster
        {
            get => _showActivateBooster;
            set 
            { 
                _showActivateBooster = value; 
                NotifyPropertyChanged("ShowActivateBooster");
            }
        }

        bool _showBoosterHelpCard;

        public bool ShowBoosterHelpCard
        {
            get => _showBoosterHelpCard;
            set
            {
                _showBoosterHelpCard = value;
                NotifyPropertyChanged("ShowBoosterHelpCard");
            }
        }

        ObservableRangeCollection<RewardsOffer> _rewardList = new ObservableRangeCollection<RewardsOffer>();
        public ObservableRangeCollection<RewardsOffer> RewardList
        {
            get { return _rewardList; }
            set
            {
                _rewardList = value;
                NotifyPropertyChanged("RewardList");
            }
        }

        ObservableRangeCollection<RewardsOffer> _allBoosters = new ObservableRangeCollection<RewardsOffer>();
        public ObservableRangeCollection<RewardsOffer> AllBoosters
        {
            get { return _allBoosters; }
            set
            {
                _allBoosters = value;
                NotifyPropertyChanged("AllBoosters");
            }
        }

        bool _isRewardsBusy;
        public bool IsRewardsBusy
        {
            get => _isRewardsBusy;
            set => SetProperty(ref _isRewardsBusy, value);
        }

        bool _showPointsExpiring;
        public bool ShowPointsExpiring
        {
            get => _showPointsExpiring;
            set
            {
                _showPointsExpiring = value;
                NotifyPropertyChanged("ShowPointsExpiring");
            }
        }

        string _pointsExpiringday;

        public string PointsExpiringday
        {
            get => _pointsExpiringday;
            set
            {
                _pointsExpiringday = value;
                NotifyPropertyChanged("PointsExpiringday");
            }
        }

        string _pointsExpiringMonth;

        public string PointsExpiringMonth
        {
            get => _pointsExpiringMonth;
            set 
            { 
                _pointsExpiringMonth = value;
                NotifyPropertyChanged("PointsExpiringMonth");
            }
        }

        /// <summary>
        /// Constant: the points-history entry is shown in every case.
        /// </summary>
        public bool IsPointsHistoryVisible => true;
        /// <summary>
        /// Tutorial content for the two help modals. Both are filled once by InitTutorial and
        /// passed to TutorialModelPage by ExecuteMBOHelpCommand.
        /// </summary>
        public TutorialPageViewmodel MboTutorial;
        public TutorialPageViewmodel BoostersTutorial;

        public ICommand HelpCommand { get; private set; }

        public ICommand GotitCommand { get; private set; }

        public ICommand MBOHelpCommand { get; private set; }

        public ICommand PointsExpiringCloseCommand { get; private set; }

        public ICommand TapCommand { get; private set; }

        public ICommand DismissCommand { get; private set; }

        public ICommand CloseTutorialModal { get; set; }

        public ICommand PointsHistoryCommand { get; private set; }

        #region ActivateBooster
        public ICommand MBOActivecommand { get; private set; }
        public ICommand ActivateBoosterCommand { get; private set; }

        public ICommand GetDetailsCommand { get; private set; }
        #endregion
        #endregion
        #region Constructor
        /// <summary>
        /// The tutorial objects are created and filled before any command is built, so the help
        /// command never pushes an empty tutorial.
        /// </summary>
        public RewardsPageViewModel()
        {
            try
            {
                MboTutorial = new TutorialPageViewmodel();
                BoostersTutorial = new TutorialPageViewmodel();
                InitTutorial();
                HelpCommand = new Command(ExecuteHelpCommand);
                GotitCommand = new Command(ExecuteGotitCommand);
                // Not awaited: the constructor goes on while the points load, and any failure is
                // logged inside InitWalletPoints instead of reaching this catch.
                InitWalletPoints().ConfigureAwait(false);

                MBOHelpCommand = new Command<string>(async (string rewardType) => { await ExecuteMBOHelpCommand(rewardType); });

                PointsExpiringCloseCommand = new Command(ExcutePointsExpiringCloseCommand);

                TapCommand = new Command(ExecuteTapCommand);

                GetDetailsCommand = new Command<RewardsOffer>(async (RewardsOffer item) => { await ExecuteGetDetailsCommand(item); });

                DismissCommand = new Command(ExecuteDismissCommand);
                
                PointsHistoryCommand = new Command(async () => { await ExecutePointsHistoryCommand(); });

                CloseTutorialModal = new Command<string>((x) => { CloseTutorialModalClicked(x); });

                ActivateBoosterCommand = new Command(ExecuteActivateBoosterCommand);
                // firstCall is true only here, so the "Rewards_ShowActivateBoosterEnabled" message
                // is sent on first load only when the prompt turns out to be needed.
                InitRewardsBoosters(true).ConfigureAwait(false);
                ShowBoosterHelpCard = AppInfoHelper.Instance.ShowRewardsBoosterHelpCard();
                IsAnimation = false;
                IsRefreshing = false;

                // Removing this instance's earlier subscription first keeps the handler registered
                // once, so one store-address change triggers one booster reload.
                MessagingCenter.Unsubscribe<string>(this,"UpdatedWebsiteStoreAddress");
                MessagingCenter.Subscribe<string>(this, "UpdatedWebsiteStoreAddress", (address) =>
                {
                    UpdateBoosterChanges().ConfigureAwait(false);
                });
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, "Error in rewards constructor.", "Error in rewards constructor.");
            }
        }

        /// <summary>
        /// Builds the two three-step tutorials. Both use the same step-title keys and differ in
        /// header, image of the first step and descriptions.
        /// </summary>
        private void InitTutorial()
        {
            MboTutorial.Header = TranslateExtension.ProvideValue("walletMysteryBonusTutorialHeaderLabel");
            MboTutorial.SubHeader = TranslateExtension.ProvideValue("WalletMysteryBonusPageSubTitle");

            MboTutorial.steps = new ObservableCollection<TutorialContent>(
                new List<TutorialContent>
                {
                    new TutorialContent
                    {
                        Image = "dollars.png",
                        Title = TranslateExtension.ProvideValue("WalletPageStepLabel1"),
                        Description = TranslateExtension.ProvideValue("WalletMysteryBonusStep1Desc1")
                    },
                    new TutorialContent
                    {
                        Image = "giftpack.png",
                        Title = TranslateExtension.ProvideValue("WalletPageStepLabel2"),
                        Description = TranslateExtension.ProvideValue("WalletMysteryBonusStep2Desc2")
                    },
                    new TutorialContent
                    {
                        Image = "scanbarcode.png",
                        Title = TranslateExtension.ProvideValue("WalletPageStepLabel3"),
                        Description = TranslateExtension.ProvideValue("WalletMysteryBonusStep3Desc3")
                    },
                });

            BoostersTutorial.Header = TranslateExtension.ProvideValue("RewardsBoosterHeader");
            BoostersTutorial.SubHeader = TranslateExtension.ProvideValue("RewardsBoosterSubHeader");
            BoostersTutorial.steps = new ObservableCollection<TutorialContent>(
                new List<TutorialContent>
                {
                    new TutorialContent
                    {
                        Image = "RewardsBoosterLogo.png",
                        Title = TranslateExtension.ProvideValue("WalletPageStepLabel1"),
                        Description = TranslateExtension.ProvideValue("RewardsBoosterDesc1")
                    },
                    new TutorialContent
                    {
                        Image = "giftpack.png",
                        Title = TranslateExtension.ProvideValue("WalletPageStepLabel2"),
                        Description = TranslateExtension.ProvideValue("RewardsBoosterDesc2")
                    },
                    new TutorialContent
                    {
                        Image = "scanbarcode.png",
                        Title = TranslateExtension.ProvideValue("WalletPageStepLabel3"),
                        Description = TranslateExtension.ProvideValue("RewardsBoosterDesc3")
                    },
                });
        }

        /// <summary>
        /// Reloads booster and deal offers and returns what it fetched, or an empty RewardsOffers
        /// if the fetch fails. The prompt flag is reset first, so a failed or non-matching fetch
        /// leaves the prompt hidden.
        /// </summary>
        private async Task<RewardsOffers> InitRewardsBoosters(bool firstCall = false)
        {
            RewardsOffers rewards = new RewardsOffers();
            try
            {
                ShowActivateBooster = false;
                rewards = await new RewardsHelper().GetRewardOffers();
                if (rewards is RewardsOffers offers)
                {
                    // Booster IsLoaded marks whether it is active; only active boosters reach the
                    // visible list.
                    AllBoosters = new ObservableRangeCollection<RewardsOffer>(offers.Boosters);
                    var active = AllBoosters?.Where(b => b.IsLoaded is true);
                    
                    // The prompt shows while fewer than two boosters are active and at least one
                    // is still inactive. For example, 3 boosters with 1 active show it, 3 with 2
                    // active hide it, and 1 booster that is already active hides it.
                    if (AllBoosters?.Any(b => b.IsLoaded is false) is true && active is not null && active.Count() < 2)
                    {
                        ShowActivateBooster = true;
                    }
                    // RewardList puts the active boosters first, followed by the deals of the
                    // week.
                    RewardList = new ObservableRangeCollection<RewardsOffer>(active.Concat(offers.DealOfTheWeek));
                }
                // The decision is stored in settings so other screens can read it.
                // "AvailableBooster_Update" is sent on every successful load.
                ApplicationSettings.RewardsActivateBooster = ShowActivateBooster;
                if (firstCall && ApplicationSettings.RewardsActivateBooster is true)
                {
                    MessagingCenter.Send(this, "Rewards_ShowActivateBoosterEnabled");
                }
                MessagingCenter.Send(this, "AvailableBooster_Update");
                return rewards;
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, "Error when initializing rewards boosters.", "Error when initializing rewards boosters.");
                return rewards;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Activates the first inactive booster in AllBoosters. async void because it is bound
        /// straight to a Command, so every exception must be caught here.
        /// </summary>
        public async void ExecuteActivateBoosterCommand()
        {
            try
            {
                // Re-entry guard: a second tap during activation returns at once. The outer
                // finally clears the flag on every path.
                if (IsRewardsBusy is true)
                    return;
                IsRewardsBusy = true;   
                if (AllBoosters?.FirstOrDefault(b => b.IsLoaded is false) is RewardsOffer booster)
                {
                    int index = AllBoosters.IndexOf(booster);
                    // The booster is marked loaded before the activation call, so the recount
                    // below already sees it as loaded. It is unmarked again if activation fails.
                    booster.IsLoaded = true;
                    EEWalletCoupon activated = null;
                    try
                    {
                        // Anything other than an EEWalletCoupon counts as a failed activation.
                        activated = await RewardsHelper.ActivateRewardOffer(booster.Reward) is EEWalletCoupon c ? c : null;
                    }
                    finally
                    {
                        if (activated is null)
                            booster.IsLoaded = false;
                    }
                    if (activated is EEWalletCoupon reward)
                    {
                        // The busy flag is cleared before the confirmation popup is awaited, so
                        // the button is usable again while the popup is open.
                        IsRewardsBusy = false;
                        AllBoosters[index].IsLoaded = true;
                        await PopupNavigation.Instance.PushAsync(new RewardsBoosterActivatePage(booster), true);
                        // The activated booster goes to the head of RewardList, matching the
                        // active-first order built by InitRewardsBoosters.
                        RewardList.Insert(0, booster);

                        FirebaseEventHelper.SendAnalytics(FirebaseEvent.rewardstab_activatebooster, "");
                    }

                    // Same rule as in InitRewardsBoosters, applied after this activation. For
                    // example, 3 boosters with 0 active go to 1 active and the prompt stays; a
                    // second activation makes 2 active and hides it.
                    if (AllBoosters?.Any(b => b.IsLoaded is false) is true && AllBoosters?.Where(b => b.IsLoaded is true).Count() < 2)
                    {
                        ShowActivateBooster = true;
                    }
                    else
                    {
                        ShowActivateBooster = false;
                    }

                    ApplicationSettings.RewardsActivateBooster = ShowActivateBooster;
                    // Unlike the initial load, this message is sent whether the prompt is now
                    // shown or hidden, so listeners can react to it going away.
                    MessagingCenter.Send(this, "Rewards_ShowActivateBoosterEnabled");
                }
                MessagingCenter.Send(this, "AvailableBooster_Update");
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, "Error in activating booster.", "Error in activating booster.");

            }
            finally
            {
                IsRewardsBusy = false;
            }
        }

        /// <summary>
        /// Opens the detail popup for a tapped offer. A null item, or a detail page already on the
        /// popup stack, does nothing, so double taps do not stack pages.
        /// </summary>
        public async Task ExecuteGetDetailsCommand(RewardsOffer item)
        {
            try
            {
                if (item is not null)
                {
                    if (!PopupNavigation.Instance.PopupStack.Any(p => p is RewardsDetailPage))
                        await PopupNavigation.Instance.PushAsync(new RewardsDetailPage(item), true);
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, "Error in executing get details command.", "Error in executing get details command.");

            }
        }

        /// <summary>
        /// Hides the tutorial overlay for any argument. Only "StartSaving" while the tutorial flag
        /// is still on also saves the choice.
        /// </summary>
        private async void CloseTutorialModalClicked(string x)
        {
            ShowRewardsTutorial = false;
            if (x == "StartSaving" && ApplicationSettings.RewardsTutorialEnabled)
            {
                // The local flag is cleared before the server call, so it stays off even if the
                // save fails and the branch is not entered again.
                ApplicationSettings.RewardsTutorialEnabled = false;
                if (Application.Current.MainPage != null && Application.Current.MainPage is MainPage)
                {
                    ((MainPage)Application.Current.MainPage).SetIcon(TranslateExtension.ProvideValue("MainPage3RewardsTab"));
                }
                try
                {
                    AccountSettingsServices service = new AccountSettingsServices();
                    Dictionary<string, object> parms = new Dictionary<string, object>();
                    parms.Add("RewardsTutorialEnabled", false);
                    parms.Add("MemberId", CustomerInfoHelper.Instance.GetCustomerMemberId());
                    parms.Add("LastUpdateSource", "mobile");
                    // The timestamp is the local time in the current culture's default string
                    // format.
                    parms.Add("LastUpdateDate", Convert.ToString(DateTime.Now));

                    if (await service.SaveMobileCustomerInfo(parms) is AzureCustomerSaveResponse response)
                    {
                        if (response.IsSuccess is true)
                        {
                            // On success the value the server returns is stored, not the false
                            // that was sent.
                            AppInfoHelper.Instance.SaveRewardsTutorial(response.Customer.RewardsTutorialEnabled);
                        }
                    }
                }
                catch (Exception ex)
                {
                    ErrorHelper.LoggingError(ex, "Error in closing rewards tutorial.", "Error in closing rewards tutorial.");
                }
            }
        }



        /// <summary>
        /// Opens points history once. A page already on the popup stack blocks a second one, and
        /// the analytics event is sent only when a page is pushed.
        /// </summary>
        public async Task ExecutePointsHistoryCommand()
        {
            try
            {
                if (!PopupNavigation.Instance.PopupStack.Any(p => p is PointsHistoryPage))
                {
                    await PopupNavigation.Instance.PushAsync(new PointsHistoryPage("Rewards"), true);
                    FirebaseEventHelper.SendAnalytics(FirebaseEvent.rewardstab_pointshistory, "");
                }

            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, "Error in selecting points history page.", "Error in selecting points history page.");
            }
        }

        /// <summary>
        /// Double-tap guard for the help popup. It is skipped while a RewardsView is open;
        /// otherwise AllowTap lets one push through, and the flag is set again after a 2-second
        /// delay whether or not this call pushed.
        /// </summary>
        public async void ExecuteHelpCommand()
        {
            if (!PopupNavigation.Instance.PopupStack.Any(p => p is RewardsView))
            {
                if (AllowTap)
                {
                    AllowTap = false;
                    await PopupNavigation.Instance.PushAsync(new RewardsView("Rewards"), true);
                }
                await Task.Delay(2000);
                await Task.Run(() => { AllowTap = true; });
            }
        }

        /// <summary>
        /// Dismisses the booster help card. Like CloseTutorialModalClicked, it clears the local
        /// intro flag first and saves to the server only if the flag was still on.
        /// </summary>
        public async void ExecuteGotitCommand()
        {
            ShowBoosterHelpCard = false;
            if (ApplicationSettings.BoostersIntroEnabled)
            {
                ApplicationSettings.BoostersIntroEnabled = false;
                try
                {
                    AccountSettingsServices service = new AccountSettingsServices();
                    Dictionary<string, object> parms = new Dictionary<string, object>();
                    parms.Add("BoostersIntroEnabled", false);
                    parms.Add("MemberId", CustomerInfoHelper.Instance.GetCustomerMemberId());
                    parms.Add("LastUpdateSource", "mobile");
                    parms.Add("LastUpdateDate", Convert.ToString(DateTime.Now));

                    if (await service.SaveMobileCustomerInfo(parms) is AzureCustomerSaveResponse response)
                    {
                        if (response.IsSuccess is true)
                        {
                            // The server's returned BoostersIntroEnabled value is stored, not the
                            // one sent.
                            AppInfoHelper.Instance.SaveBoostersIntroEnabled(response.Customer.BoostersIntroEnabled);
                        }
                    }
                }
                catch (Exception ex)
                {
                    ErrorHelper.LoggingError(ex, "Error in BoostersIntro updation.", "Error in BoostersIntro updation.");
                }
            }
        }
        /// <summary>
        /// Shows the mystery-bonus explainer with this view model as its context, without
        /// animation, and only if it is not already open.
        /// </summary>
        public async void ExecuteTapCommand()
        {
            if (!PopupNavigation.Instance.PopupStack.Any(p => p is RewardsMysteryBonusWorkPopupView))
                await PopupNavigation.Instance.PushAsync(new RewardsMysteryBonusWorkPopupView(this), false);
        }
        /// <summary>
        /// Closes every open popup at once, not just the top one.
        /// </summary>
        public async void ExecuteDismissCommand()
        {
            try
            {
                if (PopupNavigation.Instance.PopupStack.Any())
                    await PopupNavigation.Instance.PopAllAsync();
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, "Error in closing dismisscommand", "Error in closing dismisscommand");

            }
        }

        /// <summary>
        /// "Mbo" picks the mystery-bonus tutorial; any other value, null included, picks the
        /// boosters tutorial. No tutorial opens while one is already on the popup stack.
        /// </summary>
        public async Task ExecuteMBOHelpCommand(string rewardType)
        {
            try
            {
                if(!PopupNavigation.Instance.PopupStack.Any(p => p is TutorialModelPage))
                {
                    if (rewardType == "Mbo")
                    {
                        await PopupNavigation.Instance.PushAsync(new TutorialModelPage(MboTutorial), true);
                        // Log Event 
                        Dictionary<string, string> eventData = new Dictionary<string, string>
                        {
                            { "rewardstab_Mbtutorial " , "User launches the MB tutorial from the rewards tab" },
                            { "crc_ID" , CustomerInfoHelper.Instance.GetCustomerCRCNumber() },
                            { "member_ID" , CustomerInfoHelper.Instance.GetCustomerMemberId() },
                            { "store_ID" , CustomerInfoHelper.Instance.GetCustomerStoreId() }
                        };
                        // The detailed analytics event with customer IDs is sent only for the
                        // mystery-bonus tutorial.
                        AppLogging.SendAnalytics("rewardstab_Mbtutorial ", eventData);
                    }
                    else
                    {
                        await PopupNavigation.Instance.PushAsync(new TutorialModelPage(BoostersTutorial), true);
                    }
                    // This Firebase event fires for both tutorials.
                    FirebaseEventHelper.SendAnalytics(FirebaseEvent.rewardstab_Mbtutorial, "");
                }

            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, "", "", "","ExecuteMBOHelpCommand");
            }
        }

        /// <summary>
        /// Hides the expiry banner only until ShowPointsExpiringInformation runs again and works it
        /// out anew.
        /// </summary>
        public void ExcutePointsExpiringCloseCommand()
        {
            ShowPointsExpiring = false;
        }

        /// <summary>
        /// Both dates are midnights, so TotalDays is a whole number. The banner shows only for 1 to
        /// 7 days left: 7 shows it, 8 hides it, and 0 (expiring today) or a past date hides it.
        /// </summary>
        public void ShowPointsExpiringInformation()
        {
                DateTime dt = DateTime.Today;
                TimeSpan diff = ExpDate.Subtract(dt);
                int days = Convert.ToInt32(diff.TotalDays);

                if (Convert.ToInt32(days) < 8 && Convert.ToInt32(days) > 0)
                    ShowPointsExpiring = true;
                else
                    ShowPointsExpiring = false;
        }

        /// <summary>
        /// Reloads boosters and passes the result to the main page's GetAllMbo. It runs when a
        /// store-address message arrives and from RefreshRewards.
        /// </summary>
        public async Task UpdateBoosterChanges()
        {
            try
            {
                // If the load fails, rewards is an empty RewardsOffers and that empty object is
                // still passed to the main page.
                RewardsOffers rewards = await InitRewardsBoosters();
                if (Application.Current.MainPage != null && Application.Current.MainPage is MainPage)
                {
                    ((MainPage)Application.Current.MainPage).GetAllMbo(rewards);
                }

            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, "", "", "");
            }
        }

        /// <summary>
        /// The rewards hash is read before ShowCongrats runs and compared after it. Boosters are
        /// reloaded when the caller forces it or when the stored hash changed while congratulations
        /// were being worked out.
        /// </summary>
        async Task RefreshRewards(bool isRefresh = false)
        {
            try
            {
                string prevHash = ApplicationSettings.AllRewardsHash;
                await ShowCongrats();
                if (isRefresh || ApplicationSettings.AllRewardsHash != prevHash)
                {
                    await UpdateBoosterChanges();
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, "", "", "");
            }
        }

        #endregion

        #region Overrides
        /// <summary>
        /// Runs each time the tab appears. The wallet sheet is told first, then rewards refresh
        /// without forcing, so boosters reload only when the hash changed.
        /// </summary>
        internal async void OnAppearing()
        {
            try
            {
                WalletSheet.OnAppearing();
                await RefreshRewards();
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex,"","","");
            }
        }

        public void OnBackButtonPressed()
        {
            WalletSheet.OnBackButtonPressed();
        }
        #endregion

        #region Wallet
        /// <summary>
        /// callAPI picks the remote account over the local database. Only pull-to-refresh passes
        /// true, and the constructor reads the database copy.
        /// </summary>
        public async Task InitWalletPoints(bool callAPI = false)
        {
            try
            {
                if(callAPI)
                {
                    RewardPoints = await (new RewardsHelper()).GetWalletAccountPoints();
                }
                else
                {
                    RewardPoints = await (new RewardsHelper()).GetWalletPointsFromDatabase();
                }
                if (RewardPoints.PointsExpiryDate != null)
                {
                    // The expiry string must be exactly MM/dd/yyyy. Any other form throws and is
                    // logged by the catch with a user-facing message, and the banner fields keep
                    // their previous values.
                    ExpDate = DateTime.ParseExact(RewardPoints.PointsExpiryDate, "MM/dd/yyyy", CultureInfo.InvariantCulture);
                    // Day and month are plain integers converted to text, so a month of 3 is "3",
                    // not "03".
                    PointsExpiringday = Convert.ToString(ExpDate.Day);
                    PointsExpiringMonth = Convert.ToString(ExpDate.Month);
                    ShowPointsExpiringInformation();
                }
                // Raised explicitly, since points parsing may change the displayed object's
                // details without replacing the reference.
                NotifyPropertyChanged("RewardPoints");
            }
            catch (Exception ex)
            {
                 ErrorHelper.LoggingError(ex, TranslateExtension.ProvideValue("HomePageErrorMessage6"), "Error in loading Wallet Points.", "", nameof(InitWalletPoints), true);
            }
            finally
            {
                // Marks the first API load as finished on every path: success, parse error or
                // fetch error.
                AppLogging.InitAPICompleted = true;
            }
        }

        /// <summary>
        /// Finds rewards the user has not been congratulated for and opens a single modal listing
        /// them.
        /// </summary>
        private async Task ShowCongrats()
        {
            try
            {
                List<EECoupon> _boosters = new List<EECoupon>();
                EEAllOffers eEAllOffers = await new EagleEyeServices().GetAllRewards(CustomerInfoHelper.Instance.GetCustomerWalletId(), 0, 100);
                List<EECoupon> _mbos = new List<EECoupon>();
                if (eEAllOffers != null && eEAllOffers.coupons != null)
                    _boosters = eEAllOffers.coupons.Where(x => !x.DealOfTheWeek && x.CouponType != "MBO" && x.Status.ToUpper() == "USED").ToList();
                if (eEAllOffers != null && eEAllOffers.coupons != null)
                    _mbos = eEAllOffers.coupons.Where(x => x.CouponType == "MBO" && !string.IsNullOrEmpty(x.ThemedDescription)).ToList();
                // Boosters come before MBOs in the combined list; the modal choice below relies on
                // this order.
                _boosters = _boosters.Concat(_mbos).ToList();
                if (await new EagleEyeServices().GetRewardsCongratsData() is RewardsCongratsResponse congratsData && congratsData?.mboCongratsDatas?.Count > 0)
                {
                    List<EECoupon> _couponsToRemove = new List<EECoupon>();
                    foreach (var booster in _boosters)
                    {
                        // A coupon counts as already congratulated when a record has its ID as
                        // campaign ID and either its creation date equals the coupon's begin date,
                        // or its last-updated date equals the coupon's begin date (for MBOs) or
                        // last-updated date (for boosters).
                        if (congratsData.mboCongratsDatas.FirstOrDefault(x => x.CampaignID == booster.CouponID && (x.CreatedDate == booster.CouponBeginDate || (booster.CouponType == "MBO" ? x.MBOLastUpdatedDate == booster.CouponBeginDate : x.MBOLastUpdatedDate == booster.LastUpdatedDate)))  != null)
                        {
                            _couponsToRemove.Add(booster);
                        }
                    }
                    // Removal happens after the loop because a list can't be changed while a
                    // foreach walks it.
                    _couponsToRemove.ForEach(x => _boosters.Remove(x));
                }
                if (_boosters.Count > 0)
                {
                    // Because boosters come first, a leading MBO means no uncongratulated booster
                    // remains, so the themed MBO modal shows. Otherwise the booster
                    // congratulations page gets the whole list, MBOs included.
                    if (_boosters[0].CouponType == "MBO")
                    {
                        await PopupNavigation.Instance.PushAsync(new ThemedMBOActivationModal(_boosters), true);
                    }
                    else
                    {
                        await PopupNavigation.Instance.PushAsync(new RewardsCongratsPage(_boosters), true);
                        FirebaseEventHelper.SendAnalytics(FirebaseEvent.rewardstab_completebooster, "");
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, "Error in showing congrats.", "Error in showing congrats.");
            }
        }
        #endregion



        #region Events

        bool _isRefreshing;
        public bool IsRefreshing
        {
            get => _isRefreshing;
            set => SetProperty(ref _isRefreshing, value);
        }

        bool _isAnimation;
        public bool IsAnimation
        {
            get => _isAnimation;
            set => SetProperty(ref _isAnimation, value);
        }

        /// <summary>
        /// Each read of this property builds a new Command around RefreshRewardsPageData.
        /// </summary>
        public ICommand RefreshCommand
        {
            get => new Command(async () =>
            {
                await RefreshRewardsPageData();
            });
        }

        /// <summary>
        /// Pull-to-refresh. The spinner is dropped at once and the custom animation shown instead,
        /// and the main page is disabled for the duration to block input.
        /// </summary>
        private async Task RefreshRewardsPageData()
        {
            try
            {
                IsRefreshing = false;
                IsAnimation = true;
                if(Application.Current.MainPage != null)
                {
                    Application.Current.MainPage.IsEnabled = false;
                }
                // The wallet is read from the API, not the database, and boosters reload
                // regardless of the hash because isRefresh is forced.
                await InitWalletPoints(true);
                await RefreshRewards(true);
                // Restoring the page here and again in the finally is harmless, since the method
                // only sets fixed values.
                RemoveRefreshViewOnBack();

            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, "", "","");
            }
            finally
            {
                RemoveRefreshViewOnBack();
            }
        }

        /// <summary>
        /// Re-enables the main page and clears both refresh indicators. It is public so a back
        /// press during a refresh can also undo the disabled state.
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
}
