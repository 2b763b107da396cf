/*
 * Popup bound to the RewardsPageViewModel passed in by the caller, so it shows and changes the
 * same state as the caller. The field keeps a reference to that same instance.
 */
using System.Diagnostics.Contracts;
using SELLEZO.Controls;
using SELLEZO.Helpers;
using SELLEZO.ViewModels;
using SELLEZO.ViewModels.Rewards;
using SELLEZO.Views.Rewards;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.Forms.Xaml;

namespace SELLEZO.Views.RewardsTab
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RewardsMysteryBonusWorkPopupView : RewardsPopupPage
    {
        RewardsPageViewModel currentContext;
        public RewardsMysteryBonusWorkPopupView(RewardsPageViewModel vm)
        {
            InitializeComponent();
            BindingContext = currentContext = vm;
        }


    }
}
