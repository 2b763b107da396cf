/*
 * Popup page that shows points history and is bound to a new PointsHistoryViewModel. The
 * constructor turns on the navigation bar and back button. It sends a back-image message when the
 * page has no toolbar items. It also picks a slide animation based on the caller, and tapping a
 * list row clears its selection.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using Plugin.Settings;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Services;
using SELLEZO.Controls;
using SELLEZO.Helpers;
using SELLEZO.Models;
using SELLEZO.Models.MVVMModels;
using SELLEZO.ViewModels;
using SELLEZO.Views.Rewards;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.Xaml;

namespace SELLEZO.Views.Shared
{
    public partial class PointsHistoryPage : SSLPopupPage
    {
        public PointsHistoryPage(string fromPage = "")
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, true);
            NavigationPage.SetHasBackButton(this, true);

            // The message is sent only when no toolbar items are present at this point, that is,
            // when the XAML did not add any.
            if (ToolbarItems.Count < 1)
            {
                MessagingCenter.Send(this, MessageString.OnBackImageMessengerString);
            }
            // This is an exact, case-sensitive match, so "Rewards" slides in and out from the
            // right, while "rewards" or the empty default slides from the left; both directions
            // use 400 ms in and 300 ms out.
            if (fromPage.Equals("Rewards"))
            {
                this.Animation = new MoveAnimation
                {
                    HasBackgroundAnimation = true,
                    PositionIn = Rg.Plugins.Popup.Enums.MoveAnimationOptions.Right,
                    PositionOut = Rg.Plugins.Popup.Enums.MoveAnimationOptions.Right,
                    DurationIn = 400,
                    DurationOut = 300,
                    EasingIn = Easing.SinOut,
                    EasingOut = Easing.SinIn
                };
            }
            else
            {
                this.Animation = new MoveAnimation
                {
                    HasBackgroundAnimation = true,
                    PositionIn = Rg.Plugins.Popup.Enums.MoveAnimationOptions.Left,
                    PositionOut = Rg.Plugins.Popup.Enums.MoveAnimationOptions.Left,
                    DurationIn = 400,
                    DurationOut = 300,
                    EasingIn = Easing.SinOut,
                    EasingOut = Easing.SinIn
                };
            }
            this.BindingContext = new PointsHistoryViewModel();
        }
        private void PointsHistory_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            try
            {
                // Taps with no item return early. Otherwise the selection is cleared so the row
                // loses its highlight and can be tapped again, and any exception is sent to App
                // Center crash tracking.
                if (e.Item == null)
                    return;
                ((ListView)sender).SelectedItem = null;
            }
            catch (Exception ex)
            {
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
            }

        }
    }
}
