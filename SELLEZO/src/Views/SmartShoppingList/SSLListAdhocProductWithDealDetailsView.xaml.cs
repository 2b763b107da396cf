/*
 * Popup page for an ad hoc list product that has a deal. The view model is built from the product,
 * with CurrentPage set in its initializer, and it subscribes to messages while the page is
 * visible. On closing, the page broadcasts a UI refresh and the view model's selected shopping
 * list, then unsubscribes.
 */
using Xamarin.Forms.Xaml;

using SELLEZO.ViewModels;
using Xamarin.Forms;
using SELLEZO.Models.SmartShoppingList;
using SELLEZO.Helpers;
using SELLEZO.Controls;
using Xamarin.Essentials;
using Rg.Plugins.Popup.Pages;
using SELLEZO.ViewModels.SmartShoppingLIst;
using SELLEZO.Constants;
using static SELLEZO.Models.SmartShoppingList.ProductDisplay;

namespace SELLEZO.Views.SmartShoppingList
{
    public partial class SSLListAdhocProductWithDealDetailsView : Controls.SSLPopupPage
    {
        SSLListAdhocProductWithDealDetailsViewModel viewModel;
        public SSLListAdhocProductWithDealDetailsView(ProductDisplay product)
        {
            InitializeComponent();
            // The object initializer sets CurrentPage once the view model's constructor has run on
            // the product.
            this.viewModel = new SSLListAdhocProductWithDealDetailsViewModel(product) { CurrentPage = this };
            this.BindingContext = this.viewModel;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            this.viewModel.SubscribeMessagingCenters();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Both messages are sent before the view model unsubscribes.
            MessagingCenter.Send<string>("RefreshUI", "RefreshUI");
            // The message name must match the subscribers' string exactly, including its spelling.
            MessagingCenter.Send<ShoppingList>(this.viewModel.SelectedShoppingList.ShoppingList, "UpdateSelectedShopppingList");
            this.viewModel.UnSubscribeMessagingCentres();
        }
    }
}
