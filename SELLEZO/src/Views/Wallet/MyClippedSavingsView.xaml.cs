/*
 * Content view whose XAML is compiled at build time; the constructor only loads that markup and
 * sets no binding context.
 */
using SELLEZO.ViewModels;
using SELLEZO.ViewModels.Wallet;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SELLEZO.Views.Wallet
{    
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyClippedSavingsView : ContentView
    {
        public MyClippedSavingsView()
        {
            InitializeComponent();
        }
    }
}
