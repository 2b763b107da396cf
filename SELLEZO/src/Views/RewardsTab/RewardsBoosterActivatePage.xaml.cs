/*
 * Popup that builds its layout, closes when the background is tapped, and binds to a
 * booster-activation view model created from the given offer.
 */
using Rg.Plugins.Popup.Animations;
using SELLEZO.Controls;
using SELLEZO.Models.MVVMModels;
using Xamarin.Forms;

namespace SELLEZO.Views.RewardsTab
{
    public partial class RewardsBoosterActivatePage : RewardsPopupPage
    {
        public RewardsBoosterActivatePage(RewardsOffer coupon)
        {
            InitializeComponent();
            this.CloseWhenBackgroundIsClicked = true;
            this.BindingContext = new ViewModels.Rewards.RewardsBoostersActivateViewModel(coupon);
        }
    }
}
