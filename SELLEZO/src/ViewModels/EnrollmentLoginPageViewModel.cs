/*
 * Backs a screen where the user logs in with an email or phone number, or signs up for rewards.
 * The log-in command checks the entry, calls the email or phone login helper and, when the helper
 * returns true, stores the entry in _emailPhone. The sign-up command reads _emailPhone, which
 * starts as the constructor's loginValue and is replaced only after a successful login. It sorts
 * that value into email, phone or neither and pushes the user-info page with the matching field
 * filled in. IsBusyCallingAPI stops overlapping login calls, IsBusyEnrollmentLoginPage drives the
 * busy display, and both are cleared in a finally block.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using static SELLEZO.Constants.Themes;
using SELLEZO.Helpers;
using TextType = SELLEZO.Helpers.TextType;
using SELLEZO.Localization;
using SELLEZO.Services;
using SELLEZO.Views;

namespace SELLEZO.ViewModels
{
    public class EnrollmentLoginPageViewModel : BaseViewModel
    {
        #region Declarations

        private string _emailOrPhoneNumber;
        public bool _isBusyCallingAPI;
        public bool _isValidEntry;
        private bool _isBusyEnrollmentLoginPage;
        /// <summary>
        /// Value that sign-up classifies and prefills; only a login helper result of true
        /// overwrites it.
        /// </summary>
        private string _emailPhone;

        #endregion

        #region Properties

        public string EmailOrPhoneNumber
        {
            get => _emailOrPhoneNumber;
            set
            {
                _emailOrPhoneNumber = value;
                NotifyPropertyChanged(nameof(EmailOrPhoneNumber));
            }
        }

        /// <summary>
        /// Set without a change notification, so it works only as the re-entry guard checked by
        /// ExecuteLogInButtonClicked.
        /// </summary>
        public bool IsBusyCallingAPI
        {
            get => _isBusyCallingAPI;
            set => _isBusyCallingAPI = value;
        }

        /// <summary>
        /// Login does nothing while this is false, and no method in this class sets it.
        /// </summary>
        public bool IsValidEntry
        {
            get => _isValidEntry;
            set
            {
                _isValidEntry = value;
                NotifyPropertyChanged(nameof(IsValidEntry));
            }
        }

        public bool IsBusyEnrollmentLoginPage
        {
            get => _isBusyEnrollmentLoginPage;
            set => SetProperty(ref _isBusyEnrollmentLoginPage, value);
        }

        public string FooterImage => ElveMex.EnrollmentLoginFooter;

        #endregion

        #region Commands
        public ICommand HelpClickedCommand { get; private set; }
        public ICommand SignUpforRewardsClickedCommand { get; private set; }
        public ICommand LogInClickedCommand { get; private set; }
        #endregion


        #region Constructor
        public EnrollmentLoginPageViewModel(string loginValue)
        {
            _emailPhone = loginValue;
            IsBusyEnrollmentLoginPage = false;
            HelpClickedCommand = new Command(async () => await ExecuteHelpClicked());
            SignUpforRewardsClickedCommand = new Command(async () => await ExecuteSignUpforRewardsClicked());
            LogInClickedCommand = new Command(async () => await ExecuteLogInButtonClicked());
            HelpClickedCommand = new Command(async () => await ExecuteHelpClicked());
        }

        #endregion

        #region Task Methods
        /// <summary>
        /// Pushes the help popup only when one is not already on the popup stack, so repeated taps
        /// don't stack copies.
        /// </summary>
        private async Task ExecuteHelpClicked()
        {
            if (!PopupNavigation.Instance.PopupStack.Any(p => p is EnrollmentHelpPage))
            {
               await PopupNavigation.Instance.PushAsync(new EnrollmentHelpPage());
            }
        }

        

        private async Task ExecuteSignUpforRewardsClicked()
        {
            try
            {
                // Skips everything when a user-info page is already on the navigation stack, so a
                // double tap can't push two.
                if (!Application.Current.MainPage.Navigation.NavigationStack.Any(p => p is EnrollmentUserInfoPage))
                {
                    // A value passing IsValidEmail becomes Email. A value accepted by
                    // ValidatePhoneNumber but rejected by ValidPhoneNumberFormat shows a toast and
                    // stops. Any other value passing ValidatePhoneNumber becomes Phone. Anything
                    // else stays EmailPhone and reaches the page with both fields empty.
                    TextType stringtype = TextType.EmailPhone;
                    if (RegexUtilities.IsValidEmail(_emailPhone))
                        stringtype = TextType.Email;
                    else if (Utility.ValidatePhoneNumber(_emailPhone) &&
                             !Utility.ValidPhoneNumberFormat(_emailPhone))
                    {
                        AppLogging.Toast("Please enter a valid phone number.", true);
                        return;
                    }
                    else if (Utility.ValidatePhoneNumber(_emailPhone))
                        stringtype = TextType.Phone;
                    await Application.Current.MainPage.Navigation.PushAsync(new EnrollmentUserInfoPage(new Models.Enrollment.EnrollmentUserInfo { Email = stringtype == TextType.Email ? _emailPhone : string.Empty, Phone = stringtype == TextType.Phone ? _emailPhone : string.Empty }, true));
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex);
            }

           
        }

        private async Task ExecuteLogInButtonClicked()
        {
           
            // The guards run in order: valid entry, connectivity, no call in flight, then a
            // non-empty entry.
            if (!IsValidEntry) return;
            if (!ConnectivityHelper.DoIHaveInternet()) return;
            if (IsBusyCallingAPI) return;

            if (String.IsNullOrEmpty(EmailOrPhoneNumber))
            {
                AppLogging.Toast(TranslateExtension.ProvideValue("LoginErrorMessage1"), true);
                return;
            }

            // A value recognised as a phone number but badly formatted is rejected before any busy
            // flag is set, so nothing needs resetting.
            if (Utility.ValidatePhoneNumber(EmailOrPhoneNumber) && !Utility.ValidPhoneNumberFormat(EmailOrPhoneNumber))
            {
                AppLogging.Toast("Please enter a valid phone number.", true);
                return;

            }
            // Flags are raised before the first await so a second tap during the call is ignored.
            IsBusyCallingAPI = true;
            IsBusyEnrollmentLoginPage = true;
            RestServices restServices = new RestServices();

            try
            {
                // Email is tested before phone; input that passes neither check sends no request
                // and only toggles the busy flags.
                if (RegexUtilities.IsValidEmail(EmailOrPhoneNumber))
                {
                    var response = await EnrollmentLoginHelper.LoginViaEmail(EmailOrPhoneNumber, true, "EnrollmentLoginPageViewModel");
                    if (response == true)
                        _emailPhone = EmailOrPhoneNumber;
                }
                else if (Utility.ValidatePhoneNumber(EmailOrPhoneNumber))
                {
                    // The phone login needs an auth code, which is fetched here before the call.
                    var authcode = EnrollmentLoginHelper.GetAuthCode();
                    var response = await EnrollmentLoginHelper.LoginViaPhone(EmailOrPhoneNumber, true, "EnrollmentLoginPageViewModel", authcode);
                    if (response == true)
                        _emailPhone = EmailOrPhoneNumber;
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, TranslateExtension.ProvideValue("EnrollmentErrorMessage3"), "Error in login.");
            }
            finally
            {
                // Runs on success, failure and exception alike, so the page never stays locked
                // busy.
                IsBusyCallingAPI = false;
                IsBusyEnrollmentLoginPage = false;
            }
        }
        #endregion

    }
}
