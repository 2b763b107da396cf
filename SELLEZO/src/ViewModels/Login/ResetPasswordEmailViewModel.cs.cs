/*
 * Sends a password-reset link to an email that the constructor supplies and the user can edit
 * through Email. The send command first checks IsInputValid, the busy flag and connectivity, then
 * rejects an empty email, then calls EnrollmentLoginHelper.SendResetLink. A non-null result is
 * passed with the email to a ResetPasswordInfo page. The busy flag is the shared state that stops
 * a second tap from starting another request while one is running.
 */
using Rg.Plugins.Popup.Services;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using SELLEZO.Constants;
using SELLEZO.Helpers;
using SELLEZO.Localization;
using SELLEZO.Models.JALVIRIO;
using SELLEZO.Services;
using SELLEZO.Views;
using SELLEZO.Views.Login;
using Xamarin.Forms;

namespace SELLEZO.ViewModels.Login
{
    /// <summary>
    /// Requests a password-reset link for an email that the page can prefill.
    /// </summary>
    public class ResetPasswordEmailViewModel : BaseViewModel
    {
        #region Private Properties
        /// <summary>
        /// Starts as the constructor's emailId and can be changed by the binding. The send command
        /// reads it at tap time, so the link goes to whatever the field holds then.
        /// </summary>
        private string _email;
        private bool _isResetPasswordEmailPageBusy;
        private bool _isInputValid;
        #endregion

        public string Email
        {
            get => _email;
            set
            {
                _email = value;
                NotifyPropertyChanged("Email");
            }
        }

        /// <summary>
        /// Set and cleared only by the send command. While it is true, further taps return at once.
        /// </summary>
        public bool IsResetPasswordEmailPageBusy
        {
            get => _isResetPasswordEmailPageBusy;
            set => SetProperty(ref _isResetPasswordEmailPageBusy, value);
        }

        /// <summary>
        /// Set from outside this class. While it is false, the send command does nothing and shows
        /// no toast.
        /// </summary>
        public bool IsInputValid
        {
            get => _isInputValid;
            set
            {
                _isInputValid = value;
                NotifyPropertyChanged("IsInputValid");
            }
        }

        #region Icommand
        public ICommand HelpClickedCommand { get; }
        public ICommand SendResetLinkButtonClickCommand { get; }
        public ICommand BackArrowClickedCommand { get; }
        #endregion

        /// <summary>
        /// A null or empty emailId is accepted here and is caught only when the send command runs,
        /// which then shows an error toast.
        /// </summary>
        public ResetPasswordEmailViewModel(string emailId)
        {
            Email = emailId;
            IsResetPasswordEmailPageBusy = false;
            HelpClickedCommand = new Command(async () => await ExecuteHelpClicked());
            SendResetLinkButtonClickCommand = new Command(async () => await ExecuteSendResetLinkButtonClickCommand());
            BackArrowClickedCommand = new Command(async () => await ExecuteBackArrowClickCommand());
        }

        async Task ExecuteHelpClicked()
        {
            // Checks the popup stack by type, so repeated taps open at most one help page.
            if (!PopupNavigation.Instance.PopupStack.Any(p => p is EnrollmentHelpPage))
            {
                await PopupNavigation.Instance.PushAsync(new EnrollmentHelpPage(), true);
            }
        }

        async Task ExecuteSendResetLinkButtonClickCommand()
        {
            // Unlike the other pages, no toast is shown when offline. The tap is simply ignored.
            if (!IsInputValid||IsResetPasswordEmailPageBusy||!ConnectivityHelper.DoIHaveInternet())
                return;
            // Null and empty are rejected here, but a whitespace-only value goes on to the
            // request.
            if (string.IsNullOrEmpty(Email))
            {
                AppLogging.Toast(TranslateExtension.ProvideValue("EnrollmentErrorMessage2"));
                return;
            }
            // Set just before the try, so the finally block always clears it once the request
            // starts.
            IsResetPasswordEmailPageBusy = true;
            try
            {
                // A non-null Customer moves on to the info page. A null response shows an error
                // and stays on this page.
                var resetGuestPasswordResponse = await EnrollmentLoginHelper.SendResetLink(Email, "ResetPasswordEmailViewModel");
                if (resetGuestPasswordResponse != null)
                {
                    // Pushes the current Email value together with the Customer returned for it.
                    await Application.Current.MainPage.Navigation.PushAsync(new ResetPasswordInfo(Email, resetGuestPasswordResponse));
                }
                else
                {
                    ConnectivityHelper.DisplayToast(TranslateExtension.ProvideValue("ForgotPasswordErrorMessage2"));
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the request or from navigation are logged and not rethrown, so
                // the command never faults.
                ErrorHelper.LoggingError(ex);
            }
            finally
            {
                IsResetPasswordEmailPageBusy = false;
            }
        }

        async Task ExecuteBackArrowClickCommand()
        {
            // Pops without checking the stack.
            await Application.Current.MainPage.Navigation.PopAsync();
        }
    }
}
