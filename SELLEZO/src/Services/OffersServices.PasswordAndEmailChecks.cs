/*
 * Calls two account endpoints, one to validate and save a password and one to check an email
 * address, and turns each reply into a model object, or null when it fails. Each method first
 * checks the device's internet state, then probes the server, then builds a Flurl client. In the
 * "qa" source the client is built per platform. Every failure path, including thrown exceptions,
 * ends in a null return after logging and App Center error tracking. A finally block sends an
 * Analytics event on every exit. CurrentPasswordCheck also writes the user alias number into
 * application settings when the reply carries a customer.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Flurl.Http;

namespace SELLEZO.Services
{
    public partial class OffersServices
    {
        public partial class AccountSettingsServices
        {
            /// <summary>
            /// Posts saveCustomerData as JSON to Customer/ValidateSavePassword and returns the
            /// deserialized reply. It returns null when there is no internet, the server is
            /// unreachable, the status is not a success, or any exception is thrown.
            /// </summary>
            public static async Task<SELLEZO.Models.JALVIRIO.GetCustomerResponseV3> CurrentPasswordCheck(System.Collections.Generic.Dictionary<System.String, System.Object> saveCustomerData)
            {
                try
                {
                    // This early return sends no request and throws nothing, but the finally block
                    // still records the Analytics event.
                    if (!SELLEZO.Helpers.ConnectivityHelper.DoIHaveInternet())
                    {
                        return null;
                    }

                    // The probe targets APIM_BASE_URL and the server port constant, while the
                    // request below goes to MOBILE_FIRST_APIM_BASE_URL. A failed probe is thrown
                    // here and caught by this method's own ServerNotReachableException handler,
                    // which turns it into null.
                    bool isServerReachable = await SELLEZO.Helpers.ConnectivityHelper.IsServerReachableAndRunning(SELLEZO.Constants.HTTPStrings.JALVIRIO.APIM_BASE_URL, SELLEZO.Constants.HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT, SELLEZO.Constants.HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS);
                    if (!isServerReachable)
                    {
                        throw new SELLEZO.Exceptions.ServerNotReachableException(" Server : " + SELLEZO.Constants.HTTPStrings.JALVIRIO.APIM_BASE_URL + " is not reachable.");
                    }

                    // This default client serves every source other than "qa"; the block below
                    // replaces it only when source equals "qa".
                    Flurl.Http.FlurlClient client = new Flurl.Http.FlurlClient(SELLEZO.Constants.HTTPStrings.JALVIRIO.MOBILE_FIRST_APIM_BASE_URL);
                    if (SELLEZO.Constants.HTTPStrings.source == "qa")
                    {
                        var platform = Xamarin.Forms.Device.RuntimePlatform;
                        if (platform == Xamarin.Forms.Device.Android)
                        {
                            // The HttpClient here is built from the handler returned by the
                            // registered IHTTPClientHandlerCreationService. Because the client
                            // wraps an HttpClient, the base URL is assigned separately on the next
                            // line.
                            client = new Flurl.Http.FlurlClient(new System.Net.Http.HttpClient((System.Net.Http.HttpMessageHandler)Xamarin.Forms.DependencyService.Get<SELLEZO.Helpers.IHTTPClientHandlerCreationService>(Xamarin.Forms.DependencyFetchTarget.GlobalInstance).GetInsecureHandler()));
                            client.BaseUrl = SELLEZO.Constants.HTTPStrings.JALVIRIO.MOBILE_FIRST_APIM_BASE_URL;
                        }
                        else
                        {
                            // On non-Android platforms the handler's callback accepts a server
                            // certificate only when sslPolicyErrors is None. Passing false means
                            // disposing the HttpClient leaves the handler undisposed.
                            var httpClient = new System.Net.Http.HttpClient(new System.Net.Http.HttpClientHandler
                            {
                                ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) =>
                                {
                                    var h1 = sender?.Headers?.Authorization;
                                    return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
                                }
                            }, false);

                            httpClient.BaseAddress = new System.Uri(SELLEZO.Constants.HTTPStrings.JALVIRIO.MOBILE_FIRST_APIM_BASE_URL);
                            client = new Flurl.Http.FlurlClient(httpClient);
                        }
                    }

                    // AllowHttpStatus() with no arguments lets error statuses come back as
                    // responses instead of Flurl exceptions, so they reach the IsSuccessStatusCode
                    // check below. The APIM key header and the lastUpdateSource=Mobile query
                    // parameter are set on every call.
                    Flurl.Http.IFlurlRequest request = client.Request(new object[] { "Customer/ValidateSavePassword" }).SetQueryParam("lastUpdateSource", "Mobile").AllowHttpStatus().WithHeader(SELLEZO.Constants.HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN_KEY, SELLEZO.Constants.HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN);

                    // The token is awaited after the request is built and is attached as an OAuth
                    // bearer header just before the post.
                    string token = await SELLEZO.Helpers.SaveAuthAPIToken.FetchAPIToken();

                    // ConfigureAwait(false) lets the rest of the method, including the settings
                    // write below, resume off the caller's synchronization context.
                    System.Net.Http.HttpResponseMessage response = await request.WithOAuthBearerToken(token).SetQueryParam("api-version", "1.0").PostJsonAsync(saveCustomerData).ConfigureAwait(false);

                    if (response.IsSuccessStatusCode)
                    {
                        string responseString = await response.Content.ReadAsStringAsync();
                        SELLEZO.Models.JALVIRIO.GetCustomerResponseV3 getcustomerv3Response = Newtonsoft.Json.JsonConvert.DeserializeObject<SELLEZO.Models.JALVIRIO.GetCustomerResponseV3>(responseString);
                        // The alias number is updated only when both the reply and its Customer
                        // are non-null. The reply itself is returned either way, even if its
                        // Customer is null.
                        if (getcustomerv3Response != null && getcustomerv3Response.Customer != null)
                        {
                            Settings.ApplicationSettings.UserAliasNumber = SELLEZO.Helpers.CustomerInfoHelper.Instance.GetUserAliasNumber(getcustomerv3Response.Customer);
                        }
                        return getcustomerv3Response;
                    }

                    // A non-success status gives the same null as a connectivity failure or an
                    // exception, so callers cannot tell these cases apart from the return value.
                    return null;
                }
                catch (SELLEZO.Exceptions.InternetNotAvailableException ex)
                {
                    System.Console.WriteLine("Internet Not available while Changing Customer Password," + ex);
                    Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
                    return null;
                }
                catch (SELLEZO.Exceptions.ServerNotReachableException ex)
                {
                    System.Console.WriteLine("Server Not reachable while Saving CustomerInfo in class AccountSettingsServices , in the method CurrentPasswordCheck - " + ex);
                    Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
                    return null;
                }
                catch (System.Exception ex)
                {
                    // Attaches the base URL and device identifiers from application settings to
                    // the exception before it is reported, so the crash report carries them as
                    // properties.
                    ex.Data.Add("BaseServer", SELLEZO.Constants.HTTPStrings.JALVIRIO.MOBILE_FIRST_APIM_BASE_URL);
                    ex.Data.Add("DeviceToken", Settings.ApplicationSettings.DeviceToken);
                    ex.Data.Add("DeviceId", Settings.ApplicationSettings.DeviceID);
                    ex.Data.Add("ApplicationID", Settings.ApplicationSettings.ApplicationID);
                    Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
                    return null;
                }
                finally
                {
                    // Runs after every return above, including the no-internet early return, so
                    // one event is logged per call.
                    Microsoft.AppCenter.Analytics.Analytics.TrackEvent("AccountSettingsServices.CurrentPasswordCheck");
                }
            }

            /// <summary>
            /// Asks Customer/CheckEmail about the given address and returns the deserialized
            /// EmailResponseV2. It returns null on the same connectivity, status and exception
            /// conditions as CurrentPasswordCheck.
            /// </summary>
            public static async Task<SELLEZO.Models.AccountSettings.EmailResponseV2> CheckEmail(string email)
            {
                try
                {
                    if (!SELLEZO.Helpers.ConnectivityHelper.DoIHaveInternet())
                    {
                        return null;
                    }

                    bool isServerReachable = await SELLEZO.Helpers.ConnectivityHelper.IsServerReachableAndRunning(SELLEZO.Constants.HTTPStrings.JALVIRIO.APIM_BASE_URL, SELLEZO.Constants.HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT, SELLEZO.Constants.HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS);
                    if (!isServerReachable)
                    {
                        throw new SELLEZO.Exceptions.ServerNotReachableException(" Server : " + SELLEZO.Constants.HTTPStrings.JALVIRIO.APIM_BASE_URL + " is not reachable.");
                    }

                    Flurl.Http.FlurlClient client = new Flurl.Http.FlurlClient(SELLEZO.Constants.HTTPStrings.JALVIRIO.MOBILE_FIRST_APIM_BASE_URL);
                    if (SELLEZO.Constants.HTTPStrings.source == "qa")
                    {
                        var platform = Xamarin.Forms.Device.RuntimePlatform;
                        if (platform == Xamarin.Forms.Device.Android)
                        {
                            client = new Flurl.Http.FlurlClient(new System.Net.Http.HttpClient((System.Net.Http.HttpMessageHandler)Xamarin.Forms.DependencyService.Get<SELLEZO.Helpers.IHTTPClientHandlerCreationService>(Xamarin.Forms.DependencyFetchTarget.GlobalInstance).GetInsecureHandler()));
                            client.BaseUrl = SELLEZO.Constants.HTTPStrings.JALVIRIO.MOBILE_FIRST_APIM_BASE_URL;
                        }
                        else
                        {
                            var httpClient = new System.Net.Http.HttpClient(new System.Net.Http.HttpClientHandler
                            {
                                ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) =>
                                {
                                    var h1 = sender?.Headers?.Authorization;
                                    return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
                                }
                            }, false);

                            httpClient.BaseAddress = new System.Uri(SELLEZO.Constants.HTTPStrings.JALVIRIO.MOBILE_FIRST_APIM_BASE_URL);
                            client = new Flurl.Http.FlurlClient(httpClient);
                        }
                    }

                    // Unlike the password call, no bearer token is attached. The email travels in
                    // the query string with api-version 2.0, and the JSON body wraps the current
                    // customer's member id in a MemberIdRequest.
                    System.Net.Http.HttpResponseMessage httpResponse = await client.Request(new object[] { "Customer/CheckEmail" }).AllowHttpStatus().WithHeader(SELLEZO.Constants.HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN_KEY, SELLEZO.Constants.HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN).SetQueryParam("api-version", "2.0").SetQueryParam("emailAddress", email).PostJsonAsync(new MemberIdRequest<string>(SELLEZO.Helpers.CustomerInfoHelper.Instance.GetCustomerMemberId())).ConfigureAwait(false);

                    if (httpResponse.IsSuccessStatusCode)
                    {
                        string responseString = await httpResponse.Content.ReadAsStringAsync();
                        SELLEZO.Models.AccountSettings.EmailResponseV2 emailResponse = Newtonsoft.Json.JsonConvert.DeserializeObject<SELLEZO.Models.AccountSettings.EmailResponseV2>(responseString);
                        // Json.NET can yield null here, for example when the body is the literal
                        // null, so a successful status does not promise a non-null result.
                        return emailResponse;
                    }

                    // Non-success statuses fall through to null, because AllowHttpStatus kept them
                    // from throwing.
                    return null;
                }
                catch (SELLEZO.Exceptions.InternetNotAvailableException ex)
                {
                    System.Console.WriteLine("Internet Not available while Checking Email," + ex);
                    Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
                    return null;
                }
                catch (SELLEZO.Exceptions.ServerNotReachableException ex)
                {
                    System.Console.WriteLine("Server Not reachable while Checking Email in class AccountSettingsServices , in the method SaveCustomerInfo -  with parameters -" + ex);
                    Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
                    return null;
                }
                catch (System.Exception ex)
                {
                    // These are the same diagnostic properties attached in CurrentPasswordCheck,
                    // added before the error is reported to App Center.
                    ex.Data.Add("BaseServer", SELLEZO.Constants.HTTPStrings.JALVIRIO.MOBILE_FIRST_APIM_BASE_URL);
                    ex.Data.Add("DeviceToken", Settings.ApplicationSettings.DeviceToken);
                    ex.Data.Add("DeviceId", Settings.ApplicationSettings.DeviceID);
                    ex.Data.Add("ApplicationID", Settings.ApplicationSettings.ApplicationID);
                    Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
                    return null;
                }
                finally
                {
                    // Fires on every exit path, whether the method returns a result or null.
                    Microsoft.AppCenter.Analytics.Analytics.TrackEvent("AccountSettingsServices.CheckEmail");
                }
            }
        }
    }
}
