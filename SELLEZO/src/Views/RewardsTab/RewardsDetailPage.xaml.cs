/*
 * Popup that closes when the background is tapped and binds to a detail view model built from the
 * given offer.
 */
using SELLEZO.Controls;
using SELLEZO.Models.MVVMModels;
using SELLEZO.ViewModels;

namespace SELLEZO.Views.RewardsTab
{
    public partial class RewardsDetailPage : RewardsPopupPage
    {
        public RewardsDetailPage(RewardsOffer rewards)
        {
            InitializeComponent();
            this.CloseWhenBackgroundIsClicked = true;
            this.BindingContext = new ViewModels.Rewards.RewardsDetailViewModel(rewards);
        }
    }
}
