/*
 * Shows a store's details with a map centred on its location, bound to a view model whose data is
 * reloaded every time the page appears. The map holds a single pin whose icon depends on how soon
 * the store opens and on its type. Tapping the pin or the map opens the platform's maps app on the
 * address stored in ApplicationSettings, not on the store passed in. Back presses are intercepted:
 * when a shared HTTPStrings flag is set, the flag is cleared and a message is sent so the open
 * popup reacts instead of the page closing.
 */
using Rg.Plugins.Popup.Services;
using System;
using System.Net;
using System.Threading.Tasks;
using SELLEZO.Constants;
using SELLEZO.Controls;
using SELLEZO.Helpers;
using SELLEZO.Localization;
using SELLEZO.Settings;
using SELLEZO.ViewModels.Store;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;
using Xamarin.Forms.Xaml;

namespace SELLEZO.Views.Store
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SeeStoreDetailsPage : ContentPage
    {
        SeeStoreDetailsViewModel viewmodel;
        private bool IsFromMyPreferencesPage;

        public SeeStoreDetailsPage(StoreRoot storeLocatorResult, bool aIsFromMyPreferencesPage)
        {
            InitializeComponent();

            if (Device.RuntimePlatform == Device.iOS)
            {
                profileheader.Padding = new Thickness(0, 25, 0, 0);
                profileheader.HeightRequest = 75;
            }

            NavigationPage.SetHasNavigationBar(this, true);
            NavigationPage.SetHasBackButton(this, true);

            if (ToolbarItems.Count < 1)
            {
                MessagingCenter.Send(this, "onback");
            }

            this.IsFromMyPreferencesPage = aIsFromMyPreferencesPage;
            BindingContext = viewmodel = new SeeStoreDetailsViewModel(storeLocatorResult, aIsFromMyPreferencesPage);
            SetMapLocation(storeLocatorResult);
        }

        private async void SetMapLocation(StoreRoot storeLocatorResult)
        {
            // Sets the map to show a 7-mile radius around the store.
            const double MILE_RADIUS = 7;
            // Clearing the pins first guarantees that index 0 below is the store pin just added.
            MyMap.Pins.Clear();

            Xamarin.Forms.GoogleMaps.Position position = new Xamarin.Forms.GoogleMaps.Position(storeLocatorResult.Location.Latitude, storeLocatorResult.Location.Longitude);

            MyMap.Pins.Add(new Xamarin.Forms.GoogleMaps.Pin()
            {
                Position = position,
                Type = Xamarin.Forms.GoogleMaps.PinType.Generic,
                Label = TranslateExtension.ProvideValue("SelectStorePage5MyStore")
            });

            if (!string.IsNullOrEmpty(storeLocatorResult.StoreOpenDate.ToString()))
            {
                DateTime storeOpenDate = storeLocatorResult.StoreOpenDate;
                // The difference is in fractional days from now. A store opening in 10.5 days gets
                // the opening pin, while one that opened 3 days ago (−3) or opens in 20 days falls
                // through to the type check.
                var diffInDays = (storeOpenDate - DateTime.Now).TotalDays;
                if (diffInDays < 14 && diffInDays > 0)
                {
                    MyMap.Pins[0].Icon = BitmapDescriptorFactory.FromBundle("WDOpenStorePin.png");
                }
                else if (string.IsNullOrEmpty(storeLocatorResult.ChildStore.ToString()) && storeLocatorResult.Location.LocationTypeDescription.ToLower() != "liquor")
                {
                    // A store gets the regular pin when ChildStore renders as empty text and its
                    // location type is not "liquor" in any letter case. Every other store gets the
                    // liquor pin.
                    MyMap.Pins[0].Icon = BitmapDescriptorFactory.FromBundle("WDStorePin.png");
                }
                else
                {
                    MyMap.Pins[0].Icon = BitmapDescriptorFactory.FromBundle("WDLiquorStorePin.png");
                }
            }

            MyMap.MoveToRegion(MapSpan.FromCenterAndRadius(position,
                                                 Xamarin.Forms.GoogleMaps.Distance.FromMiles(MILE_RADIUS)), true);
                       
            await Task.Delay(2000);
        }

        void MyMap_PinClicked(object sender, Xamarin.Forms.GoogleMaps.PinClickedEventArgs e)
        {
            NavigateToGetDirections();
        }

        void MyMap_MapClicked(object sender, Xamarin.Forms.GoogleMaps.MapClickedEventArgs e)
        {
            NavigateToGetDirections();
        }

        private void NavigateToGetDirections()
        {
            try
            {
                // For example, address "12 Main St" and zip "12345" give "12 Main St, 12345"
                // before URL encoding.
                string storeAddress = $"{ApplicationSettings.WD_Address}, {ApplicationSettings.WD_Zip}";

                // Only iOS and Android open a maps app; other platforms do nothing.
                switch (Device.RuntimePlatform)
                {
                    case Device.iOS:
                        Launcher.OpenAsync(new Uri(String.Format("http://maps.apple.com/?q={0}", WebUtility.UrlEncode(storeAddress))));
                        break;

                    case Device.Android:
                        Launcher.OpenAsync(new Uri(String.Format("geo:0,0?q={0}", WebUtility.UrlEncode(storeAddress))));
                        break;
                }
            }

            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, "", "", "", "NavigateToGetDirections");
            }

        }
        protected override void OnAppearing()
        {
            if (viewmodel != null)
            {
                // Runs on every appearance, so returning to this page refreshes the view model's
                // data.
                viewmodel.SetData();
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            System.GC.Collect();
        }

        protected override bool OnBackButtonPressed()
        {
            // This is sent before the flag checks, so it goes out on every back press from the
            // preferences flow, even when a popup then consumes the press.
            if (this.IsFromMyPreferencesPage)
            {
                MessagingCenter.Send<string>("MyPreferencesBackButton", "MyPreferencesBackButton");
            }

            if (HTTPStrings.MapDirectionsNativeAlert)
            {
                HTTPStrings.MapDirectionsNativeAlert = false;
                MessagingCenter.Send<string>("MapsGetDirections", "MapsGetDirections");
                // Returning true keeps the page open. The directions popup answers this message by
                // closing all popups.
                return true;
            }

            if (HTTPStrings.PhoneNumberDeviceDialerAlert)
            {
                HTTPStrings.PhoneNumberDeviceDialerAlert = false;
                // The map flag is checked first, so each press sends at most one of these two
                // messages.
                MessagingCenter.Send<string>("PhoneNumberDialerClick", "PhoneNumberDialerClick");
                return true;
            }

            return base.OnBackButtonPressed();
        }

    }
}
