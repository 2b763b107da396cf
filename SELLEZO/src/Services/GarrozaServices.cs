/*
 * Fetches weekly-ad data over HTTP: a list of flyer publications for the configured store, and the
 * products of one publication chosen by id. Both methods follow the same sequence. They record an
 * analytics event, return an empty list when the device is offline, and probe the root server,
 * throwing if it does not answer. They then build a Flurl client, which is replaced by a
 * platform-specific one when HTTPStrings.source is "qa", send a GET with an access-token header
 * and query parameters, and deserialize the JSON body. Every exception is caught, tagged with
 * server and device details, reported to App Center Crashes and turned into an empty list, so
 * callers never receive an exception.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Flurl.Http;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Newtonsoft.Json;
using SELLEZO.Constants;
using SELLEZO.Exceptions;
using SELLEZO.Helpers;
using SELLEZO.Models.WeeklyAd;
using SELLEZO.Settings;
using Xamarin.Forms;

namespace SELLEZO.Services
{
    /// <summary>
    /// Holds no fields; every input comes from the static settings classes or the method argument.
    /// </summary>
    public   class GarrozaServices
    {
        /// <summary>
        /// Returns the store's flyer publications; an empty list can mean offline, a store code of
        /// "0000", a non-success status or any caught exception.
        /// </summary>
        public async Task<List<FlyerItem>> GetWeeklyAdFlyerList()
        {
            try
            {
                Analytics.TrackEvent("GetWeeklyAdFlyerListing");
                // This early return makes no request and reports nothing to Crashes, though the
                // finally block still records its event.
                if (ConnectivityHelper.DoIHaveInternet().Equals(false))
                {
                    return new List<FlyerItem>();
                }
                bool isServerReachableCheckStatus = await ConnectivityHelper.IsServerReachableAndRunning(FlyerKitSettings.RootUrl, HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT, HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS);
                if (!isServerReachableCheckStatus)
                {
                    // Thrown rather than returned so that the catch below attaches context,
                    // reports the error and yields an empty list.
                    throw new ServerNotReachableException($" Server : {FlyerKitSettings.RootUrl} is not reachable.");
                }
                // A store code of exactly "0000" skips the request entirely and shows a toast
                // instead.
                if (FlyerKitSettings.StoreCode.Equals("0000"))
                {
                    AppLogging.Toast("Failed to load circulars.");
                    return new List<FlyerItem>();
                
                }
                // Relative path, resolved against RootUrl, which is the base address of every
                // client built below.
                string url = $"flippadflyer/publications/{FlyerKitSettings.MerchantIdentifier}";
                var flurlClient = new FlurlClient(FlyerKitSettings.RootUrl);
                // Only the "qa" source replaces the default client; any other value keeps the
                // client created on the line above.
                if (HTTPStrings.source == "qa")
                {
                    switch (Device.RuntimePlatform)
                    {
                        case Device.Android:
                            // The handler comes from a platform implementation resolved through
                            // DependencyService; BaseUrl is set afterwards because this
                            // constructor receives no URL.
                            flurlClient = new FlurlClient(new HttpClient(DependencyService.Get<IHTTPClientHandlerCreationService>().GetInsecureHandler()));
                            flurlClient.BaseUrl = FlyerKitSettings.RootUrl;
                            break;
                        default:
                            var handler = new HttpClientHandler();
                            // Accepts the server certificate only when the platform reports no SSL
                            // policy errors.
                            handler.ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) =>
                            {
                                var bearerToken = sender?.Headers?.Authorization;
                                return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
                            };
                            // Passing false leaves the handler undisposed when this HttpClient is
                            // disposed.
                            var hc = new HttpClient(handler, false);
                            hc.BaseAddress = new Uri(FlyerKitSettings.RootUrl);
                            flurlClient = new FlurlClient(hc);
                            break;
                    }
                }
                // ConfigureAwait(false) lets the code after this await continue off the UI thread,
                // so it must not touch UI elements directly.
                var response = await flurlClient
                                .Request(url)
                                .WithHeader(HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN_KEY, HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN)
                                .AllowHttpStatus()
                                .SetQueryParam("store_code", FlyerKitSettings.StoreCode)
                                .SetQueryParam("locale", FlyerKitSettings.Locale)
                                .SetQueryParam("access_token", FlyerKitSettings.AccessToken)
                                .GetAsync().ConfigureAwait(false);

                if (response.IsSuccessStatusCode)
                {
                    var responseBody = await response.Content.ReadAsStringAsync();
                    // A body that is the JSON literal null yields a null list here rather than an
                    // empty one.
                    List<FlyerItem> WAdFlyerList = JsonConvert.DeserializeObject<List<FlyerItem>>(responseBody);
                    return WAdFlyerList;
                }
                else
                {
                    return new List<FlyerItem>();
                }

            }
            catch (Exception e)
            {
                // These entries travel with the exception into the Crashes report.
                e.Data.Add("BaseServer", FlyerKitSettings.RootUrl);
                e.Data.Add("DeviceToken", ApplicationSettings.DeviceToken);
                e.Data.Add("DeviceId", ApplicationSettings.DeviceID);
                e.Data.Add("ApplicationID", ApplicationSettings.ApplicationID);

                Crashes.TrackError(e);
                return new List<FlyerItem>();
            }
            finally
            {
                // Runs on every exit path, including the early returns and caught errors, so each
                // call records this event a second time.
                Analytics.TrackEvent("GetWeeklyAdFlyerListing");
            }
        }

        /// <summary>
        /// Returns the products of one publication, filtered by postal code and a fixed set of
        /// display types; it returns an empty list under the same conditions as the flyer method,
        /// except that there is no store-code check.
        /// </summary>
        public async Task<List<WeeklyAdFlyerItem>> GetWeeklyAdCouponsList(long publicationId)
        {
            try
            {
                Analytics.TrackEvent("GetWeeklyAdFlyerListing");
                if (ConnectivityHelper.DoIHaveInternet().Equals(false))
                {
                    return new List<WeeklyAdFlyerItem>();
                }
                bool isServerReachableCheckStatus = await ConnectivityHelper.IsServerReachableAndRunning(FlyerKitSettings.RootUrl, HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT, HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS);
                if (!isServerReachableCheckStatus)
                {
                    throw new ServerNotReachableException($" Server : {FlyerKitSettings.RootUrl} is not reachable.");
                }
                // The id is formatted as plain digits, for example 12345 gives
                // "flippadflyer/publication/12345/products".
                string url = $"flippadflyer/publication/{publicationId.ToString()}/products";
                var flurlClient = new FlurlClient(FlyerKitSettings.RootUrl);
                if (HTTPStrings.source == "qa")
                {
                    switch (Device.RuntimePlatform)
                    {
                        case Device.Android:
                            flurlClient = new FlurlClient(new HttpClient(DependencyService.Get<IHTTPClientHandlerCreationService>().GetInsecureHandler()));
                            flurlClient.BaseUrl = FlyerKitSettings.RootUrl;
                            break;
                        default:
                            var handler = new HttpClientHandler();
                            handler.ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) =>
                            {
                                var bearerToken = sender?.Headers?.Authorization;
                                return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
                            };
                            var hc = new HttpClient(handler, false);
                            hc.BaseAddress = new Uri(FlyerKitSettings.RootUrl);
                            flurlClient = new FlurlClient(hc);
                            break;
                    }
                }
                var response = await flurlClient
                                .Request(url)
                                .WithHeader(HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN_KEY, HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN)
                                .AllowHttpStatus()
                                .SetQueryParam("display_type", "1,5,3,25,7,15")
                                .SetQueryParam("postal_code", FlyerKitSettings.PostalCode)
                                .SetQueryParam("access_token", FlyerKitSettings.AccessToken)
                                .GetAsync().ConfigureAwait(false);

                if (response.IsSuccessStatusCode)
                {
                    var responseBody = await response.Content.ReadAsStringAsync();
                    // A body that is the JSON literal null gives a null list here.
                    List<WeeklyAdFlyerItem> WAdFlyerList = JsonConvert.DeserializeObject<List<WeeklyAdFlyerItem>>(responseBody);
                    return WAdFlyerList;
                }
                else
                {
                    return new List<WeeklyAdFlyerItem>();
                }

            }
            catch (Exception e)
            {
                e.Data.Add("BaseServer", FlyerKitSettings.RootUrl);
                e.Data.Add("DeviceToken", ApplicationSettings.DeviceToken);
                e.Data.Add("DeviceId", ApplicationSettings.DeviceID);
                e.Data.Add("ApplicationID", ApplicationSettings.ApplicationID);

                // The empty list returned after an error looks the same to callers as a
                // publication with no products.
                Crashes.TrackError(e);
                return new List<WeeklyAdFlyerItem>();
            }
            finally
            {
                // Runs after every return or caught error, recording the event again.
                Analytics.TrackEvent("GetWeeklyAdFlyerListing");
            }
        }

    }
}
