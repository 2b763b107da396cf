/*
 * Hosts the recipe main page and hands all data work to a MainPageViewModel it creates and binds.
 * Callers load data through FetchRecipeMainPageAPIData, and each appearance adjusts the iOS
 * layout, subscribes the view model to messages and shows a toast when no recipes are present;
 * each disappearance unsubscribes again.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using SELLEZO.Helpers;
using SELLEZO.Models.Recipes;
using SELLEZO.ViewModels.Recipes;
using SELLEZO.Controls;

namespace SELLEZO.Views.Recipes
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainPage : SSLPopupPage
	{
        MainPageViewModel vm;
		public MainPage ()
		{
            InitializeComponent ();
            BindingContext = vm = new MainPageViewModel();
        }

		public async Task FetchRecipeMainPageAPIData()
		{
			await vm.FetchRecipeMainPageAPIData();
		}

        protected override void OnAppearing()
        {
            base.OnAppearing();
              if (Device.RuntimePlatform == Device.iOS)
            {
                var safeInsets = this.On<iOS>().SafeAreaInsets(); //works on and after iPhone X only
                // VerticalThickness is the top plus bottom inset, so insets of 44 and 34 give a
                // bottom margin of -78, letting the grid run under the safe area.
                maingrid.Margin = new Thickness(0, 0, 0, -safeInsets.VerticalThickness);
            }
            vm.SubscribeMessagingCentres();

            // The count is read as it stands when the page appears, so the toast shows if data has
            // not been fetched by then.
            if(vm.TotalRecipes == 0)
            {
                Helpers.JALVIRIO.Toast.ShowToastAsync(Enums.ToastType.Error, Localization.TranslateExtension.ProvideValue("NotWorkingText"), Enums.ToastLength.Short, 24);
            }
            
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            vm.UnSubscribeMessagingCentres();
        }

    }
}
