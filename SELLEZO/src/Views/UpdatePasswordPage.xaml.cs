/*
 * Passes the email and customer to the view model. The new-password handler recomputes every rule
 * label and the overall validity from the typed text; the confirm handler checks only that the
 * confirmation is non-empty.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SELLEZO.Enums;
using SELLEZO.Helpers;
using SELLEZO.Models.AccountSettings;
using SELLEZO.ViewModels;

namespace SELLEZO.Views
{
    /// <summary>
    /// New password and its confirmation for the customer whose reset code was accepted.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UpdatePasswordPage : ContentPage
    {
        readonly UpdatePasswordPageViewModel viewModel;

        public UpdatePasswordPage(string email, Customer customer)
        {
            InitializeComponent();
            BindingContext = viewModel = new UpdatePasswordPageViewModel(email, customer);
        }

        /// <summary>
        /// Marks each password rule met or not as the shopper types.
        /// </summary>
        void NewPasswordEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Null is treated as empty so that Length and Any don't throw; empty text gives Error
            // on all four rules.
            var text = e.NewTextValue ?? string.Empty;
            // For example, "Abcdefg1" has 8 characters, a digit, an uppercase letter and a
            // lowercase letter, so all four rules show Success; "abc" fails the length rule.
            viewModel.Between8To16 = Rule(text.Length >= 8 && text.Length <= 16);
            viewModel.Numbers = Rule(System.Linq.Enumerable.Any(text, char.IsDigit));
            viewModel.UppercaseLetters = Rule(System.Linq.Enumerable.Any(text, char.IsUpper));
            viewModel.LowercaseLetters = Rule(System.Linq.Enumerable.Any(text, char.IsLower));
            viewModel.NewPasswordErrorMessage = Utility.ValidatePassword(text);
            // The password is valid only when ValidatePassword returns null or an empty message,
            // and IsInputValidPassword mirrors that result.
            viewModel.IsValidNewPassword = string.IsNullOrEmpty(viewModel.NewPasswordErrorMessage);
            viewModel.IsInputValidPassword = viewModel.IsValidNewPassword;
        }

        void ConfirmPasswordEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            viewModel.IsInputValidConfirm = !string.IsNullOrEmpty(e.NewTextValue);
        }

        static PasswordHelpLabelEnum Rule(bool met) => met ? PasswordHelpLabelEnum.Success : PasswordHelpLabelEnum.Error;
    }
}
