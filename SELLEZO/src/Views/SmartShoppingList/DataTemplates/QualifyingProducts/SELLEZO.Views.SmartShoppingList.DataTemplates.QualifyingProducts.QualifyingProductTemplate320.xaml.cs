/*
 * Code-behind for a second ViewCell row template; like its sibling, its constructor only loads the
 * XAML-defined layout.
 */
using Xamarin.Forms.Xaml;

namespace SELLEZO.Views.SmartShoppingList.DataTemplates.QualifyingProducts {
    [global::Xamarin.Forms.Xaml.XamlCompilation(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class QualifyingProductTemplate320 : global::Xamarin.Forms.ViewCell {
        
        public QualifyingProductTemplate320 () {
            this.InitializeComponent ();
        }
    }
}
