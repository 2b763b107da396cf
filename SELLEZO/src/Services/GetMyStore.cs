/*
 * Fetches one store's record from the remote store service and turns the JSON reply into a
 * MyStoreRoot. It first checks device connectivity, then probes the API host and port within a
 * timeout, and only then posts the app ID, device ID, a fixed client version and the store number.
 * When the source setting is "qa", the default Flurl client is replaced by one built on a
 * platform-specific handler. Any exception in these steps is caught, tagged with context, reported
 * to App Center and turned into a null result, the same result as when offline.
 */
using System;
using System.Net.Http;
using System.Net.Security;
using System.Threading.Tasks;
using Flurl.Http;
using Newtonsoft.Json;
using Plugin.DeviceInfo;
using SELLEZO.Constants;
using SELLEZO.Exceptions;
using SELLEZO.Helpers;
using SELLEZO.Models.Stores;
using SELLEZO.Models.Stores.MyStore1;
using SELLEZO.Settings;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Xamarin.Forms;

namespace SELLEZO.Services
{
    public class GetMyStore
    {
        public GetMyStore()
        {
        }

        /// <summary>
        /// A null result means either no connection or a failure, so callers cannot tell the two
        /// apart from the return value alone.
        /// </summary>
        public async Task<MyStoreRoot> GetStore(string myStoreNum, bool isChildStore = false)
        {
            try
            {
                // Offline returns null without a request or crash report, but the finally block
                // still logs the analytics event.
                if (ConnectivityHelper.DoIHaveInternet())
                {
                    // A failed probe throws ServerNotReachableException, which the catch below
                    // reports before returning null.
                    if (await ConnectivityHelper.IsServerReachableAndRunning(HTTPStrings.JALVIRIO.APIM_BASE_URL, HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT, HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS))
                    {
                        // Non-qa sources keep this client, which uses Flurl's default handler.
                        FlurlClient client = new FlurlClient(HTTPStrings.JALVIRIO.APIM_BASE_URL);

                        if (HTTPStrings.source == "qa")
                        {
                            switch (Device.RuntimePlatform)
                            {
                                case Device.Android:

                                    // Requires a registered platform implementation of
                                    // IHTTPClientHandlerCreationService.
                                    var aHandler = DependencyService.Get<IHTTPClientHandlerCreationService>().GetInsecureHandler();                                  
                                    client = new FlurlClient(new HttpClient(aHandler));
                                    // A client wrapping a prebuilt HttpClient gets its base URL
                                    // set here so the relative request path below resolves.
                                    client.BaseUrl = HTTPStrings.JALVIRIO.APIM_BASE_URL;
                                    break;
                                default:                                  
                                    var socketsHandler = new HttpClientHandler();
                                    // Accepts the server certificate only when there are no SSL
                                    // policy errors.
                                    socketsHandler.ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) =>
                                    {                                        
                                        var token = sender?.Headers?.Authorization;
                                        return sslPolicyErrors == SslPolicyErrors.None;
                                    };
                                    // Passing false leaves the handler undisposed when the
                                    // HttpClient is disposed.
                                    var httpClient = new HttpClient(socketsHandler, false);
                                    httpClient.BaseAddress = new Uri(HTTPStrings.JALVIRIO.APIM_BASE_URL);
                                    client = new FlurlClient(httpClient);
                                    break;
                            }
                        }

                       
                       
                        var storeorder = ConvertTo.Int32(myStoreNum);                        
                        // The store number is sent in storeid as the caller's string, not the
                        // converted integer.
                        var response = await client.Request("storeservice/v1/getStore").WithHeader(HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN_KEY, HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN).PostJsonAsync(new
                        {
                            lp_id =  ApplicationSettings.ApplicationID,
                            device_id = ApplicationSettings.UserDeviceID,
                            client_version = "2.0.0",
                            storeid = myStoreNum
                        });


                        if (response.IsSuccessStatusCode)
                        {
                            var str = await response.Content.ReadAsStringAsync();
                            // An empty body deserializes to null, which is returned as is.
                            var responseModel = JsonConvert.DeserializeObject<MyStoreRoot>(str);
                            return responseModel;
                            
                        }
                        else
                        {
                            // Caught by the catch below, so the caller still receives null.
                            throw new ApplicationException(string.Format("Invalid Status Code {0}", response.StatusCode));
                            
                        }
                    }
                    else
                    {
                        throw new ServerNotReachableException(" Server : " + HTTPStrings.JALVIRIO.APIM_BASE_URL + " is not reachable.");
                    }
                }
                else
                {
                    return null;
                }
            }
            catch (Exception e)
            {
                // Adds server and device identifiers to the exception so the crash report carries
                // them.
                e.Data.Add("BaseServer", HTTPStrings.JALVIRIO.APIM_BASE_URL);
                e.Data.Add("DeviceToken", ApplicationSettings.DeviceToken);
                e.Data.Add("DeviceId", ApplicationSettings.DeviceID);
                e.Data.Add("ApplicationID", ApplicationSettings.ApplicationID);
                Crashes.TrackError(e);
                return null;
            }
            finally
            {
                // Runs on every path, including offline and failed calls.
                Analytics.TrackEvent("StoreLocatorGetMyStore");
            }
        }
    }
}
