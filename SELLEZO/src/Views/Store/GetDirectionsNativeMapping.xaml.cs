/*
 * Offers a popup that opens a store address in an external maps app, with the Apple Maps option
 * made visible only on iOS. The address given at construction is URL-encoded into a geo: URI or an
 * Apple Maps web query when a button is pressed, and any open popups are then dismissed. A
 * "MapsGetDirections" message and the Cancel button both clear the shared
 * HTTPStrings.MapDirectionsNativeAlert flag, broadcast "PhoneNumberDialerBackButton" and close all
 * popups. This lets a back press on the underlying page dismiss the popup.
 */
using Newtonsoft.Json;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using Xamarin.Essentials;
using SELLEZO.Constants;
using SELLEZO.Controls;
using SELLEZO.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;
using Xamarin.Forms.Xaml;

namespace SELLEZO.Views.Store
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GetDirectionsNativeMapping : PopupPage
    {
        /// <summary>
        /// Holds the store address captured in the constructor, which both map buttons encode into
        /// their query.
        /// </summary>
        string Address = string.Empty;

        public GetDirectionsNativeMapping(string storeAddress)
        {
            InitializeComponent();

            if (Xamarin.Forms.Device.RuntimePlatform == Device.iOS)
            {
                appleMapsDirections.IsVisible = true;
            }

            this.Address = storeAddress;
            MessagingCenter.Unsubscribe<string>(this, "MapsGetDirections");
            // The handler is registered with this page as subscriber. The store details page sends
            // this message when a back press finds MapDirectionsNativeAlert set, and consumes that
            // press.
            MessagingCenter.Subscribe<string>(this, "MapsGetDirections", async (sender) =>
            {
                try
                {
                    HTTPStrings.MapDirectionsNativeAlert = false;
                    MessagingCenter.Send<string>("PhoneNumberDialerBackButton", "PhoneNumberDialerBackButton");
                    if (PopupNavigation.Instance.PopupStack.Any())
                    {
                        await PopupNavigation.Instance.PopAllAsync();
                    }
                }
                catch (Exception ex)
                {
                    ErrorHelper.LoggingError(ex, "Error in GetDirectionsNativeMapping constructor", "Error in GetDirectionsNativeMapping constructor.");
                }
            });
        }
        private async void Cancel_Clicked(object sender, EventArgs e)
        {
            try
            {
                HTTPStrings.MapDirectionsNativeAlert = false;
                MessagingCenter.Send<string>("PhoneNumberDialerBackButton", "PhoneNumberDialerBackButton");
                if (PopupNavigation.Instance.PopupStack.Any())
                {
                    await PopupNavigation.Instance.PopAllAsync();
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, "Error in cancelling the dialer", "Error in cancelling the dialer.");
            }
        }


        private async void GoogleMaps_Clicked(object sender, EventArgs e)
        {
            try
            {
                HTTPStrings.MapDirectionsNativeAlert = false;
                // "geo:0,0?q=" makes the maps handler search for the encoded text rather than use
                // coordinates. For example, "12 Main St, 12345" becomes q=12+Main+St%2C+12345.
                await Launcher.OpenAsync(new Uri(String.Format("geo:0,0?q={0}", WebUtility.UrlEncode(this.Address))));

                if (PopupNavigation.Instance.PopupStack.Any())
                {
                    await PopupNavigation.Instance.PopAllAsync();
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, "Error in launching Google Map", "Error in launching Google Map.");
            }
        }

        private async void AppleMaps_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Unlike Cancel and Google Maps, this button leaves MapDirectionsNativeAlert
                // unchanged.
                await Launcher.OpenAsync(new Uri(String.Format("http://maps.apple.com/?q={0}", WebUtility.UrlEncode(this.Address))));

                if (PopupNavigation.Instance.PopupStack.Any())
                {
                    await PopupNavigation.Instance.PopAllAsync();
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, "Error in launching Apple Maps", "Error in launching Apple Maps.");
            }
        }
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
        }
    }
}
