using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SELLEZO.ViewModels;

namespace SELLEZO.Views.Login
{
    /// <summary>
    /// Code step of signing in with a phone number: the code texted to phoneNumber at
    /// shortExpiry (UTC), with resend and "try a different account".
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginVerficationPage : ContentPage
    {
        readonly LoginVerficationPageViewModel viewModel;

        public LoginVerficationPage(string code, DateTime shortExpiry, string phoneNumber)
        {
            InitializeComponent();
            BindingContext = viewModel = new LoginVerficationPageViewModel(code, shortExpiry, phoneNumber);
        }

        void CodeEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            viewModel.IsInputValid = !string.IsNullOrWhiteSpace(e.NewTextValue);
        }
    }
}
