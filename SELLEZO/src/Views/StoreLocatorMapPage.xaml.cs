/*
 * Shows a Google map of stores and keeps it in step with a bound SelectStoreViewModel. Messages
 * from the view model (zip code, city/state, where-am-I, permission denied) and the startup SetMap
 * call start lookups through StoreServices. The results go to the view model and are drawn as pins
 * by AddMapPins, which also tries to add a pin for the user through MyPosition. The shared
 * LocPerDennied flag controls how MyPosition gets a location, and IsCityStateLocationRequired lets
 * only one zip or city/state search run at a time. Failures and empty results send the map back to
 * a fixed fallback center with a 250-mile radius.
 */
using Acr.UserDialogs;
using dotMorten.Xamarin.Forms;
using Microsoft.AppCenter.Crashes;
using Plugin.Geolocator;
using Plugin.Settings.Abstractions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SELLEZO.Helpers;
using SELLEZO.Localization;
using SELLEZO.Services;
using SELLEZO.Settings;
using SELLEZO.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;
using Xamarin.Forms.Xaml;

namespace SELLEZO.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StoreLocatorMapPage : ContentView
    {

        /// <summary>
        /// Once true, MyPosition skips the permission request and returns only a last-known fix,
        /// and only when isfromSetMap is set. WhereAmI and SetMap set it on denial; SetMap clears it
        /// when permission is granted.
        /// </summary>
        private bool LocPerDennied;
        /// <summary>
        /// Null whenever the BindingContext is not a SelectStoreViewModel, so every use below
        /// checks it first.
        /// </summary>
        private SelectStoreViewModel SelectStoreViewModel => BindingContext as SelectStoreViewModel;

        /// <summary>
        /// Radius in miles used when zooming onto a found location or onto the first store pin.
        /// </summary>
        double MILES = 7.0D;
        /// <summary>
        /// Busy flag shared by the Zipcode and CityState handlers. It is set before a search starts
        /// and cleared by LocatorZip or LocatorCityState on an empty result, on an exception, or on
        /// success when a view model is bound. While it is set, both messages are ignored.
        /// </summary>
        private bool IsCityStateLocationRequired;

        /// <summary>
        /// One service instance is reused for every lat/lon, zip and city/state lookup.
        /// </summary>
        readonly StoreServices storeLocator = new StoreServices();
        public StoreLocatorMapPage()
        {
            InitializeComponent();

            // Starts on the fallback region so the map shows something before any location or
            // search result arrives.
            MyMap.MoveToRegion(MapSpan.FromCenterAndRadius(new Position(28.160220, -81.641399), Xamarin.Forms.GoogleMaps.Distance.FromMiles(250)), true);

            // Each Unsubscribe before its Subscribe means that subscribing again from this
            // instance cannot stack a second handler for the same message.
            MessagingCenter.Unsubscribe<SelectStoreViewModel, string>(this, "Zipcode");
            MessagingCenter.Subscribe<SelectStoreViewModel, string>(this, "Zipcode", (sender, arg) =>
            {
                //if the location is for city & state then return 
                if (IsCityStateLocationRequired)
                {
                    return;
                }

                // The flag is set before the lookup starts because LocatorZip is async void and is
                // not awaited, so a second Zipcode or CityState message can arrive while it is
                // still running.
                IsCityStateLocationRequired = true;
                LocatorZip(arg);
            });
            MessagingCenter.Unsubscribe<SelectStoreViewModel, string>(this, "UserDenyLocationPermissions");
            // This only resets the map and warns the user; unlike WhereAmI and SetMap, it leaves
            // LocPerDennied unchanged.
            MessagingCenter.Subscribe<SelectStoreViewModel, string>(this, "UserDenyLocationPermissions", async (sender, arg) =>
            {
                // if user has deny gps premissions show default location.
                MyMap.MoveToRegion(MapSpan.FromCenterAndRadius(new Position(28.160220, -81.641399), Xamarin.Forms.GoogleMaps.Distance.FromMiles(250)), true);
                await Application.Current.MainPage.DisplayAlert(TranslateExtension.ProvideValue("MapAlert"), TranslateExtension.ProvideValue("MapAlertMessage"), "Ok");
            });

            MessagingCenter.Unsubscribe<SelectStoreViewModel>(this, "WhereAmI");
            MessagingCenter.Subscribe<SelectStoreViewModel>(this, "WhereAmI", (sender) =>
            {
                WhereAmI();
            });
            MessagingCenter.Unsubscribe<SelectStoreViewModel, string>(this, "CityState");
            MessagingCenter.Subscribe<SelectStoreViewModel, string>(this, "CityState", (sender, arg) =>
            {
                //if the location is for zipcode then return 
                if (IsCityStateLocationRequired)
                {
                    return;
                }

                // Uses the same busy flag as the Zipcode handler, so a pending zip search also
                // blocks this one.
                IsCityStateLocationRequired = true;
                LocatorCityState(arg);
            });
            // Makes the first location attempt during construction; because SetMap is async void,
            // the constructor returns before it finishes.
            SetMap();
        }



        /// <summary>
        /// Centers the map on the device and loads nearby stores. On Android the permission is
        /// checked here, and a denial sets LocPerDennied and falls back. On other platforms
        /// MyPosition handles the permission. Every branch that finds no location resets to the
        /// fallback region and shows the localized map alert.
        /// </summary>
        private async void WhereAmI()
        {
            try
            {
                if (Device.RuntimePlatform == "Android")
                {
                    // Check Location Permission
                    bool locationPermissionStatus = await ConnectivityHelper.CheckAndRequestLocationPermission();
                    if (!locationPermissionStatus)
                    {
                        LocPerDennied = true;
                        MyMap.MoveToRegion(MapSpan.FromCenterAndRadius(new Position(28.160220, -81.641399), Xamarin.Forms.GoogleMaps.Distance.FromMiles(250)), true);
                        await Application.Current.MainPage.DisplayAlert(TranslateExtension.ProvideValue("MapAlert"), TranslateExtension.ProvideValue("MapAlertMessage"), "Ok");
                        UserDialogs.Instance.HideLoading();
                        return;
                    }
                }

                if (CrossGeolocator.Current.IsGeolocationAvailable)
                {
                    UserDialogs.Instance.ShowLoading(TranslateExtension.ProvideValue("ShowLoadingText"));
                    if (CrossGeolocator.IsSupported)
                    {
                        // MyPosition returns null on a denial, on a missing fix or on a caught
                        // exception, and all of these end in the else branch below.
                        var location = await MyPosition();

                        MyMap.Pins.Clear();

                        // This pin is short-lived, because LocatorLatLon clears every pin before
                        // it draws the stores.
                        var pin = new Pin();

                        if (location != null)
                        {
                            pin.Position = new Position(location.Latitude, location.Longitude);
                            pin.Label = "Current Location";
                            pin.Type = PinType.Place;
                            MyMap.Pins.Add(pin);
                            MyMap.MoveToRegion(MapSpan.FromCenterAndRadius(new Position(location.Latitude, location.Longitude), Xamarin.Forms.GoogleMaps.Distance.FromMiles(MILES)), true);
                            // Passing isFromWhereIam as true makes AddMapPins zoom to 5 miles
                            // around the user pin. LocatorLatLon is not awaited, so the loading
                            // dialog closes before the store results arrive.
                            LocatorLatLon(location.Latitude, location.Longitude, true, false);

                            UserDialogs.Instance.HideLoading();
                        }
                        else
                        {
                            UserDialogs.Instance.HideLoading();
                            await Application.Current.MainPage.DisplayAlert(TranslateExtension.ProvideValue("MapAlert"), TranslateExtension.ProvideValue("MapAlertMessage"), "Ok");
                            MyMap.MoveToRegion(MapSpan.FromCenterAndRadius(new Position(28.160220, -81.641399), Xamarin.Forms.GoogleMaps.Distance.FromMiles(250)), true);
                        }
                    }
                    else
                    {
                        MyMap.MoveToRegion(MapSpan.FromCenterAndRadius(new Position(28.160220, -81.641399), Xamarin.Forms.GoogleMaps.Distance.FromMiles(250)), true);
                        await Application.Current.MainPage.DisplayAlert(TranslateExtension.ProvideValue("MapAlert"), TranslateExtension.ProvideValue("MapAlertMessage"), "Ok");
                        UserDialogs.Instance.HideLoading();
                    }
                }
                else
                {
                    MyMap.MoveToRegion(MapSpan.FromCenterAndRadius(new Position(28.160220, -81.641399), Xamarin.Forms.GoogleMaps.Distance.FromMiles(250)), true);
                    await Application.Current.MainPage.DisplayAlert(TranslateExtension.ProvideValue("MapAlert"), TranslateExtension.ProvideValue("MapAlertMessage"), "Ok");
                    UserDialogs.Instance.HideLoading();
                }
            }
            catch (Exception ex)
            {
                UserDialogs.Instance.HideLoading();
                Crashes.TrackError(ex);
            }
        }

        /// <summary>
        /// Sets the map.
        /// </summary>
        private async void SetMap()
        {
            try
            {
                // A stored latitude of 0 counts as no saved location, so the code asks for
                // permission and reads only the last-known fix. Otherwise WhereAmI runs the full
                // lookup.
                if(ApplicationSettings.WD_Latitude == 0 || ApplicationSettings.WD_Latitude == 0)
                {
                    UserDialogs.Instance.ShowLoading(TranslateExtension.ProvideValue("ShowLoadingText"));
                    // Check Location Permission
                    bool locationPermissionStatus = await ConnectivityHelper.CheckAndRequestLocationPermission();
                    if (locationPermissionStatus)
                    {
                        LocPerDennied = false;
                        // Only the cached fix is read here, so a device with no recent fix takes
                        // the null branch even when permission is granted.
                        var location = await Geolocation.GetLastKnownLocationAsync();
                        MyMap.Pins.Clear();

                        if (location != null)
                        {
                            Pin pin = new Pin();
                            pin.Position = new Position(location.Latitude, location.Longitude);
                            pin.Label = "Current Location";
                            pin.Type = PinType.Place;
                            MyMap.Pins.Add(pin);
                            MyMap.MoveToRegion(MapSpan.FromCenterAndRadius(new Position(location.Latitude, location.Longitude), Xamarin.Forms.GoogleMaps.Distance.FromMiles(MILES)), true);
                            // Passing isfromSetMap as true lets AddMapPins fall back to a
                            // last-known fix when MyPosition's permission path yields nothing.
                            LocatorLatLon(location.Latitude, location.Longitude, true, true);
                            UserDialogs.Instance.HideLoading();
                        }
                        else
                        {
                            UserDialogs.Instance.HideLoading();
                            // Android users also get an English prompt to turn location on, shown
                            // before the localized alert.
                            if (Device.RuntimePlatform == "Android")
                                await Application.Current.MainPage.DisplayAlert("Alert", "There was a problem getting your location, please check that your location is turned on.", "Ok");
                            MyMap.MoveToRegion(MapSpan.FromCenterAndRadius(new Position(28.160220, -81.641399), Xamarin.Forms.GoogleMaps.Distance.FromMiles(250)), true);
                            await Application.Current.MainPage.DisplayAlert(TranslateExtension.ProvideValue("MapAlert"), TranslateExtension.ProvideValue("MapAlertMessage"), "Ok");
                            return;
                        }
                    }
                    else
                    {
                        UserDialogs.Instance.HideLoading();
                        LocPerDennied = true;
                        // if user has deny gps premissions show default location.
                        MyMap.MoveToRegion(MapSpan.FromCenterAndRadius(new Position(28.160220, -81.641399), Xamarin.Forms.GoogleMaps.Distance.FromMiles(250)), true);
                        await Application.Current.MainPage.DisplayAlert(TranslateExtension.ProvideValue("MapAlert"), TranslateExtension.ProvideValue("MapAlertMessage"), "Ok");
                        return;
                    }
                    // This line is reached only after a successful pin placement, because both
                    // failure branches return earlier.
                    UserDialogs.Instance.HideLoading();
                }
                else
                {
                    WhereAmI();
                }
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                UserDialogs.Instance.HideLoading();
            }
        }

        /// <summary>
        /// Returns the device location or null. Not-supported, not-enabled and permission
        /// exceptions give null without logging; any other exception is logged through ErrorHelper
        /// and also gives null. A refused permission falls through to the isfromSetMap check.
        /// </summary>
        async Task<Xamarin.Essentials.Location> MyPosition(bool isfromSetMap = false)
        {
            try
            {
                if (!LocPerDennied)
                {
                    // Check Location Permission
                    bool locationPermissionStatus = await ConnectivityHelper.CheckAndRequestLocationPermission();
                    if (locationPermissionStatus)
                    {
                        var current = await Geolocation.GetLastKnownLocationAsync();

                        if (current == null)
                        {
                            // A fresh fix is requested only when no cached one exists.
                            current = await Geolocation.GetLocationAsync();

                        }

                        return current;
                    }
                }

                if (isfromSetMap)
                {
                    var current = await Geolocation.GetLastKnownLocationAsync();
                    return current;
                }
            }
            catch (FeatureNotSupportedException)
            {
                // Handle not supported on device exception

            }
            catch (FeatureNotEnabledException)
            {

                // Handle not enabled on device exception


            }
            catch (PermissionException)
            {
                // Handle permission exception
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, "", "", "", "MyPosition", false);
            }

            return null;
        }

        /// <summary>
        /// Fetches stores around the given point and passes the list to the view model even when it
        /// is null or empty. Pins are drawn only for a non-empty list; otherwise the map returns to
        /// the fallback region. Both flags are passed unchanged to AddMapPins.
        /// </summary>
        private async void LocatorLatLon(double lat, double lon, bool isFromWhereIam = false, bool isfromSetMap = false)
        {
            try
            {
                MyMap.Pins.Clear();

                // The trailing numeric arguments are fixed, and the zip and city/state lookups
                // below pass the same values.
                var aLoacte = await storeLocator.StoreLocatorLatLon(lat, lon, 25, 0, 25, 20);

                if (SelectStoreViewModel != null)
                {
                    SelectStoreViewModel.AddLocatorLatLon(aLoacte);
                }

                if (aLoacte != null && aLoacte.Count() > 0)
                {
                    AddMapPins(aLoacte, isFromWhereIam, isfromSetMap);
                }
                else
                {
                    MyMap.MoveToRegion(MapSpan.FromCenterAndRadius(new Position(28.160220, -81.641399), Xamarin.Forms.GoogleMaps.Distance.FromMiles(250)), true);
                }
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
            }
        }

        /// <summary>
        /// Zip search that neither calls the view model's LocatorZip nor touches
        /// IsCityStateLocationRequired. It hands results to the view model only when the list is
        /// non-empty.
        /// </summary>
        public async void LocatorZipNew(string zip)
        {
            try
            {
                var aLoacte = await storeLocator.StoreLocatorZip(zip, 25, 0, 25, 20);

                if (aLoacte != null && aLoacte.Count() > 0)
                {
                    if (SelectStoreViewModel != null)
                    {
                        SelectStoreViewModel.AddLocatorLatLon(aLoacte);
                    }

                    AddMapPins(aLoacte);
                }
                else
                {
                    MyMap.MoveToRegion(MapSpan.FromCenterAndRadius(new Position(28.160220, -81.641399), Xamarin.Forms.GoogleMaps.Distance.FromMiles(250)), true);
                }
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
            }
        }

        /// <summary>
        /// Target of the Zipcode message. The raw result, including null or empty, goes to the view
        /// model's LocatorZip with the zip and null city/state. Non-empty results are then added
        /// and pinned.
        /// </summary>
        public async void LocatorZip(string zip)
        {
            try
            {
                var aLoacte = await storeLocator.StoreLocatorZip(zip, 25, 0, 25, 20);

                if (SelectStoreViewModel != null)
                {
                    SelectStoreViewModel.LocatorZip(aLoacte, zip, null, null);
                }

                if (aLoacte != null && aLoacte.Count() > 0)
                {
                    if (SelectStoreViewModel != null)
                    {
                        SelectStoreViewModel.AddLocatorLatLon(aLoacte);
                        // The busy flag is cleared here only when a view model is bound. With none
                        // bound it stays set, and later Zipcode and CityState messages are
                        // ignored.
                        IsCityStateLocationRequired = false;
                    }
                    AddMapPins(aLoacte);
                }
                else
                {
                    IsCityStateLocationRequired = false;
                    MyMap.MoveToRegion(MapSpan.FromCenterAndRadius(new Position(28.160220, -81.641399), Xamarin.Forms.GoogleMaps.Distance.FromMiles(250)), true);
                }
            }
            catch (Exception ex)
            {
                IsCityStateLocationRequired = false;
                Crashes.TrackError(ex);
            }
        }
        /// <summary>
        /// The pin's Tag holds the address-and-type string built in AddMapPins and is passed to the
        /// view model to select the matching item. A pin without a Tag makes ToString throw, and
        /// the catch reports the error.
        /// </summary>
        void MyMap_PinClicked(object sender, PinClickedEventArgs e)
        {
            try
            {
                var pin = e.Pin;

                if (SelectStoreViewModel != null)
                {
                    SelectStoreViewModel.ShowSelectedMapItem(pin.Tag.ToString());
                }
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
            }
        }

        /// <summary>
        /// Redraws all store pins from the list and centers on the first one, then adds a user pin
        /// if a position can be found. Store pins are added before the awaited MyPosition call, so
        /// they are visible while the location is still being resolved.
        /// </summary>
        private async void AddMapPins(List<StoreRoot> aLoacte, bool isFromWhereIam = false,bool isfromSetMap=false)
        {
            try
            {
                MyMap.Pins.Clear();

                // Removing the handler before adding it keeps exactly one PinClicked handler,
                // however many times the pins are redrawn.
                MyMap.PinClicked -= MyMap_PinClicked;
                MyMap.PinClicked += MyMap_PinClicked;
                // Drops entries whose location type is "liquor" in any letter case. A null
                // Location or description throws here, before any pin is added, so the map is left
                // with no pins.
                aLoacte = aLoacte.Where(x => x.Location.LocationTypeDescription.ToLower() != "liquor").ToList();
                foreach (StoreRoot tsl in aLoacte)
                {

                    var pin = new Pin();

                    pin.Position = new Position(tsl.Location.Latitude, tsl.Location.Longitude);
                    if (string.IsNullOrWhiteSpace(tsl.StoreName))
                    {
                        pin.Tag = tsl.FullAddress + "&" + tsl.Location.LocationTypeDescription;
                    }
                    else
                    {
                        pin.Tag = tsl.FullAddress + "&" + tsl.Location.LocationTypeDescription;
                    }
                    pin.Label = "";

                    // An open date between 0 and 14 days ahead (for example 3.5 days) gets the
                    // opening-soon icon. A date already past, or 14 days or more away, falls
                    // through to the ChildStore test. When this condition is false, the pin keeps
                    // no custom icon.
                    if (!string.IsNullOrEmpty(tsl.StoreOpenDate.ToString()))
                    {
                        var openstore = tsl.StoreOpenDate;
                        double days = (openstore - DateTime.Now).TotalDays;

                        if (days < 14 && days > 0)
                        {
                            pin.Icon = BitmapDescriptorFactory.FromBundle("WDOpenStorePin.png");
                        }
                        else if (string.IsNullOrEmpty(tsl.ChildStore.ToString()))
                        {
                            pin.Icon = BitmapDescriptorFactory.FromBundle("WDStorePin.png");
                        }
                        else
                        {
                            pin.Icon = BitmapDescriptorFactory.FromBundle("WDLiquorStorePin.png");
                        }
                    }

                    MyMap.Pins.Add(pin);
                }

                // If nothing survived the filter there are no pins, and the map centers on
                // latitude 0, longitude 0 at the MILES radius.
                double longitude = 0;
                double latitude = 0;

                if (MyMap.Pins.Count > 0)
                {
                    longitude = MyMap.Pins[0].Position.Longitude;
                    latitude = MyMap.Pins[0].Position.Latitude;
                }

                MyMap.MoveToRegion(MapSpan.FromCenterAndRadius(new Position(latitude, longitude), Xamarin.Forms.GoogleMaps.Distance.FromMiles(MILES)), true);

                if (CrossGeolocator.IsSupported)
                {
                    // isfromSetMap is passed on so the SetMap path can still get a last-known fix
                    // when the permission path gives none.
                    var location = await MyPosition(isfromSetMap);
                    var pin = new Pin();

                    if (location != null)
                    {
                        pin.Position = new Position(location.Latitude, location.Longitude);
                        // Because of this Tag, tapping the user pin also sends "Current Location"
                        // to ShowSelectedMapItem.
                        pin.Tag = "Current Location";
                        pin.Label = "Your Location";
                        pin.Type = PinType.Place;
                        pin.Icon = BitmapDescriptorFactory.FromBundle("pin.png");
                        MyMap.Pins.Add(pin);

                        if (isFromWhereIam)
                        {
                            // Only the WhereAmI path zooms in to 5 miles around the user; other
                            // callers stay centered on the first store.
                            MyMap.MoveToRegion(MapSpan.FromCenterAndRadius(pin.Position, Xamarin.Forms.GoogleMaps.Distance.FromMiles(5)), true);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
            }
        }

        /// <summary>
        /// Expects "city,state". The text is split on commas and the first two parts are sent
        /// untrimmed, so "City, ST" passes " ST". Input with no comma throws on location[1]; the
        /// catch then clears the busy flag and tracks the error.
        /// </summary>
        public async void LocatorCityState(string cs)
        {
            try
            {
                MyMap.Pins.Clear();

                var location = cs.Split(',');

                var aLoacte = await storeLocator.StoreLocatorCityState(location[0], location[1], 25, 0, 25, 20);

                if (SelectStoreViewModel != null)
                {
                    // Zip is null here, so the view model receives the city and state instead.
                    SelectStoreViewModel.LocatorZip(aLoacte, null, location[0], location[1]);
                }

                if (aLoacte != null && aLoacte.Count() > 0)
                {
                    if (SelectStoreViewModel != null)
                    {
                        SelectStoreViewModel.AddLocatorLatLon(aLoacte);
                        IsCityStateLocationRequired = false;
                    }

                    AddMapPins(aLoacte);
                }
                else
                {
                    IsCityStateLocationRequired = false;
                    MyMap.MoveToRegion(MapSpan.FromCenterAndRadius(new Position(28.160220, -81.641399), Xamarin.Forms.GoogleMaps.Distance.FromMiles(250)), true);
                }
            }
            catch (Exception ex)
            {
                IsCityStateLocationRequired = false;
                Crashes.TrackError(ex);
            }
        }
    }
}
