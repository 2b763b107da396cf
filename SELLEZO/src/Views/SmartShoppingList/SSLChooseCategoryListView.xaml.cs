/*
 * Hosts a category-choice popup bound to a view model built from the list-detail and
 * product-overview view models. Each radio button state change tells the view model which category
 * to keep so it can clear the rest.
 */
using Rg.Plugins.Popup.Pages;
using SELLEZO.Controls;
using SELLEZO.Models.SmartShoppingList;
using SELLEZO.Models.SmartShoppingList.ProductSearch;
using SELLEZO.ViewModels.SmartShoppingList;


using Xamarin.Forms;

using Xamarin.Forms.Xaml;

namespace SELLEZO.Views.SmartShoppingList
{
    public partial class SSLChooseCategoryListView : SSLPopupPage
    {
        public SSLChooseCategoryListViewModel ViewModel;

        public SSLChooseCategoryListView(SSLListDetailViewModel parentVM, SSLProductOverviewViewModel prodcutViewModel)
        {
            InitializeComponent();
            BindingContext = ViewModel = new SSLChooseCategoryListViewModel(parentVM, prodcutViewModel);
        }
        
        private void RadioCategoryListStateChanged(object sender, Xamarin.Forms.Internals.EventArg<bool> e)
        {
            // The event's new value is ignored, so checking and unchecking both pass the sender's
            // bound category.
            ViewModel.UnSelectOtherCatagory((sender as SELLEZO.Controls.RadioButton).BindingContext as Category);
        }
    }
}
