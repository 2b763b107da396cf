/*
 * Compiled-XAML content view whose constructor only loads the markup-declared layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SELLEZO.Views.WalletSheet
{    
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WalletSheetMainView : ContentView
    {
        public WalletSheetMainView()
        {
            InitializeComponent();
        }
    }
}
