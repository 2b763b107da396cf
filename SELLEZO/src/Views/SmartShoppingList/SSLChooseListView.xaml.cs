/*
 * Shows the popup for choosing a shopping list. Each constructor builds an SSLChooseListViewModel
 * from the caller's view model and binds the page to it, so selection logic and messaging live in
 * that view model. The page itself only does two things: it ties the view model's subscriptions to
 * the page's visibility, and it forwards checked radio buttons so one list stays selected.
 */
using Rg.Plugins.Popup.Pages;
using System;
using System.Collections.Generic;
using SELLEZO.Controls;
using SELLEZO.Helpers;
using SELLEZO.Models.SmartShoppingList;
using SELLEZO.ViewModels.Recipes;
using SELLEZO.ViewModels.Recommendations;
using SELLEZO.ViewModels.SmartShoppingLIst;
using SELLEZO.ViewModels.SmartShoppingList;


using Xamarin.Forms;

using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace SELLEZO.Views.SmartShoppingList
{
    public partial class SSLChooseListView : SSLPopupPage
    {
        /// <summary>
        /// One list chooser opened from many screens. Each constructor hands its caller's view
        /// model to SSLChooseListViewModel.
        /// </summary>
        SSLChooseListViewModel viewModel;

        /// <summary>
        /// The favorites path passes the organizer view model, the favorites view model and the
        /// favorites picked there. The selectedFavorites list goes to the view model as given, so a
        /// null list arrives there as null.
        /// </summary>
        public SSLChooseListView(SSLListOrganizerViewModel parentViewModel, SSLFavoritesListViewModel favoritesListViewModel, List<FavoriteDisplay> selectedFavorites)
        {
            InitializeComponent();
            BindingContext = viewModel = new SSLChooseListViewModel(parentViewModel,favoritesListViewModel, selectedFavorites);
        }

        public SSLChooseListView(CouponAndDealsDetailsViewModel parentVM)
        {
            InitializeComponent();
            BindingContext = viewModel = new SSLChooseListViewModel(parentVM);
        }

        public SSLChooseListView(RecommendedProductsViewModel parentVM)
        {
            InitializeComponent();
            BindingContext = viewModel = new SSLChooseListViewModel(parentVM);
        }

        public SSLChooseListView(RecipeAddToShoppingListViewModel parentVM)
        {
            InitializeComponent();
            BindingContext = viewModel = new SSLChooseListViewModel(parentVM);
        }

        /// <summary>
        /// A home-screen caller supplies the product to add. isFromDirectShoppingList defaults to
        /// false, and callers that omit it pass false to the view model.
        /// </summary>
        public SSLChooseListView(SELLEZO.ViewModels.Home.HomePageViewModel parentVM, ProductDisplay product, bool isFromDirectShoppingList = false)
        {
            InitializeComponent();
            BindingContext = viewModel = new SSLChooseListViewModel(parentVM,product, isFromDirectShoppingList);
        }

        public SSLChooseListView(SSLMoveProductViewModel parentVM)
        {
            InitializeComponent();
            BindingContext = viewModel = new SSLChooseListViewModel(parentVM);
        }

        public SSLChooseListView(SSLListProductDetailsViewModel parentVM)
        {
            InitializeComponent();
            BindingContext = viewModel = new SSLChooseListViewModel(parentVM);
        }

        public SSLChooseListView(SSLListAdhocProductWithDealDetailsViewModel parentVM)
        {
            InitializeComponent();
            BindingContext = viewModel = new SSLChooseListViewModel(parentVM);
        }

        public SSLChooseListView(SSLUPCScannerViewModel parentVM)
        {
            InitializeComponent();
            BindingContext = viewModel = new SSLChooseListViewModel(parentVM);
        }

        public SSLChooseListView(SSLViewModel parentVM)
        {
            InitializeComponent();
            BindingContext = viewModel = new SSLChooseListViewModel(parentVM);
        }

        /// <summary>
        /// productResultVM defaults to null.
        /// </summary>
        public SSLChooseListView(SSLListDetailViewModel parentVM, SELLEZO.ViewModels.SmartShoppingLIst.SSLProductSearchResultsViewModel productResultVM = null)
        {
            InitializeComponent();
            // Both arguments go to a single two-argument view model constructor. When a
            // list-detail caller gives no search results, productResultVM reaches the view model
            // as null.
            BindingContext = viewModel = new SSLChooseListViewModel(parentVM, productResultVM);
        }

        /// <summary>
        /// Messaging subscriptions are tied to visibility: made on appear and removed on disappear.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The subscription is made after the base call. OnAppearing runs each time the popup
            // is shown, so a subscription made here is paired with the removal in OnDisappearing.
            viewModel.SubscribeMessagingCenters();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            viewModel.UnSubscribeMessagingCentres();
        }

        /// <summary>
        /// Makes the radio buttons single-choice. When one becomes checked, the others are cleared;
        /// unchecking does nothing. A sender that is not a RadioButton throws here, and the
        /// exception is logged.
        /// </summary>
        private void RadioShoppingList_StateChanged(object sender, EventArg<bool> e)
        {
            try
            {
                // e.Data carries the button's new checked state. A false value is an uncheck and
                // skips the reset.
                if(e.Data == true)
                {
                    // The button's BindingContext identifies the row's ShoppingListDisplay. If the
                    // context is any other type, the as cast yields null and that null is passed
                    // to the view model.
                    viewModel.UnSelectOtherShoppingLists((sender as SELLEZO.Controls.RadioButton).BindingContext as ShoppingListDisplay);
                }

            }
            catch (Exception ex)
            {
                // The handler name is passed as the logging context. The exception is not
                // rethrown, so the event handler returns normally.
                ErrorHelper.LoggingError(ex, "", "", "", "RadioShoppingList_StateChanged");
            }
        }
    }
}
