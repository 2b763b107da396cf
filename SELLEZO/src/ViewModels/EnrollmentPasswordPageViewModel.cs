/*
 * Backs the password step of enrollment, where the user enters and confirms a password, accepts
 * the terms and chooses whether to receive emails. The next command checks the fields, builds a
 * dictionary of customer fields and saves it with AccountSettingsServices.SaveCustomerInAzure. A
 * new user gets a full profile with a fresh CustomerCRC entry. Otherwise the dictionary is merged
 * with the pre-enrolled customer JSON stored in ApplicationSettings.PreEnrolledCustomerInfo. After
 * a successful save the API token is stored, the customer is looked up by phone to fill cached
 * settings, MainPage is replaced and an app-tracking prompt may be shown.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Microsoft.AppCenter.Analytics;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Newtonsoft.Json;
using static SELLEZO.Constants.Themes;
using SELLEZO.Helpers;
using SELLEZO.Localization;
using SELLEZO.Models;
using SELLEZO.Models.AccountSettings;
using SELLEZO.Models.Enrollment;
using SELLEZO.Models.JALVIRIO;
using SELLEZO.Services;
using static SELLEZO.Services.OffersServices;
using SELLEZO.Settings;
using SELLEZO.ViewModels.ATTPrompt;
using SELLEZO.Views;
using SELLEZO.Views.ATTPromptPages;

namespace SELLEZO.ViewModels
{
    public class EnrollmentPasswordPageViewModel : BaseViewModel
    {
        #region Declarations

        /// <summary>
        /// Details gathered on earlier enrollment steps; each non-empty field adds a key to the
        /// save dictionary.
        /// </summary>
        private EnrollmentUserInfo _enrollmentInfo;
        private bool _isEnrollmentPasswordPageBusy;
        private bool _isUserAgreedTermsAndConditions;
        private bool _userAgreedToReceiveEmails;
        private string _newPassword;
        private string _confirmPassword;
        private bool _validConfirmPassword;
        private bool _validPassword;
        /// <summary>
        /// Chooses between the full new-profile payload and the pre-enrolled update payload.
        /// </summary>
        private bool _isNewUser;

        #endregion

        #region Commands
        public ICommand PasswordAndPinNextButtonClick { get; private set; }
        public ICommand PasswordPinCheckBoxCommand { get; private set; }
        public ICommand TermsAndConditionsClickCommand { get; private set; }
        public ICommand HelpClickedCommand { get; private set; }
        public ICommand BackCommand { get; private set; }
        public ICommand TermsAndConditionsToggleCommand { get; private set; }
        public ICommand SendEmailEnableToggleCommand { get; private set; }

        #endregion
        #region Properties

        public EnrollmentUserInfo EnrollmentInfo
        {
            get => _enrollmentInfo;
            set
            {
                _enrollmentInfo = value;
                NotifyPropertyChanged(nameof(EnrollmentInfo));

            }
        }

        public bool IsEnrollmentPasswordPageBusy
        {
            get => _isEnrollmentPasswordPageBusy;
            set => SetProperty(ref _isEnrollmentPasswordPageBusy, value);
        }

        public string GetDealsToMyInbox
        {
            get
            {
                // Joins two localized strings around the banner text with no added spacing.
                return TranslateExtension.ProvideValue("EnrollmentPasswordPage9GetDealsText") + ElveMex.BannerTxt + TranslateExtension.ProvideValue("EnrollmentPasswordPage13MyInbox");
            }
        }

        public string ImageTermsAndConditions
        {
            get
            {
                if (IsUserAgreedTermsAndConditions)
                {
                    return "checkmarkicon.png";
                }
                else
                {
                    return "uncheckederroricon.png";
                }
            }

        }

        /// <summary>
        /// Also raises EnableNext and ImageTermsAndConditions, so the Next button and the checkbox
        /// icon refresh whenever the terms toggle flips.
        /// </summary>
        public bool IsUserAgreedTermsAndConditions
        {
            get => _isUserAgreedTermsAndConditions;
            set
            {
                SetProperty(ref _isUserAgreedTermsAndConditions, value);
                NotifyPropertyChanged(nameof(EnableNext));
                NotifyPropertyChanged(nameof(ImageTermsAndConditions));
            }
        }

        public bool UserAgreedToReceiveEmails
        {
            get => _userAgreedToReceiveEmails;
            set => SetProperty(ref _userAgreedToReceiveEmails, value);
        }

        public string NewPassword
        {
            get => _newPassword;
            set
            {
                _newPassword = value;
                NotifyPropertyChanged(nameof(NewPassword));
            }
        }

        public string ConfirmPassword
        {
            get => _confirmPassword;
            set
            {
                _confirmPassword = value;
                NotifyPropertyChanged(nameof(ConfirmPassword));
            }
        }

        /// <summary>
        /// Only EnableNext reads this flag and ValidPassword; ValidateAllFields checks the password
        /// text again on its own.
        /// </summary>
        public bool ValidConfirmPassword
        {
            get => _validConfirmPassword;
            set => SetProperty(ref _validConfirmPassword, value, nameof(EnableNext));
        }

        public bool ValidPassword
        {
            get => _validPassword;
            set => SetProperty(ref _validPassword, value, nameof(EnableNext));
        }

        /// <summary>
        /// All three must be true. For example, valid password and confirmation with terms
        /// unchecked gives false, and PasswordAndPinNextButton returns at once.
        /// </summary>
        public bool EnableNext => ValidPassword && ValidConfirmPassword && IsUserAgreedTermsAndConditions;

        public string FooterImage => ElveMex.EnrollmentFooterThree;


        #endregion

        #region Constructor
        public EnrollmentPasswordPageViewModel(EnrollmentUserInfo userInfo, bool isNewUser)
        {
            EnrollmentInfo = userInfo;
            _isNewUser = isNewUser;

            // Email opt-in starts on and terms start off, so Next stays disabled until the user
            // ticks the terms.
            UserAgreedToReceiveEmails = true;
            IsUserAgreedTermsAndConditions = false;

            PasswordAndPinNextButtonClick = new Command(async () => await PasswordAndPinNextButton());
            HelpClickedCommand = new Command(async () => await ExecuteHelpClicked());
            BackCommand = new Command(async () => await ExecuteBackCommand());
            TermsAndConditionsClickCommand = new Command(async () => await ExecuteTermsAndConditionsClickCommand());
            TermsAndConditionsToggleCommand = new Command(ExecuteTermsAndConditionsToggleCommand);
            SendEmailEnableToggleCommand = new Command(ExecuteSendEmailEnableToggleCommand);
        }

        #endregion

        #region Task Methods
        void ExecuteSendEmailEnableToggleCommand(object obj)
        {
            UserAgreedToReceiveEmails = !UserAgreedToReceiveEmails;
        }

        void ExecuteTermsAndConditionsToggleCommand(object obj)
        {
            IsUserAgreedTermsAndConditions = !IsUserAgreedTermsAndConditions;
        }

        private async Task ExecuteBackCommand()
        {
            // Pops only when the navigation stack has at least one page.
            if (Application.Current.MainPage.Navigation.NavigationStack.Any())
                await Application.Current.MainPage.Navigation.PopAsync();
        }

        private async Task ExecuteHelpClicked()
        {
            if (!PopupNavigation.Instance.PopupStack.Any(p => p is EnrollmentHelpPage))
            {
                await PopupNavigation.Instance.PushAsync(new EnrollmentHelpPage());
            }
        }

        private async Task ExecuteTermsAndConditionsClickCommand()
        {

            try
            {
                // The analytics event and the popup both happen only when the terms popup is not
                // already open.
                if (!PopupNavigation.Instance.PopupStack.Any(p => p is TermsAndConditionsPopupPage))
                {
                    FirebaseEventHelper.SendAnalytics(FirebaseEvent.signup_tos);
                    await PopupNavigation.Instance.PushAsync(new TermsAndConditionsPopupPage());
                }
            }
            catch (Exception ex)
            {

                ErrorHelper.LoggingError(ex);
            }

        }
        /// <summary>
        /// Empty password or confirmation shows a toast and returns false. Success needs
        /// Utility.ValidatePassword to return an empty or null message, the two entries to match
        /// and the terms to be accepted. Terms not accepted show a toast. A failed password rule or
        /// a mismatch returns false without a toast.
        /// </summary>
        bool ValidateAllFields()
        {
            bool success = false;
            if (String.IsNullOrEmpty(NewPassword) || String.IsNullOrEmpty(ConfirmPassword))
            {
                ConnectivityHelper.DisplayToast(TranslateExtension.ProvideValue("EnrollmentErrorMessage11"));
                return false;
            }
            if (String.IsNullOrEmpty(Utility.ValidatePassword(NewPassword)))
            {
                if (NewPassword == ConfirmPassword && IsUserAgreedTermsAndConditions)
                    success = true;
            }
            if (!IsUserAgreedTermsAndConditions)
            {
                ConnectivityHelper.DisplayToast(@"Please confirm you have read and agreed to the Terms & Conditions.");
                return false;
            }
            return success;
        }
        public async Task PasswordAndPinNextButton()
        {
            // The guards run in order: already busy, Next disabled, no connectivity.
            if (IsEnrollmentPasswordPageBusy) return;
            if (!EnableNext) return;
            if (!ConnectivityHelper.DoIHaveInternet()) return;

            if (ValidateAllFields())
            {
                // Set when a new user is saved, or in the pre-enrolled branch when DOB and both
                // names are present; later stored in IsUserNetNewUserPreEnrolledUserBefore.
                bool _isPreEnrolledUser = false;
                bool _isAPISuccess = false;
                try
                {
                    IsEnrollmentPasswordPageBusy = true;
                    FirebaseEventHelper.SendAnalytics(FirebaseEvent.signup_pwordpinconfirm);
                    if (_isNewUser)
                    {
                        var dictionary = new System.Collections.Generic.Dictionary<string, object>();

                        dictionary.Add("LanguageCode", "EN");
                        dictionary.Add("CreatedDate", DateTime.Now);
                        dictionary.Add("EnrollmentBanner", ElveMex.EnrollmentBannerText);
                        dictionary.Add("EnrollmentDate", DateTime.Now);
                        // Fresh CRC entry built from banner constants with an empty MemberId.
                        CustomerCRC customerCRC = new CustomerCRC();
                        customerCRC.CrcId = ElveMex.BannerStaticCRCID;
                        customerCRC.MemberId = "";
                        customerCRC.LastUpdateSource = "Mobile";
                        customerCRC.ChainId = ElveMex.ChainId;
                        customerCRC.LastUpdateDate = DateTime.Now;
                        dictionary.Add("CustomerCRC", new System.Collections.Generic.List<CustomerCRC> { customerCRC });

                        if (!string.IsNullOrEmpty(EnrollmentInfo.Email))
                            dictionary.Add("EmailAddress", EnrollmentInfo.Email);
                        if (!string.IsNullOrEmpty(EnrollmentInfo.FirstName))
                            dictionary.Add("FirstName", EnrollmentInfo.FirstName);
                        if (!string.IsNullOrEmpty(EnrollmentInfo.LastName))
                            dictionary.Add("LastName", EnrollmentInfo.LastName);
                        // Compared with a fixed literal, so an empty DOB also adds the alcohol
                        // opt-in, though no BirthDate.
                        if (EnrollmentInfo.DOB != "01/01/1901")
                        {
                            dictionary.Add("AlcoholPromoOptInStatus", EnrollmentInfo.AlcoholPromoOptInStatus);
                        }
                        // DOB must be in exact MM/dd/yyyy form under the invariant culture. Any
                        // other shape throws FormatException, which the outer catch logs; the busy
                        // flag is still cleared.
                        if (!string.IsNullOrEmpty(EnrollmentInfo.DOB))
                            dictionary.Add("BirthDate", Convert.ToDateTime(DateTime.ParseExact(EnrollmentInfo.DOB, "MM/dd/yyyy", CultureInfo.InvariantCulture)));
                        if (!string.IsNullOrEmpty(EnrollmentInfo.Phone))
                            dictionary.Add("MobilePhone", Utility.GetPhoneNumber(EnrollmentInfo.Phone));
                        if (!string.IsNullOrEmpty(EnrollmentInfo.ZipCode))
                        {
                            var customerAddressDetails = new CustomerAddress();
                            customerAddressDetails.PostalCode = EnrollmentInfo.ZipCode;
                            customerAddressDetails.lastUpdateDate = DateTime.Now;
                            customerAddressDetails.lastUpdateSource = "mobile";
                            dictionary.Add("CustomerAddress", new System.Collections.Generic.List<CustomerAddress> { customerAddressDetails });
                        }

                        // The server field records opting out, so the "receive emails" choice is
                        // sent inverted as the string "false" or "true".
                        if (UserAgreedToReceiveEmails)
                        {
                            FirebaseEventHelper.SendAnalytics(FirebaseEvent.signup_emails);
                            dictionary.Add("EmailOptOutStatus", "false");
                        }
                        else
                        {
                            dictionary.Add("EmailOptOutStatus", "true");
                        }

                        dictionary.Add("EnrollmentStatus", "E");
                        dictionary.Add("AccountPassword", NewPassword);
                        dictionary.Add("TermsAndConditionsAccepted", "true");
                        dictionary.Add("LastUpdateSource", "mobile");
                        dictionary.Add("LastUpdateDate", DateTime.Now.ToString());
                        dictionary.Add("MemberId", "");
                        GetCustomerResponseV3 apiResponse = await new AccountSettingsServices().SaveCustomerInAzure(dictionary);

                        // The token is saved before the flags are set. In this branch a successful
                        // save also marks the user as pre-enrolled.
                        if (apiResponse != null && apiResponse.IsSuccess == true)
                        {
                            await SaveAuthAPIToken.SaveAPIToken(apiResponse.Token);
                            _isAPISuccess = _isPreEnrolledUser = true;
                        }
                        else
                            ConnectivityHelper.DisplayToast(TranslateExtension.ProvideValue("EnrollmentErrorMessage3"));
                    }
                    else
                    {
                        // Read unconditionally, but the result is used only inside the non-empty
                        // check on the same setting further down.
                        GetCustomerResponseV5 preRegisteredCustomerInfo = JsonConvert.DeserializeObject<GetCustomerResponseV5>(ApplicationSettings.PreEnrolledCustomerInfo);
                        var dictionary = new System.Collections.Generic.Dictionary<string, object>();
                        dictionary.Add("AccountPassword", NewPassword);
                        dictionary.Add("TermsAndConditionsAccepted", "true");
                        dictionary.Add("LastUpdateSource", "mobile");
                        dictionary.Add("LastUpdateDate", DateTime.Now.ToString());
                        dictionary.Add("EnrollmentBanner", ElveMex.EnrollmentBannerText);
                        dictionary.Add("EnrollmentStatus", "E");
                        if (UserAgreedToReceiveEmails)
                        {
                            FirebaseEventHelper.SendAnalytics(FirebaseEvent.signup_emails);
                            dictionary.Add("EmailOptOutStatus", "false");
                        }
                        else
                        {
                            dictionary.Add("EmailOptOutStatus", "true");
                        }
                        if (!string.IsNullOrEmpty(EnrollmentInfo.Email))
                            dictionary.Add("EmailAddress", EnrollmentInfo.Email);
                        if (!string.IsNullOrEmpty(EnrollmentInfo.FirstName))
                            dictionary.Add("FirstName", EnrollmentInfo.FirstName);
                        if (!string.IsNullOrEmpty(EnrollmentInfo.LastName))
                            dictionary.Add("LastName", EnrollmentInfo.LastName);
                        // Unlike the new-user branch, this adds the alcohol opt-in without
                        // checking DOB.
                        dictionary.Add("AlcoholPromoOptInStatus", EnrollmentInfo.AlcoholPromoOptInStatus);
                        if (!string.IsNullOrEmpty(EnrollmentInfo.DOB))
                        {
                            // Parsed with the fixed MM/dd/yyyy format of the new-user branch and
                            // sent as a string.
                            dictionary.Add("BirthDate", DateTime.ParseExact(EnrollmentInfo.DOB, "MM/dd/yyyy", CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture));
                        }
                        if (!string.IsNullOrEmpty(EnrollmentInfo.Phone))
                            dictionary.Add("MobilePhone", Utility.GetPhoneNumber(EnrollmentInfo.Phone));
                        if (!string.IsNullOrEmpty(EnrollmentInfo.ZipCode))
                        {

                            var customerAddressDetails = new CustomerAddress();
                            customerAddressDetails.PostalCode = EnrollmentInfo.ZipCode;
                            customerAddressDetails.lastUpdateDate = DateTime.Now;
                            customerAddressDetails.lastUpdateSource = "mobile";
                            dictionary.Add("CustomerAddress", new System.Collections.Generic.List<CustomerAddress> { customerAddressDetails });
                        }
                        // Only when DOB and both names are present does this count as completing
                        // pre-enrollment: EnrollmentDate is added and the persistent flag is set.
                        if (!string.IsNullOrEmpty(EnrollmentInfo.DOB) && !string.IsNullOrEmpty(EnrollmentInfo.FirstName) && !string.IsNullOrEmpty(EnrollmentInfo.LastName))
                        {
                            dictionary.Add("EnrollmentDate", DateTime.Now);
                            _isPreEnrolledUser = true;
                            ApplicationSettings.IsUserPreEnrolledUserBefore = true;
                        }
                        // MemberId comes from the stored record. The CRC list gets the stored
                        // entry whose ChainId matches the banner chain, or the freshly built one
                        // when none matches.
                        if (!string.IsNullOrEmpty(ApplicationSettings.PreEnrolledCustomerInfo))
                        {
                            dictionary.Add("MemberId", preRegisteredCustomerInfo.MemberId);
                            CustomerCRC customerCRC = new CustomerCRC();
                            customerCRC.CrcId = ElveMex.BannerStaticCRCID;
                            customerCRC.MemberId = "";
                            customerCRC.LastUpdateSource = "Mobile";
                            string ChainId = ElveMex.ChainId;
                            customerCRC.ChainId = ChainId;
                            customerCRC.LastUpdateDate = DateTime.Now;
                            if (preRegisteredCustomerInfo.CustomerCRC != null && preRegisteredCustomerInfo.CustomerCRC.Count > 0)
                            {
                                var _barugoTenant = preRegisteredCustomerInfo.CustomerCRC.FirstOrDefault(x => x.ChainId == ChainId);
                                if (_barugoTenant != null)
                                    customerCRC = _barugoTenant;
                            }
                            dictionary.Add("CustomerCRC", new System.Collections.Generic.List<CustomerCRC> { customerCRC });
                        }
                        GetCustomerResponseV3 apiResponse = await new AccountSettingsServices().SaveCustomerInAzure(dictionary);
                        if (apiResponse != null && apiResponse.IsSuccess == true)
                        {
                            await SaveAuthAPIToken.SaveAPIToken(apiResponse.Token);
                            _isAPISuccess = true;
                        }
                        else
                            ConnectivityHelper.DisplayToast(TranslateExtension.ProvideValue("EnrollmentErrorMessage3"));
                    }
                    // Reached with _isAPISuccess false only when a branch's save failed; that
                    // branch has already shown a toast.
                    if (_isAPISuccess)
                    {

                        DeepLinkHelper.TrackBranchEvent(BranchEventTypes.CompleteRegistration, "");

                        AccountSettingsServices accountSettingsService = new AccountSettingsServices();
                        var searchResponse = await accountSettingsService.GetCustomerByCriteria(new CustomerSearchRequest()
                        {
                            MobilePhoneNumber = !string.IsNullOrEmpty(EnrollmentInfo.Phone) ? Utility.GetPhoneNumber(EnrollmentInfo.Phone) : CustomerInfoHelper.Instance.GetCustomerMobilePhoneNumber()
                        });

                        // The profile cache is filled only when the search succeeds and returns a
                        // non-empty customer list; the first customer is used.
                        if (searchResponse != null && searchResponse.IsSuccessful && searchResponse.Customers != null && searchResponse.Customers.Any())
                        {
                            ApplicationSettings.EnrollmentCustomerInfo = JsonConvert.SerializeObject(new GetCustomerResponseV3()
                            {
                                Customer = searchResponse.Customers.FirstOrDefault(),
                                IsSuccess = true,
                                ValidPhoneNumber = true,
                                ErrorMessage = null
                            });
                            // FirstOrDefault is safe here because the condition above requires a
                            // non-empty list.
                            ApplicationSettings.UserMemberNumber = searchResponse.Customers.FirstOrDefault().MemberId;
                            ApplicationSettings.UserFirstName = searchResponse.Customers.FirstOrDefault().FirstName;
                            // Stored in the same MM/dd/yyyy invariant format that the enrollment
                            // DOB is parsed with.
                            ApplicationSettings.CustomerBirthDate = searchResponse.Customers.FirstOrDefault().BirthDate.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);
                            // Taken from CustomerInfoHelper rather than from the search result.
                            ApplicationSettings.UserMobilePhoneNumber = Utility.GetPhoneNumber(CustomerInfoHelper.Instance.GetCustomerMobilePhoneNumber());
                            ApplicationSettings.IsUserNetNewUserPreEnrolledUserBefore = _isPreEnrolledUser;
                            ApplicationSettings.IsSMSVerificationCodeValidated = ApplicationSettings.IsUserSetPasswordPIN = true;
                        }

                        // Replacing MainPage drops the whole enrollment navigation stack, so
                        // nothing after this line navigates back.
                        Application.Current.MainPage = new MainPage(null);
                        // The tracking prompt depends on the platform service. A non-null
                        // remote-config value overrides AppTrackingPromptPage before the popup
                        // opens. Errors are logged, and the end event is tracked in finally either
                        // way.
                        if (DependencyService.Get<IAppTrackingTransparencyService>().ShouldShowPrompt())
                        {
                            try
                            {
                                Analytics.TrackEvent("GetFirebaseConfigEnrollmentS", null);
                                var firebasePromptPage = await DependencyService.Get<IRemoteConfigurationService>().GetAsync<string>("AppTrackingPrePromptPage");
                                if (firebasePromptPage != null)
                                    AppTrackingViewModel.AppTrackingPromptPage = firebasePromptPage;
                                
                                await PopupNavigation.Instance.PushAsync(new ATTPrePermissionPromptPage());
                            }

                            catch (Exception ex)
                            {
                                ErrorHelper.LoggingError(ex, "Firebase Get Remote Config Error", "Error getting ATT remote config.");
                            }
                            finally
                            {
                                Analytics.TrackEvent("GetFirebaseConfigEnrollmentE", null);
                            }
                        }
                    }
                    else
                    {
                        ConnectivityHelper.DisplayToast(TranslateExtension.ProvideValue("EnrollmentErrorMessage3"));
                    }
                    // Cleared after success or failure, but skipped when an exception reaches the
                    // catch below.
                    ApplicationSettings.PreEnrolledCustomerInfo = string.Empty;
                }
                catch (Exception ex)
                {
                    ErrorHelper.LoggingError(ex);
                }
                finally
                {
                    // Always resets busy, so the Next button works again after any outcome.
                    IsEnrollmentPasswordPageBusy = false;
                }
            }
        }

        #endregion

    }
}
