/*
 * Compiled-XAML content view; its constructor just builds the markup-declared layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SELLEZO.Views.WalletSheet
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WalletSheetGroceriesView : ContentView
    {
        public WalletSheetGroceriesView()
        {
            InitializeComponent();
        }
    }
}
