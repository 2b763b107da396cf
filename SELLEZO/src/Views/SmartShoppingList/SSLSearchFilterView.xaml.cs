/*
 * Popup of search filters that can be opened from product search results or from rewards
 * qualifying products. Either constructor wraps its parent in a filter view model, and tapping a
 * row flips that category's selection.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SELLEZO.Controls;
using SELLEZO.Models.SmartShoppingList.ProductSearch;
using SELLEZO.ViewModels.SmartShoppingLIst;
using SELLEZO.ViewModels.SmartShoppingList;
using SELLEZO.ViewModels.Rewards;

namespace SELLEZO.Views.SmartShoppingList
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SSLSearchFilterView : SSLPopupPage
    {
        public SSLSearchFilterView(SSLProductSearchResultsViewModel parentViewModel)
        {
            InitializeComponent();
            this.BindingContext = new SSLSearchFilterViewModel(parentViewModel);
        }

        public SSLSearchFilterView(RewardsQualifyingProductsViewModel parentViewModel)
        {
            InitializeComponent();
            this.BindingContext = new SSLSearchFilterViewModel(parentViewModel);
        }

        void BindableListViewItemTapped(System.Object sender, Xamarin.Forms.ItemTappedEventArgs e)
        {
            // Rows that are not a FilterCategory become null here and are ignored.
            FilterCategory category = (e.Item as FilterCategory);
            if (category != null)
            {
                // The value is toggled rather than set, so a second tap deselects the category.
                category.IsSelected = !category.IsSelected;
            }
        }
    }
}
