/*
 * Content view that only loads its compiled XAML; all layout and bindings are defined there.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SELLEZO.Views.Help
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HelpTilesView : ContentView
    {
        public HelpTilesView()
        {
            InitializeComponent();
        }
    }
}
