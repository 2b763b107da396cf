/*
 * Signs the user in with an email and the new password after a password reset. The Lets Go command
 * calls RestServices.ValidatePasswordTokenFromEmail. If the reply carries an object, it writes the
 * phone number, API token, serialized customer info and a smaller customer record into
 * ApplicationSettings, then calls SaveUserDetailCache. Fault replies and empty replies both clear
 * the password and show the same toast. _passwordRetryCount persists across presses and caps the
 * number of tries, and IsLoginPasswordPageBusy blocks overlapping presses.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using SELLEZO.Constants;
using static SELLEZO.Constants.Themes;
using SELLEZO.Helpers;
using SELLEZO.Localization;
using SELLEZO.Models.Enrollment;
using SELLEZO.Models.JALVIRIO;
using SELLEZO.Services;
using SELLEZO.Settings;
using SELLEZO.Views;
using SELLEZO.Views.Login;

namespace SELLEZO.ViewModels
{
    public class UpdatePasswordLoginPageViewModel : BaseViewModel
    {
        #region Properties

        /// <summary>
        /// Counts login calls that returned without throwing. It is checked before the next call,
        /// and no method here resets it.
        /// </summary>
        private int _passwordRetryCount;
        private bool _isBusyLoginPasswordPage;
        public bool IsLoginPasswordPageBusy
        {
            get => _isBusyLoginPasswordPage;
            set => SetProperty(ref _isBusyLoginPasswordPage, value);
        }
        private string _email;

        public string Email
        {
            get { return _email; }
            set
            {
                _email = value;
                NotifyPropertyChanged(nameof(Email));
            }
        }

        private string _password;

        public string Password
        {
            get { return _password; }
            set
            {
                _password = value;
                NotifyPropertyChanged(nameof(Password));
            }
        }

        private bool _isInputValidEmail;

        public bool IsInputValidEmail
        {
            get => _isInputValidEmail;
            set
            {
                _isInputValidEmail = value;
                // Each of the two flag setters recomputes IsInputValid, so it is true only when
                // the email and password are both marked valid.
                IsInputValid = IsInputValidEmail && IsInputValidPassword;
                NotifyPropertyChanged(nameof(IsInputValidEmail));
            }
        }

        private bool _isInputValidPassword;

        public bool IsInputValidPassword
        {
            get => _isInputValidPassword;
            set
            {
                _isInputValidPassword = value;
                IsInputValid = IsInputValidEmail && IsInputValidPassword;
                NotifyPropertyChanged(nameof(IsInputValidPassword));
            }
        }

        private bool _isInputValid;

        /// <summary>
        /// Exposed for binding only. The Lets Go command tests the two separate flags rather than
        /// this one.
        /// </summary>
        public bool IsInputValid
        {
            get => _isInputValid;
            set
            {
                _isInputValid = value;
                NotifyPropertyChanged(nameof(IsInputValid));
            }
        }

        public string FooterImage { get { return ElveMex.ResetPasswordFooter; } }
        public ICommand LetsGoButtonClickCommand { get; private set; }
        public ICommand BackButtonClickCommand { get; private set; }
        public ICommand HelpClickedCommand { get; private set; }
        #endregion

        #region fields

        #endregion

        #region Constructor

        public UpdatePasswordLoginPageViewModel(string email)
        {
            Email = email;
            HelpClickedCommand = new Command(async () => await ExecuteHelpClicked());
            BackButtonClickCommand = new Command(ExecuteBackButtonClicked);
            LetsGoButtonClickCommand = new Command(async () => await ExecuteLetsGoButtonClickCommand());
        }
        #endregion

        #region Functions
        private void ExecuteBackButtonClicked()
        {
            // Assigning MainPage swaps in a fresh navigation root, so all earlier pages are
            // dropped rather than popped one at a time.
            Application.Current.MainPage = new NavigationPage(new OnboardingPage());
        }

        private async Task ExecuteHelpClicked()
        {
            // Returns if an EnrollmentHelpPage is already on the popup stack, so repeated taps do
            // not push duplicate help popups.
            if (PopupNavigation.Instance.PopupStack.Any(p => p is EnrollmentHelpPage))
            {
                return;
            }
            await PopupNavigation.Instance.PushAsync(new EnrollmentHelpPage(), true);
        }

        public async Task ExecuteLetsGoButtonClickCommand()
        {
            // Returns only when both flags are false. If either one is true, the method continues.
            if (!IsInputValidEmail && !IsInputValidPassword) { return; }
            if (IsLoginPasswordPageBusy) { return; } // don't execute command

            try
            {
                // The connectivity and retry checks run before the busy flag is set, but their
                // returns still pass through finally, which sets the flag to false.
                if (!ConnectivityHelper.DoIHaveInternet())
                {
                    AppLogging.Toast(TranslateExtension.ProvideValue("InternetOfflineMessage"), true);
                    return;
                }

                // The count is checked before the call and incremented after it, so counts 0 to 3
                // allow four calls. The fifth press clears Password and shows LoginErrorMessage7.
                if (_passwordRetryCount > 3)
                {
                    Password = "";
                    ConnectivityHelper.DisplayToast(TranslateExtension.ProvideValue("LoginErrorMessage7"));
                    return;
                }
            
                IsLoginPasswordPageBusy = true;

                if (!string.IsNullOrEmpty(Password))
                {
                    ValidatePasswordTokenResponse validateEmailResponse = await new RestServices().ValidatePasswordTokenFromEmail(Email, Password);

                    _passwordRetryCount++;

                    // A fault message in the reply wins over any object also present: the password
                    // is cleared and ForgotPasswordErrorMessage7 is shown.
                    if (validateEmailResponse != null && validateEmailResponse.FaultMessage != null && validateEmailResponse.FaultMessage.Message != null)
                    {
                        Password = "";
                        AppLogging.Toast(TranslateExtension.ProvideValue("ForgotPasswordErrorMessage7"), true);
                        
                        return;
                    }

                    if (validateEmailResponse != null && validateEmailResponse.Object != null)
                    { 
                        // Stored in the same setting that the SMS verification view model reads
                        // when it resends a code.
                        ApplicationSettings.UserMobilePhoneNumber = validateEmailResponse.Object.Customer.MobilePhone;

                        await SaveAuthAPIToken.SaveAPIToken(validateEmailResponse.Object.Token);

                        ApplicationSettings.EnrollmentCustomerInfo = JsonConvert.SerializeObject(new GetCustomerResponseV3
                        {
                            Customer = validateEmailResponse.Object.Customer,
                            IsSuccess = true,
                            ValidPhoneNumber = true,
                            ErrorMessage = null
                        });

                        // A second, smaller record keeps only the email and mobile number, as a
                        // CustomerResponse JSON string.
                        ApplicationSettings.EnrollmentCustomerResponse = JsonConvert.SerializeObject(new CustomerResponse
                        {
                            EmailAddress = validateEmailResponse.Object.Customer.EmailAddress,
                            MobilePhoneNumber = validateEmailResponse.Object.Customer.MobilePhone
                        });

                        // UserStoreID is emptied before SaveUserDetailCache runs.
                        ApplicationSettings.UserStoreID = string.Empty;

                        await EnrollmentLoginHelper.SaveUserDetailCache();
                    }
                    else
                    {
                        // Reached when the reply is null or has no Object. It is handled the same
                        // way as a fault reply.
                        Password = "";
                        AppLogging.Toast(TranslateExtension.ProvideValue("ForgotPasswordErrorMessage7"), true);
                    }
                }
                else
                {
                    // An empty password makes no service call and does not count as a try.
                    AppLogging.Toast(TranslateExtension.ProvideValue("ForgotPasswordErrorMessage8"), true);
                }
            }
            catch (Exception e)
            {
                ErrorHelper.LoggingError(e);
            }
            finally
            {
                IsLoginPasswordPageBusy = false;
            }
        }
        #endregion
    }
}
