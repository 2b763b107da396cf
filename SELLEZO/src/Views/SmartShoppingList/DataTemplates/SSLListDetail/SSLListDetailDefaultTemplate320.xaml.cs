using SELLEZO.Models.SmartShoppingList;
using SELLEZO.ViewModels.SmartShoppingList;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SELLEZO.Views.SmartShoppingList.DataTemplates.SSLListDetail
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SSLListDetailDefaultTemplate320 : ViewCell
    {
        public SSLListDetailDefaultTemplate320()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The order here is fixed. The store-details panel is closed first, then the row's
        /// counters are reset. The product is recorded as checked only when the list is not in
        /// manage mode.
        /// </summary>
        private void ChkProductCheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            if (this.Parent?.BindingContext != null)
            {
                // parent container holds the instance of viewmodel for listview
                SSLListDetailViewModel viewModel = this.Parent.BindingContext as SSLListDetailViewModel;
                // The box also reports a change when the row is bound; only a box whose state
                // differs from the list its product sits in was tapped.
                if (!(this.BindingContext is ProductDisplay product) || viewModel.CheckedProductList?.Contains(product) == product.IsSelected)
                {
                    return;
                }
                if (viewModel.ShowStoreDetails)
                {
                    viewModel.ShowStoreDetails = false;
                }

                viewModel.ResetCountersCommand?.Execute(this.BindingContext);
                if (!viewModel.IsManage)
                {
                    viewModel.AddCheckedItems(this.BindingContext as ProductDisplay);
                }
            }
        }

        /// <summary>
        /// A finished swipe only resets this row's counters. It does not touch check state or store
        /// details.
        /// </summary>
        void CustomSwipeViewSwipeEnded(object sender, SwipeEndedEventArgs e)
        {
            if (this.Parent?.BindingContext != null)
            {
                var viewModel = (this.Parent.BindingContext as SSLListDetailViewModel);
                viewModel.ResetCountersCommand?.Execute(this.BindingContext);
            }
        }
    }
}
