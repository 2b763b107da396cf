/*
 * Popup for managing the favorites list, bound directly to the caller's view model so it acts on
 * that shared instance. On iOS it extends its main frame downward.
 */
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;
using SELLEZO.Controls;
using SELLEZO.ViewModels.SmartShoppingLIst;

namespace SELLEZO.Views.SmartShoppingList
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SSLManageFavoritesListView : SSLPopupPage
    {
        public SSLManageFavoritesListView(SSLFavoritesListViewModel viewModel)
        {
            InitializeComponent();

            this.BindingContext = viewModel;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            if (Device.RuntimePlatform == Device.iOS)
            {
                var safeAreaInset = this.On<Xamarin.Forms.PlatformConfiguration.iOS>().SafeAreaInsets();

                // Only totals above 24 apply; a total of 78 gives a bottom margin of -68, which is
                // 10 less than the inset.
                if (safeAreaInset.VerticalThickness > 24)
				{
					frameMain.Margin = new Thickness(0, 0, 0, -(safeAreaInset.VerticalThickness - 10));
				}
            }
        }
    }
}
