/*
 * Popup for adding favorites to a shopping list. The constructor builds and binds its own view
 * model from the list display and the parent view model. On iOS, OnAppearing stretches the
 * container downward.
 */
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;
using SELLEZO.Controls;
using SELLEZO.Models.SmartShoppingList;
using SELLEZO.ViewModels.SmartShoppingLIst;
using SELLEZO.ViewModels.SmartShoppingList;

namespace SELLEZO.Views.SmartShoppingList
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SSLAddFromFavoritesView : SSLPopupPage
    {
        public SSLAddFromFavoritesView(ShoppingListDisplay shoppingListDisplay, SSLListDetailViewModel parentVM)
        {
            InitializeComponent();

            SSLAddFromFavoritesViewModel viewModel = new SSLAddFromFavoritesViewModel(shoppingListDisplay, parentVM);
            this.BindingContext = viewModel;
            // iOS takes the view model's brand white; other platforms get a transparent
            // background.
            this.BackgroundColor = Device.RuntimePlatform == Device.iOS ? Color.FromHex(viewModel.BrandWhiteColor) : this.BackgroundColor = Color.Transparent;
        }

		protected override void OnAppearing()
		{
			base.OnAppearing();

			if (Device.RuntimePlatform == Device.iOS)
			{
				var safeAreaInset = this.On<Xamarin.Forms.PlatformConfiguration.iOS>().SafeAreaInsets();

                // VerticalThickness is the top plus bottom inset, so insets of 44 and 34 give 78
                // and a bottom margin of -78.
                parentContainer.Margin = new Thickness(0, 0, 0, -safeAreaInset.VerticalThickness);
			}
		}
    }
}
