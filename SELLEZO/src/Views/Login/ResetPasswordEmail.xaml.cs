using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SELLEZO.Helpers;
using SELLEZO.ViewModels.Login;

namespace SELLEZO.Views.Login
{
    /// <summary>
    /// Asks for the email that a password-reset link is sent to; emailId prefills it.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ResetPasswordEmail : ContentPage
    {
        readonly ResetPasswordEmailViewModel viewModel;

        public ResetPasswordEmail(string emailId)
        {
            InitializeComponent();
            BindingContext = viewModel = new ResetPasswordEmailViewModel(emailId);
            viewModel.IsInputValid = RegexUtilities.IsValidEmail(emailId);
        }

        void EmailEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            viewModel.IsInputValid = RegexUtilities.IsValidEmail(e.NewTextValue);
        }
    }
}
