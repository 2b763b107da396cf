/*
 * Shows a popup of recommended products for one RecommendedProductType, defaulting to BuyItAgain
 * when none is given. A RecommendedProductsViewModel does the work: callers load products by
 * passing a HomePageViewModel, and the view model stays subscribed to shopping-list refreshes only
 * between appearing and disappearing.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using SELLEZO.Helpers;
using SELLEZO.ViewModels.Home;
using SELLEZO.ViewModels.Recommendations;
using SELLEZO.Enums;
using SELLEZO.Controls;

namespace SELLEZO.Views.Recommendations
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RecommendedProductsView : SSLPopupPage
    {
        RecommendedProductsViewModel viewModel;
        RecommendedProductType productType;
        public RecommendedProductsView() : this(RecommendedProductType.BuyItAgain)
        {   
        }

        public RecommendedProductsView(RecommendedProductType type)
        {
            // Setup errors are reported rather than rethrown, so the page is still created even if
            // InitializeComponent or the view model fails.
            try
            {
                InitializeComponent();
                this.productType = type;
                viewModel = new RecommendedProductsViewModel(type);
                BindingContext = viewModel;
                // On iOS the background comes from the view model's PageBackColor hex string;
                // other platforms get a transparent page.
                BackgroundColor = Device.RuntimePlatform == Device.iOS ?Color.FromHex(viewModel.PageBackColor) : Color.Transparent;
            }
            catch (Exception ex)
            {
                ErrorHelper.ReportError(ex);
            }
        }

        public async Task LoadRecommendedProducts(HomePageViewModel hVM)
        {
           await viewModel.LoadRecommendedProducts(hVM);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            viewModel.SubscribeToShoppingListRefresh();
            if (Device.RuntimePlatform == Device.iOS)
            {
                var safeInsets = this.On<iOS>().SafeAreaInsets(); //works on and after iPhone X only
                // A negative bottom margin equal to the top plus bottom inset stretches the
                // container past the safe area.
                parentContainer.Margin = new Thickness(0, 0, 0, -safeInsets.VerticalThickness);
            }
        }
        
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            viewModel.UnsubscribeFromShoppingListRefresh();
        }
    }
}
