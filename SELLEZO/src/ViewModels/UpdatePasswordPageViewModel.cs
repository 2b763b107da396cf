/*
 * Sets a new password for a known customer during password recovery. The reset command checks
 * connectivity, that a new password was entered and that it matches the confirmation. It then
 * sends the password, member ID, update source and local time as a key-value dictionary to
 * AccountSettingsServices.SaveMobileCustomerInfo. A successful save pushes UpdatePasswordLoginPage
 * with the stored email; a failed save or a thrown exception shows EnrollmentErrorMessage3. Two
 * input flags feed IsInputValid, and IsChangePasswordPageBusy stops overlapping presses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using SELLEZO.Constants;
using static SELLEZO.Constants.Themes;
using SELLEZO.Enums;
using SELLEZO.Helpers;
using SELLEZO.Localization;
using SELLEZO.Models.AccountSettings;
using SELLEZO.Models.Enrollment;
using SELLEZO.Models.JALVIRIO;
using SELLEZO.Services;
using static SELLEZO.Services.OffersServices;
using SELLEZO.Settings;
using SELLEZO.Views;

namespace SELLEZO.ViewModels
{
    public class UpdatePasswordPageViewModel : BaseViewModel
    {

        #region Properties
        private bool _isChangePasswordPageBusy;
        public bool IsChangePasswordPageBusy
        {
            get => _isChangePasswordPageBusy;
            set => SetProperty(ref _isChangePasswordPageBusy, value);
        }

        /// <summary>
        /// Bindable flag with change notification. The reset command neither reads nor sets it.
        /// </summary>
        private bool _displayPasswordError;
        public bool DisplayPasswordError
        {
            get { return _displayPasswordError; }
            set
            {
                _displayPasswordError = value;
                NotifyPropertyChanged(nameof(DisplayPasswordError));
            }
        }

        /// <summary>
        /// Each PasswordHelpLabelEnum property holds the display state of one password rule label.
        /// The setters only store the value and notify; they check no rule.
        /// </summary>
        private PasswordHelpLabelEnum _between8To16;
        public PasswordHelpLabelEnum Between8To16
        {
            get { return _between8To16; }
            set
            {
                _between8To16 = value;
                NotifyPropertyChanged(nameof(Between8To16));
            }
        }

        private PasswordHelpLabelEnum _numbers;
        public PasswordHelpLabelEnum Numbers
        {
            get { return _numbers; }
            set
            {
                _numbers = value;
                NotifyPropertyChanged(nameof(Numbers));
            }
        }

        private PasswordHelpLabelEnum _uppercaseLetters;
        public PasswordHelpLabelEnum UppercaseLetters
        {
            get { return _uppercaseLetters; }
            set
            {
                _uppercaseLetters = value;
                NotifyPropertyChanged(nameof(UppercaseLetters));
            }
        }

        private PasswordHelpLabelEnum _lowercaseLetters;
        public PasswordHelpLabelEnum LowercaseLetters
        {
            get { return _lowercaseLetters; }
            set
            {
                _lowercaseLetters = value;
                NotifyPropertyChanged(nameof(LowercaseLetters));
            }
        }

        private string _confirmNewPassword;
        public string ConfirmNewPassword
        {
            get { return _confirmNewPassword; }
            set
            {
                _confirmNewPassword = value;
                NotifyPropertyChanged(nameof(ConfirmNewPassword));
            }
        }

        private bool _isInputValidPassword;

        public bool IsInputValidPassword
        {
            get => _isInputValidPassword;
            set { 
                _isInputValidPassword = value;
                // Each of the two flag setters recomputes IsInputValid, so it is true only when
                // both the password and the confirmation are marked valid.
                IsInputValid = IsInputValidPassword && IsInputValidConfirm;
                NotifyPropertyChanged(nameof(IsInputValidPassword));
            }
        }

        private bool _isInputValidConfirm;

        public bool IsInputValidConfirm
        {
            get => _isInputValidConfirm;
            set { 
                _isInputValidConfirm = value;
                IsInputValid = IsInputValidPassword && IsInputValidConfirm;
                NotifyPropertyChanged(nameof(IsInputValidConfirm));
            }
        }

        private bool _isInputValid;

        public bool IsInputValid {
            get => _isInputValid;
            set { 
                _isInputValid = value;
                NotifyPropertyChanged(nameof(IsInputValid));
            }
        }

        private string _newPassword;

        public string NewPassword
        {
            get { return _newPassword; }
            set
            {
                _newPassword = value;
                NotifyPropertyChanged(nameof(NewPassword));
            }
        }

        private bool _isValidNewPassword;

        public bool IsValidNewPassword
        {
            get { return _isValidNewPassword; }
            set
            {
                _isValidNewPassword = value;
                NotifyPropertyChanged(nameof(IsValidNewPassword));
            }
        }

        private string _newPasswordErrorMessage;
        /// <summary>
        /// The reset command clears this once a non-empty password is present; it never sets a
        /// message here.
        /// </summary>
        public string NewPasswordErrorMessage { get => _newPasswordErrorMessage; set { _newPasswordErrorMessage = value; NotifyPropertyChanged(nameof(UpdatePasswordPageViewModel.NewPasswordErrorMessage)); } }

        private string _confirmNewpasswordErrorMessage;

        public string ConfirmNewPasswordErrorMessage
        {
            get => _confirmNewpasswordErrorMessage;
            set
            {
                _confirmNewpasswordErrorMessage = value;
                NotifyPropertyChanged(nameof(UpdatePasswordPageViewModel.ConfirmNewPasswordErrorMessage));
            }
        }


        /// <summary>
        /// Returns true when any character is neither a letter nor a digit. "abc1!" and "ab c1"
        /// give true, "abc123" gives false, and an empty string gives false because Any finds no
        /// element. A null argument makes Any throw ArgumentNullException.
        /// </summary>
        private bool HasSpecialChars(string stString)
        {
            if (stString.Any(ch => !char.IsLetterOrDigit(ch))) { return true;}
            return false;
        }

        public string FooterImage { get { return ElveMex.ResetPasswordFooter; } }

        public ICommand ResetButtonClickCommand { get; private set; }
        public ICommand BackButtonClickCommand { get; private set; }
        public ICommand HelpClickedCommand { get; private set; }
        #endregion

        #region Fields
        #endregion
        private string _email;
        /// <summary>
        /// Source of the MemberId sent with the new password. A null customer makes the reset
        /// command throw, and the catch reports that as a failed save.
        /// </summary>
        Customer _customer;

        #region Constructor

        public UpdatePasswordPageViewModel(string email, Customer customer)
        {          
            _email = email;
            _customer = customer;
            // Starts as true, and the reset command does not change it.
            IsValidNewPassword = true;

            HelpClickedCommand = new Command(async () => await ExecuteHelpClicked());
            BackButtonClickCommand = new Command(async () => await ExecuteBackButtonClicked());
            ResetButtonClickCommand = new Command(async () => await ExecuteResetButtonClickCommand());
        }
        #endregion

        #region Functions

        private async Task ExecuteBackButtonClicked()
        {
            // Pops back one page and keeps the rest of the navigation stack.
            await Application.Current.MainPage.Navigation.PopAsync();
        }

        private async Task ExecuteHelpClicked()
        {
            // Returns if an EnrollmentHelpPage is already showing, so repeated taps push at most
            // one help popup.
            if (PopupNavigation.Instance.PopupStack.Any(p => p is EnrollmentHelpPage))
            {
                return;
            }
            await PopupNavigation.Instance.PushAsync(new EnrollmentHelpPage(), true);
        }

        public async Task ExecuteResetButtonClickCommand()
        {
            // Both flags must be true here, whereas the email login page continues when either of
            // its flags is true.
            if(!IsInputValidPassword || !IsInputValidConfirm) { return; }
            if (IsChangePasswordPageBusy) { return; } // don't execute command
            try
            {
                // The busy flag is raised before the connectivity check, so every return below
                // passes through finally, which clears it.
                IsChangePasswordPageBusy = true;

                if (!ConnectivityHelper.DoIHaveInternet())
                {
                    AppLogging.Toast(TranslateExtension.ProvideValue("InternetOfflineMessage"), true);
                    return;
                }

                if (string.IsNullOrEmpty(NewPassword))
                {
                    ConnectivityHelper.DisplayToast(TranslateExtension.ProvideValue("EnrollmentErrorMessage11"));
                    return;
                }

                NewPasswordErrorMessage = null;

                // Uses ordinal, case-sensitive equality: "Secret1" and "secret1" do not match. A
                // mismatch shows ForgotPasswordErrorMessage10 and makes no service call.
                if (ConfirmNewPassword != NewPassword)
                {
                    AppLogging.Toast(TranslateExtension.ProvideValue("ForgotPasswordErrorMessage10"), true);
                    return;
                }

                // service call to update password
                var customerToSave = new Dictionary<string, object>
                {
                    {"AccountPassword", NewPassword},
                    {"MemberId", _customer.MemberId },
                    {"LastUpdateSource", "mobile" },
                    {"LastUpdateDate", DateTime.Now.ToString() },
                    
                };
                // The dictionary carries the new password, the customer's MemberId, the source
                // "mobile" and DateTime.Now as a string. That time is local, not UTC, and
                // formatted in the current culture.
                AzureCustomerSaveResponse saveMobileCustomerInfoResponse = await new AccountSettingsServices().SaveMobileCustomerInfo(customerToSave,false, true);
                // A null reply and a reply with IsSuccess false both show EnrollmentErrorMessage3
                // and leave the user on this page.
                if (saveMobileCustomerInfoResponse != null && saveMobileCustomerInfoResponse.IsSuccess)
                {
                    // The email from the constructor is handed to UpdatePasswordLoginPage for the
                    // follow-up email and password sign-in.
                    await Application.Current.MainPage.Navigation.PushAsync(new UpdatePasswordLoginPage(_email));
                }
                else
                {
                    ConnectivityHelper.DisplayToast(TranslateExtension.ProvideValue("EnrollmentErrorMessage3"));
                }
               
            }
            catch (Exception e)
            {
                // Any exception, such as one from a null _customer or from the service call, is
                // logged and then shown with the same message as a failed save.
                ErrorHelper.LoggingError(e);
                ConnectivityHelper.DisplayToast(TranslateExtension.ProvideValue("EnrollmentErrorMessage3"));
            }
            finally
            {
                IsChangePasswordPageBusy = false;
            }
        }
        #endregion
    }
}
