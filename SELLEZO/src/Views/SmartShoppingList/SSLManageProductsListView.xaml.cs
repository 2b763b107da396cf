/*
 * Popup for managing a list's products that binds to the caller's list detail view model. On iOS
 * it pulls its main frame down into large safe-area insets.
 */
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;
using SELLEZO.Controls;
using SELLEZO.ViewModels.SmartShoppingList;

namespace SELLEZO.Views.SmartShoppingList
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SSLManageProductsListView : SSLPopupPage
    {
        public SSLManageProductsListView(SSLListDetailViewModel viewModel)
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

				// For example, a 20-unit inset is skipped, while 78 gives a bottom margin of -68.
				if (safeAreaInset.VerticalThickness > 24)
				{
					frameMain.Margin = new Thickness(0, 0, 0, -(safeAreaInset.VerticalThickness - 10));
				}
			}
		}
    }
}
