/*
 * Popup bound to the wallet sheet view model passed in, so it shares that model's state with the
 * caller.
 */
using Xamarin.Forms.Xaml;

namespace SELLEZO.Views.Shared {
    [global::Xamarin.Forms.Xaml.XamlCompilation(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class MyClippedSavingPopUpView : global::Rg.Plugins.Popup.Pages.PopupPage {
        
        public MyClippedSavingPopUpView(ViewModels.WalletSheetViewModel vm) {
            this.InitializeComponent();
            this.BindingContext = vm;
        }
    }
}
