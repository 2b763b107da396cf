/*
 * Popup that loads its layout and binds to a new RewardsPageViewModel of its own, so it does not
 * share state with any existing rewards page model.
 */
using SELLEZO.Controls;
using SELLEZO.ViewModels.Rewards;
using SELLEZO.Views.Rewards;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.Forms.Xaml;

namespace SELLEZO.Views.RewardsTab
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RewardsMysteryBonusModelStateDetails : RewardsPopupPage
    {
        RewardsPageViewModel currentContext;
        public RewardsMysteryBonusModelStateDetails()
        {

            InitializeComponent();
            BindingContext = currentContext = new RewardsPageViewModel();

        }
    }
}
