/*
 * Code-behind for a card content view that only loads its XAML layout and takes its binding
 * context from its parent.
 */
using SELLEZO.Helpers;
using SELLEZO.Models.MVVMModels;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.Forms.Xaml;

namespace SELLEZO.Views.RewardsTab
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RewardsBoostersMysteryBonusOfferCard : ContentView
    {
        public RewardsBoostersMysteryBonusOfferCard()
        {
            InitializeComponent();        
        }

    }
}
