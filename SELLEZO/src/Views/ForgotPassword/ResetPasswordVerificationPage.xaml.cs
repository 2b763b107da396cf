/*
 * Page code-behind that builds its XAML UI, then binds a new ResetPasswordVerificationViewModel
 * made from the given email and customer.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SELLEZO.ViewModels.ForgotPassword;
using SELLEZO.Models.AccountSettings;
using SELLEZO.Controls;

namespace SELLEZO.Views.ForgotPassword
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ResetPasswordVerificationPage : ContentPage
    {
        /// <summary>
        /// Typed handle on the binding context, so the constructor can set view-model properties
        /// directly.
        /// </summary>
        ResetPasswordVerificationViewModel currentContext;
        public ResetPasswordVerificationPage(string email,Customer customer)
        {
            InitializeComponent();
            this.BindingContext = currentContext = new ResetPasswordVerificationViewModel(email,customer);
            currentContext.HeaderTheme = "RED";
        }
    }
}
