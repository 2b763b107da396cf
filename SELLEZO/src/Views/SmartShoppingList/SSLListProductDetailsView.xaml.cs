/*
 * Each constructor sets CurrentPage to this page on its view model, so the view model can reach
 * the page it sits on. On appearing, messaging subscriptions start, coupons are loaded for the
 * favourites constructors and complements are loaded; on disappearing, the subscriptions end.
 */
using System.Collections.Generic;
using SELLEZO.Controls;
using SELLEZO.Models.SmartShoppingList;
using SELLEZO.ViewModels.SmartShoppingList;
using SELLEZO.ViewModels.SmartShoppingLIst;
using Xamarin.Forms.Xaml;

namespace SELLEZO.Views.SmartShoppingList
{
    /// <summary>
    /// Full product details: images, price, coupons and deals, complements, and adding the product
    /// to a list. Each constructor hands its caller's view model to SSLListProductDetailsViewModel.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SSLListProductDetailsView : SSLPopupPage
    {
        /// <summary>
        /// Casts BindingContext on every access, so any other binding context type would throw
        /// InvalidCastException here.
        /// </summary>
        SSLListProductDetailsViewModel ViewModel => (SSLListProductDetailsViewModel)BindingContext;

        // Opened from the favourites, the product comes without its coupons.
        readonly bool couponsToLoad;

        public SSLListProductDetailsView(ProductDisplay product)
        {
            InitializeComponent();
            BindingContext = new SSLListProductDetailsViewModel(product) { CurrentPage = this };
        }

        public SSLListProductDetailsView(ProductDisplay product, SSLProductSearchResultsViewModel parentVM, ShoppingListDisplay shoppingList, List<ProductCoupon> productsCoupons, bool isFromUPC, string scanFrom)
        {
            InitializeComponent();
            BindingContext = new SSLListProductDetailsViewModel(product, parentVM, shoppingList, productsCoupons, isFromUPC, scanFrom) { CurrentPage = this };
        }

        public SSLListProductDetailsView(ProductDisplay product, SSLListOrganizerViewModel parentViewModel, SSLFavoritesListViewModel favoritesListViewModel, FavoriteDisplay favoriteDisplay, ShoppingListDisplay shoppingList = null)
        {
            InitializeComponent();
            BindingContext = new SSLListProductDetailsViewModel(product, parentViewModel, favoritesListViewModel, favoriteDisplay, shoppingList) { CurrentPage = this };
            // Only the two favourites constructors set this flag; it is readonly, so it is fixed
            // after construction.
            couponsToLoad = true;
        }

        public SSLListProductDetailsView(ProductDisplay product, SSLListOrganizerViewModel parentViewModel, SSLAddFromFavoritesViewModel addFromfavoritesListViewModel, FavoriteDisplay favoriteDisplay, ShoppingListDisplay shoppingList)
        {
            InitializeComponent();
            BindingContext = new SSLListProductDetailsViewModel(product, parentViewModel, addFromfavoritesListViewModel, favoriteDisplay, shoppingList) { CurrentPage = this };
            couponsToLoad = true;
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // Subscribed while shown and balanced in OnDisappearing, as the overview does.
            ViewModel.SubscribeMessagingCenters();
            // The empty check stops a second appearing from reloading coupons already present. The
            // coupon load is awaited first, so complements start only after it finishes, and they
            // reload on every appearing.
            if (couponsToLoad && ViewModel.CouponDealDisplays.Count == 0)
                await ViewModel.LoadCoupons();
            await ViewModel.LoadComplements();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            ViewModel.UnSubscribeMessagingCentres();
        }
    }
}
