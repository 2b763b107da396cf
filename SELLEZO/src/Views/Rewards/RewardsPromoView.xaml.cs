/*
 * Code-behind for a content view that only builds its XAML layout in the constructor and sets no
 * binding context of its own, so its bindings use whatever context its parent passes down.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SELLEZO.ViewModels.Rewards;
using SELLEZO.Helpers;
using Newtonsoft.Json;

namespace SELLEZO.Views.Rewards
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RewardsPromoView : ContentView
    {
        public RewardsPromoView()
        {
            InitializeComponent();
        }
    }
}
