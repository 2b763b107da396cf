/*
 * Drives the password step of an email login: the page binds Password, IsInputValid and the
 * display texts, and its commands run the handlers below. ExecuteEnterButtonClickCommand checks
 * connectivity and an attempt counter, sends the email and password to RestServices, and on
 * success writes the returned token and customer data to ApplicationSettings. On a failed check it
 * swaps the title, prompt and colour to offer a reset instead. ExecuteForgotPasswordClicked asks
 * EnrollmentLoginHelper for a reset link and opens ResetPasswordInfo with the result. Both
 * handlers share IsLoginPasswordPageBusy as a re-entry guard and _passwordRetryCount as an attempt
 * limit.
 */
using Rg.Plugins.Popup.Services;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using SELLEZO.Constants;
using static SELLEZO.Constants.Themes;
using SELLEZO.Helpers;
using SELLEZO.Localization;
using SELLEZO.Models.JALVIRIO;
using SELLEZO.Services;
using SELLEZO.Settings;
using SELLEZO.Views;
using SELLEZO.Views.Login;
using Xamarin.Forms;

namespace SELLEZO.ViewModels.Login
{
    public class LoginPasswordViewModel : BaseViewModel
    {
        #region Private Properties
        private string _password;
        /// <summary>
        /// Re-entry guard shared by the enter and forgot-password handlers: each returns at once
        /// while it is true, and each clears it in its finally block.
        /// </summary>
        private bool _isBusyLoginPasswordPage;
        private string _userEmail;
        /// <summary>
        /// Counts password submissions that reached the server. Nothing in this class resets it, so
        /// it only grows for the life of this view model. Both the enter and forgot-password
        /// handlers refuse to go on once it exceeds 3.
        /// </summary>
        private int _passwordRetryCount;
        private string _titleText;
        private string _commandText;
        private string _commandTextFontColor;
        private bool _isInputValid;
        #endregion
        public string Password
        {
            get => _password;
            set
            {
                _password = value;
                NotifyPropertyChanged("Password");
            }
        }

        public bool IsLoginPasswordPageBusy
        {
            get => _isBusyLoginPasswordPage;
            set => SetProperty(ref _isBusyLoginPasswordPage, value);
        }

        public string TitleText
        {
            get => _titleText;
            set
            {
                _titleText = value;
                NotifyPropertyChanged("TitleText");
            }
        }

        public string CommandText
        {
            get => _commandText;
            set
            {
                _commandText = value;
                NotifyPropertyChanged("CommandText");
            }
        }

        public string CommandTextFontColor
        {
            get => _commandTextFontColor;
            set
            {
                _commandTextFontColor = value;
                NotifyPropertyChanged("CommandTextFontColor");
            }
        }

        public bool IsInputValid
        {
            get => _isInputValid;
            set
            {
                _isInputValid = value;
                NotifyPropertyChanged("IsInputValid");
            }
        }

        public string FooterImage
        {
            get => ElveMex.LoginPageFooter;
        }

        #region Icommand
        public ICommand EnterButtonClickCommand { get; }
        public ICommand BackButtonClickCommand { get; }
        public ICommand HelpClickedCommand { get; }
        public ICommand ForgotPasswordClickedCommand { get; }
        public ICommand BackCommand { get; }
        #endregion

        /// <summary>
        /// Seeds the default welcome title and the verify-with-password prompt.
        /// ExecuteEnterButtonClickCommand overwrites them after a failed attempt, and nothing here
        /// restores them. The email is kept as given and is sent unchanged to both the password
        /// check and the reset-link request.
        /// </summary>
        public LoginPasswordViewModel(string email)
        {
            _userEmail = email;
            TitleText = TranslateExtension.ProvideValue("LoginPasswordPage1WelcomeText");
            CommandText = TranslateExtension.ProvideValue("LoginPasswordPage2VerifyWithPasswordText");
            CommandTextFontColor = BrandMainTextColor;
            IsLoginPasswordPageBusy = false;
            HelpClickedCommand = new Command(async () => await ExecuteHelpClicked());
            BackButtonClickCommand = new Command(async () => await ExecuteBackButtonClicked());
            ForgotPasswordClickedCommand = new Command(async () => await ExecuteForgotPasswordClicked());
            EnterButtonClickCommand = new Command(async () => await ExecuteEnterButtonClickCommand());
            BackCommand = new Command(async () => await ExecuteBackCommand());
        }

        async Task ExecuteBackButtonClicked()
        {
            // Pops only when the navigation stack holds at least one page.
            if (Application.Current.MainPage.Navigation.NavigationStack.Any<Xamarin.Forms.Page>())
                await Application.Current.MainPage.Navigation.PopAsync();
        }

        async Task ExecuteForgotPasswordClicked()
        {
            // Ignored while a login or reset request is in flight, so a double tap does not send
            // two reset links.
            if (IsLoginPasswordPageBusy)
                return;
            try
            {
                // The attempt limit is checked before connectivity here, so a locked-out user sees
                // the lockout message even when offline. The password is cleared in that case.
                if (_passwordRetryCount > 3)
                {
                    Password = "";
                    ConnectivityHelper.DisplayToast(TranslateExtension.ProvideValue("LoginErrorMessage2"));
                    return;
                }
                if (!ConnectivityHelper.DoIHaveInternet())
                {
                    AppLogging.Toast(TranslateExtension.ProvideValue("InternetOfflineMessage"));
                    return;
                }
                IsLoginPasswordPageBusy = true;
                var resetGuestPasswordResponse = await EnrollmentLoginHelper.SendResetLink(_userEmail, "LoginPasswordViewModel");
                // A non-null result is the customer returned for the reset request, and it is
                // passed with the email to the ResetPasswordInfo page. A null result is treated as
                // a failed request and only shows a toast.
                if (resetGuestPasswordResponse != null)
                {
                    AppLogging.Toast(TranslateExtension.ProvideValue("ForgotPasswordErrorMessage4"));
                    await Application.Current.MainPage.Navigation.PushAsync(new ResetPasswordInfo(_userEmail, resetGuestPasswordResponse));
                }
                else
                {
                    ConnectivityHelper.DisplayToast(TranslateExtension.ProvideValue("ForgotPasswordErrorMessage2"));
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the request or the navigation are logged and swallowed, and the
                // user gets no toast for them.
                ErrorHelper.LoggingError(ex);
            }
            finally
            {
                IsLoginPasswordPageBusy = false;
            }
        }

        async Task ExecuteHelpClicked()
        {
            // Pushes the help popup only when one is not already on the popup stack, so repeated
            // taps do not stack copies.
            if (!PopupNavigation.Instance.PopupStack.Any(p => p is EnrollmentHelpPage))
            {
                await PopupNavigation.Instance.PushAsync(new EnrollmentHelpPage(), true);
            }
        }

        async Task ExecuteEnterButtonClickCommand()
        {
            // Returns before touching the busy flag when the page reports invalid input or a
            // request is already running.
            if (!IsInputValid||IsLoginPasswordPageBusy)
                return;
            try
            {
                // Busy is raised before the connectivity check, so the offline and lockout returns
                // below still pass through finally, which clears it.
                IsLoginPasswordPageBusy = true;
                if (!ConnectivityHelper.DoIHaveInternet())
                {
                    AppLogging.Toast(TranslateExtension.ProvideValue("InternetOfflineMessage"));
                    return;
                }
                // The counter is bumped after each server call, so submissions made at counts 0 to
                // 3 go through. After four calls the count is 4, which exceeds 3, so the fifth
                // submission is refused.
                if (_passwordRetryCount > 3)
                {
                    Password = "";
                    ConnectivityHelper.DisplayToast(TranslateExtension.ProvideValue("LoginErrorMessage7"));
                    return;
                }
                // An empty password shows a toast and leaves the counter unchanged.
                if (!string.IsNullOrEmpty(Password))
                {
                    ValidatePasswordTokenResponse validateEmailResponse = await new RestServices().ValidatePasswordTokenFromEmail(_userEmail, Password);
                    // Counted before the result is examined, so successful calls also count toward
                    // the limit.
                    _passwordRetryCount = _passwordRetryCount + 1;
                    // A response that carries a fault message is treated as a failed attempt. The
                    // screen switches to the oops title and the reset prompt in the header colour.
                    if (validateEmailResponse != null && validateEmailResponse.FaultMessage != null && validateEmailResponse.FaultMessage.Message != null)
                    {
                        TitleText = TranslateExtension.ProvideValue("LoginPasswordPage6WelcomeTextOops");
                        CommandText = TranslateExtension.ProvideValue("LoginPasswordPage7ResetPasswordText");
                        CommandTextFontColor = BrandMainHeaderTextColor;
                    }
                    else if (validateEmailResponse != null && validateEmailResponse.Object != null)
                    {
                        // Success path, taken only when Object is present. The phone number, the
                        // API token and two serialized customer snapshots are written to
                        // ApplicationSettings, in that order, before the login event is tracked
                        // and the user cache is saved.
                        ApplicationSettings.UserMobilePhoneNumber = validateEmailResponse.Object.Customer.MobilePhone;
                        await SaveAuthAPIToken.SaveAPIToken(validateEmailResponse.Object.Token);
                        ApplicationSettings.EnrollmentCustomerInfo = Newtonsoft.Json.JsonConvert.SerializeObject(new GetCustomerResponseV3
                        {
                            Customer = validateEmailResponse.Object.Customer,
                            IsSuccess = true,
                            ValidPhoneNumber = true,
                            ErrorMessage = null
                        });
                        ApplicationSettings.EnrollmentCustomerResponse = Newtonsoft.Json.JsonConvert.SerializeObject(new SELLEZO.Models.Enrollment.CustomerResponse
                        {
                            EmailAddress = validateEmailResponse.Object.Customer.EmailAddress,
                            MobilePhoneNumber = validateEmailResponse.Object.Customer.MobilePhone
                        });

                        // The stored store ID is emptied on every successful login.
                        ApplicationSettings.UserStoreID = string.Empty;
                        DeepLinkHelper.TrackBranchEvent(BranchEventTypes.Login, string.Empty);
                        await EnrollmentLoginHelper.SaveUserDetailCache();
                    }
                    else
                    {
                        // A null response, or one with neither a fault message nor an Object, gets
                        // the same failure display as a fault message.
                        TitleText = TranslateExtension.ProvideValue("LoginPasswordPage6WelcomeTextOops");
                        CommandText = TranslateExtension.ProvideValue("LoginPasswordPage7ResetPasswordText");
                        CommandTextFontColor = BrandMainHeaderTextColor;
                    }
                }
                else
                {
                    // Reached only when IsInputValid was true but Password is null or empty.
                    AppLogging.Toast(TranslateExtension.ProvideValue("LoginErrorMessage8"));
                }
            }
            catch (Exception ex)
            {
                // Logged and swallowed. The counter may already have been bumped if the exception
                // came after the server call.
                ErrorHelper.LoggingError(ex);
            }
            finally
            {
                IsLoginPasswordPageBusy = false;
            }
        }

        async Task ExecuteBackCommand()
        {
            // The same guarded pop as ExecuteBackButtonClicked, bound to BackCommand.
            if (Application.Current.MainPage.Navigation.NavigationStack.Any<Xamarin.Forms.Page>())
                await Application.Current.MainPage.Navigation.PopAsync();
        }
    }
}
