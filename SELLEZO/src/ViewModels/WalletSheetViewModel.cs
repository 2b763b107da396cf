/*
 * Backs the wallet sheet, which shows the customer's loyalty barcode, points totals and
 * clipped-savings summary, and lets the customer turn bonus offers on or off. The constructor
 * wires the commands and loads the barcode. OnAppearing, UpdateWalletSheet and
 * UpdateClippedSavings refresh the bound text from helper classes, and InitWalletSheet starts the
 * helper loads. Several setters change related state: IsExpanded closes the bonus carousel, and
 * IsBarcodeNumVisible hides the coupon barcode. IsBusy is shared by the savings popup path and the
 * offer activation path, so only one of them runs at a time, and each path that sets it clears it
 * before returning.
 */
namespace SELLEZO.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Threading.Tasks;
    using System.Windows.Input;
    using Rg.Plugins.Popup.Services;

    using SELLEZO.Constants;
    using static SELLEZO.Constants.Themes;
    using SELLEZO.Helpers;
    using SELLEZO.Localization;
    using SELLEZO.Models.EagleEye;
    using SELLEZO.Models.MVVMModels;
    using SELLEZO.Models.Rewards;
    using SELLEZO.ViewModels.Wallet;
    using SELLEZO.Views;
    using SELLEZO.Views.Shared;
    using SELLEZO.Views.SmartShoppingList;
    using Xamarin.Essentials;
    using Xamarin.Forms;
    public class WalletSheetViewModel : BaseViewModel
    {
        #region Successful Attempt to FIX

        /// <summary>
        /// Toggled from false to true to make the view re-attach the wallet surface; the setter
        /// notifies on every assignment, not only when the value changes.
        /// </summary>
        private bool _isResetView; // To TRIGGER the ATTACHING of the Wallet View Surface Page
        /// <summary>
        /// The tap handler sends analytics only while this is true, the back button handler acts
        /// only while it is true, and the activation handler uses it to pick wallet or rewards-tab
        /// events.
        /// </summary>
        private bool _isExpanded;  // SurfaceLayout to Bind Height to Either EXPANDED or Showing this running CONTENT Page

        #endregion Successful Attempt to FIX

        #region General Vars
        /// <summary>
        /// Starts true; the tap, appearing and back-button handlers set it back to true.
        /// </summary>
        private bool _isGroceriesVisible = true;
        private string _groceriesPoints;
        private string _expiringPoints;
        private WalletPoints _rewardPoints = new WalletPoints();
        private RewardsOffers _allRewardOffers = new RewardsOffers();
        private bool _showClippedSavings;
        private string _totalSavingsCount;
        private string _totalSavingsAmount;
        /// <summary>
        /// Holds the localized label chosen by the ShowClippedSavings setter.
        /// </summary>
        private string _savingsCommandParameter;

        /// <summary>
        /// Starts at the banner placeholder id. InitBarcode treats this the same as an empty number
        /// and replaces it with the customer's card number.
        /// </summary>
        private string _barcodeNum = ElveMex.BannerStaticCRCID;
        private bool _couponBarcodeVisible;
        private bool _isBarcodeNumVisible;
        /// <summary>
        /// Kept sorted with the active offer first, and the activation logic relies on this by
        /// reading index 0 as the active offer.
        /// </summary>
        private ObservableCollection<RewardsOffer> _availableMBOffers = new ObservableCollection<RewardsOffer>();
        private bool _noActiveMBOs;
        private bool _currentActiveMBO;
        private bool _isEmptyMBOVisible = true;
        private bool _showMBOCarousel;
        private int _totalMBOs;
        private string _activeMBOfferPoints;
        private RewardsOffer _activeMBO;
        #endregion

        #region Public Properties
        public bool IsGroceriesVisible { get { return _isGroceriesVisible; } set { _isGroceriesVisible = value; NotifyPropertyChanged(nameof(IsGroceriesVisible)); } }

        public bool IsResetView { get { return _isResetView; } set { _isResetView = value; NotifyPropertyChanged(nameof(IsResetView)); } }

        /// <summary>
        /// Expanding or collapsing the sheet always hides the bonus carousel as well.
        /// </summary>
        public bool IsExpanded { get { return _isExpanded; } set { _isExpanded = value; NotifyPropertyChanged(nameof(IsExpanded)); ShowMBOCarousel = false; } }

        public string GroceriesPoints { get { return _groceriesPoints; } set { _groceriesPoints = value; NotifyPropertyChanged(nameof(GroceriesPoints)); } }

        public WalletPoints RewardPoints { get { return _rewardPoints; } set { SetProperty(ref _rewardPoints, value); } }

        public RewardsOffers AllRewardOffers { get { return _allRewardOffers; } set { _allRewardOffers = value; NotifyPropertyChanged(nameof(AllRewardOffers)); } }

        public string ExpiringPoints { get { return _expiringPoints; } set { _expiringPoints = value; NotifyPropertyChanged(nameof(ExpiringPoints)); } }

        /// <summary>
        /// Choosing the label here keeps the command parameter in step with whether the savings bar
        /// is shown.
        /// </summary>
        public bool ShowClippedSavings { get { return _showClippedSavings; } set { _showClippedSavings = value; if (value) { SavingsCommandParameter = TranslateExtension.ProvideValue("WalletSheetViewSavingsLabel"); } else { SavingsCommandParameter = TranslateExtension.ProvideValue("WalletSheetAddSavingsLabel"); } NotifyPropertyChanged(nameof(ShowClippedSavings)); } }

        public string TotalSavingsCount { get { return _totalSavingsCount; } set { _totalSavingsCount = value; NotifyPropertyChanged(nameof(TotalSavingsCount)); } }

        public string TotalSavingsAmount { get { return _totalSavingsAmount; } set { _totalSavingsAmount = value; NotifyPropertyChanged(nameof(TotalSavingsAmount)); } }

        public string SavingsCommandParameter { get { return _savingsCommandParameter; } set { _savingsCommandParameter = value; NotifyPropertyChanged(nameof(SavingsCommandParameter)); } }

        /// <summary>
        /// A stored empty string reads back as null, so callers only need a null check.
        /// </summary>
        public string BarcodeNum { get { if (!string.IsNullOrEmpty(_barcodeNum)) { return _barcodeNum; } else { return null; } } set { _barcodeNum = value; NotifyPropertyChanged(nameof(BarcodeNum)); } }

        public bool CouponBarcodeVisible { get { return _couponBarcodeVisible; } set { _couponBarcodeVisible = value; NotifyPropertyChanged(nameof(CouponBarcodeVisible)); } }

        /// <summary>
        /// The number and the coupon barcode are shown as alternatives: setting this flag sets
        /// CouponBarcodeVisible to the opposite value.
        /// </summary>
        public bool IsBarcodeNumVisible { get { return _isBarcodeNumVisible; } set { _isBarcodeNumVisible = value; CouponBarcodeVisible = !value; NotifyPropertyChanged(nameof(IsBarcodeNumVisible)); } }

        public ObservableCollection<RewardsOffer> AvailableMBOffers { get { return _availableMBOffers; } set { _availableMBOffers = value; NotifyPropertyChanged(nameof(AvailableMBOffers)); } }

        public bool IsEmptyMBOVisible { get { return _isEmptyMBOVisible; } set { _isEmptyMBOVisible = value; NotifyPropertyChanged(nameof(IsEmptyMBOVisible)); } }

        public bool NoActiveMBOs { get { return _noActiveMBOs; } set { _noActiveMBOs = value; NotifyPropertyChanged(nameof(NoActiveMBOs)); } }

        public bool CurrentActiveMBO { get { return _currentActiveMBO; } set { _currentActiveMBO = value; NotifyPropertyChanged(nameof(CurrentActiveMBO)); } }

        public bool ShowMBOCarousel { get { return _showMBOCarousel; } set { _showMBOCarousel = value; NotifyPropertyChanged(nameof(ShowMBOCarousel)); } }

        public int TotalMBOs { get { return _totalMBOs; } set { _totalMBOs = value; NotifyPropertyChanged(nameof(TotalMBOs)); } }

        /// <summary>
        /// Trimmed on read; a null value stays null.
        /// </summary>
        public string ActiveMBOfferPoints { get { return _activeMBOfferPoints?.Trim(); } set { _activeMBOfferPoints = value; NotifyPropertyChanged(nameof(ActiveMBOfferPoints)); } }

        public RewardsOffer ActiveMBO { get { return _activeMBO; } set { _activeMBO = value; NotifyPropertyChanged(nameof(ActiveMBO)); } }
        #endregion

        #region Commands Declaration

        /// <summary>
        /// Declaring the Navigation Used during runtime of the Surface View.
        /// </summary>
        public ICommand ClippedSavingsCommand { get; private set; }

        /// <summary>
        /// Command to Activate/Deactivate an MBO
        /// </summary>
        public ICommand MBOActivecommand { get; private set; }

        /// <summary>
        /// On Tapping Select Bonus Button in Rewards Sheet
        /// </summary>
        public ICommand SelectBonusCommand { get; private set; }

        /// <summary>
        /// On Tapping the disabling bar
        /// </summary>
        public ICommand DisableCommand { get; private set; }

        /// <summary>
        /// On Tap Command
        /// </summary>
        public ICommand OnTapCommand { get; set; }
        #endregion

        public MyClippedSavingsViewModel SavingsObj { get; set; }

        #region Successful Attempt to FIX
        public WalletSheetViewModel()
        {
            // Set first so CouponBarcodeVisible starts false; InitBarcode below turns it back on
            // if no card number is found.
            IsBarcodeNumVisible = true;

            MBOActivecommand = new Command<RewardsOffer>(item => ExecuteMBOActivecommand(item));
            SelectBonusCommand = new Command(ExecuteSelectBonusCommand);
            DisableCommand = new Command<string>((source) => ExecuteDisableCommand(source));
            ClippedSavingsCommand = new Command<string>(async (action) => await ExecuteClippedSavingsCommand(action));

            OnTapCommand = new Command<string>((tab) => ExecuteTapCommand(tab));

            // Created here so the back button handler has an object to test before any savings
            // popup has opened.
            SavingsObj = new MyClippedSavingsViewModel();
            InitBarcode();
        }


        /// <summary>
        /// Executes the tap command.
        /// </summary>
        /// <param name="tab">Tab.</param>
        void ExecuteTapCommand(string tab)
        {
            try
            {
                // Sent on every tap, whether or not the sheet is expanded, so store details close
                // whenever a tab is tapped.
                MessagingCenter.Send("HideStoreDetails", "HideStoreDetails");
                // Analytics are sent only while the sheet is expanded; a null, empty or unknown
                // tab sends no event.
                if (IsExpanded)
                {
                    IsGroceriesVisible = true;
                    if (!string.IsNullOrEmpty(tab))
                    {
                        // Tab names are matched ignoring case, so "home" and "HOME" both send the
                        // rewards-wallet event.
                        if (tab.Equals("Home", StringComparison.OrdinalIgnoreCase))
                        {
                            FirebaseEventHelper.SendAnalytics(FirebaseEvent.rewards_wallet, "");
                        }
                        else if (tab.Equals("Savings", StringComparison.OrdinalIgnoreCase))
                        {
                            FirebaseEventHelper.SendAnalytics(FirebaseEvent.savings_wallet, "");
                        }
                        else if (tab.Equals("Rewards", StringComparison.OrdinalIgnoreCase))
                        {
                            FirebaseEventHelper.SendAnalytics(FirebaseEvent.rewardstab_wallet, "");
                        }
                        else if (tab.Equals("List", StringComparison.OrdinalIgnoreCase))
                        {
                            FirebaseEventHelper.SendAnalytics(FirebaseEvent.sl_wallet, "");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, "Error in ExecuteTapCommand.", "Error in ExecuteTapCommand.", "", "ExecuteTapCommand");
            }
        }

        public async Task ExecuteClippedSavingsCommand(string action)
        {
            try
            {
                
            // The action text picks the flow: "Add savings" returns to coupon browsing, and any
            // other text opens the clipped savings popup.
            if (action == "Add savings")
            {
                // Setting the flag to false first means the view sees a change to true even when
                // the flag was already true.
                if (IsResetView)
                {
                    IsResetView = false;
                }
                IsResetView = true;
                // Only a list-detail popup on top of the stack is removed; a popup of any other
                // type is left in place.
                if (PopupNavigation.Instance.PopupStack.Any())
                {
                    var lastPopup = PopupNavigation.Instance.PopupStack.Last() as SSLListDetail;
                    if (lastPopup != null)
                    {
                        await PopupNavigation.Instance.RemovePageAsync(lastPopup, true);
                    }
                }
                // The view model is sent typed as BaseViewModel, so subscribers registered for
                // that sender type receive the message.
                MessagingCenter.Send((BaseViewModel)this, "View_Coupons_Any");
            }
            else
            {
                // Skips opening while the popup is already on the stack or another busy operation
                // runs, so repeated taps cannot push a second copy.
                if (!PopupNavigation.Instance.PopupStack.Any(p => p is MyClippedSavingPopUpView) && !IsBusy)
                {
                    IsBusy = true;
                    // A fresh savings view model is built each time and loaded before the popup is
                    // pushed, so the popup opens with current data.
                    SavingsObj = new MyClippedSavingsViewModel();
                    SavingsObj.IsMyClippedSavingsVisible = true;
                    await SavingsObj.GetClippedSavingsAPI(true, false);
                    await PopupNavigation.Instance.PushAsync(new MyClippedSavingPopUpView(this), true);
                    IsBusy = false;

                    if (action == "View savings")
                    {
                        FirebaseEventHelper.SendAnalytics(FirebaseEvent.wallet_viewsavings, "");
                    }
                }
            }
            }
            catch (Exception er)
            {
                // Clears IsBusy so that a failed load or push does not block later attempts.
                ErrorHelper.LoggingError(er, "", "", "", "ExecuteClippedSavingsCommand");
                IsBusy = false;
            }
        }
        #endregion

        /// <summary>
        /// Refreshes the barcode and savings when the sheet appears.
        /// </summary>
        public void OnAppearing()
        {
            // The barcode is reloaded first so that a card number which became available after
            // construction replaces the placeholder.
            InitBarcode();
            UpdateClippedSavings();
            IsGroceriesVisible = true;
            // Same false-then-true toggle as in ExecuteClippedSavingsCommand, which forces the
            // wallet surface to re-attach on each appearance.
            IsResetView = false;
            IsResetView = true;
        }
        /// <summary>
        /// Called when back button pressed.
        /// </summary>
        public void OnBackButtonPressed()
        {
            // Does nothing while collapsed. Otherwise each press undoes one layer, checked in this
            // order: close the clipped savings popup if it is on top, then restore the groceries
            // view, then close the bonus carousel, and only then reset the surface.
            if (IsExpanded)
            {
                if (SavingsObj != null && PopupNavigation.Instance.PopupStack.Any() && (PopupNavigation.Instance.PopupStack.Last() as MyClippedSavingPopUpView) != null)
                {
                    // Closes through the savings view model's own command instead of popping the
                    // popup here.
                    SavingsObj.CloseMySavingsCommand.Execute(null as object);
                }
                else if (!IsGroceriesVisible)
                {
                    IsGroceriesVisible = true;
                }
                else if (ShowMBOCarousel)
                {
                    ShowMBOCarousel = false;
                }
                else
                {
                    if (IsResetView)
                    {
                        IsResetView = false;
                    }
                    IsResetView = true;
                }
            }
        }

        /// <summary>
        /// Initializes the barcode.
        /// </summary>
        public void InitBarcode()
        {
            try
            {
                // Reads through the getter, so an empty number arrives as null; both null and the
                // placeholder start a lookup.
                if (string.IsNullOrEmpty(BarcodeNum) || BarcodeNum == ElveMex.BannerStaticCRCID)
                {
                    BarcodeNum = GetBarCodeNumber();
                    IsBarcodeNumVisible = true;
                }
                else
                {
                    IsBarcodeNumVisible = true;
                }
                // If the lookup returned nothing usable, the placeholder is restored and the
                // number is hidden, which in turn shows the coupon barcode.
                if (string.IsNullOrWhiteSpace(BarcodeNum))
                {
                    BarcodeNum = ElveMex.BannerStaticCRCID;
                    IsBarcodeNumVisible = false;
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, "Error in barcode.", "Error in barcode.", "", "InitBarcode");
            }
        }

        public async Task InitWalletSheet()
        {
            try
            {
                // Both helper loads start before either is awaited, so they run together; if
                // either fails, the exception raised by the await is logged and the method returns
                // normally.
                var initTask = WalletHelper.InitSavingsBar();
                var customerInfoTask = WalletHelper.SearchMobileCustomerInfoAsync();
                await Task.WhenAll(initTask, customerInfoTask);
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, "Error in initializing wallet card.", "Error in initializing wallet card.", "", "InitWalletSheet");
            }
        }

        /// <summary>
        /// Updates the clipped savings.
        /// </summary>
        public void UpdateClippedSavings()
        {
            // ShowClippedSavings is set first because the two lines below read it. For example,
            // with the bar shown and a total clipped count of 3, TotalSavingsCount becomes "3 "
            // followed by the clipped-savings label.
            ShowClippedSavings = SavingsHelper.ShowSavingsBar();
            TotalSavingsAmount = ShowClippedSavings ? TranslateExtension.ProvideValue("WalletSheetEstimatedSavingsLabel") + SavingsHelper.GetDisplaySavingsAmount() : TranslateExtension.ProvideValue("WalletSheetNoSavingsClippedYetLabel");
            TotalSavingsCount = ShowClippedSavings ? SavingsHelper.TOTAL_CLIPPED_ITEM_COUNT + " " + TranslateExtension.ProvideValue("WalletSheetClippedSavingsLabel") : TranslateExtension.ProvideValue("WalletSheetNoClippedSavingsLabel");
        }

        /// <summary>
        /// Updates the wallet sheet.
        /// </summary>
        /// <param name="walletPoints">Wallet points.</param>
        public void UpdateWalletSheet(WalletPoints walletPoints)
        {
            try
            {
                // Savings text is refreshed even when walletPoints is null; only the points text
                // is skipped in that case.
                UpdateClippedSavings();

                RewardPoints = walletPoints;
                if (RewardPoints != null)
                {
                    // The savings store in brackets is added only when the total (commas stripped)
                    // parses above zero. For example, a total of "0" gives just the number and the label.
                    GroceriesPoints = string.Format(RewardPoints.TotalPoints) + TranslateExtension.ProvideValue("WalletSheetGroceriesPointsLabel") +
                                      (ConvertTo.Int32(RewardPoints.TotalPoints?.Replace(",", "")) > 0 ? string.Format("({0})", RewardPoints.SavingsStore) : "");
                    // This local shares its name with the field; the field changes only through
                    // the ExpiringPoints property below.
                    int _expiringPoints = 0;
                    var isExpiringPoints = Int32.TryParse(RewardPoints.ExpiringPoints?.Replace(",", ""), out _expiringPoints);
                    // Expiring text is built only when the count, with commas removed, parses to a
                    // positive number and an expiry date is present. For example, "1,000" becomes
                    // 1000 and qualifies, while "0", text that does not parse, or a missing date
                    // clears the text.
                    if (!string.IsNullOrWhiteSpace(RewardPoints.ExpiringPoints) && isExpiringPoints && _expiringPoints > 0 && !string.IsNullOrWhiteSpace(RewardPoints.PointsExpiryDate))
                    {
                        // The date must be exactly month/day/four-digit year, and it is shown with
                        // a two-digit year. A date in another form throws, which the catch logs,
                        // leaving ExpiringPoints at its previous value while GroceriesPoints has
                        // already been updated.
                        var date = DateTime.ParseExact(RewardPoints.PointsExpiryDate, "MM/dd/yyyy", CultureInfo.InvariantCulture).ToString("MM/dd/yy", CultureInfo.InvariantCulture);
                        ExpiringPoints = string.Format(TranslateExtension.ProvideValue("ExpiringPointsText"), RewardPoints.ExpiringPoints, date);
                    }
                    else
                    {
                        ExpiringPoints = string.Empty;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, "Error in updating wallet card.", "Error in updating wallet card.", "", "UpdateWalletSheet");
            }
        }

        /// <summary>
        /// Gets the bar code number.
        /// </summary>
        /// <returns>The bar code number.</returns>
        public string GetBarCodeNumber()
        {
            // Read before the try so the catch can still return it.
            var aliasCardNumber = CustomerInfoHelper.Instance.GetCustomerAliasNumber();
            try
            {
                if (!string.IsNullOrEmpty(aliasCardNumber))
                {
                    // An alias that starts with "722" is kept (read again from the helper); any
                    // other alias is replaced by the loyalty card number.
                    if (aliasCardNumber.StartsWith("722"))
                    {
                        aliasCardNumber = CustomerInfoHelper.Instance.GetCustomerAliasNumber();
                    }
                    else
                    {
                        aliasCardNumber = CustomerInfoHelper.Instance.GetCustomerLoyaltyCardNumber();
                    }
                }
                else //fall back to the CRC/LI if the alias card is not found
                {
                    // With no alias, the loyalty card number is used. This may itself be empty,
                    // which InitBarcode handles by restoring the placeholder.
                    aliasCardNumber = CustomerInfoHelper.Instance.GetCustomerLoyaltyCardNumber();
                }

                return aliasCardNumber;
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, "Error while generating barcode.", "Error while generating barcode.", "", "GetBarCodeNumber");
                return aliasCardNumber;
            }
        }

        /// <summary>
        /// Method that gets called when Select Bonus Command is Executed
        /// </summary>
        public void ExecuteSelectBonusCommand()
        {
            // Opening the carousel is undone by the disable command, the back button, a change to
            // IsExpanded, or the end of any activation attempt.
            ShowMBOCarousel = true;
        }
        /// <summary>
        /// Method that gets called when Disable Command is Executed
        /// </summary>
        public void ExecuteDisableCommand(string source)
        {
            // The source argument is not used; any tap on the disabling bar just closes the
            // carousel.
            ShowMBOCarousel = false;
        }

        /// <summary>
        /// Runs as async void from a command, so all errors are caught and logged here rather than
        /// by a caller.
        /// </summary>
        public async void ExecuteMBOActivecommand(RewardsOffer item)
        {
            try
            {
                // Ignored while another busy operation runs, so a double tap does not send two
                // requests.
                if (IsBusy || item == null)
                {
                    return;
                }

                IsBusy = true;
                // The item is expected to be in AvailableMBOffers; its index is used after
                // activation to move it to the front.
                int SelectedMBOindex = this.AvailableMBOffers.IndexOf(item);
                RewardsOffer selectedMBO = item;
                Boolean Switch = false, DeactiveFlag = false;

                //MBO being Activated
                if (!item.IsActive)
                {
                    //MBO already activated/differentMBO - need to deactivate AvailableMBOffers[0] which will be the already activated MBO
                    if (AvailableMBOffers[0].IsActive)
                    {
                        // Set local state before call to improve performance
                        AvailableMBOffers[0].IsActive = false;
                        // Only one offer is active at a time and the list keeps it at index 0, so
                        // that offer is switched off before the new one is turned on. Its flag is
                        // cleared before the request and restored if the response is null.
                        var deactivationResponse = await RewardsHelper.DeactivateRewardOffer(AvailableMBOffers[0].Reward);
                        if (deactivationResponse == null)
                        {
                            AvailableMBOffers[0].IsActive = true;
                            AppLogging.FailureToast("Failed !");
                            IsBusy = false;
                            return;
                        }
                        // Records that an older offer was switched off, which the switch analytics
                        // below require.
                        DeactiveFlag = true;
                    }
                    // Marked active before the request, and set back to inactive if the response
                    // is null.
                    selectedMBO.IsActive = true;
                    var activationResponse = await RewardsHelper.ActivateRewardOffer(selectedMBO.Reward);

                    if (activationResponse != null)
                    {
                        DeepLinkHelper.TrackBranchEvent(BranchEventTypes.MysteryBonusActivation);
                        AppLogging.SuccessToast(string.Format(TranslateExtension.ProvideValue("WalletSheetMBOActivatedToast"), item.Reward.DigitalSavingsValue));
                        // Stores the account id returned by the activation on the reward.
                        selectedMBO.Reward.AccountID = activationResponse.accountId;
                        // Moves the newly active offer to the front, keeping the index-0 rule,
                        // then asks the view to scroll to it.
                        AvailableMBOffers.Move(SelectedMBOindex, 0);
                        MessagingCenter.Send<WalletSheetViewModel, RewardsOffer>(this, "ScrollToLeft", AvailableMBOffers[0]);
                        Switch = true;
                    }
                    else
                    {
                        selectedMBO.IsActive = false;
                        AppLogging.FailureToast("Failed !");
                        IsBusy = false;
                        return;
                    }
                    // The activation event is chosen by whether the sheet is expanded or the
                    // rewards tab is in use.
                    if (this.IsExpanded)
                    {
                        FirebaseEventHelper.SendAnalytics(FirebaseEvent.wallet_activateMB, "");
                    }
                    else
                    {
                        FirebaseEventHelper.SendAnalytics(FirebaseEvent.rewardstab_activateMB, "");
                    }

                    if (IsExpanded)
                    {
                        // A switch event is sent only when an older offer was deactivated and the
                        // new one activated in the same call.
                        if (Switch && DeactiveFlag)
                        {
                            FirebaseEventHelper.SendAnalytics(FirebaseEvent.wallet_switchMB, "");
                        }
                    }
                    else
                    {
                        if (Switch && DeactiveFlag)
                        {
                            FirebaseEventHelper.SendAnalytics(FirebaseEvent.rewardstab_switchMB, "");
                        }
                    }
                }
                else
                {
                    //Sets the MBO's local state
                    var deactivationResponse = await RewardsHelper.DeactivateRewardOffer(selectedMBO.Reward);
                    // In this branch the local flag changes only after the deactivation response
                    // comes back non-null.
                    if (deactivationResponse != null)
                    {
                        selectedMBO.IsActive = false;
                        string message = string.Format(TranslateExtension.ProvideValue("WalletSheetMBODeactivatedToast"), item.Reward.DigitalSavingsValue);
                        AppLogging.SuccessToast(message);
                    }
                    else
                    {
                        AppLogging.FailureToast("Failed !");
                        IsBusy = false;
                        return;
                    }
                    if (IsExpanded)
                    {

                        FirebaseEventHelper.SendAnalytics(FirebaseEvent.wallet_deactivateMB, "");
                    }
                    else
                    {

                        FirebaseEventHelper.SendAnalytics(FirebaseEvent.rewardstab_deactivateMB, "");
                    }
                }

                // Re-sorts with the active offer first, then app-exclusive offers, then later end
                // dates first. Assigning a new collection raises the property change, so bindings
                // pick up the new order.
                AvailableMBOffers = new ObservableRangeCollection<RewardsOffer>(AvailableMBOffers.OrderByDescending(x => x.IsActive).ThenByDescending(x => x.Reward.AppExclusive).ThenByDescending(x => x.Reward.CouponEndDate));

                // update AllRewardOffers
                AllRewardOffers.MBOs = new List<RewardsOffer>(AvailableMBOffers);



                // Pushes the updated offers to the main page only when it is a MainPage instance.
                if (Application.Current.MainPage != null && Application.Current.MainPage is MainPage)
                {
                    (Application.Current.MainPage as MainPage).UpdateMBOs(AllRewardOffers);
                }

                // Cleared here on success; the early returns and the catch clear it themselves
                // because the finally block does not.
                IsBusy = false;
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, "Error in activating mbos.", "Error in activating mbos.", "", "ExecuteMBOActivecommand");
                IsBusy = false;
            }
            finally
            {
                // The carousel is closed after every attempt, including the early returns for a
                // busy state, a null item or a failed request.
                ShowMBOCarousel = false;
            }
        }
    }
}
