/*
 * Popup page that binds to a ProfileHelpPageViewModel built from the caller's itemFrom value,
 * slides in and out from the right over 400 ms, and intercepts the back button.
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
	public partial class HelpView : RewardsPopupPage
	{
	    ProfileHelpPageViewModel Hvm;
	    public HelpView (string itemFrom)
		{
			InitializeComponent ();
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
            // While the view model shows its help view, back is handed to the view model and true
            // stops the default back action; otherwise the base behavior runs.
            if (Hvm != null && Hvm.ShowHelpView)
            {
                Hvm.ExecuteBackCommand();
                return true;
            }
            return base.OnBackButtonPressed();
        }
    }
}
