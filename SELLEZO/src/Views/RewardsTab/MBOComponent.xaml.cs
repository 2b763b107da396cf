/*
 * Hosts a collection of rewards offers. Whenever the rewards page view model sends a
 * "ScrollToLeft" message with an offer, it scrolls that offer to the start of the list. ScrollTo
 * finds the item by matching it against the collection's items.
 */
using System;
using System.Diagnostics.Contracts;
using SELLEZO.Controls;
using SELLEZO.Models.MVVMModels;
using SELLEZO.ViewModels.Rewards;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.Forms.Xaml;

namespace SELLEZO.Views.RewardsTab
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MBOComponent : ContentView
    {
        public MBOComponent()
        {
            InitializeComponent();
            MessagingCenter.Unsubscribe<RewardsPageViewModel, RewardsOffer>(this, "ScrollToLeft");
            MessagingCenter.Subscribe<RewardsPageViewModel, RewardsOffer>(this, "ScrollToLeft", (sender, arg) =>
            {
                Collectionlist.ScrollTo(arg, position: ScrollToPosition.Start);
            });
        }
    }
}
