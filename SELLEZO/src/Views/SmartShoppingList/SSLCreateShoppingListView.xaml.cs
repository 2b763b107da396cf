/*
 * Builds one SSLCreateShoppingListViewModel from whichever caller context is given: the organizer,
 * a choose-list flow with products, a move, a product details page, a list detail with search
 * results, or an ad hoc product with deal. The view model becomes the binding context, and the
 * entry's focus events keep its IsEntryFocused flag in step.
 */
using System.Collections.Generic;
using SELLEZO.Controls;
using SELLEZO.Models.SmartShoppingList;
using SELLEZO.ViewModels.SmartShoppingList;
using SELLEZO.ViewModels.SmartShoppingLIst;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SELLEZO.Views.SmartShoppingList
{
    /// <summary>
    /// Popup that creates a shopping list, or renames one. Each constructor hands its caller's
    /// view model to SSLCreateShoppingListViewModel.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SSLCreateShoppingListView : SSLPopupPage
    {
        /// <summary>
        /// Holds the same instance as BindingContext, so the focus handlers reach the view model
        /// without a cast.
        /// </summary>
        SSLCreateShoppingListViewModel viewModel;

        public SSLCreateShoppingListView(SSLListOrganizerViewModel parentVM)
        {
            InitializeComponent();
            BindingContext = viewModel = new SSLCreateShoppingListViewModel(parentVM);
        }

        /// <summary>
        /// Renames the given list: the entry starts with its current name.
        /// </summary>
        public SSLCreateShoppingListView(SSLListOrganizerViewModel parentVM, ShoppingListDisplay shoppingList)
        {
            InitializeComponent();
            // The initializer runs after the view model's constructor, so these values replace
            // whatever it set; a null shoppingList gives a null ListName through ?. instead of
            // throwing.
            BindingContext = viewModel = new SSLCreateShoppingListViewModel(parentVM)
            {
                IsEdit = true,
                SelectedShoppingList = shoppingList,
                ListName = shoppingList?.Name
            };
        }

        public SSLCreateShoppingListView(SSLListOrganizerViewModel parentVM, SSLChooseListViewModel chooseListVM, List<Product> products)
        {
            InitializeComponent();
            BindingContext = viewModel = new SSLCreateShoppingListViewModel(parentVM, chooseListVM, products);
        }

        /// <summary>
        /// The next three overloads all begin with a list and a bool and differ only in the third
        /// argument's type. A two-argument call therefore resolves here, because only this overload
        /// makes the third argument optional.
        /// </summary>
        public SSLCreateShoppingListView(List<ShoppingListDisplay> shoppingLists, bool isFromCouponsOrDealsOrRecommendations, SSLMoveProductViewModel moveProductVM = null)
        {
            InitializeComponent();
            BindingContext = viewModel = new SSLCreateShoppingListViewModel(shoppingLists, isFromCouponsOrDealsOrRecommendations, moveProductVM);
        }

        public SSLCreateShoppingListView(List<ShoppingListDisplay> shoppingLists, bool isFromPDP, SSLListProductDetailsViewModel pdpVM)
        {
            InitializeComponent();
            BindingContext = viewModel = new SSLCreateShoppingListViewModel(shoppingLists, isFromPDP, pdpVM);
        }

        public SSLCreateShoppingListView(List<ShoppingListDisplay> shoppingLists, bool isFromListDetail, SSLListDetailViewModel listDetailVM, SSLProductSearchResultsViewModel searchResultVM)
        {
            InitializeComponent();
            BindingContext = viewModel = new SSLCreateShoppingListViewModel(shoppingLists, isFromListDetail, listDetailVM, searchResultVM);
        }

        public SSLCreateShoppingListView(List<ShoppingListDisplay> shoppingLists, bool isFromPDP, SSLListAdhocProductWithDealDetailsViewModel adhocPdpVM)
        {
            InitializeComponent();
            BindingContext = viewModel = new SSLCreateShoppingListViewModel(shoppingLists, isFromPDP, adhocPdpVM);
        }

        /// <summary>
        /// IsEntryFocused is true only between a Focused event and the next Unfocused one.
        /// </summary>
        void ListNameFocused(object sender, FocusEventArgs e)
        {
            viewModel.IsEntryFocused = true;
        }

        void ListNameUnfocused(object sender, FocusEventArgs e)
        {
            viewModel.IsEntryFocused = false;
        }
    }
}
