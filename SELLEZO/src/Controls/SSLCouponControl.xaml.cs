/*
 * Code-behind for a XAML content view; its constructor only loads the markup.
 */
using Xamarin.Forms;

namespace SELLEZO.Controls
{
    public partial class SSLCouponControl : ContentView
    {
        public SSLCouponControl()
        {
            InitializeComponent();
        }
    }
}
