/*
 * Coupons and deals content view that, when a swipe ends, hands the swiped entry to its parent's
 * reset command.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SELLEZO.Controls;
using SELLEZO.ViewModels.SmartShoppingList;

namespace SELLEZO.Views.SmartShoppingList
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SSLListCouponsAndDealsView : ContentView
    {
        public SSLListCouponsAndDealsView()
        {
            InitializeComponent();
        }

        void CustomSwipeViewSwipeEnded(System.Object sender, Xamarin.Forms.SwipeEndedEventArgs e)
        {
            // If there is no parent, or its context is not a list detail view model, binding is
            // null and no command runs.
            var binding = (this.Parent?.BindingContext as SSLListDetailViewModel);
            binding?.ResetCouponAndDealCommand?.Execute((sender as CustomSwipeView).BindingContext);
        }
    }
}
