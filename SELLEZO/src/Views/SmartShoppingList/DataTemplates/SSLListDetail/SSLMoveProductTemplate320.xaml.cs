/*
 * Row cell whose selection changes hand the bound product to AddCheckedItemsToMove on the
 * SSLMoveProductViewModel found in the parent's binding context.
 */
using SELLEZO.Models.SmartShoppingList;
using SELLEZO.ViewModels.SmartShoppingList;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SELLEZO.Views.SmartShoppingList.DataTemplates.SSLListDetail
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SSLMoveProductTemplate320 : ViewCell
    {
        public SSLMoveProductTemplate320()
        {
            InitializeComponent();
        }

        private void ProductSelectChanged(object sender, System.EventArgs e)
        {
            // Until the cell has a parent with a binding context, a selection change does nothing.
            if (this.Parent?.BindingContext != null)
            {
                // parent container holds the instance of viewmodel for listview
                SSLMoveProductViewModel viewModel = this.Parent.BindingContext as SSLMoveProductViewModel;
                viewModel.AddCheckedItemsToMove(this.BindingContext as ProductDisplay);
            }
        }
    }
}
