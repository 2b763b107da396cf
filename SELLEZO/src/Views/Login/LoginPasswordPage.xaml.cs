/*
 * Builds a LoginPasswordViewModel for the email and keeps its IsInputValid flag in step with the
 * password entry.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SELLEZO.ViewModels.Login;

namespace SELLEZO.Views.Login
{
    /// <summary>
    /// Password step of signing in with an email.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginPasswordPage : ContentPage
    {
        readonly LoginPasswordViewModel viewModel;

        public LoginPasswordPage(string email)
        {
            InitializeComponent();
            BindingContext = viewModel = new LoginPasswordViewModel(email);
        }

        void PasswordEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Any non-empty text counts, so a password made only of spaces still sets the flag.
            viewModel.IsInputValid = !string.IsNullOrEmpty(e.NewTextValue);
        }
    }
}
