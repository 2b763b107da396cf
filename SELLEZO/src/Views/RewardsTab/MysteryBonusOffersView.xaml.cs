/*
 * Code-behind for a content view that only loads its XAML layout; its bindings use the binding
 * context it inherits from its container.
 */
using System.Diagnostics.Contracts;
using SELLEZO.Controls;
using SELLEZO.Models.MVVMModels;
using SELLEZO.ViewModels.Rewards;
using SELLEZO.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.Forms.Xaml;

namespace SELLEZO.Views.RewardsTab
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MysteryBonusOffersView : ContentView
    {

        public MysteryBonusOffersView()
        {
            InitializeComponent();
        }


    }
}
