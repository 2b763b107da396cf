/*
 * Shows a popup listing the products that qualify for one rewards offer, and keeps their quantity
 * and favorite state in step with changes made elsewhere in the app. The constructor builds a view
 * model from the offer and binds the page to it. Callers then await LoadQualifyingProducts with a
 * list of UPCs, which loads the products and afterwards builds the filter categories. While the
 * page is visible it listens on MessagingCenter for shopping-list refresh and single-product
 * update messages. It subscribes in OnAppearing and unsubscribes in OnDisappearing, so a hidden
 * page does not react to them.
 */
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;
using SELLEZO.Models.MVVMModels;
using SELLEZO.ViewModels.Rewards;
using System.Threading.Tasks;
using SELLEZO.Controls;
using System.Collections.Generic;
using System.Linq;
using SELLEZO.Models.SmartShoppingList;
using System;
using SELLEZO.Helpers;

namespace SELLEZO.Views.Rewards
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RewardsQualifyingProductsView : SSLPopupPage
    {
        /// <summary>
        /// Read by LoadQualifyingProducts and by every message handler below; it is assigned in the
        /// constructor at the same time as BindingContext.
        /// </summary>
        RewardsQualifyingProductsViewModel viewModel;
        public RewardsQualifyingProductsView(RewardsOffer coupon)
        {
            try
            {
                InitializeComponent();
                // One instance serves as both the binding context and the field, so changes made
                // by the handlers appear directly in what the XAML shows.
                BindingContext = viewModel = new RewardsQualifyingProductsViewModel(coupon);
                // On iOS the background comes from the view model's color string, parsed as hex;
                // on other platforms it is transparent.
                if (Device.RuntimePlatform == Device.iOS)
                {
                    BackgroundColor = Color.FromHex(viewModel.PageBackColor);
                }
                else
                {
                    BackgroundColor = Color.Transparent;
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex, true, "", "", false, ".ctor");
            }
        }
        public async Task LoadQualifyingProducts(List<string> upcs)
        {
            // GetFilterCategory runs only after the load has finished, so it sees the newly loaded
            // products.
            await viewModel.LoadQualifiedProducts(upcs);
            viewModel.GetFilterCategory();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // This subscription is paired with the unsubscribe in OnDisappearing, so each time the
            // page appears it registers the handlers again.
            SubscribeToShoppingListRefresh();
            if (Device.RuntimePlatform == Device.iOS)
            {
                var safeAreaInsets = On<Xamarin.Forms.PlatformConfiguration.iOS>().SafeAreaInsets();
                // VerticalThickness is the top inset plus the bottom inset, so insets of 44 and 34
                // give a bottom margin of -78, which pulls the container down past the safe area.
                parentContainer.Margin = new Thickness(0, 0, 0, -safeAreaInsets.VerticalThickness);
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            UnsubscribeFromShoppingListRefresh();
        }

        public void UnsubscribeFromShoppingListRefresh()
        {
            MessagingCenter.Unsubscribe<string>(this, MessageString.RefreshMySelectedShoppingListMessengerString);
            MessagingCenter.Unsubscribe<string>(this, MessageString.UpdatedLastModifyShoppingListMessengerString);
            MessagingCenter.Unsubscribe<ProductDisplay>(this, MessageString.UpdateProduct);
        }

        public void SubscribeToShoppingListRefresh()
        {
            MessagingCenter.Subscribe<string>(this, MessageString.RefreshMySelectedShoppingListMessengerString, async (sender) =>
            {               
                await viewModel.UpdateLatestShoppingList();
            });
            MessagingCenter.Subscribe<string>(this, MessageString.UpdatedLastModifyShoppingListMessengerString, async (sender) =>
            {
                await viewModel.UpdateLatestShoppingList();
            });
            MessagingCenter.Subscribe<ProductDisplay>(this, MessageString.UpdateProduct, (sender) =>
            {
                if (sender != null)
                {
                    var updateProduct = sender;
                    // Only the first product in the list with the same ProductWDCode is updated;
                    // an update for a code that is not in the list is ignored.
                    var product = viewModel.ProductList.FirstOrDefault(productDisplay => productDisplay.ProductWDCode == updateProduct.ProductWDCode);

                    if (product != null)
                    {
                        product.Quantity = updateProduct.Quantity;
                        product.IsFavorite = updateProduct.IsFavorite;
                        // After copying the quantity and the favorite flag, the offer's
                        // fulfillment is checked again against the changed product.
                        viewModel.CheckCouponFullFillment();
                    }
                }
            });
        }
    }
}
