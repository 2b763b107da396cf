using Rg.Plugins.Popup.Pages;
using SELLEZO.ViewModels.SmartShoppingList;
using Xamarin.Forms;

namespace SELLEZO.Controls
{
    /// <summary>
    /// The busy overlay that SSLViewModel.ShowOrHideBusyIndicator pushes over a shopping-list
    /// screen while it waits; it takes no taps and closes only when removed.
    /// </summary>
    public class SSLBusyIndicator : PopupPage
    {
        public SSLBusyIndicator(SSLViewModel viewModel)
        {
            BindingContext = viewModel;
            CloseWhenBackgroundIsClicked = false;
            Content = new ActivityIndicator { IsRunning = true, HorizontalOptions = LayoutOptions.Center, VerticalOptions = LayoutOptions.Center };
        }

        protected override bool OnBackButtonPressed()
        {
            return true;
        }
    }
}
