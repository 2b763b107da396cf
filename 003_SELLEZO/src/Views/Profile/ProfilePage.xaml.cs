using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SELLEZO.ViewModels.Profile;

namespace SELLEZO.Views.Profile
{
    /// <summary>
    /// Root page of the More tab: the profile sections of ProfilePageViewModel.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProfilePage : ContentPage
    {
        public ProfilePage()
        {
            InitializeComponent();
            BindingContext = new ProfilePageViewModel();
        }
    }
}
