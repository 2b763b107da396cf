/*
 * Popup page for moving a product from one shopping list to another. The constructor builds the
 * move view model from the list detail view model and the list name, then sets iOS safe-area,
 * navigation bar and background options. Any failure during construction is reported, not thrown.
 */
using System;
using SELLEZO.Controls;
using SELLEZO.ViewModels.SmartShoppingList;
using SELLEZO.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;

namespace SELLEZO.Views.SmartShoppingList
{
    public partial class SSLListMoveProductView : SSLPopupPage
    {
        public SSLMoveProductViewModel vm { get; set; }
        public SSLListMoveProductView(SSLListDetailViewModel viewModel, string shoppingListName)
        {
            try
            {
                InitializeComponent();
                vm = new SSLMoveProductViewModel(viewModel, shoppingListName);
                BindingContext = vm;
                // With the safe area turned off, content can run under the iOS insets, which
                // OnAppearing then offsets.
                On<Xamarin.Forms.PlatformConfiguration.iOS>().SetUseSafeArea(false);

                Xamarin.Forms.NavigationPage.SetHasNavigationBar(this, false);
                // On iOS the background comes from the view model's PageBackColor hex string; on
                // other platforms it is transparent.
                this.BackgroundColor = Device.RuntimePlatform == Device.iOS ? Color.FromHex(vm.PageBackColor) : this.BackgroundColor = Color.Transparent;
            }
            catch (Exception ex)
            {
                // The exception is reported and swallowed, so the page is still created, but vm
                // may not be set.
                ErrorHelper.ReportError(ex, false);
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            if (Device.RuntimePlatform == "iOS")
            {
                var safeAreaInsets = On<Xamarin.Forms.PlatformConfiguration.iOS>().SafeAreaInsets();
                // VerticalThickness is the top inset plus the bottom inset; for example, insets of
                // 44 and 34 give a bottom margin of -78, which stretches the grid past the bottom
                // edge.
                grid.Margin = new Xamarin.Forms.Thickness(0, 0, 0, -safeAreaInsets.VerticalThickness);


            }
        }
    }
}
