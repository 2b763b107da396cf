/*
 * The view model holds one EnrollmentUserInfo record and checks it when Next is pressed, in a
 * fixed order, toasting the translated message of the first failing field. When every check passes
 * it pushes EnrollmentPasswordPage with the same record and the same new-user flag, unless one is
 * already on the navigation stack. Help opens EnrollmentHelpPage as a popup if one is not already
 * open, and Back pops this page.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using static SELLEZO.Constants.Themes;
using SELLEZO.Helpers;
using SELLEZO.Localization;
using SELLEZO.Models.Enrollment;
using SELLEZO.Views;

namespace SELLEZO.ViewModels
{
    /// <summary>
    /// First sign-up step: email, mobile number, name, ZIP code and an optional birthday. Next
    /// checks them and opens the password step with the same details.
    /// </summary>
    public class EnrollmentUserInfoPageViewModel : BaseViewModel
    {
        #region Declarations
        private readonly bool _isNewUser;
        #endregion

        #region Properties
        public EnrollmentUserInfo EnrollmentInfo { get; }

        public string FooterImage => ElveMex.EnrollmentFooterThree;

        public ICommand NextButtonClickCommand { get; }
        public ICommand HelpClickedCommand { get; }
        public ICommand BackCommand { get; }
        #endregion

        #region Constructor
        /// <summary>
        /// isNewUser false means the customer is known but not enrolled; the password step then
        /// completes the stored record.
        /// </summary>
        public EnrollmentUserInfoPageViewModel(EnrollmentUserInfo userInfo, bool isNewUser)
        {
            // A null userInfo is replaced by an empty record, so the checks in
            // ExecuteNextButtonClick can read its fields without testing the record itself for
            // null.
            EnrollmentInfo = userInfo ?? new EnrollmentUserInfo();
            // Not used here; it is handed unchanged to EnrollmentPasswordPage.
            _isNewUser = isNewUser;
            NextButtonClickCommand = new Command(async () => await ExecuteNextButtonClick());
            HelpClickedCommand = new Command(async () => await ExecuteHelpClicked());
            BackCommand = new Command(async () => await Application.Current.MainPage.Navigation.PopAsync());
        }
        #endregion

        #region Functions
        /// <summary>
        /// The first missing or malformed field shows its message and stops here.
        /// </summary>
        async Task ExecuteNextButtonClick()
        {
            // Holds the resource key of the first failed check; null means every check passed.
            string error = null;
            // Checks run email, phone, first name, last name, ZIP, birthday, and only the first
            // failure is kept. ZIP and birthday are checked only when filled in: a blank ZIP
            // passes, while "9810" fails the five-character length test.
            if (!RegexUtilities.IsValidEmail(EnrollmentInfo.Email))
                error = "EnrollmentErrorMessage1";
            else if (!Utility.ValidPhoneNumberFormat(EnrollmentInfo.Phone))
                error = "EnrollmentErrorMessage4";
            else if (string.IsNullOrWhiteSpace(EnrollmentInfo.FirstName))
                error = "EnrollmentErrorMessage5";
            else if (string.IsNullOrWhiteSpace(EnrollmentInfo.LastName))
                error = "EnrollmentErrorMessage6";
            else if (!string.IsNullOrEmpty(EnrollmentInfo.ZipCode) && !(EnrollmentInfo.ZipCode.Length == 5 && Utility.IsDigit(EnrollmentInfo.ZipCode)))
                error = "EnrollmentErrorMessage7";
            else if (!string.IsNullOrEmpty(EnrollmentInfo.DOB) && !Utility.ValidateBirthDay(EnrollmentInfo.DOB))
                error = "EnrollmentErrorMessage10";

            if (error != null)
            {
                // The key is translated before it is shown, and the method stops without
                // navigating.
                AppLogging.Toast(TranslateExtension.ProvideValue(error), true);
                return;
            }
            // A repeated tap does not push a second password page while one is on the stack; the
            // password step receives this same EnrollmentInfo instance.
            if (!Application.Current.MainPage.Navigation.NavigationStack.Any(p => p is EnrollmentPasswordPage))
                await Application.Current.MainPage.Navigation.PushAsync(new EnrollmentPasswordPage(EnrollmentInfo, _isNewUser));
        }

        async Task ExecuteHelpClicked()
        {
            // The same guard keeps a second help popup from opening.
            if (!PopupNavigation.Instance.PopupStack.Any(p => p is EnrollmentHelpPage))
                await PopupNavigation.Instance.PushAsync(new EnrollmentHelpPage());
        }
        #endregion
    }
}
