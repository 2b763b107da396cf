/*
 * Location services popup bound to LocationServicesPopUpViewModel. It swaps in a different welcome
 * text for users pre-enrolled before and recolours two labels on iOS.
 * ApplicationSettings.IsLocationServicePageOpen tracks whether the popup is showing: it is set on
 * appearing and cleared on disappearing.
 */
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using SELLEZO.Constants;
using static SELLEZO.Constants.Themes;
using SELLEZO.Helpers;
using SELLEZO.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SELLEZO.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LocationServicesPopUpPage : PopupPage
    {

        public LocationServicesPopUpPage()
        {
            InitializeComponent();
            BindingContext = new LocationServicesPopUpViewModel();
            
            if (Settings.ApplicationSettings.IsUserPreEnrolledUserBefore)
            {
                // This fixed English text replaces the XAML text only for pre-enrolled users.
                setHomeStoreWelcomeText.Text = "Thanks, you're in!";
            }

            if (Device.RuntimePlatform == Device.iOS)
            {
                setHomeStoreWelcomeText.TextColor = Color.FromHex(ElveMex.PrimaryTextColor);
                planShop.TextColor = Color.FromHex(ElveMex.PrimaryTextColor);
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Stays true until OnDisappearing runs, so other code reading the flag treats the
            // popup as open during that whole time.
            Settings.ApplicationSettings.IsLocationServicePageOpen = true;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            Settings.ApplicationSettings.IsLocationServicePageOpen = false;
        }
    }
}
