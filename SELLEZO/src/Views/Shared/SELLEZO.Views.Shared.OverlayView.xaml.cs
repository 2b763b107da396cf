/*
 * Code-behind for a shared content view whose constructor only loads its XAML layout.
 */
using Xamarin.Forms.Xaml;

namespace SELLEZO.Views.Shared {
    [global::Xamarin.Forms.Xaml.XamlCompilation(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class OverlayView : global::Xamarin.Forms.ContentView {
        
        public OverlayView() {
            this.InitializeComponent();
        }
    }
}
