/*
 * Code-behind for a ViewCell row template whose constructor only loads its XAML-defined layout.
 */
using Xamarin.Forms.Xaml;

namespace SELLEZO.Views.SmartShoppingList.DataTemplates.QualifyingProducts {
    [global::Xamarin.Forms.Xaml.XamlCompilation(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class QualifyingProductTemplate : global::Xamarin.Forms.ViewCell {
        
        public QualifyingProductTemplate () {
            this.InitializeComponent ();
        }
    }
}
