/*
 * Popup for adding an item to a list, bound to a view model created from the parent detail view
 * model. On iOS, when the safe-area insets are large, it extends the main frame downward.
 */
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;
using SELLEZO.Controls;
using SELLEZO.ViewModels;
using SELLEZO.ViewModels.SmartShoppingList;

namespace SELLEZO.Views.SmartShoppingList
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SSLAddItemToListView : SSLPopupPage
    {
        public SSLAddItemToListView(SSLListDetailViewModel parentVM)
        {
            InitializeComponent();
            this.BindingContext = new SSLAddItemToListViewModel(parentVM);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            if (Device.RuntimePlatform == Device.iOS)
            {
                var safeAreaInset = this.On<Xamarin.Forms.PlatformConfiguration.iOS>().SafeAreaInsets();

                // Insets of 24 or less leave the margin alone. Insets of 44 and 34 total 78, so
                // the frame gets a bottom margin of -68.
                if (safeAreaInset.VerticalThickness > 24)
                {
                    frameMain.Margin = new Thickness(0, 0, 0, -(safeAreaInset.VerticalThickness - 10));
                }
            }
        }
    }
}
