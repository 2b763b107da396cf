// Stand-in for Rg.Plugins.Popup.Pages.PopupPage (Rg.Plugins.Popup package): a ContentPage shown over the app by PopupNavigation.
using Rg.Plugins.Popup.Animations;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Pages
{
    /// <summary>A page shown over the current screen through <see cref="Services.PopupNavigation"/>.</summary>
    public class PopupPage : ContentPage
    {
        public static readonly BindableProperty CloseWhenBackgroundIsClickedProperty =
            BindableProperty.Create(nameof(CloseWhenBackgroundIsClicked), typeof(bool), typeof(PopupPage), true);

        /// <summary>Whether a tap outside the content closes the popup.</summary>
        public bool CloseWhenBackgroundIsClicked
        {
            get => (bool)GetValue(CloseWhenBackgroundIsClickedProperty);
            set => SetValue(CloseWhenBackgroundIsClickedProperty, value);
        }

        /// <summary>How the popup enters and leaves; data only, nothing is animated here.</summary>
        public IPopupAnimation Animation { get; set; }

        /// <summary>
        /// A popup does not consume the back button by default, so the popup stack closes it.
        /// (Page's own default would pop a modal page instead.)
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            return false;
        }
    }
}
