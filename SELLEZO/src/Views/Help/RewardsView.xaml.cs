/*
 * Popup page that binds to a ProfileHelpPageViewModel built from itemFrom, slides in and out from
 * the right over 400 ms, and routes the back button to the view model while rewards are shown.
 */
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SELLEZO.ViewModels.Profile;
using SELLEZO.Controls;

namespace SELLEZO.Views.Help
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RewardsView : RewardsPopupPage
    {
        ProfileHelpPageViewModel Hvm;
        public RewardsView(string itemFrom)
        {
            InitializeComponent();
            BindingContext = Hvm = new ProfileHelpPageViewModel(itemFrom);
            NavigationPage.SetHasNavigationBar(this, true);
            Animation = new MoveAnimation
            {
                HasBackgroundAnimation = true,
                PositionIn = MoveAnimationOptions.Right,
                PositionOut = MoveAnimationOptions.Right,
                DurationIn = 400,
                DurationOut = 400,
                EasingIn = Easing.SinOut,
                EasingOut = Easing.SinIn
            };
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true consumes the press, so the default back action does not run after the
            // view model's back step; when ShowRewards is false, the base handles it.
            if (Hvm != null && Hvm.ShowRewards)
            {
                Hvm.ExecuteBackCommand();
                return true;
            }
            return base.OnBackButtonPressed();
        }
    }
}
