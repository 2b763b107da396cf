using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SELLEZO.ViewModels.Rewards;

namespace SELLEZO.Views.Rewards
{
    /// <summary>
    /// Root page of the Rewards tab: points, reward offers and boosters of RewardsPageViewModel.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RewardsPage : ContentPage
    {
        public RewardsPage()
        {
            InitializeComponent();
            BindingContext = new RewardsPageViewModel();
        }
    }
}
