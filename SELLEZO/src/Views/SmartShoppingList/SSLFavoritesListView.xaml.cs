/*
 * Presents the favorites list as a popup over the list organizer and gives its view model a
 * reference back to this page. On iOS the page uses the view model's background colour and, once
 * shown, stretches its containers into the safe-area insets. On other platforms the background is
 * transparent.
 */
using SELLEZO.Controls;
using SELLEZO.Helpers;
using SELLEZO.ViewModels.SmartShoppingLIst;
using SELLEZO.ViewModels.SmartShoppingList;

using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;

using Xamarin.Forms.Xaml;

namespace SELLEZO.Views.SmartShoppingList
{
    public partial class SSLFavoritesListView : SSLPopupPage
    {
        public SSLFavoritesListView(SSLListOrganizerViewModel parentVM)
        {
            InitializeComponent();
            var viewModel = new SSLFavoritesListViewModel(parentVM)
            {
                CurrentPage = this
            };
            BindingContext = viewModel;

            this.BackgroundColor = Device.RuntimePlatform == Device.iOS ? Color.FromHex(viewModel.PageBackColor) : BackgroundColor = Color.Transparent;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            if (Device.RuntimePlatform == Device.iOS)
            {
                var safeInsets = On<Xamarin.Forms.PlatformConfiguration.iOS>().SafeAreaInsets();
                // VerticalThickness is the top plus bottom inset. For example, insets of 44 and 34
                // give 78, so the parent extends 78 below the page and the edit container shifts
                // up 156.
                if (safeInsets.VerticalThickness > 24)//checking that height of tabar 
                {
                    parentContainer.Margin = new Thickness(0, 0, 0, -safeInsets.VerticalThickness);
                    editContainer.Margin = new Thickness(0, -safeInsets.VerticalThickness * 2, 0, 0);
                }
            }
        }
    }
}
