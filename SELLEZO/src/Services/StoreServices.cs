/*
 * Searches a remote store service for stores near a city and state, near a coordinate pair, or in
 * a postal code, and posts the user's chosen store to a customer endpoint. Every public method
 * takes the same path: check device connectivity, probe the server, build a Flurl client, send the
 * request, then act on the status. When the source is exactly "qa", the client is swapped for a
 * platform-specific HttpClient. Failures are logged and rethrown with the call parameters, or
 * tagged with device and app data and reported to App Center Crashes. An analytics event is
 * recorded in finally on every exit, and no state is kept between calls beyond the static
 * HTTPStrings and ApplicationSettings values read each time.
 */
using Flurl;
using Flurl.Http;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using SELLEZO.Constants;
using SELLEZO.Exceptions;
using SELLEZO.Helpers;
using SELLEZO.Settings;
using SELLEZO.Models;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using System.Dynamic;
using Xamarin.Forms;

namespace SELLEZO.Services
{
    /// <summary>
    /// Builds a new client inside each call, so concurrent calls share only the static settings
    /// they read.
    /// </summary>
    public class StoreServices : IStoreServices
    {
        /// <summary>
        /// Returns an empty list, not an exception, when the device reports no internet, and throws
        /// ServerNotReachableException when the probe fails. Otherwise it returns the deserialized
        /// body, which is null if the body is the JSON literal null.
        /// </summary>
        public async Task<List<StoreRoot>> StoreLocatorCityState(string city, string state, int radius = 25, int startRecord=0, int recordsPerPage=25, int totalStoresRecord=20)
        {
            try
            {
                // Only the offline branch and the success branch assign this; every other path
                // throws, so the final return always sees the deserialized list.
                List<StoreRoot> response;
                // Checked before the server probe, so an offline device gets an empty list at
                // once; the finally block still records the analytics event for this early return.
                if (!ConnectivityHelper.DoIHaveInternet())
                {
                    response = new List<StoreRoot>();
                    return response;
                }
                // Probes the API management base URL with the port and timeout from HTTPStrings. A
                // false result skips the request and throws in the else branch below.
                if (await ConnectivityHelper.IsServerReachableAndRunning(HTTPStrings.JALVIRIO.APIM_BASE_URL, HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT, HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS))
                {
                    // Default client for any source other than "qa"; it is replaced below in that
                    // case.
                    var client = new FlurlClient(HTTPStrings.JALVIRIO.APIM_BASE_URL);


                    // An ordinal, case-sensitive comparison, so "QA" or "Qa" keep the default
                    // client.
                    if (HTTPStrings.source == "qa")
                    {
                        switch (Xamarin.Forms.Device.RuntimePlatform)
                        {
                            // Android takes its handler from a platform service resolved through
                            // DependencyService. BaseUrl is set afterwards because this
                            // constructor receives no URL.
                            case Device.Android:
                                client = new FlurlClient(new HttpClient(Xamarin.Forms.DependencyService.Get<IHTTPClientHandlerCreationService>().GetInsecureHandler()));
                                client.BaseUrl = HTTPStrings.JALVIRIO.APIM_BASE_URL;
                                break;

                            default:
                                // Other platforms get a handler whose certificate callback accepts
                                // a server only when the platform reports no SSL policy errors.
                                // Passing false leaves the handler undisposed when the HttpClient
                                // is disposed.
                                var httpClient = new HttpClient(new HttpClientHandler { ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) => { var auth = sender?.Headers?.Authorization; return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None; } }, false);
                                // The base is set on the HttpClient before wrapping it, whereas
                                // the Android branch sets BaseUrl on the FlurlClient.
                                httpClient.BaseAddress = new Uri(HTTPStrings.JALVIRIO.APIM_BASE_URL);
                                client = new FlurlClient(httpClient);
                                break;
                        }
                    }

                    // Posts with the access-token header and a JSON body of app and device IDs,
                    // city and state code, paging and range. Defaults send start 0, count 25 and
                    // range 25, read as miles because rangeUnitIsMile is true. Under Flurl's
                    // default error handling, a non-2xx status throws FlurlHttpException here and
                    // goes to the general catch.
                    HttpResponseMessage httpResponse = await client.Request("storeservice/v1/getStores")
                      .WithHeader(HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN_KEY, HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN).PostJsonAsync(new
                      {
                          appId = ApplicationSettings.ApplicationID,
                          deviceId = ApplicationSettings.UserDeviceID,
                          appVersion = "2.0.0",
                          address = new
                          {
                              city = city,
                              stateCode = state,
                          },
                          paging = new
                          {
                              count = recordsPerPage,
                              start = startRecord,
                          },
                          range = radius,
                          rangeUnitIsMile = true
                      });
                // With Flurl's defaults only 2xx reaches this test. Any other status that gets
                // through becomes an ApplicationException naming the status, which the general
                // catch reports and rethrows.
                if (httpResponse.IsSuccessStatusCode)
                {
                    string content = await httpResponse.Content.ReadAsStringAsync();

                    // Expects a top-level JSON array of StoreRoot. Malformed JSON or an object at
                    // the top level makes Newtonsoft throw, and the general catch receives it.
                    var data = JsonConvert.DeserializeObject<List<StoreRoot>>(content);
                    response = data;

                }
                else
                {
                    throw (new ApplicationException(string.Format("Invalid Status Code {0}", httpResponse.StatusCode)));
                }
                 }
                else
                {
                    // The catch for this type below wraps it with the city, state, radius and
                    // paging values.
                    throw (new ServerNotReachableException(" Server : " + HTTPStrings.JALVIRIO.APIM_BASE_URL + " is not reachable."));
                }
                    return ( response);
            }
            catch (InternetNotAvailableException internetNotAvailableException)
            {
                // The offline early return never raises this; it arrives only if a called helper
                // throws it. The original exception survives only as text inside the new message.
                System.Console.WriteLine("Internet Not available while getting Stores in class StoreLocationCityState , in the method StoreLocatorCityState -  with parameters - city: " + city
                    + " state: " + state + " radius:" + radius
                    + " startRecord:" + startRecord
                    + " recordsPerPage:" + recordsPerPage
                    + " totalStoresRecord:" + totalStoresRecord + " - " + internetNotAvailableException.ToString());

                throw new InternetNotAvailableException("Internet Not available  while getting Stores in class StoreLocationCityState , in the method StoreLocatorCityState -  with parameters - city: " + city
                    + " state: " + state + " radius:" + radius
                    + " startRecord:" + startRecord
                    + " recordsPerPage:" + recordsPerPage
                    + " totalStoresRecord:" + totalStoresRecord + " - " + internetNotAvailableException.ToString());
            }
            catch (ServerNotReachableException serverNotReachableException)
            {
                // The replacement exception leaves this try statement, so the general catch below
                // never sees it and an unreachable server is not sent to Crashes.
                System.Console.WriteLine("Server Not reachable while getting Stores in class StoreLocationCityState , in the method StoreLocatorCityState -  with parameters - city: " + city
                    + " state: " + state + " radius:" + radius
                    + " startRecord:" + startRecord
                    + " recordsPerPage:" + recordsPerPage
                    + " totalStoresRecord:" + totalStoresRecord + " - " + serverNotReachableException.ToString());

                throw new ServerNotReachableException("Server Not reachable  while getting Stores in class StoreLocationCityState , in the method StoreLocatorCityState -  with parameters - city: " + city
                    + " state: " + state + " radius:" + radius
                    + " startRecord:" + startRecord
                    + " recordsPerPage:" + recordsPerPage
                    + " totalStoresRecord:" + totalStoresRecord + " - " + serverNotReachableException.ToString());
            }
            catch (Exception e)
            {
                // Adds context keys before reporting. Data.Add throws ArgumentException if a key
                // is already present, for example when the same exception object passes through
                // such a block twice.
                e.Data.Add("BaseServer", HTTPStrings.JALVIRIO.APIM_BASE_URL);
                e.Data.Add("DeviceToken", ApplicationSettings.DeviceToken);
                e.Data.Add("DeviceId", ApplicationSettings.DeviceID);
                e.Data.Add("ApplicationID", ApplicationSettings.ApplicationID);

                // Reports to App Center, then the bare throw rethrows the same exception with its
                // stack trace kept.
                Crashes.TrackError(e);
                throw;
            }
            finally
            {
                // Runs on every exit, including the empty-list return and every throw, so one
                // event is recorded per call.
                Analytics.TrackEvent("StoreLocatorCityState");
            }
        }

        /// <summary>
        /// Follows the same flow and returns as StoreLocatorCityState, but the body carries
        /// coordinates instead of an address.
        /// </summary>
        public async Task<List<StoreRoot>> StoreLocatorLatLon(double lat, double lon, int radius = 25, int startRecord = 0, int recordsPerPage = 25, int totalStoresRecord = 20)
        {
            try
            {
                List<StoreRoot> response;
                // Offline yields an empty list here too; callers cannot tell it apart from a
                // search with no results.
                if (!ConnectivityHelper.DoIHaveInternet())
                {
                    response = new List<StoreRoot>();
                    return response;
                }
                // Failing this probe throws ServerNotReachableException, which the matching catch
                // wraps with the coordinates.
                if (await ConnectivityHelper.IsServerReachableAndRunning(HTTPStrings.JALVIRIO.APIM_BASE_URL, HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT, HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS))
                {
                    var client = new FlurlClient(HTTPStrings.JALVIRIO.APIM_BASE_URL);


                    // Same "qa" switch and platform-specific clients as in the city and state
                    // search.
                    if (HTTPStrings.source == "qa")
                    {
                        switch (Xamarin.Forms.Device.RuntimePlatform)
                        {
                            case Device.Android:
                                client = new FlurlClient(new HttpClient(Xamarin.Forms.DependencyService.Get<IHTTPClientHandlerCreationService>().GetInsecureHandler()));
                                client.BaseUrl = HTTPStrings.JALVIRIO.APIM_BASE_URL;
                                break;

                            default:
                                var httpClient = new HttpClient(new HttpClientHandler { ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) => { var auth = sender?.Headers?.Authorization; return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None; } }, false);
                                httpClient.BaseAddress = new Uri(HTTPStrings.JALVIRIO.APIM_BASE_URL);
                                client = new FlurlClient(httpClient);
                                break;
                        }
                    }

                    // Sends lat and lon under "coordinates", plus the same paging and mile-based
                    // range fields. The casts to Double leave the values unchanged because the
                    // parameters are already double.
                    HttpResponseMessage httpResponse = await client.Request("storeservice/v1/getStores")
                      .WithHeader(HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN_KEY, HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN).PostJsonAsync(new
                      {
                          appId = ApplicationSettings.ApplicationID,
                          deviceId = ApplicationSettings.UserDeviceID,
                          appVersion = "2.0.0",
                          coordinates = new
                          {
                              lat = (Double)lat,
                              lon = (Double)lon
                          },
                          paging = new
                          {
                              count = recordsPerPage,
                              start = startRecord,
                          },
                          range = radius,
                          rangeUnitIsMile = true
                      });
                // Same status handling as the city and state search: a non-success status that
                // gets this far becomes an ApplicationException.
                if (httpResponse.IsSuccessStatusCode)
                {
                    string content = await httpResponse.Content.ReadAsStringAsync();

                    // A null or malformed body behaves as in the city and state search.
                    var data = JsonConvert.DeserializeObject<List<StoreRoot>>(content);
                    response = data;
                }
                else
                {
                    throw (new ApplicationException(string.Format("Invalid Status Code {0}", httpResponse.StatusCode)));
                }
                 }
                else
                {
                    throw (new ServerNotReachableException(" Server : " + HTTPStrings.JALVIRIO.APIM_BASE_URL + " is not reachable."));
                }
                    return (response);
            }
            catch (InternetNotAvailableException internetNotAvailableException)
            {
                // Logs, then replaces the exception with one carrying lat, lon, radius and paging
                // values.
                System.Console.WriteLine("Internet Not available while getting Stores in class StoreLocationLatLong , in the method StoreLocatorLatLon -  with parameters - lat: " + lat
                   + " long: " + lon + " radius:" + radius
                   + " startRecord:" + startRecord
                   + " recordsPerPage:" + recordsPerPage
                   + " totalStoresRecord:" + totalStoresRecord + " - " + internetNotAvailableException.ToString());

                throw new InternetNotAvailableException("Internet Not available  while getting Stores in class StoreLocationLatLong , in the method StoreLocatorLatLon -  with parameters - lat: " + lat
                        + " long: " + lon + " radius:" + radius
                     + " startRecord:" + startRecord
                     + " recordsPerPage:" + recordsPerPage
                     + " totalStoresRecord:" + totalStoresRecord + " - " + internetNotAvailableException.ToString());
            }
            catch (ServerNotReachableException serverNotReachableException)
            {
                // As in the other methods, this replacement exception is not seen by the general
                // catch and is not sent to Crashes.
                System.Console.WriteLine("Server Not reachable while getting Stores in class StoreLocationLatLong , in the method StoreLocatorLatLon -  with parameters - lat: " + lat
                       + " long: " + lon + " radius:" + radius
                       + " startRecord:" + startRecord
                       + " recordsPerPage:" + recordsPerPage
                       + " totalStoresRecord:" + totalStoresRecord + " - " + serverNotReachableException.ToString());

                throw new ServerNotReachableException("Server Not reachable  while getting Stores in class StoreLocationLatLong , in the method StoreLocatorLatLon -  with parameters - lat: " + lat
                       + " long: " + lon + " radius:" + radius
                       + " startRecord:" + startRecord
                       + " recordsPerPage:" + recordsPerPage
                       + " totalStoresRecord:" + totalStoresRecord + " - " + serverNotReachableException.ToString());
            }
            catch (Exception e)
            {
                // Same four context keys as the other methods, added before the report.
                e.Data.Add("BaseServer", HTTPStrings.JALVIRIO.APIM_BASE_URL);
                e.Data.Add("DeviceToken", ApplicationSettings.DeviceToken);
                e.Data.Add("DeviceId", ApplicationSettings.DeviceID);
                e.Data.Add("ApplicationID", ApplicationSettings.ApplicationID);
                // Sends the tagged exception to App Center before it is rethrown.
                Crashes.TrackError(e);
                throw e;
            }
            finally
            {
                // Each search method records its own event name; this one is StoreLocatorLatLon.
                Analytics.TrackEvent("StoreLocatorLatLon");
            }
        }


        // Need Stores represent in zip code
        public async Task<List<StoreRoot>> StoreLocatorZip(string zip, int radius = 25, int startRecord = 0, int recordsPerPage = 25, int totalStoresRecord = 20)
        {
            // Postal-code search with the same flow as the other two. In addition, it broadcasts
            // "LocatorZipError" before throwing on a status that is not a success.
            try
            {
                List<StoreRoot> response;
                // Offline again yields an empty list rather than an exception.
                if (!ConnectivityHelper.DoIHaveInternet())
                {
                    response = new List<StoreRoot>();
                    return response;
                }
                // Failing this probe throws ServerNotReachableException, which the catch below
                // wraps with the zip and paging values.
                if (await ConnectivityHelper.IsServerReachableAndRunning(HTTPStrings.JALVIRIO.APIM_BASE_URL, HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT, HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS))
                {
                    var client = new FlurlClient(HTTPStrings.JALVIRIO.APIM_BASE_URL);


                    if (HTTPStrings.source == "qa")
                    {
                        switch (Xamarin.Forms.Device.RuntimePlatform)
                        {
                            case Device.Android:
                                client = new FlurlClient(new HttpClient(Xamarin.Forms.DependencyService.Get<IHTTPClientHandlerCreationService>().GetInsecureHandler()));
                                client.BaseUrl = HTTPStrings.JALVIRIO.APIM_BASE_URL;
                                break;

                            default:
                                var httpClient = new HttpClient(new HttpClientHandler { ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) => { var auth = sender?.Headers?.Authorization; return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None; } }, false);
                                httpClient.BaseAddress = new Uri(HTTPStrings.JALVIRIO.APIM_BASE_URL);
                                client = new FlurlClient(httpClient);
                                break;
                        }
                    }

                    // The address object holds only postalCode; city and state are not sent.
                    // Paging and range match the other searches.
                    HttpResponseMessage httpResponse = await client.Request("storeservice/v1/getStores")
                      .WithHeader(HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN_KEY, HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN).PostJsonAsync(new
                      {
                          appId = ApplicationSettings.ApplicationID,
                          deviceId = ApplicationSettings.UserDeviceID,
                          appVersion = "2.0.0",
                          address = new
                          {
                             postalCode = zip
                          },
                          paging = new
                          {
                              count = recordsPerPage,
                              start = startRecord,
                          },
                          range = radius,
                          rangeUnitIsMile = true
                      });
                if (httpResponse.IsSuccessStatusCode)
                {
                    string content = await httpResponse.Content.ReadAsStringAsync();

                    // Expects the same top-level JSON array of StoreRoot as the other searches.
                    var data = JsonConvert.DeserializeObject<List<StoreRoot>>(content);
                    response = data;
                }
                else
                {
                     // Sent with this as sender, so only subscribers registered for StoreServices
                     // and "LocatorZipError" are notified. They run before the
                     // ApplicationException is thrown and later reported by the general catch.
                     MessagingCenter.Send(this, "LocatorZipError");                    
                        throw (new ApplicationException(string.Format("Invalid Status Code {0}", httpResponse.StatusCode)));
                }
                    }
                else
                {
                    // Unlike the status failure above, an unreachable server sends no
                    // "LocatorZipError" message.
                    throw (new ServerNotReachableException(" Server : " + HTTPStrings.JALVIRIO.APIM_BASE_URL + " is not reachable."));
                }
                    return (response);
            }
            catch (InternetNotAvailableException internetNotAvailableException)
            {
                // Logs, then replaces the exception with one carrying the zip, radius and paging
                // values.
                System.Console.WriteLine("Internet Not available while getting Stores in class StoreLocationLatLong , in the method StoreLocatorLatLon -  with parameters - Zip: " + zip
                   + " radius:" + radius
                   + " startRecord:" + startRecord
                   + " recordsPerPage:" + recordsPerPage
                   + " totalStoresRecord:" + totalStoresRecord + " - " + internetNotAvailableException.ToString());

                throw new InternetNotAvailableException("Internet Not available  while getting Stores in class StoreLocationLatLong , in the method StoreLocatorLatLon -  with parameters - Zip: " + zip
                         + " radius:" + radius
                     + " startRecord:" + startRecord
                     + " recordsPerPage:" + recordsPerPage
                     + " totalStoresRecord:" + totalStoresRecord + " - " + internetNotAvailableException.ToString());
            }
            catch (ServerNotReachableException serverNotReachableException)
            {
                // This replacement exception is not reported to Crashes, as with the other
                // searches.
                System.Console.WriteLine("Server Not reachable while getting Stores in class StoreLocationLatLong , in the method StoreLocatorLatLon -  with parameters - Zip: " + zip
                       + " radius:" + radius
                       + " startRecord:" + startRecord
                       + " recordsPerPage:" + recordsPerPage
                       + " totalStoresRecord:" + totalStoresRecord + " - " + serverNotReachableException.ToString());

                throw new ServerNotReachableException("Server Not reachable  while getting Stores in class StoreLocationLatLong , in the method StoreLocatorLatLon -  with parameters - Zip: " + zip
                       + " radius:" + radius
                       + " startRecord:" + startRecord
                       + " recordsPerPage:" + recordsPerPage
                       + " totalStoresRecord:" + totalStoresRecord + " - " + serverNotReachableException.ToString());
            }
            catch (Exception e)
            {
                // Same context keys as the other methods; BaseServer records the API management
                // URL used for the request.
                e.Data.Add("BaseServer", HTTPStrings.JALVIRIO.APIM_BASE_URL);
                e.Data.Add("DeviceToken", ApplicationSettings.DeviceToken);
                e.Data.Add("DeviceId", ApplicationSettings.DeviceID);
                e.Data.Add("ApplicationID", ApplicationSettings.ApplicationID);
                Crashes.TrackError(e);
                // The bare throw keeps the original stack trace after reporting.
                throw;
            }
            finally
            {
                // Records the event StoreLocatorZip once per call, including offline returns.
                Analytics.TrackEvent("StoreLocatorZip");
            }
        }


        /// <summary>
        /// Saves the chosen store for the current customer. It returns silently when offline and
        /// throws ServerNotReachableException when the probe fails. On a 4xx status it broadcasts
        /// "MyStoreError" instead of throwing, so the caller's await completes normally in that
        /// case.
        /// </summary>
        public async Task MyStore(string newstoreId)
        {
            try
            {
                if (!ConnectivityHelper.DoIHaveInternet())
                {
                    return;
                }
                // Probes the API management base URL, while the request below goes to the customer
                // base URL, so a successful probe does not test that second host.
                if (await ConnectivityHelper.IsServerReachableAndRunning(HTTPStrings.JALVIRIO.APIM_BASE_URL, HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT, HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS))
                {
                    // Starts from the customer base URL; both "qa" branches below keep that same
                    // base.
                    var client = new FlurlClient(HTTPStrings.JALVIRIO.AZURE_CUSTOMER_BASE_URL);


                    if (HTTPStrings.source == "qa")
                    {
                        switch (Xamarin.Forms.Device.RuntimePlatform)
                        {
                            case Device.Android:
                                client = new FlurlClient(new HttpClient(Xamarin.Forms.DependencyService.Get<IHTTPClientHandlerCreationService>().GetInsecureHandler()));
                                client.BaseUrl = HTTPStrings.JALVIRIO.AZURE_CUSTOMER_BASE_URL;
                                break;

                            default:
                                var httpClient = new HttpClient(new HttpClientHandler { ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) => { var auth = sender?.Headers?.Authorization; return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None; } }, false);
                                httpClient.BaseAddress = new Uri(HTTPStrings.JALVIRIO.AZURE_CUSTOMER_BASE_URL);
                                client = new FlurlClient(httpClient);
                                break;
                        }
                    }

                     // Builds the request without sending it. NullValueHandling.Ignore drops null
                     // query values, so a null UserChainID leaves Chainid out of the query.
                     // AllowHttpStatus stops Flurl from throwing for 1xx, 2xx and any 4xx; other
                     // statuses such as 5xx raise FlurlHttpException into the general catch.
                     var a = client.Request("Customer/UpdateStoreInAzureEE")
                    .SetQueryParams(new
                          {
                              Storeid = (ConvertTo.Int32(newstoreId)),
                              Membernumber = ApplicationSettings.UserMemberNumber,
                              Chainid = ApplicationSettings.UserChainID,
                              DeviceType = "Mobile"
                          }, Flurl.NullValueHandling.Ignore)
                          .AllowHttpStatus("100-299,4xx") //alows for sending requests for error types including HTTP 400 BAD request
                          .WithHeader(HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN_KEY, HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN);
                           // The token is fetched after the request is built but before it is
                           // sent. If fetching fails, the exception goes to the general catch and
                           // no request is made.
                           var token = await SaveAuthAPIToken.FetchAPIToken();

                           // Adds a bearer Authorization header and three headers carrying the app
                           // version, app ID and device ID. The posted body has one field, the
                           // customer member ID from CustomerInfoHelper.
                           var httpResponse = await a.WithOAuthBearerToken(token).WithHeader("VND.brinonor.com.AppVersion", ApplicationSettings.AppVersion)
                                          .WithHeader("VND.brinonor.com.AppId", ApplicationSettings.ApplicationID)
                                          .WithHeader("VND.brinonor.com.DeviceId", ApplicationSettings.UserDeviceID)
                                          .PostJsonAsync(new
                                          {
                                              CustomerID = CustomerInfoHelper.Instance.GetCustomerMemberId()
                                          });
                    // A 2xx status needs no further work, and the method completes with no result.
                    if ((httpResponse.IsSuccessStatusCode))
                    {
                    }
                    else
                    {
                        // A 4xx allowed through by AllowHttpStatus lands here. Subscribers for
                        // StoreServices and "MyStoreError" are notified, and no exception reaches
                        // the caller.
                        MessagingCenter.Send(this, "MyStoreError");
                    }
                }
                else
                {
                      // The catch below wraps this with the store ID.
                      throw (new ServerNotReachableException(" Server : " + HTTPStrings.JALVIRIO.APIM_BASE_URL + " is not reachable."));
                }
            }
            catch (InternetNotAvailableException internetNotAvailableException)
            {
                // The offline early return does not raise this; it arrives only if a called helper
                // throws it.
                System.Console.WriteLine("Internet Not available while updating stores in class UpdateMyStore , in the method MyStore -  with parameters - storeId: " + newstoreId + " - " + internetNotAvailableException.ToString());

                throw new InternetNotAvailableException("Internet Not available  while updating stores in class UpdateMyStore , in the method MyStore -  with parameters - storeId: " + newstoreId + " - " + internetNotAvailableException.ToString());
            }
            catch (ServerNotReachableException serverNotReachableException)
            {
                System.Console.WriteLine("Server Not reachable  while updating stores in class UpdateMyStore , in the method MyStore -  with parameters - storeId: " + newstoreId + " - " + serverNotReachableException.ToString());

                throw new ServerNotReachableException("Server Not reachable   while updating stores in class UpdateMyStore , in the method MyStore -  with parameters - storeId: " + newstoreId + " - " + serverNotReachableException.ToString());
            }
            catch (Exception e)
            {
                // BaseServer records the API management URL, though this request went to the
                // customer base URL.
                e.Data.Add("BaseServer", HTTPStrings.JALVIRIO.APIM_BASE_URL);
                e.Data.Add("DeviceToken", ApplicationSettings.DeviceToken);
                e.Data.Add("DeviceId", ApplicationSettings.DeviceID);
                e.Data.Add("ApplicationID", ApplicationSettings.ApplicationID);

                // Reports to App Center, then the bare throw rethrows with the original stack
                // trace.
                Crashes.TrackError(e);
                throw;
            }
            finally
            {
                // Records "UpdateMyStore.MyStore" once per call, including offline returns and
                // every throw.
                Analytics.TrackEvent("UpdateMyStore.MyStore");
            }
        }
    }
}
