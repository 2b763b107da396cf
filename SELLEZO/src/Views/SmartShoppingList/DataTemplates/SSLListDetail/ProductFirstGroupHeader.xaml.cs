/*
 * Header cell that sets its row height to 46 once it is bound to a string-keyed group of
 * ProductDisplay items, and repeats this check on each binding-context change.
 */
using SELLEZO.Helpers;
using SELLEZO.Models.SmartShoppingList;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SELLEZO.Views.SmartShoppingList.DataTemplates.SSLListDetail
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProductFirstGroupHeader : ViewCell
    {
        public ProductFirstGroupHeader()
        {
            this.InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // A null context, or any context that is not such a group, keeps the existing height.
            if (this.BindingContext != null)
            {
                if (this.BindingContext is ObservableGroupCollection<string, ProductDisplay> group)
                {
                    this.Height = 46;
                }
            }
        }
    }
}
