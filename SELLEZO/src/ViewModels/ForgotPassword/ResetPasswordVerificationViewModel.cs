/*
 * Submit removes whitespace from the typed code, compares it with the stored code and, on a match,
 * pushes UpdatePasswordPage with the email and the customer currently held. Resend calls
 * EnrollmentLoginHelper.SendResetLink; when it returns a customer, that customer replaces the held
 * one and the entry is cleared. The busy flag is set only while a resend runs, and Submit and
 * Resend both return at once while it is set.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Input;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using SELLEZO.Helpers;
using SELLEZO.Localization;
using SELLEZO.Models.AccountSettings;
using SELLEZO.Settings;
using SELLEZO.Views;

namespace SELLEZO.ViewModels.ForgotPassword
{
    /// <summary>
    /// Checks the code from the reset email against the one last sent (kept in
    /// ApplicationSettings.SMSAuthorizationCode) and then opens the new-password page.
    /// </summary>
    public class ResetPasswordVerificationViewModel : BaseViewModel
    {
        #region Declarations
        /// <summary>
        /// Fixed for the page's life; used for every resend and passed to UpdatePasswordPage.
        /// </summary>
        private readonly string _email;
        /// <summary>
        /// Replaced after a successful resend, so UpdatePasswordPage gets the customer from the
        /// latest send.
        /// </summary>
        private Customer _customer;
        private string _verificationCode;
        private bool _isResetPasswordVerificationPageBusy;
        #endregion

        #region Properties
        /// <summary>
        /// The setter raises the change notification itself, so clearing the code after a resend
        /// reaches the binding.
        /// </summary>
        public string VerificationCode
        {
            get => _verificationCode;
            set
            {
                _verificationCode = value;
                NotifyPropertyChanged(nameof(VerificationCode));
            }
        }

        public bool IsResetPasswordVerificationPageBusy
        {
            get => _isResetPasswordVerificationPageBusy;
            set => SetProperty(ref _isResetPasswordVerificationPageBusy, value);
        }

        public ICommand SubmitButtonClickCommand { get; }
        public ICommand ResendCodeClickedCommand { get; }
        public ICommand BackArrowClickedCommand { get; }
        public ICommand HelpClickedCommand { get; }
        #endregion

        #region Constructor
        public ResetPasswordVerificationViewModel(string email, Customer customer)
        {
            _email = email;
            _customer = customer;
            SubmitButtonClickCommand = new Command(async () => await ExecuteSubmitButtonClickCommand());
            ResendCodeClickedCommand = new Command(async () => await ExecuteResendCodeClickCommand());
            BackArrowClickedCommand = new Command(async () => await Application.Current.MainPage.Navigation.PopAsync());
            HelpClickedCommand = new Command(async () => await ExecuteHelpClicked());
        }
        #endregion

        #region Functions
        async Task ExecuteSubmitButtonClickCommand()
        {
            // Submitting is ignored while a resend is in progress.
            if (IsResetPasswordVerificationPageBusy)
                return;
            if (string.IsNullOrWhiteSpace(VerificationCode))
            {
                AppLogging.Toast(TranslateExtension.ProvideValue("ForgotPasswordErrorMessage6"), true);
                return;
            }
            // Spaces the device may add to a pasted code are ignored.
            var code = Regex.Replace(VerificationCode, @"\s+", string.Empty);
            // An empty stored code rejects any input. Typed "12 34" becomes "1234" and passes only
            // if the stored code is exactly "1234".
            if (string.IsNullOrEmpty(ApplicationSettings.SMSAuthorizationCode) || code != ApplicationSettings.SMSAuthorizationCode)
            {
                AppLogging.Toast(TranslateExtension.ProvideValue("ForgotPasswordErrorMessage9"), true);
                return;
            }
            // Navigation is not wrapped in the busy flag.
            await Application.Current.MainPage.Navigation.PushAsync(new UpdatePasswordPage(_email, _customer));
        }

        async Task ExecuteResendCodeClickCommand()
        {
            if (IsResetPasswordVerificationPageBusy)
                return;
            // The connection is checked before the busy flag is set, so an offline tap leaves the
            // page idle.
            if (!ConnectivityHelper.DoIHaveInternet())
            {
                AppLogging.Toast(TranslateExtension.ProvideValue("InternetOfflineMessage"));
                return;
            }
            // Set before the await and cleared in finally, so an exception from the send never
            // leaves the page busy.
            IsResetPasswordVerificationPageBusy = true;
            try
            {
                var customer = await EnrollmentLoginHelper.SendResetLink(_email, "ResetPasswordVerificationViewModel");
                // A null customer means no link was sent; that case gets its own toast and leaves
                // the held customer and the typed code as they were.
                if (customer != null)
                {
                    _customer = customer;
                    VerificationCode = string.Empty;
                    AppLogging.Toast(TranslateExtension.ProvideValue("ForgotPasswordErrorMessage4"));
                }
                else
                {
                    ConnectivityHelper.DisplayToast(TranslateExtension.ProvideValue("ForgotPasswordErrorMessage2"));
                }
            }
            catch (Exception ex)
            {
                // Exceptions are only logged; no toast is shown.
                ErrorHelper.LoggingError(ex);
            }
            finally
            {
                IsResetPasswordVerificationPageBusy = false;
            }
        }

        async Task ExecuteHelpClicked()
        {
            // The help popup opens animated, and only if none is already open.
            if (!PopupNavigation.Instance.PopupStack.Any(p => p is EnrollmentHelpPage))
                await PopupNavigation.Instance.PushAsync(new EnrollmentHelpPage(), true);
        }
        #endregion
    }
}
