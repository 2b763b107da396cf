/*
 * Provides three request methods, plus one wrapper, for the mobile-first customer API. Each
 * request method follows the same steps: it checks for a network, probes the JALVIRIO server with
 * a timeout, builds a Flurl client for the mobile-first base URL, sends the request with the APIM
 * access-token header and an api-version value, and parses a 2xx body with Json.NET. When the
 * source setting is "qa", the client is rebuilt over an explicit HttpClientHandler, and platforms
 * other than Android also get a certificate callback. Every failure path returns null, so callers
 * cannot tell causes apart. The search stores the raw body in shared static state, and the
 * customer save updates the stored alias number.
 */
using System;
using Flurl.Http;
using SELLEZO.Constants;
using SELLEZO.Helpers;
using SELLEZO.Interfaces.JALVIRIO;
using SELLEZO.Models.AccountSettings;
using SELLEZO.Models.JALVIRIO;
using SELLEZO.Exceptions;
using SELLEZO.Services;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Xamarin.Forms;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using NullValueHandling = Newtonsoft.Json.NullValueHandling;
using System.Security.Cryptography.X509Certificates;
using SELLEZO.Settings;
using System.Collections.Generic;

namespace SELLEZO.Services
{
	public partial class OffersServices
	{
        public partial class AccountSettingsServices : IAccountSettings
        {
            /// <summary>
            /// Posts saveCustomerData as the JSON body to Customer/SaveMobileCustomer, with
            /// api-version 2.0 and the two flags as query values, and returns the parsed response
            /// or null.
            /// </summary>
            public async Task<AzureCustomerSaveResponse> SaveMobileCustomerInfo(bool isSavePin,bool isSavePassword, Dictionary<string, object> saveCustomerData)
            {
                // Early returns inside this try still run the finally block, so the analytics
                // event is sent on every call, even when there is no network.
                try
                {
                        // With no network the method returns null at once, with no server probe,
                        // no console line and nothing reported to Crashes.
                        if (ConnectivityHelper.DoIHaveInternet() == false)
                        {
                            return null;
                        }

                        // The probe checks APIM_BASE_URL on the JALVIRIO port, not
                        // MOBILE_FIRST_APIM_BASE_URL, which the request below is sent to.
                        bool serverUp = await ConnectivityHelper.IsServerReachableAndRunning(HTTPStrings.JALVIRIO.APIM_BASE_URL, HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT, HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS);
                        // A failed probe is raised as ServerNotReachableException so that the
                        // matching catch below logs it and reports it before returning null.
                        if (!serverUp)
                        {
                            throw new ServerNotReachableException(" Server : " + HTTPStrings.JALVIRIO.APIM_BASE_URL + " is not reachable.");
                        }

                        // This is the default client for any source other than "qa". A fresh
                        // client is built on each call, and nothing is kept between calls.
                        FlurlClient flurlClient = new FlurlClient(HTTPStrings.JALVIRIO.MOBILE_FIRST_APIM_BASE_URL);

                        // This is an exact, case-sensitive string match, so only "qa" swaps in a
                        // client built over an explicit HttpClientHandler.
                        if (HTTPStrings.source == "qa")
                        {
                            if (Device.RuntimePlatform == Device.Android)
                            {
                                // On Android the handler has no custom callback, so the platform's
                                // default certificate checks apply. BaseUrl is set afterwards
                                // because this constructor takes an HttpClient, not a URL.
                                flurlClient = new FlurlClient(new System.Net.Http.HttpClient(new HttpClientHandler()));
                                flurlClient.BaseUrl = HTTPStrings.JALVIRIO.MOBILE_FIRST_APIM_BASE_URL;



                            }
                            else
                            {

                                // The callback accepts the server certificate only when
                                // sslPolicyErrors is None, so a name mismatch, a chain failure or
                                // a missing certificate rejects the connection.
                                Func<HttpRequestMessage, System.Security.Cryptography.X509Certificates.X509Certificate2, X509Chain, System.Net.Security.SslPolicyErrors, bool> ServerCert = (sender, cert, chain, sslPolicyErrors) =>
                                {
                                    var a = sender?.Headers?.Authorization;
                                    return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
                                };

                                HttpClientHandler httpClientHandler = new HttpClientHandler()
                                {
                                    ServerCertificateCustomValidationCallback = ServerCert,
                                };

                                // Passing false for disposeHandler means that disposing this
                                // HttpClient does not dispose the handler.
                                HttpClient httpClient = new HttpClient(httpClientHandler, false);
                                httpClient.BaseAddress = new Uri(HTTPStrings.JALVIRIO.MOBILE_FIRST_APIM_BASE_URL);

                                flurlClient = new FlurlClient(httpClient);

                            }
                        }
                        // ConfigureAwait(false) lets the rest of the method, including parsing,
                        // continue off the calling context. A non-success status ends in null,
                        // whether it reaches the else branch or surfaces as an exception caught by
                        // the general catch.
                        var x = await flurlClient
                        .Request("Customer/SaveMobileCustomer")
                        .WithHeader(HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN_KEY, HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN)
                        .SetQueryParam("api-version", "2.0")
                        .SetQueryParam("isSavePin", isSavePin)
                        .SetQueryParam("isSavePassword", isSavePassword)
                        .AllowHttpStatus()
                        .PostJsonAsync(saveCustomerData).ConfigureAwait(false);
                          var y =  x;
                        // Only a 2xx response is read, and the body of an error response is
                        // dropped.
                        if (y.IsSuccessStatusCode)
                        {
                             var data = await x.Content.ReadAsStringAsync();
                            // NullValueHandling.Ignore keeps JSON nulls from overwriting property
                            // defaults. DateTimeZoneHandling.Utc converts parsed dates to UTC,
                            // which the search call below does not do.
                            var settings = new JsonSerializerSettings
                            {
                                NullValueHandling = NullValueHandling.Ignore,
                                DateTimeZoneHandling = DateTimeZoneHandling.Utc
                            };
                            // An empty body parses to null, which is returned as it is, so null
                            // here can also mean a success with no content.
                            AzureCustomerSaveResponse obje = JsonConvert.DeserializeObject<AzureCustomerSaveResponse>(data, settings);
                           return obje;

                        }
                        else
                        return null;
                }
                catch (InternetNotAvailableException ex)
                   
                {
                    // The exception is written to the console and reported to Crashes with no
                    // extra properties, and it is not rethrown.
                    System.Console.WriteLine("Internet Not available while Saving MobileCustomerInfo," + ex.ToString());
                    Microsoft.AppCenter.Crashes.Crashes.TrackError(ex, null);
                    return null;
                }
                catch (ServerNotReachableException ex)
                  
                {
                    // The message text is fixed and carries no parameter values, only the
                    // exception's own text.
                    System.Console.WriteLine("Server Not reachable while Saving MobileCustomerInfo in class AccountSettingsServices , in the method SaveMobileCustomerInfo -  with parameters -" + ex.ToString());
                    Microsoft.AppCenter.Crashes.Crashes.TrackError(ex, null);
                    return null;
                }
                catch (Exception ex)
                {                  
                    // Any other failure, such as a JSON or HTTP error, is tagged with the base URL
                    // and the device identifiers so that the Crashes report shows the server and
                    // device involved. It then becomes null.
                    ex.Data.Add("BaseServer", HTTPStrings.JALVIRIO.MOBILE_FIRST_APIM_BASE_URL);
                    ex.Data.Add("DeviceToken", ApplicationSettings.DeviceToken);
                    ex.Data.Add("DeviceId", ApplicationSettings.DeviceID);
                    ex.Data.Add("ApplicationID", ApplicationSettings.ApplicationID);
                    Microsoft.AppCenter.Crashes.Crashes.TrackError(ex, null);
                    return null;
                }
                finally
                {
                    // The event has no properties, so it counts calls but not their outcome.
                    Analytics.TrackEvent("AccountSettingsServices.SaveMobileCustomerInfo", null);
                }

            }

            /// <summary>
            /// Sends a GET to Customer/SearchMobileCustomer, with aMemberIDData as the memberId
            /// value and api-version 2.0, using the same connectivity, probe and client steps as
            /// the mobile save.
            /// </summary>
            public async Task<AzureCustomerSaveResponse> SearchMobileCustomerInfo(string aMemberIDData)
            {
                try
                {
                    if (ConnectivityHelper.DoIHaveInternet() == false)
                    {
                        return null;
                    }

                    bool serverUp = await ConnectivityHelper.IsServerReachableAndRunning(HTTPStrings.JALVIRIO.APIM_BASE_URL, HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT, HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS);
                    if (!serverUp)
                    {
                        throw new ServerNotReachableException(" Server : " + HTTPStrings.JALVIRIO.APIM_BASE_URL + " is not reachable.");
                    }


                    FlurlClient flurlClient = new FlurlClient(HTTPStrings.JALVIRIO.MOBILE_FIRST_APIM_BASE_URL);

                    // This QA client switch is repeated in all three request methods, so a change
                    // to one copy needs the same change in the other two.
                    if (HTTPStrings.source == "qa")
                    {
                        if (Device.RuntimePlatform == Device.Android)
                        {
                            flurlClient = new FlurlClient(new System.Net.Http.HttpClient(new HttpClientHandler()));
                            flurlClient.BaseUrl = HTTPStrings.JALVIRIO.MOBILE_FIRST_APIM_BASE_URL;


                        }
                        else
                        {

                            Func<HttpRequestMessage, System.Security.Cryptography.X509Certificates.X509Certificate2, X509Chain, System.Net.Security.SslPolicyErrors, bool> ServerCert = (sender, cert, chain, sslPolicyErrors) =>
                            {
                                var a = sender?.Headers?.Authorization;
                                return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
                            };

                            HttpClientHandler httpClientHandler = new HttpClientHandler()
                            {
                                ServerCertificateCustomValidationCallback = ServerCert,
                            };

                            HttpClient httpClient = new HttpClient(httpClientHandler, false);
                            httpClient.BaseAddress = new Uri(HTTPStrings.JALVIRIO.MOBILE_FIRST_APIM_BASE_URL);

                            flurlClient = new FlurlClient(httpClient);

                        }
                    }
                    // The GET has no body, and its only parameters are the query values.
                    var x = await flurlClient
                    .Request("Customer/SearchMobileCustomer")
                    .WithHeader(HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN_KEY, HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN)
                    .SetQueryParam("api-version", "2.0")
                    .SetQueryParam("memberId", aMemberIDData)
                    .AllowHttpStatus()
                    .GetAsync().ConfigureAwait(false);
                    var y =  x ;
                    if (y.IsSuccessStatusCode)
                    {
                        var data = await x.Content.ReadAsStringAsync();
                        // The raw text is stored in shared static state before parsing, so it is
                        // kept even if parsing then throws. Because of ConfigureAwait(false), this
                        // write may run off the UI thread.
                        HTTPStrings.SearchMobileCustInfo = data;
                        // Unlike the mobile save, this call leaves dates to Json.NET's default
                        // time-zone handling.
                        var settings = new JsonSerializerSettings
                        {
                            NullValueHandling = NullValueHandling.Ignore,

                        };
                        // The search result is parsed into the same type that
                        // SaveMobileCustomerInfo returns.
                        AzureCustomerSaveResponse obje = JsonConvert.DeserializeObject<AzureCustomerSaveResponse>(data, settings);
                        return obje;

                    }
                    else
                        return null;
                }
                catch (InternetNotAvailableException ex)
                {
                    // The log text differs from the save methods only in naming the search.
                    System.Console.WriteLine("Internet Not available while Searching MobileCustomerInfo," + ex.ToString());
                    Microsoft.AppCenter.Crashes.Crashes.TrackError(ex, null);
                    return null;
                }
                catch (ServerNotReachableException ex)
                {
                    System.Console.WriteLine("Server Not reachable while Searching MobileCustomerInfo in class AccountSettingsServices , in the method SearchMobileCustomerInfo -  with parameters -" + ex.ToString());
                    Microsoft.AppCenter.Crashes.Crashes.TrackError(ex, null);
                    return null;
                }
                catch (Exception ex)
                {
                    // These tags match the other two methods, so Crashes reports from all three
                    // calls can be filtered the same way.
                    ex.Data.Add("BaseServer", HTTPStrings.JALVIRIO.MOBILE_FIRST_APIM_BASE_URL);
                    ex.Data.Add("DeviceToken", ApplicationSettings.DeviceToken);
                    ex.Data.Add("DeviceId", ApplicationSettings.DeviceID);
                    ex.Data.Add("ApplicationID", ApplicationSettings.ApplicationID);
                    Microsoft.AppCenter.Crashes.Crashes.TrackError(ex, null);
                    return null;
                }
                finally
                {
                    // This event fires on every path, including the early null return when there
                    // is no network.
                    Analytics.TrackEvent("AccountSettingsServices.SearchMobileCustomerInfo", null);
                }

            }


            /// <summary>
            /// Enrollment's save: the customer dictionary, password included, goes to
            /// Customer/SaveCustomerInAzure as SaveCustomerInfo sends it.
            /// </summary>
            public Task<GetCustomerResponseV3> SaveCustomerInAzure(Dictionary<string, object> saveCustomerData) =>
                SaveCustomerInfo(false, true, saveCustomerData);

            /// <summary>
            /// Posts saveCustomerData to Customer/SaveCustomerInAzure and returns a
            /// GetCustomerResponseV3 or null. Unlike the other two calls, a successful result also
            /// refreshes the stored alias number.
            /// </summary>
            public async Task<GetCustomerResponseV3> SaveCustomerInfo(bool isSavePin,bool isSavePassword, Dictionary<string, object> saveCustomerData)
            {
                try
                {
                        if (ConnectivityHelper.DoIHaveInternet() == false)
                        {
                            return null;
                        }

                        bool serverUp = await ConnectivityHelper.IsServerReachableAndRunning(HTTPStrings.JALVIRIO.APIM_BASE_URL, HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT, HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS);
                        if (!serverUp)
                        {
                            throw new ServerNotReachableException(" Server : " + HTTPStrings.JALVIRIO.APIM_BASE_URL + " is not reachable.");
                        }

                        // The client setup is the same as in the two methods above, so a probe or
                        // QA failure ends in null in the same way.
                        FlurlClient flurlClient = new FlurlClient(HTTPStrings.JALVIRIO.MOBILE_FIRST_APIM_BASE_URL);

                        if (HTTPStrings.source == "qa")
                        {
                            if (Device.RuntimePlatform == Device.Android)
                            {
                                flurlClient = new FlurlClient(new System.Net.Http.HttpClient(new HttpClientHandler()));
                                flurlClient.BaseUrl = HTTPStrings.JALVIRIO.MOBILE_FIRST_APIM_BASE_URL;

                            }
                            else
                            {

                                Func<HttpRequestMessage, System.Security.Cryptography.X509Certificates.X509Certificate2, X509Chain, System.Net.Security.SslPolicyErrors, bool> ServerCert = (sender, cert, chain, sslPolicyErrors) =>
                                {
                                    var a = sender?.Headers?.Authorization;
                                    return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
                                };

                                HttpClientHandler httpClientHandler = new HttpClientHandler()
                                {
                                    ServerCertificateCustomValidationCallback = ServerCert,
                                };

                                HttpClient httpClient = new HttpClient(httpClientHandler, false);
                                httpClient.BaseAddress = new Uri(HTTPStrings.JALVIRIO.MOBILE_FIRST_APIM_BASE_URL);

                                flurlClient = new FlurlClient(httpClient);

                            }
                        }
                    // This call uses api-version 5.0 on its own endpoint. The two flags go as
                    // query values and the dictionary as the JSON body.
                    var x = await flurlClient
                    .Request("Customer/SaveCustomerInAzure")
                    .WithHeader(HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN_KEY, HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN)
                    .SetQueryParam("api-version", "5.0")
                    .SetQueryParam("isSavePin", isSavePin)
                    .SetQueryParam("isSavePassword", isSavePassword)
                    .AllowHttpStatus()
                    .PostJsonAsync(saveCustomerData).ConfigureAwait(false);
                    var y =  x ;
                    if (y.IsSuccessStatusCode)
                    {
                        var data = await x.Content.ReadAsStringAsync();
                        var settings = new JsonSerializerSettings
                        {
                            NullValueHandling = NullValueHandling.Ignore
                        };
                        // No date handling is set here, so dates parse with Json.NET's defaults.
                        var response = JsonConvert.DeserializeObject<GetCustomerResponseV3>(data, settings);

                        // The alias number is updated only when both the response and its Customer
                        // are present. For example, an empty body parses to null, so the previous
                        // stored alias stays in place and null is returned.
                        if (response != null && response.Customer != null)
                        {
                            // CustomerInfoHelper derives the alias from the returned customer.
                            // This static write may run off the UI thread because of the earlier
                            // ConfigureAwait(false).
                            ApplicationSettings.UserAliasNumber = CustomerInfoHelper.Instance.GetUserAliasNumber(response.Customer);
                        }

                        return response;

                    }
                    else
                        return null;
                }
                catch (InternetNotAvailableException ex)
                {                  
                    // The exception is logged and reported in the same way as in the other two
                    // methods, and the alias number is left untouched.
                    System.Console.WriteLine("Internet Not available while Saving CustomerInfo," + ex.ToString());
                    Microsoft.AppCenter.Crashes.Crashes.TrackError(ex, null);
                    return null;
                }
                catch (ServerNotReachableException ex)
                {
                    System.Console.WriteLine("Server Not reachable while Saving CustomerInfo in class AccountSettingsServices , in the method SaveCustomerInfo -  with parameters -" + ex.ToString());
                    Microsoft.AppCenter.Crashes.Crashes.TrackError(ex, null);
                    return null;
                }
                catch (Exception ex)
                {
                    // A failure here, including one raised while deriving the alias, is tagged and
                    // swallowed, and the caller gets null.
                    ex.Data.Add("BaseServer", HTTPStrings.JALVIRIO.MOBILE_FIRST_APIM_BASE_URL);
                    ex.Data.Add("DeviceToken", ApplicationSettings.DeviceToken);
                    ex.Data.Add("DeviceId", ApplicationSettings.DeviceID);
                    ex.Data.Add("ApplicationID", ApplicationSettings.ApplicationID);
                    Microsoft.AppCenter.Crashes.Crashes.TrackError(ex, null);
                    return null;
                }
                finally
                {
                    // The event name is the only analytics trace of this call, and it is sent
                    // whether the save succeeded or not.
                    Analytics.TrackEvent("AccountSettingsServices.SaveCustomerInfo", null);
                }

            }

        }
    }
}
