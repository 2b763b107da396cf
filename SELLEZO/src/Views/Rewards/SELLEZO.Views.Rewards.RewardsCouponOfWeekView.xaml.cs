/*
 * Code-behind for a content view whose constructor only loads its XAML-defined layout.
 */
using Xamarin.Forms.Xaml;

namespace SELLEZO.Views.Rewards {
    public partial class RewardsCouponOfWeekView : global::Xamarin.Forms.ContentView {
        
        public RewardsCouponOfWeekView() {
            this.InitializeComponent();
        }
    }
}
