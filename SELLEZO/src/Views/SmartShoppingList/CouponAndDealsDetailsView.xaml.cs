/*
 * Code-behind for a popup page that shows the details of a coupon or deal. Each of the three
 * constructors follows the same steps: build a view model, give it this page, initialize it from
 * the item (alone, or with a savings page or UPC scanner view model), and bind it. Message
 * subscriptions follow visibility: they are added each time the page appears, together with a
 * reload of qualifying products, and removed when it disappears.
 */
using Xamarin.Forms.Xaml;

using SELLEZO.ViewModels;
using Xamarin.Forms;
using SELLEZO.Models.SmartShoppingList;
using SELLEZO.Helpers;
using SELLEZO.Controls;
using Xamarin.Essentials;
using Rg.Plugins.Popup.Pages;
using SELLEZO.ViewModels.SmartShoppingList;
using SELLEZO.Constants;
using static SELLEZO.Models.SmartShoppingList.ProductDisplay;

namespace SELLEZO.Views.SmartShoppingList
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CouponAndDealsDetailsView : Controls.SSLPopupPage
    {
        CouponAndDealsDetailsViewModel viewModel;
        public CouponAndDealsDetailsView(CouponDealDisplay item)
        {
            InitializeComponent();
            viewModel = new CouponAndDealsDetailsViewModel();
            // CurrentPage is set before Init, so the view model already holds this page while it
            // initializes.
            viewModel.CurrentPage = this;
            viewModel.Init(item);
            // The binding is set last, after Init has filled in the view model's state.
            BindingContext = viewModel;
        }

        public CouponAndDealsDetailsView(SavingsPageViewModel savingsVM, CouponDealDisplay item)
        {
            InitializeComponent();
            viewModel = new CouponAndDealsDetailsViewModel();
            viewModel.CurrentPage = this;
            viewModel.Init(savingsVM, item);
            BindingContext = viewModel;
        }

        public CouponAndDealsDetailsView(SSLUPCScannerViewModel upcScannerVM, CouponDealDisplay item)
        {
            InitializeComponent();
            viewModel = new CouponAndDealsDetailsViewModel();
            viewModel.CurrentPage = this;
            viewModel.Init(upcScannerVM, item);
            BindingContext = viewModel;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            if (viewModel != null)
            {
                viewModel.SubscribeMessagingCentres();
                // Qualified products are reloaded on every appearance, keyed by the current coupon
                // deal's ItemUPCInc value.
                viewModel.LoadQualifiedProducts(viewModel.CurrentCouponDeal.ItemUPCInc);
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            if (viewModel != null)
            {
                // Removing the subscriptions here keeps a hidden page from still reacting to
                // messages.
                viewModel.UnSubscribeMessagingCentres();
            }
        }
    }

}
