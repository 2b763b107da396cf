/*
 * Backs a popup that asks the user to pick a store by hand. Its read-only properties compute theme
 * colours, font sizes and a translated label on each read. Its command records where the store
 * change began, closes the top popup and opens SelectStorePage modally.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using SELLEZO.Constants;
using static SELLEZO.Constants.Themes;
using SELLEZO.Enums;
using SELLEZO.Helpers;
using SELLEZO.Localization;
using SELLEZO.Models;
using SELLEZO.Settings;
using SELLEZO.Views;
using Xamarin.Forms;
using Rg.Plugins.Popup.Services;

namespace SELLEZO.ViewModels
{
    public class LocationServicesPopUpViewModel
    {
        public string ButtonBackgroundColor { get => ElveMex.ThemeColor; }
        public int XLargeFont { get => Global.XLargeFontSize; }
        public int LargeFont { get => Global.LargeFontSize; }
        public string ButtonTextColor { get => ElveMex.ButtonTextColor; }
        /// <summary>
        /// Joins three parts, a translated prefix, the banner text and a translated suffix, with no
        /// spaces added between them.
        /// </summary>
        public string SelectStore { get => TranslateExtension.ProvideValue("LocationServicesPopUpPage3SelectMy") + ElveMex.BannerTxt + TranslateExtension.ProvideValue("LocationServicesPopUpPage3Store"); }
        public ICommand SelectMyMelleVioStoreButtonClickCommand { get; private set; }
        public LocationServicesPopUpViewModel()
        {
            SelectMyMelleVioStoreButtonClickCommand = new Command(async () => await ExecuteSelectMyMelleVioStoreButtonClickCommand());

        }
        public async Task ExecuteSelectMyMelleVioStoreButtonClickCommand()
        {
            try
            {
                // Stops a second SelectStorePage from stacking when the button is tapped
                // repeatedly.
                if (Application.Current.MainPage.Navigation.ModalStack.Any(p => p is SelectStorePage))
                    return;

                FirebaseEventHelper.SendAnalytics(FirebaseEvent.findstore_manualstore, "");
                // HomeNewStore is one of the origins MapPinDisplayPopupViewModel handles by
                // refreshing tabs in place instead of rebuilding MainPage.
                HTTPStrings.ChangeStore = ChangeStoreFrom.HomeNewStore;
                ApplicationSettings.IslocationservicePage = true;
                if (PopupNavigation.Instance.PopupStack.Any())
                    await PopupNavigation.Instance.PopAsync(true);

                await Application.Current.MainPage.Navigation.PushModalAsync(new SelectStorePage(true));
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, "Error selecting store.", "Error selecting store.", "", nameof(ExecuteSelectMyMelleVioStoreButtonClickCommand), false);
            }
        }
    }
}
