/*
 * Content view that copies an Entry's text into QRCodeView.BarcodeValue on each text change.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SELLEZO.Views.WalletSheet
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BarcodeView : ContentView
    {       

        public BarcodeView()
        {
            InitializeComponent();
        }

        private void QREntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            // A sender that is not an Entry sets the value to null.
            QRCodeView.BarcodeValue = (sender as Entry)?.Text;
        }
    }
}
