/*
 * Code-behind for a compiled-XAML content view; its constructor just builds the markup-declared
 * layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SELLEZO.Views.CouponDeals
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CouponDealsDetailView : ContentView
    {
        public CouponDealsDetailView()
        {
            InitializeComponent();
        }
    }
}
