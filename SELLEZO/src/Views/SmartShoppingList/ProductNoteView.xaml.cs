using SELLEZO.Controls;
using SELLEZO.ViewModels.SmartShoppingList;
using Xamarin.Forms.Xaml;

namespace SELLEZO.Views.SmartShoppingList
{
    /// <summary>
    /// Edits the note of the product shown in the product overview.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProductNoteView : SSLPopupPage
    {
        public ProductNoteView(SSLProductOverviewViewModel parentViewModel)
        {
            InitializeComponent();
            BindingContext = new ProductNoteViewModel(parentViewModel);
        }
    }
}
