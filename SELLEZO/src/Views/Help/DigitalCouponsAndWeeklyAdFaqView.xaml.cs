/*
 * Code-behind for a XAML-compiled view deriving from CustomContentView; the constructor only loads
 * its markup through InitializeComponent.
 */
using SELLEZO.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SELLEZO.Views.Help
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DigitalCouponsAndWeeklyAdFaqView : CustomContentView
    {
        public DigitalCouponsAndWeeklyAdFaqView()
        {
            InitializeComponent();
        }
    }
}
