using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Xamarin.Forms;
using SELLEZO.Localization;
using SELLEZO.Models.AccountSettings;
using SELLEZO.Models.Enrollment;
using SELLEZO.Models.JALVIRIO;
using SELLEZO.Services;
using SELLEZO.Settings;
using SELLEZO.Views;
using SELLEZO.Views.Login;
using static SELLEZO.Constants.Themes;
using static SELLEZO.Services.OffersServices;

namespace SELLEZO.Helpers
{
    /// <summary>
    /// The sign-in steps the onboarding, login, verification and reset pages share: it looks the
    /// shopper up by email or phone, opens the next page, sends reset links and, once signed in,
    /// stores the customer and opens the app.
    /// </summary>
    public static class EnrollmentLoginHelper
    {
        #region Declarations
        /// <summary>
        /// Source name the verification page passes when it asks for a code again.
        /// </summary>
        const string ResendSource = "LoginVerficationPageViewModel";
        #endregion

        #region Codes

        /// <summary>
        /// A new random six-digit code, e.g. "042917". It is kept in
        /// ApplicationSettings.SMSAuthorizationCode so the page that checks it can compare.
        /// </summary>
        public static string GetAuthCode()
        {
            var code = RandomNumberGenerator.GetInt32(0, 1000000).ToString("D6", CultureInfo.InvariantCulture);
            ApplicationSettings.SMSAuthorizationCode = code;
            return code;
        }

        #endregion

        #region Login

        /// <summary>
        /// An enrolled email opens the password page. A known but not enrolled customer continues
        /// sign-up with the stored details. An unknown email opens sign-up from onboarding
        /// (isFromLoginPage false) or shows a toast on the login page. True when a page was opened.
        /// </summary>
        public static async Task<bool> LoginViaEmail(string email, bool isFromLoginPage, string source)
        {
            Track("LoginViaEmail", source);
            var emailResponse = await AccountSettingsServices.CheckEmail(email);
            if (emailResponse == null)
            {
                ConnectivityHelper.DisplayToast(TranslateExtension.ProvideValue("EnrollmentErrorMessage3"));
                return false;
            }
            if (emailResponse.IsSuccess && IsEnrolled(emailResponse.EnrollmentStatus))
            {
                if (!IsOnStack<LoginPasswordPage>())
                    await Application.Current.MainPage.Navigation.PushAsync(new LoginPasswordPage(email));
                return true;
            }
            if (emailResponse.IsSuccess && !string.IsNullOrEmpty(emailResponse.MobilePhoneNumber))
            {
                var preEnrolled = await FindByPhone(emailResponse.MobilePhoneNumber);
                if (preEnrolled != null)
                {
                    await ContinueEnrollment(preEnrolled, email, emailResponse.MobilePhoneNumber);
                    return true;
                }
            }
            await NotFound(email, isFromLoginPage);
            return false;
        }

        /// <summary>
        /// An enrolled phone number opens the verification page for authCode (sent now, so it
        /// expires five minutes from now). Asked again from the verification page, it only sends
        /// the code again. Unknown and not enrolled numbers go as in LoginViaEmail.
        /// </summary>
        public static async Task<bool> LoginViaPhone(string phone, bool isFromLoginPage, string source, string authCode)
        {
            Track("LoginViaPhone", source);
            var phoneNumber = Utility.GetPhoneNumber(phone);
            var customer = await FindByPhone(phoneNumber);
            if (customer == null)
            {
                await NotFound(phone, isFromLoginPage);
                return false;
            }
            if (!IsEnrolled(customer.EnrollmentStatus))
            {
                await ContinueEnrollment(customer, customer.EmailAddress, phoneNumber);
                return true;
            }

            ApplicationSettings.UserMobilePhoneNumber = phoneNumber;
            ApplicationSettings.PhoneNumber = phoneNumber;
            if (source == ResendSource)
            {
                AppLogging.Toast(TranslateExtension.ProvideValue("LoginVerficationPage9CodeSentText"), true);
                return true;
            }
            if (!IsOnStack<LoginVerficationPage>())
                await Application.Current.MainPage.Navigation.PushAsync(new LoginVerficationPage(authCode, DateTime.UtcNow, phoneNumber));
            return true;
        }

        /// <summary>
        /// Runs after the token and ApplicationSettings.EnrollmentCustomerInfo are stored: copies
        /// the customer's member number, name, birthday and phone into the settings, marks the
        /// sign-in complete, syncs the chosen store and opens the main page.
        /// </summary>
        public static async Task SaveUserDetailCache()
        {
            var customer = string.IsNullOrEmpty(ApplicationSettings.EnrollmentCustomerInfo) ? null
                : JsonConvert.DeserializeObject<GetCustomerResponseV3>(ApplicationSettings.EnrollmentCustomerInfo)?.Customer;
            if (customer == null)
            {
                ConnectivityHelper.DisplayToast(TranslateExtension.ProvideValue("LoginErrorMessage5"));
                return;
            }

            ApplicationSettings.UserMemberNumber = customer.MemberId;
            ApplicationSettings.UserFirstName = customer.FirstName;
            ApplicationSettings.CustomerBirthDate = customer.BirthDate.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);
            ApplicationSettings.UserMobilePhoneNumber = Utility.GetPhoneNumber(customer.MobilePhone);
            ApplicationSettings.AlcoholPromoOptInStatus = customer.AlcoholPromoOptInStatus;
            ApplicationSettings.IsUserLoggedIn = true;
            ApplicationSettings.IsSMSVerificationCodeValidated = ApplicationSettings.IsUserSetPasswordPIN = true;

            try
            {
                await CustomerInfoHelper.Instance.WebsiteMobileStoreSync();
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, "", "", "", "SaveUserDetailCache", false);
            }

            Application.Current.MainPage = new MainPage(null);
        }

        #endregion

        #region Reset password

        /// <summary>
        /// Emails a new reset code (see GetAuthCode) to the address. The customer the service
        /// returns, or null when the address is unknown or the request failed.
        /// </summary>
        public static async Task<Customer> SendResetLink(string email, string source)
        {
            Track("SendResetLink", source);
            var response = await new RestServices().SendAuthEmailResponse(new EnrollmentRequest
            {
                EmailAddress = email,
                AuthCode = GetAuthCode()
            });
            return response != null && response.IsSuccessful ? response.Customer : null;
        }

        #endregion

        #region Profile checks

        /// <summary>
        /// True when the phone number may be saved to this profile. False, with a toast, when
        /// another customer already has it.
        /// </summary>
        public static async Task<bool> IsUserPhoneExists(string phone)
        {
            var customer = await FindByPhone(Utility.GetPhoneNumber(phone));
            if (customer != null && customer.MemberId != CustomerInfoHelper.Instance.GetCustomerMemberId())
            {
                AppLogging.Toast(TranslateExtension.ProvideValue("ChangePersonalInfoPhoneInUseToast"), true);
                return false;
            }
            return true;
        }

        /// <summary>
        /// True when the email may be saved to this profile. False, with a toast, when a customer
        /// already has it.
        /// </summary>
        public static async Task<bool> IsUserEmailExists(string email)
        {
            var response = await AccountSettingsServices.CheckEmail(email);
            if (response != null && response.IsSuccess)
            {
                AppLogging.Toast(TranslateExtension.ProvideValue("ChangePersonalInfoEmailInUseToast"), true);
                return false;
            }
            return true;
        }

        #endregion

        #region Private

        /// <summary>
        /// Records which page started the step.
        /// </summary>
        static void Track(string step, string source) =>
            AppLogging.TrackEvent(step, new Dictionary<string, string> { { "Source", source ?? string.Empty } });

        static bool IsEnrolled(string enrollmentStatus) =>
            "E".Equals(enrollmentStatus, StringComparison.OrdinalIgnoreCase);

        static bool IsOnStack<T>() where T : Page =>
            Application.Current.MainPage.Navigation.NavigationStack.Any(p => p is T);

        static Task<GetCustomerResponseV5> FindByPhone(string phone) =>
            new RestServices().CheckCustomerByPhoneNumberAndChainId(new EnrollmentRequest
            {
                PhoneNumber = phone,
                ChainId = ElveMex.ChainId
            });

        /// <summary>
        /// From onboarding the login-or-sign-up page opens with the value; on that page a toast
        /// says no account was found.
        /// </summary>
        static async Task NotFound(string emailOrPhone, bool isFromLoginPage)
        {
            if (isFromLoginPage)
                AppLogging.Toast(TranslateExtension.ProvideValue("LoginErrorMessage8"), true);
            else if (!IsOnStack<EnrollmentLoginPage>())
                await Application.Current.MainPage.Navigation.PushAsync(new EnrollmentLoginPage(emailOrPhone));
        }

        /// <summary>
        /// A customer known to the loyalty program but not enrolled in the app finishes sign-up:
        /// the record is kept in PreEnrolledCustomerInfo for the password step.
        /// </summary>
        static async Task ContinueEnrollment(GetCustomerResponseV5 customer, string email, string phone)
        {
            ApplicationSettings.PreEnrolledCustomerInfo = JsonConvert.SerializeObject(customer);
            if (IsOnStack<EnrollmentUserInfoPage>())
                return;
            await Application.Current.MainPage.Navigation.PushAsync(new EnrollmentUserInfoPage(new EnrollmentUserInfo
            {
                Email = email,
                Phone = phone,
                FirstName = customer.FirstName,
                LastName = customer.LastName
            }, false));
        }

        #endregion
    }
}
