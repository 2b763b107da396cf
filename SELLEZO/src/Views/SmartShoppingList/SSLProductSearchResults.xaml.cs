using System.Collections.Generic;
using SELLEZO.Controls;
using SELLEZO.Models.SmartShoppingList;
using SELLEZO.Models.SmartShoppingList.ProductSearch;
using SELLEZO.Services.SmartShoppingList.ProductSearch.SearchQueue;
using SELLEZO.ViewModels.SmartShoppingList;
using SELLEZO.ViewModels.SmartShoppingLIst;
using Xamarin.Forms.Xaml;

namespace SELLEZO.Views.SmartShoppingList
{
    /// <summary>
    /// Full product search results for a term, category or recent search, opened from the list's
    /// search.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SSLProductSearchResults : SSLPopupPage
    {
        public SSLProductSearchResults(string searchTerm, string searchText, string searchType, List<ProductResult> productResults, ShoppingListDisplay shoppingList, SSLListDetailViewModel parentVM, SearchResult lastSearchResult)
        {
            InitializeComponent();
            BindingContext = new SSLProductSearchResultsViewModel(searchTerm, searchText, searchType, productResults, shoppingList, lastSearchResult, parentVM)
            {
                CurrentPage = this
            };
        }

        /// <summary>
        /// Runs the search for the page's term; results handed in for that term are kept.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            await ((SSLProductSearchResultsViewModel)BindingContext).SearchEvent();
        }
    }
}
