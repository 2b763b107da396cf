/*
 * Drives the SMS code check step of phone sign-in. The constructor receives the code value sent
 * earlier, a time stamp and a phone number, and the Enter command posts the typed code with those
 * values to RestServices for verification. On success it stores the returned API token and a
 * serialized customer record in ApplicationSettings, then calls
 * EnrollmentLoginHelper.SaveUserDetailCache. The commands share two counters: _smsCodeCount caps
 * verify calls and is reset by each resend, while _smsResendCount caps resends.
 * IsLoginVerficationPageBusy is raised around each network call so repeated taps return early.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Input;
using Newtonsoft.Json;
using Xamarin.Forms;
using SELLEZO.Enums;
using SELLEZO.Helpers;
using SELLEZO.Localization;
using SELLEZO.Models.Enrollment;
using SELLEZO.Models.JALVIRIO;
using SELLEZO.Services;
using SELLEZO.Settings;

namespace SELLEZO.ViewModels
{
    public class LoginVerficationPageViewModel : BaseViewModel
    {

        #region Properties
        /// <summary>
        /// Raw text bound to the entry. The Enter command removes whitespace from it before
        /// sending, and SMSCodeCountCheck blanks it once the attempt limit is reached.
        /// </summary>
        private string _smsAuthcode;
        public string SMSAuthCode
        {
            get => _smsAuthcode;
            set
            {
                _smsAuthcode = value;
                NotifyPropertyChanged(nameof(SMSAuthCode));
            }
        }

        private bool _isLoginVerficationPageBusy;
        public bool IsLoginVerficationPageBusy
        {
            get => _isLoginVerficationPageBusy;
            set => SetProperty(ref _isLoginVerficationPageBusy, value);
        }

        /// <summary>
        /// While this is false, the Enter command returns at once without showing any message.
        /// </summary>
        private bool _isInputValid;

        public bool IsInputValid {
            get => _isInputValid;
            set { 
                _isInputValid = value;
                NotifyPropertyChanged(nameof(IsInputValid));
            }
        }

        public string FooterImage { get { return Constants.Themes.ElveMex.LoginPageFooter; } }

        public ICommand ResendCommand { get; private set; }
        public ICommand TryDifferentEmailOrPhoneNumberCommand { get; private set; }
        public ICommand EnterButtonClickCommand { get; private set; }
        public ICommand BackCommand { get; private set; }
        #endregion

        #region Fields
        /// <summary>
        /// The Enter command subtracts this from DateTime.UtcNow. Five or more elapsed minutes
        /// reject the code locally, with no service call.
        /// </summary>
        private DateTime _shortExpiry;
        /// <summary>
        /// Code value from the constructor. It is sent back to the service as EncryptedCode next to
        /// the typed code, and it is also passed to the resend call.
        /// </summary>
        private string _smsAuthcodeSent;
        /// <summary>
        /// Counts verify calls that returned without throwing since the page opened or since the
        /// last resend. SMSCodeCountCheck blocks further tries once it exceeds 2.
        /// </summary>
        private int _smsCodeCount;
        /// <summary>
        /// Counts resends made on this page. No method here resets it, so the resend limit holds
        /// for the life of the view model.
        /// </summary>
        private int _smsResendCount;
        private string _phoneNumber = string.Empty;


        #endregion

        #region Constructors
        public LoginVerficationPageViewModel(string code, DateTime shortExpiry, string phoneNumber)
        {
            TryDifferentEmailOrPhoneNumberCommand = new Command(async () => await ExecuteTryDifferentEmailOrPhoneNumberCommand());
            ResendCommand = new Command(async () => await ExecuteResendCommand());
            EnterButtonClickCommand = new Command(async () => await ExecuteEnterButtonClickCommand());
            BackCommand = new Command(async () => await ExecuteBackCommand());

            _smsAuthcodeSent = code;
            _shortExpiry = shortExpiry;
            _phoneNumber = phoneNumber;
        }
        #endregion

        #region Functions
        private async Task ExecuteTryDifferentEmailOrPhoneNumberCommand()
        {
            try
            {
                FirebaseEventHelper.SendAnalytics(FirebaseEvent.signup_verifcode_diffphone);
                await Application.Current.MainPage.Navigation.PopAsync();
            }
            catch (Exception e)
            {
                ErrorHelper.LoggingError(e);
            }
        }

        /// <summary>
        /// The first two guards sit outside the try, so they return without touching the busy flag.
        /// Every later exit, including the expiry and failed-reply returns, passes through finally,
        /// which clears the flag.
        /// </summary>
        private async Task ExecuteEnterButtonClickCommand()
        {
            if (!IsInputValid) { return; }
            if (IsLoginVerficationPageBusy) { return; } // don't execute command

            try
            {
                if (!SMSCodeCountCheck()) { return; }

                if (!ConnectivityHelper.DoIHaveInternet())
                {
                    AppLogging.Toast(TranslateExtension.ProvideValue("InternetOfflineMessage"), true);
                    return;
                }

                IsLoginVerficationPageBusy = true;

                // Whitespace is stripped next, so "123 456" is sent as "123456". An empty or null
                // entry skips the service call, shows LoginErrorMessage5 and does not count as an
                // attempt.
                if (!string.IsNullOrEmpty(SMSAuthCode))
                {
                    //Remove any formatting that may have been put on by the mobile device
                    string verificationCode = Regex.Replace(SMSAuthCode, @"\s+", string.Empty);
                    // Example: with _shortExpiry at 10:00:00 UTC and the press at 10:05:00,
                    // TotalMinutes is 5.0 and the code is rejected. At 10:04:59 the code is sent.
                    TimeSpan expiryTotalMinutes = DateTime.UtcNow - _shortExpiry;

                    if (expiryTotalMinutes.TotalMinutes >= 5)
                    {
                        ConnectivityHelper.DisplayToast(TranslateExtension.ProvideValue("LoginErrorMessage6"));
                        return;
                    }

                    VerifyAuthCodeRequest request = new VerifyAuthCodeRequest
                    {
                        CustomerCode = verificationCode,
                        EncryptedCode = _smsAuthcodeSent,
                        PhoneNumber = _phoneNumber
                    };
                    VerifyAuthCodeResponse verifyAuthCodeResponse = await new RestServices().ValidateCodeFromPhoneNumber(request);

                    // The counter moves only after the call returns. Expired, empty or offline
                    // tries and thrown exceptions do not use up attempts, but a rejected code
                    // does.
                    _smsCodeCount++;

                    // A null or unsuccessful reply returns here without a toast, and the entry
                    // keeps its text.
                    if (verifyAuthCodeResponse == null || !verifyAuthCodeResponse.IsSuccess)
                    {
                        return;
                    }

                    {
                        // The token is saved before the customer record, so both are in place when
                        // SaveUserDetailCache runs below.
                        await SaveAuthAPIToken.SaveAPIToken(verifyAuthCodeResponse.Token);
                        // Wraps the returned customer in a GetCustomerResponseV3 marked
                        // successful, the same shape the email password login stores, and keeps it
                        // as a JSON string.
                        ApplicationSettings.EnrollmentCustomerInfo = JsonConvert.SerializeObject(new GetCustomerResponseV3{
                            Customer = verifyAuthCodeResponse.Customer,
                            IsSuccess = true,
                            ValidPhoneNumber = true,
                            ErrorMessage = null
                        });
                    }

                    DeepLinkHelper.TrackBranchEvent(BranchEventTypes.Login);

                    await EnrollmentLoginHelper.SaveUserDetailCache();
                }
                else
                {
                    AppLogging.Toast(TranslateExtension.ProvideValue("LoginErrorMessage5"), true);
                }
            }
            catch (Exception e)
            {
                ErrorHelper.LoggingError(e);
            }
            finally
            {
                IsLoginVerficationPageBusy = false;
            }
        }

        private async Task ExecuteResendCommand()
        {
            if (IsLoginVerficationPageBusy) { return; } // don't execute command
            // Counts 0, 1 and 2 pass, so three resends are allowed. The fourth press only shows
            // LoginErrorMessage7.
            if (_smsResendCount > 2)
            {
                ConnectivityHelper.DisplayToast(TranslateExtension.ProvideValue("LoginErrorMessage7"));
                return;
            }
            // The verify counter is reset before the try, so each resend press that passes the
            // limit check restores three code attempts, even when the device then turns out to be
            // offline.
            _smsCodeCount = 0;
            try
            {
                IsLoginVerficationPageBusy = true;
                // This is incremented before the connectivity check, so an offline press still
                // uses up one of the three resends.
                _smsResendCount++;

                if (!ConnectivityHelper.DoIHaveInternet())
                {
                    AppLogging.Toast(TranslateExtension.ProvideValue("InternetOfflineMessage"), true);
                    return;
                }

                // Uses the phone number saved in ApplicationSettings rather than _phoneNumber, and
                // passes this view model's name and the current sent code value.
                await EnrollmentLoginHelper.LoginViaPhone(ApplicationSettings.UserMobilePhoneNumber, true, "LoginVerficationPageViewModel", _smsAuthcodeSent);
            }
            catch (Exception e)
            {
                ErrorHelper.LoggingError(e, "Error resending sms command.", "Error resending sms command.", $"Resend Count: {_smsResendCount}");
            }
            finally
            {
                IsLoginVerficationPageBusy = false;
            }
        }

        private async Task ExecuteBackCommand()
        {
            // PopAsync is only attempted when the navigation stack is not empty.
            if (Application.Current.MainPage.Navigation.NavigationStack.Any())
            {
                await Application.Current.MainPage.Navigation.PopAsync();
            }
        }

        /// <summary>
        /// Example: after three completed verify calls _smsCodeCount is 3. The fourth press then
        /// clears the entry, shows LoginErrorMessage7 and returns false until a resend resets the
        /// count.
        /// </summary>
        private bool SMSCodeCountCheck()
        {
            if (_smsCodeCount > 2)
            {
                SMSAuthCode = "";
                ConnectivityHelper.DisplayToast(TranslateExtension.ProvideValue("LoginErrorMessage7"));
                return false;
            }
            return true;
        }

        #endregion
    }
}
