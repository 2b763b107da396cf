using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SELLEZO.Models.AccountSettings;
using SELLEZO.ViewModels.Login;

namespace SELLEZO.Views.Login
{
    /// <summary>
    /// "Check your email" after a reset link was sent; it moves on to the code page by itself
    /// after a while, or at once after a resend.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ResetPasswordInfo : ContentPage
    {
        public ResetPasswordInfo(string email, Customer customer)
        {
            InitializeComponent();
            var viewModel = new ResetPasswordInfoViewModel(email, customer);
            BindingContext = viewModel;
            viewModel.SetSlowGotoResetPage();
        }
    }
}
