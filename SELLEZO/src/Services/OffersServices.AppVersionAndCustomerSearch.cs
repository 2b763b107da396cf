/*
 * Three account-settings service calls each post JSON to a backend endpoint and return the parsed
 * response model, or null when the call cannot complete. Each method follows the same path: it
 * checks local internet access, probes the APIM host and port, builds a FlurlClient (swapping in a
 * different HTTP handler when HTTPStrings.source is "qa"), adds the APIM access-token header,
 * posts, and parses the body only on a success status. Failures stay inside each method:
 * exceptions are reported to App Center Crashes and become a null result. An App Center Analytics
 * event is recorded through finally on every exit. The methods share no instance state; each call
 * builds its own client.
 */
using System;
using System.Net.Http;
using System.Net.Security;
using System.Threading.Tasks;
using Flurl;
using Flurl.Http;
using Newtonsoft.Json;
using NullValueHandling = Newtonsoft.Json.NullValueHandling;
using SELLEZO.Constants;
using static SELLEZO.Constants.Themes;
using SELLEZO.Exceptions;
using SELLEZO.Helpers;
using SELLEZO.Settings;
using Xamarin.Forms;

namespace SELLEZO.Services
{
    public partial class OffersServices
    {
        public partial class AccountSettingsServices
        {
            #region get app settings (api versions)

            /// <summary>
            /// Posts the customer's member id, labelled DeviceToken, to Customer/GetAppVersion with
            /// api-version 2.0 and the current chainId as query parameters, and returns the parsed
            /// AppVersionsResponse. Callers get null when there is no internet, when the status is
            /// not a success, or when any exception is caught, so a null result does not tell them
            /// which of these happened.
            /// </summary>
            public async Task<Models.AppSettings.AppVersionsResponse> GetAppVersion()
            {
                try
                {
                    // When no internet is reported, no request is made and control falls through
                    // to the final return null below.
                    if (ConnectivityHelper.DoIHaveInternet())
                    {
                        // The probe uses APIM_BASE_URL with its server port and the global
                        // timeout, while the request below goes to MOBILE_FIRST_APIM_BASE_URL; the
                        // two are separate constants.
                        Boolean isAvailableAndPortIsRunning = await ConnectivityHelper.IsServerReachableAndRunning(HTTPStrings.JALVIRIO.APIM_BASE_URL, HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT, HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS);
                        if (isAvailableAndPortIsRunning)
                        {
                            // Read once before the request is built; if it is null, the Remove
                            // handling on the chainId query parameter drops that parameter from
                            // the URL instead of sending an empty value.
                            var chainId = ElveMex.ChainId;

                            // Client used for every source other than "qa"; the QA branch below
                            // replaces it before any request is sent.
                            var client = new FlurlClient(HTTPStrings.JALVIRIO.MOBILE_FIRST_APIM_BASE_URL);
                            if (HTTPStrings.source == "qa")
                            {
                                switch (Device.RuntimePlatform)
                                {
                                    case Device.Android:
                                        // On Android the handler comes from the platform's
                                        // IHTTPClientHandlerCreationService registration, and the
                                        // base URL is then set on the FlurlClient itself.
                                        var httpClient = new HttpClient(DependencyService.Get<IHTTPClientHandlerCreationService>().GetInsecureHandler());
                                        client = new FlurlClient(httpClient);
                                        client.BaseUrl = HTTPStrings.JALVIRIO.MOBILE_FIRST_APIM_BASE_URL;
                                        break;

                                    default:
                                        var httpClientHandler = new HttpClientHandler();
                                        // On other platforms the callback accepts the server
                                        // certificate only when sslPolicyErrors is None, so a name
                                        // mismatch or an untrusted chain rejects the connection
                                        // and the request ends in the general catch with a null
                                        // result.
                                        httpClientHandler.ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) =>
                                        {
                                        var header = sender?.Headers?.Authorization;
                                            return sslPolicyErrors == SslPolicyErrors.None;
                                        };

                                        // Passing false for disposeHandler means disposing this
                                        // HttpClient leaves the handler alive; here the base
                                        // address is set on the HttpClient rather than on the
                                        // FlurlClient.
                                        var client1 = new System.Net.Http.HttpClient(httpClientHandler, false);
                                        client1.BaseAddress = new Uri(HTTPStrings.JALVIRIO.MOBILE_FIRST_APIM_BASE_URL);
                                        client = new FlurlClient(client1);
                                        break;
                                }
                            }
                            // With a chainId of 12 the query becomes ?api-version=2.0&chainId=12,
                            // in the order the parameters are set; the false argument lets Flurl
                            // encode the values. The bearer token is awaited while the request is
                            // built, so if that fetch throws, the general catch returns null.
                            // ConfigureAwait(false) lets the rest of this method continue on a
                            // thread-pool thread.
                            var result = await client.Request("Customer/GetAppVersion")
                                .AllowHttpStatus()
                                .WithHeader(HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN_KEY, HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN)
                                .SetQueryParam("api-version", "2.0", false, Flurl.NullValueHandling.Remove)
                                .WithOAuthBearerToken(await SaveAuthAPIToken.FetchAPIToken())
                                .SetQueryParam("chainId", chainId, false, Flurl.NullValueHandling.Remove)
                                .PostJsonAsync(new { DeviceToken = CustomerInfoHelper.Instance.GetCustomerMemberId() })
                                .ConfigureAwait(continueOnCapturedContext: false);

                            // The body is read and parsed only for success statuses; any other
                            // status skips parsing.
                            if (result.IsSuccessStatusCode)
                            {
                                var responseString = await result.Content.ReadAsStringAsync();
                                var jsonParsedResponseArray = JsonConvert.DeserializeObject<Models.AppSettings.AppVersionsResponse>(responseString);
                                // A body of JSON null deserializes to null, so a success status
                                // can still hand the caller null.
                                return jsonParsedResponseArray;
                            }
                            else
                            {
                                // Non-success statuses are not logged or tracked; they simply
                                // become null.
                                return null;
                            }
                        }
                        else
                        {
                            // Thrown only to be caught by the ServerNotReachableException handler
                            // of this same method, which logs it and returns null, so callers
                            // never see it.
                            throw new ServerNotReachableException(" Server : " + HTTPStrings.JALVIRIO.APIM_BASE_URL + " is not reachable.");
                        }
                    }
                    // Reached only when the internet check above reports no connection.
                    return null;
                }
                catch (InternetNotAvailableException e)
                {
                    // Covers an InternetNotAvailableException raised by any call inside the try;
                    // the false branch of the check above returns null without throwing.
                    System.Console.WriteLine("Internet Not available while getting response from GetAppVersion," + e);
                    Microsoft.AppCenter.Crashes.Crashes.TrackError(e);
                    return null;
                }
                catch (ServerNotReachableException e)
                {
                    System.Console.WriteLine(
                        "Server Not reachable while getting response from GetAppVersion in class AccountSettingsServices , in the method ChangePassword -  with parameters -" +
                        e);
                    Microsoft.AppCenter.Crashes.Crashes.TrackError(e);
                    return null;
                }
                catch (Exception e)
                {
                    // Entries added to the exception's Data dictionary go out with the App Center
                    // error report, so the base server and the device and application identifiers
                    // are attached before tracking.
                    e.Data.Add("BaseServer", HTTPStrings.JALVIRIO.MOBILE_FIRST_APIM_BASE_URL);
                    e.Data.Add("DeviceToken", ApplicationSettings.DeviceToken);
                    e.Data.Add("DeviceId", ApplicationSettings.DeviceID);
                    e.Data.Add("ApplicationID",ApplicationSettings.ApplicationID);
                    Microsoft.AppCenter.Crashes.Crashes.TrackError(e);
                    return null;
                }
                finally
                {
                    // Runs on every exit, including the returns inside the catch blocks, so one
                    // analytics event is counted per call whatever the outcome.
                    Microsoft.AppCenter.Analytics.Analytics.TrackEvent("AccountSettingsServices.GetAppVersion");
                }
            }


            #region get the customer details based on search criteria. 
            /// <summary>
            /// check if the customer is already registered with X5.
            /// this is must do operation before going to next set of registration.
            /// </summary>
            /// <returns>Customer search response.</returns>
            /// <param name="customer"></param>
            /// 
            public async Task<Models.AccountSettings.CustomerSearchResponse> GetCustomerByCriteria(Models.AccountSettings.CustomerSearchRequest customer)
            {
                // Same flow as GetAppVersion, but against LOYALTY_BASE_URL, with the caller's
                // request object as the body and no query parameters; the same null-on-failure
                // contract applies.
                try
                {

                    if (ConnectivityHelper.DoIHaveInternet())
                    {
                        Boolean isAvailableAndPortIsRunning = await ConnectivityHelper.IsServerReachableAndRunning(HTTPStrings.JALVIRIO.APIM_BASE_URL, HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT, HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS);
                        if (isAvailableAndPortIsRunning)
                        {

                            // The QA branch below replaces this client exactly as in
                            // GetAppVersion, only with LOYALTY_BASE_URL as the base.
                            var client = new FlurlClient(HTTPStrings.JALVIRIO.LOYALTY_BASE_URL);
                            if (HTTPStrings.source == "qa")
                            {
                                switch (Device.RuntimePlatform)
                                {
                                    case Device.Android:
                                        var httpClient = new HttpClient(
                                            DependencyService.Get<IHTTPClientHandlerCreationService>()
                                                .GetInsecureHandler());
                                        client = new FlurlClient(httpClient);
                                        client.BaseUrl = HTTPStrings.JALVIRIO.LOYALTY_BASE_URL;
                                        break;

                                    default:
                                        var httpClientHandler = new HttpClientHandler();
                                        httpClientHandler.ServerCertificateCustomValidationCallback =
                                            (sender, cert, chain, sslPolicyErrors) =>
                                            {
                                                var header = sender?.Headers?.Authorization;

                                                return sslPolicyErrors == SslPolicyErrors.None;
                                            };

                                        var client1 = new System.Net.Http.HttpClient(httpClientHandler, false);
                                        client1.BaseAddress = new Uri(HTTPStrings.JALVIRIO.LOYALTY_BASE_URL);
                                        client = new FlurlClient(client1);
                                        break;
                                }
                            }
                            // MemberId on the caller's request is overwritten in place with the
                            // stored customer member id before posting, so the caller's object
                            // changes and any MemberId it set is discarded. A null customer fails
                            // here before any request is sent, and the general catch turns that
                            // into a null result.
                            customer.MemberId = CustomerInfoHelper.Instance.GetCustomerMemberId();
                            var result = await client.Request("Customer/Search")
                                .AllowHttpStatus()
                                .WithHeader(HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN_KEY, HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN)
                                .WithOAuthBearerToken(await SaveAuthAPIToken.FetchAPIToken())
                                .PostJsonAsync(customer)
                                .ConfigureAwait(continueOnCapturedContext: false);

                            if (result.IsSuccessStatusCode)
                            {
                                var responseString = await result.Content.ReadAsStringAsync();
                                // NullValueHandling.Ignore leaves properties at their defaults
                                // where the JSON has explicit nulls, and DateTimeZoneHandling.Utc
                                // converts parsed DateTime values to UTC, so a timestamp carrying
                                // a +02:00 offset comes back two hours earlier with Kind set to
                                // Utc.
                                var jsonSerializerSettings = new JsonSerializerSettings()
                                {
                                    NullValueHandling = NullValueHandling.Ignore,
                                    DateTimeZoneHandling = DateTimeZoneHandling.Utc
                                };
                                var jsonParsedResponseArray =
                                  JsonConvert
                                      .DeserializeObject<Models.AccountSettings.CustomerSearchResponse
                                      >(responseString, jsonSerializerSettings);

                                return jsonParsedResponseArray;
                            }
                            else
                            {
                                return null;
                            }
                        }
                        else
                        {
                            // As in GetAppVersion, this is caught a few lines below and becomes
                            // null.
                            throw new ServerNotReachableException(" Server : " + HTTPStrings.JALVIRIO.APIM_BASE_URL + " is not reachable.");
                        }
                    }

                    return null;
                }
                catch (InternetNotAvailableException e)
                {
                   System.Console.WriteLine("Internet Not available while getting response from GetCustomerByCriteria," +
                        e);
                    Microsoft.AppCenter.Crashes.Crashes.TrackError(e);
                    return null;
                }
                catch (ServerNotReachableException e)
                {
                    System.Console.WriteLine(
                        "Server Not reachable while getting response from GetCustomerByDeviceId in class AccountSettingsServices , in the method ChangePassword -  with parameters -" +
                        e);
                    Microsoft.AppCenter.Crashes.Crashes.TrackError(e);
                    return null;
                }
                catch (Exception e)
                {
                    // BaseServer records APIM_BASE_URL, the probed host, while the request itself
                    // was sent to LOYALTY_BASE_URL.
                    e.Data.Add("BaseServer", HTTPStrings.JALVIRIO.APIM_BASE_URL);
                    e.Data.Add("DeviceToken", ApplicationSettings.DeviceToken);
                    e.Data.Add("DeviceId", ApplicationSettings.DeviceID);
                    e.Data.Add("ApplicationID",ApplicationSettings.ApplicationID);
                    Microsoft.AppCenter.Crashes.Crashes.TrackError(e);
                    return null;
                }
                finally
                {
                    Microsoft.AppCenter.Analytics.Analytics.TrackEvent("AccountSettingsServices.GetCustomerByCriteria");
                }
            }

            #endregion get customer data

            #region get a new card number. 
            /// <summary>
            /// this api we used when even user search is returning null.
            /// then this api comes into action then we create a new cardnumber.
            /// </summary>
            /// <returns>The new card.</returns>
            /// <param name="customer">Customer.</param>
            public async Task<Models.AccountSettings.CustomerSearchResponse> GetCustomerRecord(Models.AccountSettings.CustomerRecordRequest customer)
            {
                // Posts the caller's CustomerRecordRequest to Customer/GetCustomerRecord on
                // LOYALTY_BASE_URL and returns the body parsed as a CustomerSearchResponse, with
                // the same null-on-failure handling as the other two methods.
                try
                {

                    if (ConnectivityHelper.DoIHaveInternet())
                    {
                        Boolean isAvailableAndPortIsRunning = await ConnectivityHelper.IsServerReachableAndRunning(HTTPStrings.JALVIRIO.APIM_BASE_URL, HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT, HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS);
                        if (isAvailableAndPortIsRunning)
                        {

                            // Same client construction as GetCustomerByCriteria, including the QA
                            // handler swap.
                            var client = new FlurlClient(HTTPStrings.JALVIRIO.LOYALTY_BASE_URL);
                            if (HTTPStrings.source == "qa")
                            {
                                switch (Device.RuntimePlatform)
                                {
                                    case Device.Android:
                                        var httpClient = new HttpClient(
                                            DependencyService.Get<IHTTPClientHandlerCreationService>()
                                                .GetInsecureHandler());
                                        client = new FlurlClient(httpClient);
                                        client.BaseUrl = HTTPStrings.JALVIRIO.LOYALTY_BASE_URL;
                                        break;

                                    default:
                                        var httpClientHandler = new HttpClientHandler();
                                        httpClientHandler.ServerCertificateCustomValidationCallback =
                                            (sender, cert, chain, sslPolicyErrors) =>
                                            {
                                                var header = sender?.Headers?.Authorization;

                                                return sslPolicyErrors == SslPolicyErrors.None;
                                            };

                                        var client1 = new System.Net.Http.HttpClient(httpClientHandler, false);
                                        client1.BaseAddress = new Uri(HTTPStrings.JALVIRIO.LOYALTY_BASE_URL);
                                        client = new FlurlClient(client1);
                                        break;
                                }
                            }

                            // This request carries only the APIM access-token header and no bearer
                            // token, so FetchAPIToken is not awaited here and cannot fail this
                            // call. The caller's object is sent as given, with no member id filled
                            // in.
                            var result = await client.Request("Customer/GetCustomerRecord")
                                .AllowHttpStatus()
                                .WithHeader(HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN_KEY, HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN)
                                .PostJsonAsync(customer)
                                .ConfigureAwait(continueOnCapturedContext: false);

                            if (result.IsSuccessStatusCode)
                            {
                                var responseString = await result.Content.ReadAsStringAsync();
                                // Only null handling is set here; DateTime values keep Json.NET's
                                // default time-zone handling rather than the UTC conversion used
                                // in GetCustomerByCriteria, so the same payload can yield DateTime
                                // values of different kinds from the two methods.
                                var jsonSerializerSettings = new JsonSerializerSettings()
                                {
                                    NullValueHandling = NullValueHandling.Ignore,
                                };
                                var jsonParsedResponseArray =
                                  JsonConvert
                                      .DeserializeObject<Models.AccountSettings.CustomerSearchResponse>(responseString,
                                      jsonSerializerSettings);

                                return jsonParsedResponseArray;
                            }
                            else
                            {
                                return null;
                            }
                        }
                        else
                        {
                            throw new ServerNotReachableException(" Server : " + HTTPStrings.JALVIRIO.APIM_BASE_URL + " is not reachable.");
                        }
                    }

                    // Reached only when the internet check reports no connection; no request was
                    // made.
                    return null;
                }
                catch (InternetNotAvailableException e)
                {
                    System.Console.WriteLine("Internet Not available while getting response from GetCustomerRecord," +
                        e);
                    Microsoft.AppCenter.Crashes.Crashes.TrackError(e);
                    return null;
                }
                catch (ServerNotReachableException e)
                {
                    System.Console.WriteLine(
                        "Server Not reachable while getting response from GetCustomerByDeviceId in class AccountSettingsServices , in the method ChangePassword -  with parameters -" +
                        e);
                    Microsoft.AppCenter.Crashes.Crashes.TrackError(e);
                    return null;
                }
                catch (Exception e)
                {
                    e.Data.Add("BaseServer", HTTPStrings.JALVIRIO.APIM_BASE_URL);
                    e.Data.Add("DeviceToken", ApplicationSettings.DeviceToken);
                    e.Data.Add("DeviceId", ApplicationSettings.DeviceID);
                    e.Data.Add("ApplicationID",ApplicationSettings.ApplicationID);
                    Microsoft.AppCenter.Crashes.Crashes.TrackError(e);
                    return null;
                }
                finally
                {
                    // Recorded on every outcome, like the events in the other two methods.
                    Microsoft.AppCenter.Analytics.Analytics.TrackEvent("AccountSettingsServices.GetCustomerRecord");
                }
            }

            #endregion
        }
        #endregion

    }
}
