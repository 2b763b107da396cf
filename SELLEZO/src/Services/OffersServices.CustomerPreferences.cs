/*
 * Reads and saves a customer's account preferences through the customer API, returning null rather
 * than throwing whenever anything goes wrong. Both methods follow the same path: check for a
 * connection, probe the server, build a Flurl client (swapped for a platform-specific one when the
 * source is "qa"), then send the request with the access-token header. A success response is
 * deserialized with Newtonsoft.Json, and every other outcome ends in null. The exception handlers
 * report errors to App Center Crashes, and each call records an Analytics event in its finally
 * block.
 */
using Flurl;
using Flurl.Http;
using Newtonsoft.Json;
using NullValueHandling = Flurl.NullValueHandling;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using SELLEZO.Constants;
using SELLEZO.Exceptions;
using SELLEZO.Helpers;
using SELLEZO.Models;
using SELLEZO.Models.Profile;
using Xamarin.Forms;

namespace SELLEZO.Services
{
    /// <summary>
    /// OffersServices
    /// </summary>
    public partial class OffersServices
    {
        /// <summary>
        /// AccountSettingsServices. This class is used for all account settings-related communication with the server. Fetching the account settings, updating them, activating the marketing preferences, de-activating the marketing preferences and other mobile preferences.
        /// </summary>
        public partial class AccountSettingsServices
        {
            /// <summary>
            /// Gets the customer preference async.
            /// </summary>
            public async Task<GetMyPreference> GetCustomerPreferenceAsync()
            {
                // Every exit from this try, including the early null return and each catch, runs
                // the finally block, so the Analytics event is recorded once per call.
                try
                {
                    //Check if internet is available. If internet is not available then return
                    if (!ConnectivityHelper.DoIHaveInternet())
                    {
                        // With no connection the method returns null directly, without throwing,
                        // so no error is reported to Crashes.
                        return await Task.FromResult<GetMyPreference>(null);
                    }

                    //Check if the server is reachable or not.
                    var isServerReachableAndRunning = await ConnectivityHelper.IsServerReachableAndRunning(
                        HTTPStrings.JALVIRIO.APIM_BASE_URL,
                        HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT,
                        HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS);
                    // The thrown exception is caught by the ServerNotReachableException handler
                    // below, which logs it and returns null.
                    if (!isServerReachableAndRunning) throw new ServerNotReachableException(" Server : " + HTTPStrings.JALVIRIO.APIM_BASE_URL + " is not reachable.");

                    // The default client is built from the customer base URL, so the relative path
                    // "Customer/GetPreference" resolves against it.
                    var Flurlclient = new FlurlClient(HTTPStrings.JALVIRIO.AZURE_CUSTOMER_BASE_URL);

                    // The client is replaced only when the source is "qa"; for any other source
                    // the default client from above is used.
                    if (HTTPStrings.source == "qa")
                    {
                        switch (Device.RuntimePlatform)
                        {
                            case "Android":
                                // On Android the handler comes from the platform's
                                // IHTTPClientHandlerCreationService implementation, resolved
                                // through the Xamarin.Forms DependencyService.
                                HttpClient insecureClient = new HttpClient(DependencyService.Get<IHTTPClientHandlerCreationService>().GetInsecureHandler());
                                Flurlclient = new FlurlClient(insecureClient);
                                // Wrapping a raw HttpClient leaves the Flurl client without a base
                                // URL, so it is set here for the relative request path to resolve.
                                Flurlclient.BaseUrl = HTTPStrings.JALVIRIO.AZURE_CUSTOMER_BASE_URL;
                                break;
                            default:
                                // On other platforms a handler is built whose callback accepts the
                                // server certificate only when the SSL policy check reports no
                                // errors.
                                var httpHandler = new HttpClientHandler
                                {
                                    ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) =>
                                    {
                                        var bearer = sender?.Headers?.Authorization;

                                        //Return true for apis
                                        return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
                                    }
                                };

                                // Passing false keeps this HttpClient from disposing the handler
                                // when the client itself is disposed.
                                HttpClient client = new HttpClient(httpHandler, false);
                                // The base address is set on the HttpClient rather than on the
                                // Flurl client, unlike the Android branch.
                                client.BaseAddress = new Uri(HTTPStrings.JALVIRIO.AZURE_CUSTOMER_BASE_URL);
                                Flurlclient = new FlurlClient(client);
                                break;
                        }
                    }

                    // Each query parameter is dropped from the URL if its value is null, and false
                    // marks the values as not yet encoded so Flurl encodes them.
                    var response = await Flurlclient
                                             .Request("Customer/GetPreference")
                                             .AllowHttpStatus()
                                             .WithHeader(HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN_KEY, HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN)
                                             .SetQueryParam("memberid", CustomerInfoHelper.Instance.GetCustomerMemberId(), false, NullValueHandling.Remove)
                                             .SetQueryParam("ChainId", Themes.ElveMex.ChainId, false, NullValueHandling.Remove)
                                             .GetAsync().ConfigureAwait(false);

                    // A non-success status ends in null, either through this check or, if the
                    // request throws, through the general catch.
                    if (response != null && response.IsSuccessStatusCode)
                    {
                        var json = await response.Content.ReadAsStringAsync();
                        // A body of JSON null deserializes to null, which is then returned like a
                        // failure.
                        GetMyPreference result = JsonConvert.DeserializeObject<GetMyPreference>(json);

                        return result;
                    }
                    else
                    {
                        // The caller cannot tell a rejected request from a missing connection,
                        // since both return null.
                        return null;
                    }
                }
                catch (InternetNotAvailableException ex)
                {
                    //This exception is expected. handle the exception by returning null
                    System.Console.WriteLine("Internet Not available while getting response from GetCustomerPreference,"
                         + ex.ToString());

                    // Expected connectivity failures are still reported to Crashes, as well as
                    // written to the console.
                    Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
                    return null;
                }
                catch (ServerNotReachableException ex)
                {
                    //This exception is expected. handle the exception by returning null
                    System.Console.WriteLine(
                        "Server Not reachable while getting response from GetPreference in class AccountSettingsServices , in the method GetCustomerPreference -  with parameters -"
                        + ex.ToString());

                    Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
                    return null;
                }
                catch (Exception ex)
                {
                    //Track the exception and return null for any error
                    ex.Data.Add("BaseServer", HTTPStrings.JALVIRIO.APIM_BASE_URL);
                    // Device and application identifiers are attached to the exception data so the
                    // Crashes report carries this context.
                    ex.Data.Add("DeviceToken", Settings.ApplicationSettings.DeviceToken);
                    ex.Data.Add("DeviceId", Settings.ApplicationSettings.DeviceID);
                    ex.Data.Add("ApplicationID", Settings.ApplicationSettings.ApplicationID);
                    Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
                    return null;
                }
                finally
                {
                    // Runs after the return value has been chosen, whatever the outcome.
                    Microsoft.AppCenter.Analytics.Analytics.TrackEvent("AccountSettingsServices.GetCustomerPreference");
                }
            }

            /// <summary>
            /// Posts the given dictionary as a JSON body and returns the deserialized reply, or
            /// null on any failure. Unlike the read, this request also carries an OAuth bearer
            /// token.
            /// </summary>
            public async Task<SaveMyPreference> SaveCustomerPreferenceAsync(Dictionary<string, object> customerPreference)
            {
                try
                {
                    //Check if internet is available. If internet is not available then return
                    if (!ConnectivityHelper.DoIHaveInternet())
                    {
                        // As in the read, a missing connection returns null at once, and only the
                        // Analytics event in the finally block records the call.
                        return await Task.FromResult<SaveMyPreference>(null);
                    }

                    //Check if the server is reachable or not.
                    var isServerReachableAndRunning = await ConnectivityHelper.IsServerReachableAndRunning(
                        HTTPStrings.JALVIRIO.APIM_BASE_URL,
                        HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT,
                        HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS);
                    // Caught below by the ServerNotReachableException handler, so the caller
                    // receives null.
                    if (!isServerReachableAndRunning) throw new ServerNotReachableException(" Server : " + HTTPStrings.JALVIRIO.APIM_BASE_URL + " is not reachable.");

                    var Flurlclient = new FlurlClient(HTTPStrings.JALVIRIO.AZURE_CUSTOMER_BASE_URL);

                    // The same "qa" client substitution as in the read, applied to the save
                    // request.
                    if (HTTPStrings.source == "qa")
                    {
                        switch (Device.RuntimePlatform)
                        {
                            case "Android":
                                // The Android handler again comes from the dependency service, and
                                // the base URL is set afterwards so "Customer/SavePreference"
                                // resolves.
                                HttpClient insecureClient = new HttpClient(DependencyService.Get<IHTTPClientHandlerCreationService>().GetInsecureHandler());
                                Flurlclient = new FlurlClient(insecureClient);
                                Flurlclient.BaseUrl = HTTPStrings.JALVIRIO.AZURE_CUSTOMER_BASE_URL;
                                break;
                            default:
                                // Non-Android platforms accept the certificate only when the
                                // policy check reports no errors.
                                var httpHandler = new HttpClientHandler
                                {
                                    ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) =>
                                    {
                                        var bearer = sender?.Headers?.Authorization;

                                        //Return true for apis
                                        return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
                                    }
                                };

                                // The handler stays undisposed when this HttpClient is disposed.
                                HttpClient client = new HttpClient(httpHandler, false);
                                client.BaseAddress = new Uri(HTTPStrings.JALVIRIO.AZURE_CUSTOMER_BASE_URL);
                                Flurlclient = new FlurlClient(client);
                                break;
                        }
                    }

                    // The request is built with the access-token header first; the bearer token is
                    // added only after it has been fetched.
                    var request = Flurlclient
                                    .Request("Customer/SavePreference")
                                    .AllowHttpStatus()
                                    .WithHeader(HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN_KEY, HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN);

                    // The token is fetched on every save, and any failure during the fetch falls
                    // through to the general catch, which returns null.
                    var auth_token = await SaveAuthAPIToken.FetchAPIToken();
                    // The dictionary's keys and values become the JSON body exactly as the caller
                    // supplied them.
                    var response = await request.WithOAuthBearerToken(auth_token)
                                                .PostJsonAsync(customerPreference).ConfigureAwait(false);

                    // Clears the local reference to the request builder; nothing later in the
                    // method uses it.
                    request = null;

                    // Unlike the read, the response is not checked for null before its status is
                    // read.
                    if (response.IsSuccessStatusCode)
                    {
                        var json = await response.Content.ReadAsStringAsync();
                        // A body of JSON null gives a null result, which the caller cannot tell
                        // apart from a failed save.
                        SaveMyPreference result = JsonConvert.DeserializeObject<SaveMyPreference>(json);

                        return result;
                    }
                    else
                    {
                        return null;
                    }
                }
                catch (InternetNotAvailableException ex)
                {
                    //This exception is expected. handle the exception by returning null
                    System.Console.WriteLine("Internet Not available while getting response from SaveCustomerPreference,"
                         + ex.ToString());

                    // Connectivity failures are logged to the console and also reported to
                    // Crashes.
                    Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
                    return null;
                }
                catch (ServerNotReachableException ex)
                {
                    //This exception is expected. handle the exception by returning null
                    System.Console.WriteLine(
                        "Server Not reachable while getting response from SavePreference in class AccountSettingsServices , in the method SaveCustomerPreference -  with parameters -"
                        + ex.ToString());

                    // Server failures are reported the same way and return null.
                    Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
                    return null;
                }
                catch (Exception ex)
                {
                    //Track the exception and return null for any error
                    ex.Data.Add("BaseServer", HTTPStrings.JALVIRIO.APIM_BASE_URL);
                    // Context keys are attached before reporting, matching the read method's
                    // handler.
                    ex.Data.Add("DeviceToken", Settings.ApplicationSettings.DeviceToken);
                    ex.Data.Add("DeviceId", Settings.ApplicationSettings.DeviceID);
                    ex.Data.Add("ApplicationID", Settings.ApplicationSettings.ApplicationID);
                    Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
                    return null;
                }
                finally
                {
                    // Records one event per save attempt, successful or not.
                    Microsoft.AppCenter.Analytics.Analytics.TrackEvent("AccountSettingsServices.SaveCustomerPreference");
                }
            }
        }
    }
}
