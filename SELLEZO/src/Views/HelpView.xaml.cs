/*
 * Code-behind that only builds the help view from its XAML layout.
 */
using Xamarin.Forms;

namespace SELLEZO.Views
{
    public partial class HelpView : ContentView
    {
        public HelpView()
        {
            InitializeComponent();
        }
    }
}
