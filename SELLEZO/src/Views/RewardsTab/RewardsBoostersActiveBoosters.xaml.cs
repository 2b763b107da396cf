/*
 * Code-behind for a content view that only loads its XAML layout and takes its binding context
 * from its parent.
 */
using SELLEZO.Models.MVVMModels;
using SELLEZO.ViewModels;
using SELLEZO.ViewModels.Rewards;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.Forms.Xaml;

namespace SELLEZO.Views.RewardsTab
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RewardsBoostersActiveBoosters : ContentView
    {
        public RewardsBoostersActiveBoosters()
        {
            InitializeComponent();
        }
    }
}
