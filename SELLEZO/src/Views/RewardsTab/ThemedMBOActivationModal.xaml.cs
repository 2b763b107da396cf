using System.Collections.Generic;
using SELLEZO.Controls;
using SELLEZO.Models.EagleEye;
using SELLEZO.ViewModels.Rewards;
using Xamarin.Forms.Xaml;

namespace SELLEZO.Views.RewardsTab
{
    /// <summary>
    /// Shows the first offer of the given list; its view model takes that offer off the list.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ThemedMBOActivationModal : RewardsPopupPage
    {
        public ThemedMBOActivationModal(List<EECoupon> boosters)
        {
            InitializeComponent();
            BindingContext = new ThemedMBOActivationViewModel(boosters);
        }
    }
}
