/*
 * Content view code-behind that only loads its XAML layout.
 */
using Xamarin.Forms;

namespace SELLEZO.Views.Savings
{
    public partial class AllCouponsView : ContentView
    {
        public AllCouponsView()
        {
            InitializeComponent();
        }
    }
}
