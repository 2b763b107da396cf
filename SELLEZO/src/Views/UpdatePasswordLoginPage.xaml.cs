/*
 * The email flag is first set from the passed address, so a valid prefilled email counts before
 * any typing. Each keystroke then recomputes the email or password flag from the new text.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SELLEZO.Helpers;
using SELLEZO.ViewModels;

namespace SELLEZO.Views
{
    /// <summary>
    /// Sign-in with the email and the password just set.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UpdatePasswordLoginPage : ContentPage
    {
        readonly UpdatePasswordLoginPageViewModel viewModel;

        public UpdatePasswordLoginPage(string email)
        {
            InitializeComponent();
            BindingContext = viewModel = new UpdatePasswordLoginPageViewModel(email);
            viewModel.IsInputValidEmail = RegexUtilities.IsValidEmail(email);
        }

        void EmailEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            viewModel.IsInputValidEmail = RegexUtilities.IsValidEmail(e.NewTextValue);
        }

        void PasswordEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Any non-empty password counts as valid here; no password rules are checked.
            viewModel.IsInputValidPassword = !string.IsNullOrEmpty(e.NewTextValue);
        }
    }
}
