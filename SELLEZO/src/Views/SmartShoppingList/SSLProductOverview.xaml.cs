/*
 * Shows a product in a popup page bound to a view model built from the product, the shopping-list
 * id and the parent list-detail view model, with a reference back to this page. Each appearance
 * subscribes the view model to messaging-center messages and loads coupons, and each disappearance
 * unsubscribes, so subscriptions last only while the page is visible.
 */
using System;
using Newtonsoft.Json.Linq;
using SELLEZO.ViewModels.SmartShoppingList;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;
using SELLEZO.Models.SmartShoppingList;
using PanCardView.EventArgs;
using PanCardView.Enums;
using PanCardView;

namespace SELLEZO.Views.SmartShoppingList
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SSLProductOverview : Controls.SSLPopupPage
    {
        private SSLProductOverviewViewModel ProductOverViewVM;
        public SSLProductOverview(ProductDisplay product, string shoppingListID, SSLListDetailViewModel parentVM)
        {
            InitializeComponent();
            var ProductVM = new SSLProductOverviewViewModel(product, shoppingListID, parentVM);
            ProductVM.CurrentPage = this;
            ProductOverViewVM = ProductVM;
            BindingContext = ProductVM;
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            if (Device.RuntimePlatform == Device.iOS)
            {
                var safeAreaInsets = On<iOS>().SafeAreaInsets();
                // On iOS the negative bottom safe-area inset pulls the main scroll view down under
                // the home-indicator area; for example, an inset of 34 gives a bottom margin of
                // -34.
                scvwMain.Margin = new Thickness(0, 0, 0, -safeAreaInsets.Bottom);

            }

            ProductOverViewVM.SubscribeMessagingCenters();
            await ProductOverViewVM.LoadCoupons(false);
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            ProductOverViewVM.UnSubscribeMessagingCentres(); 
        }
    }
}
