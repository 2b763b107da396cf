using SELLEZO.Controls;
using SELLEZO.Enums;
using SELLEZO.ViewModels.SmartShoppingList;
using Xamarin.Forms.Xaml;

namespace SELLEZO.Views.SmartShoppingList
{
    /// <summary>
    /// Tells the user that a store must be chosen first; the page it came from is kept for the
    /// store picker.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SSLSelectLocationWarning : SSLPopupPage
    {
        public SSLSelectLocationWarning(ChangeStoreFrom page)
        {
            InitializeComponent();
            BindingContext = new SSLSelectLocationWarningViewModel(page);
        }
    }
}
