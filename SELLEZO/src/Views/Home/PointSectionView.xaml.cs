/*
 * XAML-compiled ContentView code-behind; the constructor does nothing beyond loading the markup
 * with InitializeComponent.
 */
using SELLEZO.Helpers;
using SELLEZO.Settings;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SELLEZO.ViewModels.Home;
using SELLEZO.ViewModels;

namespace SELLEZO.Views.Home
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PointSectionView : ContentView
    {
        public PointSectionView()
        {
            InitializeComponent();
        }
    }
}
