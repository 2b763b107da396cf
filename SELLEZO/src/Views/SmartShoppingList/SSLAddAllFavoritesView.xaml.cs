/*
 * Popup page that shows the add-all-favorites prompt, binding to a view model handed in by the
 * caller instead of creating its own.
 */
using SELLEZO.Controls;
using SELLEZO.ViewModels.SmartShoppingLIst;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SELLEZO.Views.SmartShoppingList
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SSLAddAllFavoritesView : SSLPopupPage
    {
        public SSLAddAllFavoritesView(SSLAddFromFavoritesViewModel viewModel)
        {
            InitializeComponent();
            this.BindingContext = viewModel;
        }
    }
}
