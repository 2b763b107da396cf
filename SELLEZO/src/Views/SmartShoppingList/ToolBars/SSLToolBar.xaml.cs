using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SELLEZO.Views.SmartShoppingList.ToolBars
{
    /// <summary>
    /// Top bar of the shopping-list pages, bound to the page's SSLViewModel toolbar properties.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SSLToolBar : ContentView
    {
        public SSLToolBar()
        {
            InitializeComponent();
        }
    }
}
