/*
 * Backs a form where the user enters the current password, a new one and a confirmation, then
 * sends a change request to the account settings service. Each text setter re-announces
 * EnableSave, which combines non-empty fields with three validity flags, and the command only
 * sends when that gate is open. The command checks the inputs in order, stops at the first
 * failure, sets the busy flag for the request and clears it in finally. Depending on the reply, it
 * clears the form and hides the change section after two seconds, marks the current password as
 * wrong, or shows a failure toast.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using SELLEZO.Constants;
using SELLEZO.Enums;
using SELLEZO.Helpers;
using SELLEZO.Localization;
using static SELLEZO.Services.OffersServices;

namespace SELLEZO.ViewModels.Profile
{
    public class ChangePasswordViewModel : BaseViewModel
    {
        private string _headerLabel;

        private string _confirmNewPassword;
        private string _newPassword;
        private string _currentPassword;

        /// <summary>
        /// These flags feed EnableSave; the command below only ever sets them to false, so a
        /// request can go out only after something else sets all three to true.
        /// </summary>
        private bool _validConfirmPassword;
        private bool _validPassword;
        private bool _validCurrentPassword;

        /// <summary>
        /// Backing variable for IsCurrentPasswordErrorMessageVisible
        /// </summary>
        private bool _isCurrentPasswordErrorMessageVisible;

        /// <summary>
        /// Backing variable for CurrentPasswordErrorMessage
        /// </summary>
        private string _currentPasswordErrorMessage;

        /// <summary>
        /// Backing variable for NewPasswordErrorMessage
        /// </summary>
        private string _newPasswordErrorMessage;

        /// <summary>
        /// Backing variable for ConfirmNewPasswordErrorMessage
        /// </summary>
        private string _confirmNewpasswordErrorMessage;
        private bool _isChangePasswordPageBusy;
        private bool _displayPasswordError;
        private bool _displayCurrentPasswordError;
        private bool _showPasswordChange;
        private bool _isPasswordVisible;
        /// <summary>
        /// State for the password rule hints, one per rule; nothing in this class assigns them, so
        /// they hold the enum's default until set from outside.
        /// </summary>
        private PasswordHelpLabelEnum _between8To16;
        private PasswordHelpLabelEnum _numbers;
        private PasswordHelpLabelEnum _uppercaseLetters;
        private PasswordHelpLabelEnum _lowercaseLetters;
        public ICommand ChangePasswordButtonClickCommand { get; private set; }
        /// <summary>
        /// Starts with the password shown and the page not busy; the command lambda awaits the
        /// handler, so the handler's busy guard covers repeated taps.
        /// </summary>
        public ChangePasswordViewModel()
        {
            IsPasswordVisible = true;
            ChangePasswordButtonClickCommand = new Command(async () => await ExecuteChangePasswordButtonClickCommand());

            IsChangePasswordPageBusy = false;
            HeaderLabel = "Update Password";
        }

        public string HeaderLabel
        {
            get { return _headerLabel; }
            set { SetProperty(ref _headerLabel, value); }
        }

        public string HelpIcon
        {
            get { return "helpiconwhite.png"; }
        }

        public string PageBackgroundColor
        {
            get { return "#e9e9e9"; }
        }

        /// <summary>
        /// Raises EnableSave as well as its own name because EnableSave has no backing field and is
        /// computed from the three texts; without it, a binding would keep a stale value.
        /// </summary>
        public string ConfirmNewPassword
        {
            get => _confirmNewPassword;
            set
            {
                _confirmNewPassword = value;
                NotifyPropertyChanged("ConfirmNewPassword");
                NotifyPropertyChanged("EnableSave");
            }
        }

        public string NewPassword
        {
            get => _newPassword;
            set
            {
                _newPassword = value;
                NotifyPropertyChanged("NewPassword");
                NotifyPropertyChanged("EnableSave");
            }
        }

        /// <summary>
        /// Editing the current password hides the wrong-current-password message raised after a
        /// rejected request, so the old error does not sit next to new input.
        /// </summary>
        public string CurrentPassword
        {
            get => _currentPassword;
            set
            {
                _currentPassword = value;
                IsCurrentPasswordErrorMessageVisible = false;
                NotifyPropertyChanged("IsCurrentPasswordErrorMessageVisible");
                NotifyPropertyChanged("CurrentPassword");
                NotifyPropertyChanged("EnableSave");
            }
        }

        /// <summary>
        /// Each of the three flags also passes "EnableSave" to SetProperty, because they feed that
        /// computed gate.
        /// </summary>
        public bool ValidConfirmPassword
        {
            get => _validConfirmPassword;
            set => SetProperty(ref _validConfirmPassword, value, "EnableSave");
        }

        public bool ValidPassword
        {
            get => _validPassword;
            set => SetProperty(ref _validPassword, value, "EnableSave");
        }

        public bool ValidCurrentPassword
        {
            get => _validCurrentPassword;
            set => SetProperty(ref _validCurrentPassword, value, "EnableSave");
        }

        /// <summary>
        /// Gets or sets a value indicating whether the error message for "Current password" should be displayed
        /// </summary>
        public bool IsCurrentPasswordErrorMessageVisible
        {
            get => _isCurrentPasswordErrorMessageVisible;

            set
            {
                _isCurrentPasswordErrorMessageVisible = value;
                NotifyPropertyChanged("IsCurrentPasswordErrorMessageVisible");
            }
        }

        /// <summary>
        /// Gets or sets the error message for "Current password"
        /// </summary>
        public string CurrentPasswordErrorMessage
        {
            get => _currentPasswordErrorMessage;

            set
            {
                _currentPasswordErrorMessage = value;
                NotifyPropertyChanged("CurrentPasswordErrorMessage");
            }
        }

        /// <summary>
        /// Gets or sets the error message for "New password"
        /// </summary>
        public string NewPasswordErrorMessage
        {
            get => _newPasswordErrorMessage;

            set
            {
                _newPasswordErrorMessage = value;
                NotifyPropertyChanged("NewPasswordErrorMessage");
            }
        }


        /// <summary>
        /// Gets or sets the error message for "Confirm new password"
        /// </summary>
        public string ConfirmNewPasswordErrorMessage
        {
            get => _confirmNewpasswordErrorMessage;

            set
            {
                _confirmNewpasswordErrorMessage = value;
                NotifyPropertyChanged("ConfirmNewPasswordErrorMessage");
            }
        }

        public bool IsChangePasswordPageBusy
        {
            get { return _isChangePasswordPageBusy; }
            set { SetProperty(ref _isChangePasswordPageBusy, value); }
        }

        public bool DisplayPasswordError
        {
            get { return _displayPasswordError; }
            set
            {
                _displayPasswordError = value;
                NotifyPropertyChanged("DisplayPasswordError");
            }
        }
        public bool DisplayCurrentPasswordError
        {
            get { return _displayCurrentPasswordError; }
            set
            {
                _displayCurrentPasswordError = value;
                NotifyPropertyChanged("DisplayCurrentPasswordError");
            }
        }

        /// <summary>
        /// Gets a value indicating whether saving is enabled, based on all three input fields being filled and valid
        /// </summary>
        public bool EnableSave
        {
            get
            {
                return !string.IsNullOrEmpty(CurrentPassword) &&
                        !string.IsNullOrEmpty(NewPassword) &&
                        !string.IsNullOrEmpty(ConfirmNewPassword) &&
                        ValidPassword &&
                        ValidConfirmPassword &&
                        ValidCurrentPassword;
            }
        }

        public bool ShowPasswordChange
        {
            get { return _showPasswordChange; }
            set { _showPasswordChange = value; NotifyPropertyChanged("ShowPasswordChange"); }
        }

        public bool IsPasswordVisible
        {
            get { return _isPasswordVisible; }
            set { _isPasswordVisible = value; NotifyPropertyChanged("IsPasswordVisible"); }
        }

        public PasswordHelpLabelEnum Between8To16
        {
            get { return _between8To16; }
            set { _between8To16 = value; NotifyPropertyChanged("Between8To16"); }
        }

        public PasswordHelpLabelEnum Numbers
        {
            get { return _numbers; }
            set { _numbers = value; NotifyPropertyChanged("Numbers"); }
        }

        public PasswordHelpLabelEnum UppercaseLetters
        {
            get { return _uppercaseLetters; }
            set { _uppercaseLetters = value; NotifyPropertyChanged("UppercaseLetters"); }
        }

        public PasswordHelpLabelEnum LowercaseLetters
        {
            get { return _lowercaseLetters; }
            set { _lowercaseLetters = value; NotifyPropertyChanged("LowercaseLetters"); }
        }

        /// <summary>
        /// Checks in a fixed order: current password present, new password rules, confirmation
        /// match, then EnableSave. It returns at the first failure, otherwise sends both passwords
        /// with the phone-number alias and member id and branches on the reply.
        /// </summary>
        public async Task ExecuteChangePasswordButtonClickCommand()
        {
            // Guards against a second tap while a request is in flight. It stands before the try,
            // so the finally below does not clear the flag of the request in flight.
            if (IsChangePasswordPageBusy)
            {
                return;
            }

            try
            {
                // An empty current password only clears its flag; no message text is set here.
                if (string.IsNullOrEmpty(CurrentPassword))
                {
                    ValidCurrentPassword = false;                    
                    return;
                }
                // ValidatePasswordRequirements also stores the rule error in
                // NewPasswordErrorMessage, so the message appears as a side effect of this check.
                if (!ValidatePasswordRequirements(NewPassword))
                {
                    ValidPassword = false;
                    return;
                }
                NewPasswordErrorMessage = null;
                // The string comparison is ordinal and case sensitive, so "Abc12345" and
                // "abc12345" count as a mismatch.
                if (ConfirmNewPassword != NewPassword)
                {
                    ValidConfirmPassword = false;
                    ConfirmNewPasswordErrorMessage = "The updated passwords do not match. Please try again.";
                    if (EnableSave)
                    {
                        AppLogging.Toast(ConfirmNewPasswordErrorMessage, true);
                    }
                    return;
                }
                ConfirmNewPasswordErrorMessage = null;
                // Even after every check above passes, the request is sent only when the three
                // Valid flags are true as well.
                if (!EnableSave)
                {
                    return;
                }

                // Set only after validation, so a tap with invalid input never shows the busy
                // state.
                IsChangePasswordPageBusy = true;

                var accountSettingsServices = new AccountSettingsServices();
                // The alias is the customer's mobile phone number, sent with AliasType 3; the old
                // and new passwords travel as dictionary values.
                var parameters = new Dictionary<string, object>
                {
                    {"Alias", CustomerInfoHelper.Instance.GetCustomerMobilePhoneNumber() },
                    {"AliasType", 3 },
                    {"BeforePinPassword", CurrentPassword },
                    {"AfterPinPassword", NewPassword },
                    {"MemberId", CustomerInfoHelper.Instance.GetCustomerMemberId() }
                };

                // The reply is read three ways: success with no ErrorMessage, success with an
                // ErrorMessage, and anything else, including null.
                var getCustomerResponseV3 = await AccountSettingsServices.CurrentPasswordCheck(parameters);

                //On success
                if (getCustomerResponseV3 != null && getCustomerResponseV3.IsSuccess &&
                    string.IsNullOrEmpty(getCustomerResponseV3.ErrorMessage))
                {
                    AppLogging.SuccessToast(TranslateExtension.ProvideValue("ChangePasswordSuccessToast"));
                    ClearFields();

                    // The two-second wait lets the success toast show before the change section is
                    // hidden; busy stays true meanwhile, so further taps are ignored.
                    await Task.Delay(2000);
                    ShowPasswordChange = false;
                    IsChangePasswordPageBusy = false;
                }
                else if (getCustomerResponseV3 != null && getCustomerResponseV3.IsSuccess && !string.IsNullOrEmpty(getCustomerResponseV3.ErrorMessage))
                {
                    IsCurrentPasswordErrorMessageVisible = true;
                }
                else
                {
                    // Covers both a null response and IsSuccess false.
                    AppLogging.FailureToast("Failed to change your Password. Please try again.");
                }
            }
            catch (Exception e)
            {
                // Exceptions are logged and swallowed without a toast, and finally still clears
                // busy.
                ErrorHelper.LoggingError(e, "", "", "", nameof(ExecuteChangePasswordButtonClickCommand));
            }
            finally
            {
                // Runs on every path past the busy guard, including the early returns that happen
                // before busy was set.
                IsChangePasswordPageBusy = false;
            }
        }
        
        /// <summary>
        /// Checks if the password entered from the user matches the password requirement
        /// </summary>
        /// <param name="password">string user entered password</param>
        /// <returns>boolean value of password validation result</returns>
        private bool ValidatePasswordRequirements(string password)
        {
            // Utility.ValidatePassword returns an error text, where null or empty means the
            // password meets the rules; the chained assignment publishes that text to the UI
            // before the result is tested.
            string errorMessage = NewPasswordErrorMessage = Utility.ValidatePassword(password);

            return string.IsNullOrEmpty(errorMessage);
        }

        /// <summary>
        /// Clears the user entered fields
        /// </summary>
        public void ClearFields()
        {
            // The chain assigns ConfirmNewPassword first, then NewPassword, then CurrentPassword.
            // Each field passes through a single space before becoming empty, so every setter runs
            // twice and raises its notifications, including EnableSave; CurrentPassword's setter
            // also hides its error each time.
            CurrentPassword = NewPassword = ConfirmNewPassword = " ";
            CurrentPassword = NewPassword = ConfirmNewPassword = string.Empty;
            ConfirmNewPasswordErrorMessage = null;
            NewPasswordErrorMessage = null;
            IsCurrentPasswordErrorMessageVisible = false;
        }
    }
}
