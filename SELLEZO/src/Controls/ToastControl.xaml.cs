/*
 * Code-behind for a XAML content view whose constructor only loads its markup.
 */
using Xamarin.Forms;

namespace SELLEZO.Controls
{
    public partial class ToastControl : ContentView
    {
        public ToastControl()
        {
            InitializeComponent();
        }
    }
}
