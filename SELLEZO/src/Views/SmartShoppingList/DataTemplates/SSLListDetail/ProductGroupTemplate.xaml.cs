/*
 * Group header cell whose height becomes 46 when its binding context is a string-keyed collection
 * of ProductDisplay items; the type test runs again on each binding-context change.
 */
using SELLEZO.Helpers;
using SELLEZO.Models.SmartShoppingList;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SELLEZO.Views.SmartShoppingList.DataTemplates.SSLListDetail
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProductGroupTemplate : ViewCell
    {
        public ProductGroupTemplate()
        {
            this.InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            if (this.BindingContext != null)
            {
                if (this.BindingContext is ObservableGroupCollection<string, ProductDisplay> group)
                {
                    // Only the type test matters here, so any other context leaves the height
                    // unchanged.
                    this.Height = 46;
                }
            }
        }
    }
}
