/*
 * Code-behind for a content view whose constructor only loads the XAML layout. No binding context
 * is set here, so its bindings resolve against whatever context the parent supplies.
 */
using System.Diagnostics.Contracts;
using SELLEZO.Helpers;
using SELLEZO.Models;
using SELLEZO.Models.MVVMModels;
using SELLEZO.Services;
using SELLEZO.ViewModels.Rewards;
using SELLEZO.ViewModels;
using SELLEZO.Views.RewardsTab;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.Forms.Xaml;

namespace SELLEZO.Views.RewardsTab
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RewardsBoosterScreen : ContentView
    {
        public RewardsBoosterScreen()
        {
            InitializeComponent();
        }

    }
}
