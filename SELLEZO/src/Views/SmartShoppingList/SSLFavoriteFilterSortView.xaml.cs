/*
 * Popup for filtering and sorting favorites; it wraps the favorites list view model passed in
 * inside a new filter-sort view model that becomes its binding context.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SELLEZO.Controls;
using SELLEZO.ViewModels.SmartShoppingLIst;
using SELLEZO.ViewModels.SmartShoppingList;

namespace SELLEZO.Views.SmartShoppingList
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SSLFavoriteFilterSortView : SSLPopupPage
    {
        public SSLFavoriteFilterSortView(SSLFavoritesListViewModel viewModel)
        {
            InitializeComponent();
            this.BindingContext = new SSLFavoriteFilterSortViewModel(viewModel);
        }
    }
}
