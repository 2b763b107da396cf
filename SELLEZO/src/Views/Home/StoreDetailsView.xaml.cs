/*
 * Code-behind for a XAML-compiled view deriving from CustomContentView; its constructor only loads
 * the markup via InitializeComponent.
 */
using SELLEZO.Controls;
using SELLEZO.ViewModels.Store;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SELLEZO.Views.Home
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StoreDetailsView : CustomContentView
    {
        public StoreDetailsView()
        {
            InitializeComponent();
        }
    }
}
