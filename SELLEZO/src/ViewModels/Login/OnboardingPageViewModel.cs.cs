/*
 * Drives the onboarding screen. It builds four localized carousel slides, moves them forward every
 * five seconds, and handles the login button. A repeating timer started in the constructor moves
 * CarouselIndex forward, and it skips a tick while the user is interacting with the carousel.
 * ExecuteLogInButtonClicked checks the email-or-phone entry and hands it to EnrollmentLoginHelper
 * for an email or phone login, with IsBusyLoginPage guarding against overlapping attempts.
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
using SELLEZO.Models.AccountSettings;
using SELLEZO.Models.Login;
using SELLEZO.Models.JALVIRIO;
using SELLEZO.Services;
using SELLEZO.Settings;
using SELLEZO.Views;
using SELLEZO.Views.Login;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace SELLEZO.ViewModels.Login
{
    public class OnboardingPageViewModel : BaseViewModel
    {
        #region Private Properties
        public ObservableRangeCollection<OnboardingModel> _onboardingModel;
        private bool _isCarouselUserInteracting;
        private int _carouselIndex;
        private bool _isBusyLoginPage;
        private string _emailOrPhoneNumber;
        private bool _isInputValid;
        #endregion

        /// <summary>
        /// Each headline and subline getter looks up its translation on every read, and the
        /// constructor reads them once to fill the slides.
        /// </summary>
        public string AppOnboardingHeadline1Reward
        {
            get => TranslateExtension.ProvideValue("AppOnboardingHeadline1Reward");
        }

        public string AppOnboardingHeadline2ShoppingList
        {
            get => TranslateExtension.ProvideValue("AppOnboardingHeadline2ShoppingList");
        }

        public string AppOnboardingHeadline3QuickScan
        {
            get => TranslateExtension.ProvideValue("AppOnboardingHeadline3QuickScan");
        }

        public string AppOnboardingHeadline4DigitalCouponsandWeeklyAds
        {
            get => TranslateExtension.ProvideValue("AppOnboardingHeadline4DigitalCouponsandWeeklyAds");
        }

        public string AppOnboardingSubline1Reward
        {
            get => TranslateExtension.ProvideValue("AppOnboardingSubline1Reward");
        }

        public string AppOnboardingSubline2ShoppingList
        {
            get => TranslateExtension.ProvideValue("AppOnboardingSubline2ShoppingList");
        }

        public string AppOnboardingSubline3QuickScan
        {
            get => TranslateExtension.ProvideValue("AppOnboardingSubline3QuickScan");
        }

        public string AppOnboardingSubline4DigitalCouponsandWeeklyAds
        {
            get => TranslateExtension.ProvideValue("AppOnboardingSubline4DigitalCouponsandWeeklyAds");
        }

        /// <summary>
        /// Bound to the carousel. The timer reads Any and Count from whatever collection is
        /// assigned here at each tick.
        /// </summary>
        public ObservableRangeCollection<OnboardingModel> OnboardingModel
        {
            get { return _onboardingModel; }
            set
            {
                _onboardingModel = value;
                NotifyPropertyChanged("OnboardingModel");
            }
        }

        /// <summary>
        /// The physical pixel width is appended as a query to each slide image URL. For example, a
        /// width of 360 with a DPI of 3 gives "Width=1080".
        /// </summary>
        public string ScreenWidthAttribute
        {
            get { return "Width=" + (AppDimension.Width * AppDimension.DPI).ToString(); }
        }

        /// <summary>
        /// While this is true, the auto-advance tick leaves CarouselIndex unchanged.
        /// </summary>
        public bool IsCarouselUserInteracting
        {
            get => _isCarouselUserInteracting;
            set => SetProperty(ref _isCarouselUserInteracting, value);
        }

        public int CarouselIndex
        {
            get => _carouselIndex;
            set => SetProperty(ref _carouselIndex, value);
        }

        public bool IsBusyLoginPage
        {
            get => _isBusyLoginPage;
            set => SetProperty(ref _isBusyLoginPage, value);
        }

        public string EmailOrPhoneNumber
        {
            get => _emailOrPhoneNumber;
            set
            {
                _emailOrPhoneNumber = value;
                NotifyPropertyChanged("EmailOrPhoneNumber");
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

        #region Icommand
        public ICommand LoginClickedCommand { get; }
        #endregion

        public OnboardingPageViewModel()
        {
            LoginClickedCommand = new Command(async () => await ExecuteLogInButtonClicked());
            IsBusyLoginPage = false;
            CarouselIndex = 0;
            // The timer repeats every five seconds for as long as the callback returns true, which
            // it always does. The first tick comes five seconds after construction, and by then
            // OnboardingModel below has been assigned.
            Device.StartTimer(TimeSpan.FromSeconds(5), () =>
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    // The modulo wraps the index. With four slides, index 3 advances to (3 + 1) %
                    // 4 = 0. The update runs on the main thread because the index drives a bound
                    // view.
                    if (OnboardingModel.Any() && !IsCarouselUserInteracting)
                        CarouselIndex = ((CarouselIndex + 1) % OnboardingModel.Count());
                });
                return true;
            });
            // The four slides are in a fixed order. Each Image appends ScreenWidthAttribute after
            // a "?", giving for example ElveMex.Onboarding1 + "?Width=1080".
            OnboardingModel = new ObservableRangeCollection<OnboardingModel>
            {
                new OnboardingModel
                {
                    Headline = AppOnboardingHeadline1Reward,
                    subheadline = AppOnboardingSubline1Reward,
                    Image = ElveMex.Onboarding1 + "?" + ScreenWidthAttribute
                },
                new OnboardingModel
                {
                    Headline = AppOnboardingHeadline2ShoppingList,
                    subheadline = AppOnboardingSubline2ShoppingList,
                    Image = ElveMex.Onboarding2 + "?" + ScreenWidthAttribute
                },
                new OnboardingModel
                {
                    Headline = AppOnboardingHeadline3QuickScan,
                    subheadline = AppOnboardingSubline3QuickScan,
                    Image = ElveMex.Onboarding3 + "?" + ScreenWidthAttribute
                },
                new OnboardingModel
                {
                    Headline = AppOnboardingHeadline4DigitalCouponsandWeeklyAds,
                    subheadline = AppOnboardingSubline4DigitalCouponsandWeeklyAds,
                    Image = ElveMex.Onboarding4 + "?" + ScreenWidthAttribute
                }
            };
        }

        private async Task ExecuteLogInButtonClicked()
        {
            // Returns at once for input the page marks invalid, or while a login is already
            // running.
            if (!IsInputValid||IsBusyLoginPage)
                return;
            try
            {
                if (!ConnectivityHelper.DoIHaveInternet())
                {
                    AppLogging.Toast(TranslateExtension.ProvideValue("InternetOfflineMessage"));
                    return;
                }
                // Checked after connectivity, so an offline user sees the offline toast even when
                // the field is empty. This toast and the next one use fixed English text, not
                // translations.
                if (string.IsNullOrEmpty(EmailOrPhoneNumber))
                {
                    AppLogging.Toast("Please enter a valid email or phone.");
                    return;
                }
                // Rejects text that Utility.ValidatePhoneNumber accepts but ValidPhoneNumberFormat
                // does not, before busy is raised.
                if (Utility.ValidatePhoneNumber(EmailOrPhoneNumber) && !Utility.ValidPhoneNumberFormat(EmailOrPhoneNumber))
                {
                    AppLogging.Toast("Please enter a valid phone number.");
                    return;
                }
                // Busy is raised only after all checks pass, and finally clears it once the login
                // call returns or throws.
                IsBusyLoginPage = true;
                // Email is tried first, so text that passes both checks logs in by email. If
                // neither check accepts the text, no login is called and busy is simply raised and
                // cleared.
                if (RegexUtilities.IsValidEmail(EmailOrPhoneNumber))
                {
                    await EnrollmentLoginHelper.LoginViaEmail(EmailOrPhoneNumber, false,"LoginEmailPhonePageViewModel");
                }
                else if (Utility.ValidatePhoneNumber(EmailOrPhoneNumber))
                {
                    // An auth code from GetAuthCode is fetched here and passed with the number to
                    // LoginViaPhone.
                    var auth = EnrollmentLoginHelper.GetAuthCode();
                    await EnrollmentLoginHelper.LoginViaPhone(EmailOrPhoneNumber, false, "LoginEmailPhonePageViewModel", auth);
                }
            }
            catch(Exception ex)
            {
                // Login calls that throw are only logged, and no toast is shown.
                ErrorHelper.LoggingError(ex);
            }
            finally
            {
                IsBusyLoginPage = false;
            }
        }
    }
}
