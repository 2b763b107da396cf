/*
 * Row cell for choosing products to move. Each selection change on the row passes its bound
 * product to the move view model held in the parent's binding context.
 */
using SELLEZO.Models.SmartShoppingList;
using SELLEZO.ViewModels.SmartShoppingList;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SELLEZO.Views.SmartShoppingList.DataTemplates.SSLListDetail
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SSLMoveProductTemplate : ViewCell
    {
        public SSLMoveProductTemplate()
        {
            InitializeComponent();
        }

        private void ProductSelectChanged(object sender, System.EventArgs e)
        {
            if (this.Parent?.BindingContext != null)
            {
                // parent container holds the instance of viewmodel for listview
                SSLMoveProductViewModel viewModel = this.Parent.BindingContext as SSLMoveProductViewModel;
                // The row's context is cast with as, so a context that is not a product passes
                // null to AddCheckedItemsToMove.
                viewModel.AddCheckedItemsToMove(this.BindingContext as ProductDisplay);
            }
        }
    }
}
