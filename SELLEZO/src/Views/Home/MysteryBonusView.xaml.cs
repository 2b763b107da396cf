/*
 * Code-behind for a XAML-compiled ContentView; the constructor only calls InitializeComponent, so
 * its layout and bindings come from the markup and any binding context the parent passes down.
 */
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SELLEZO.Helpers;
using SELLEZO.Services;
using SELLEZO.Settings;
using SELLEZO.ViewModels;
using SELLEZO.ViewModels.Home;
using SELLEZO.ViewModels.ATTPrompt;
using Microsoft.AppCenter.Analytics;

namespace SELLEZO.Views.Home
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MysteryBonusView : ContentView
    {
        public MysteryBonusView()
        {
            InitializeComponent();
        }
    }
}
