/*
 * Content view whose constructor just loads the XAML-declared layout.
 */
using Xamarin.Forms;

namespace SELLEZO.Views.Savings
{    
    public partial class SavingsHeader : ContentView
    {
        public SavingsHeader()
        {
            InitializeComponent();
        }
    }
}
