using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SELLEZO.ViewModels;

namespace SELLEZO.Views
{
    /// <summary>
    /// Log in with an email or phone number, or sign up with loginValue prefilled.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EnrollmentLoginPage : ContentPage
    {
        readonly EnrollmentLoginPageViewModel viewModel;

        public EnrollmentLoginPage(string loginValue)
        {
            InitializeComponent();
            BindingContext = viewModel = new EnrollmentLoginPageViewModel(loginValue);
        }

        void EmailOrPhoneEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            viewModel.IsValidEntry = !string.IsNullOrWhiteSpace(e.NewTextValue);
        }
    }
}
