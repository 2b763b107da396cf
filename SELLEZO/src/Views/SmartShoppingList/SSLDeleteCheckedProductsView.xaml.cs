/*
 * Popup asking to delete checked products, bound to a new view model built from the parent list
 * detail view model that was passed in.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SELLEZO.Controls;
using SELLEZO.ViewModels.SmartShoppingList;
using SELLEZO.ViewModels.SmartShoppingLIst;

namespace SELLEZO.Views.SmartShoppingList
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SSLDeleteCheckedProductsView : SSLPopupPage
    {
        public SSLDeleteCheckedProductsView(SSLListDetailViewModel parentVM)
        {
            InitializeComponent();
            this.BindingContext = new SSLDeleteCheckedProductsViewModel(parentVM);
        }
    }
}
