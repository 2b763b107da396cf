/*
 * Handles the screen shown after a reset link is sent. After a fifteen-second delay it can move on
 * by itself to the reset verification page, and it lets the user resend the link, which cancels
 * that delayed move and navigates at once on success. ResetTimer is a one-shot, cancellable
 * wrapper over Device.StartTimer that the view model uses for the delay. SetSlowGotoResetPage must
 * run before ExecuteResendEmailClickCommand, because PageTimer is only created there.
 */
using Rg.Plugins.Popup.Services;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using SELLEZO.Constants;
using static SELLEZO.Constants.Themes;
using SELLEZO.Helpers;
using SELLEZO.Localization;
using SELLEZO.Models.AccountSettings;
using SELLEZO.Views;
using SELLEZO.Views.ForgotPassword;
using Xamarin.Forms;

namespace SELLEZO.ViewModels.Login
{
    /// <summary>
    /// A one-shot delay: Start schedules the callback once after timespan, and Stop cancels a run
    /// that is still pending.
    /// </summary>
    public class ResetTimer
    {
        readonly TimeSpan timespan;
        readonly Action callback;
        CancellationTokenSource cancellation;

        public ResetTimer(TimeSpan timespan, Action callback)
        {
            this.timespan = timespan;
            this.callback = callback;
            this.cancellation = new CancellationTokenSource();
        }

        public void Start()
        {
            // The current token source is captured here. Stop swaps in a fresh source, so it
            // cancels only runs scheduled before it, and a Start after Stop uses the new source
            // and is unaffected.
            CancellationTokenSource cts = this.cancellation; 
            Device.StartTimer(timespan,
                () => {
                    if (cts.IsCancellationRequested) return false;
                    callback.Invoke();
                    // Returning false makes Device.StartTimer run this once instead of repeating.
                    return false; 
                });
        }

        public void Stop()
        {
            // Atomically swaps in a new source and cancels the old one. The pending tick still
            // fires but returns without calling the callback.
            Interlocked.Exchange(ref this.cancellation, new CancellationTokenSource()).Cancel();
        }

    }
    public class ResetPasswordInfoViewModel : BaseViewModel
    {
        #region Private Properties
        private bool _isResendPasswordInfoPageBusy;
        private string _email;
        private Customer _customer;
        /// <summary>
        /// Assigned by SetSlowGotoResetPage and null until then.
        /// </summary>
        public ResetTimer PageTimer;
        #endregion


        public string ResetLinkTextColor
        {
            get => BrandColor;
        }

        public bool IsResendPasswordInfoPageBusy
        {
            get => _isResendPasswordInfoPageBusy;
            set
            {
                _isResendPasswordInfoPageBusy = value;
                NotifyPropertyChanged("IsResendPasswordInfoPageBusy");
            }
        }

        public string FooterImage
        {
            get => ElveMex.ResetPasswordFooter;
        }


        #region Icommand
        public ICommand HelpClickedCommand { get; }
        public ICommand BackArrowClickedCommand { get; }
        public ICommand ResendEmailClickedCommand { get; }
        #endregion

        public ResetPasswordInfoViewModel(string email, Customer customer)
        {
            _email = email;
            _customer = customer;
            IsResendPasswordInfoPageBusy = false;
            HelpClickedCommand = new Command(async () => await ExecuteHelpClicked());
            BackArrowClickedCommand = new Command(async () => await ExecuteBackArrowClickCommand());
            ResendEmailClickedCommand = new Command(async () => await ExecuteResendEmailClickCommand());
        }
        public void SetSlowGotoResetPage()
        {
            // After 15 seconds the page moves to ResetPasswordVerificationPage on the main thread,
            // unless Stop was called first.
            PageTimer = new ResetTimer(TimeSpan.FromSeconds(15), () =>
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await GotoResetPage();
                });
            });
            PageTimer.Start();
        }

        async Task GotoResetPage()
        {
            // Uses the current _customer, which a successful resend replaces.
            await Application.Current.MainPage.Navigation.PushAsync(new ResetPasswordVerificationPage(_email, _customer));
        }

        async Task ExecuteHelpClicked()
        {
            if (!PopupNavigation.Instance.PopupStack.Any(p => p is EnrollmentHelpPage))
            {
                await PopupNavigation.Instance.PushAsync(new EnrollmentHelpPage(), true);
            }
        }

        async Task ExecuteBackArrowClickCommand()
        {
            await Application.Current.MainPage.Navigation.PopAsync();
        }

        async Task ExecuteResendEmailClickCommand()
        {
            if (IsResendPasswordInfoPageBusy)
                return;
            if (string.IsNullOrEmpty(_email))
            {
                AppLogging.Toast(TranslateExtension.ProvideValue("EnrollmentErrorMessage2"));
                return;
            }
            // Stopped before the request so the delayed move cannot push a second verification
            // page. The timer is not restarted, so after an offline or failed resend the page
            // stays put until the user acts.
            PageTimer.Stop();
            IsResendPasswordInfoPageBusy = true;
            try
            {
                if (!ConnectivityHelper.DoIHaveInternet())
                {
                    AppLogging.Toast(TranslateExtension.ProvideValue("InternetOfflineMessage"));
                    return;
                }
                var resetGuestPasswordResponse = await EnrollmentLoginHelper.SendResetLink(_email, "ResetPasswordInfoViewModel");
                if (resetGuestPasswordResponse != null)
                {
                    AppLogging.Toast(TranslateExtension.ProvideValue("ForgotPasswordErrorMessage4"));
                    // The customer from the new reset request replaces the one passed to the
                    // constructor, so the verification page gets the newer value.
                    _customer = resetGuestPasswordResponse;
                    await GotoResetPage();
                }
                else
                {
                    ConnectivityHelper.DisplayToast(TranslateExtension.ProvideValue("ForgotPasswordErrorMessage2"));
                }
            }
            catch (Exception ex)
            {
                // Failures are only logged, and busy is cleared in finally either way.
                ErrorHelper.LoggingError(ex);
            }
            finally
            {
                IsResendPasswordInfoPageBusy = false;
            }
        }
    }
}
