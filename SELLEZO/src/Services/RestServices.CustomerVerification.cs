/*
 * Four methods call the remote customer and auth API over HTTP and turn each reply into a model
 * object, or into null. Each one records an analytics event, checks that the device has a
 * connection and that the server answers on its port within the timeout, then sends one request
 * carrying the APIM access-token header. The unreachable-server exception is thrown inside each
 * method's own try, so it never reaches the caller. That exception, and any other thrown error,
 * gets the server and device identifiers added to its Data and is sent to App Center Crashes
 * before the method returns null. The three POST methods can swap the default client for one built
 * on an explicit HttpClient when HTTPStrings.source is "qa". ValidatePasswordTokenResponse also
 * writes the customer's birth date into ApplicationSettings.
 */
using Flurl;
using Flurl.Http;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Newtonsoft.Json;
using NullValueHandling = Newtonsoft.Json.NullValueHandling;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Security;
using System.Threading.Tasks;
using SELLEZO.Constants;
using SELLEZO.Exceptions;
using SELLEZO.Helpers;
using SELLEZO.Models;
using SELLEZO.Models.Rewards;
using SELLEZO.Models.JALVIRIO;
using SELLEZO.Settings;
using Xamarin.Forms;
using static SELLEZO.Constants.HTTPStrings;

namespace SELLEZO.Services 
{
    public partial class RestServices
    {

        #region Get CustomerInformation JALVIRIO All Versions

        /// <summary>
        /// Gets the customer record for the current application code. It returns null when there is
        /// no connection, and also when any step throws; only the thrown cases are reported to
        /// Crashes.
        /// </summary>
        public async Task<GetCustomerResponseV5> GetCustomerV5()
        {
            // The same event name is logged here and again in finally, so one call records this
            // event twice.
            Analytics.TrackEvent("GetCustomerV5");
            try
            {
                if (ConnectivityHelper.DoIHaveInternet())
                {

                    // Throwing here leads straight to the catch below, so an unreachable server
                    // becomes a null result plus a crash report rather than an exception seen by
                    // the caller.
                    if (!await ConnectivityHelper.IsServerReachableAndRunning(HTTPStrings.JALVIRIO.APIM_BASE_URL, HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT, HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS))
                        throw new ServerNotReachableException(" Server : " + HTTPStrings.JALVIRIO.APIM_BASE_URL + " is not reachable.");

                    // The T and Z in the format are escaped literals. Because the value comes from
                    // UtcNow, the trailing Z matches the actual zone of the timestamp.
                    var headers = new Dictionary<string, string>
                    {
                        {HTTPStrings.Global.CLIENT_TIMESTAMP_HEADER_KEY, DateTime.UtcNow.ToString(@"yyyy-MM-dd\THH\:mm\:ss\Z")}
                    };

                    // The URL is built as the customer base URL plus
                    // /Customer/GetCustomer?appCode=ApplicationID. If GetJsonAsync throws, for
                    // example on a body that cannot be read as GetCustomerResponseV5, the catch
                    // returns null.
                    var queryResponse = await HTTPStrings.JALVIRIO.AZURE_CUSTOMER_BASE_URL
                        .AppendPathSegment("Customer")
                        .AppendPathSegment("GetCustomer")
                        .WithHeader(HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN_KEY, HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN)
                        .SetQueryParam("appCode", ApplicationSettings.ApplicationID)
                        .WithHeaders(headers)
                        .AllowHttpStatus(System.Array.Empty<HttpStatusCode>())
                        .GetJsonAsync<GetCustomerResponseV5>();

                    return queryResponse;

                }

                // Reached only when DoIHaveInternet reports no connection; nothing is sent to
                // Crashes for this case.
                return null;
            }
            catch (Exception ex)
            {

                // These four entries give each crash report the target server and the identifiers
                // of the device and the app.
                ex.Data.Add("BaseServer", HTTPStrings.JALVIRIO.APIM_BASE_URL);
                ex.Data.Add("DeviceToken", ApplicationSettings.DeviceToken);
                ex.Data.Add("DeviceId", ApplicationSettings.DeviceID);
                ex.Data.Add("ApplicationID", ApplicationSettings.ApplicationID);

                Crashes.TrackError(ex);
                return null;
            }
            finally
            {
                Analytics.TrackEvent("GetCustomerV5");
            }
        }

        #endregion

        #region Send resetemail service to PE

        /// <summary>
        /// Asks the server to send the customer an email, using the "ResetPasswordAndCode"
        /// template, with reset and send flags set in the query. Returns the parsed reply on a 2xx
        /// status, otherwise null. enrollmentRequest must not be null: reading AuthCode would
        /// throw, and the catch would turn that into null.
        /// </summary>
        public async Task<SendAuthEmailResponse> SendAuthEmailResponse(EnrollmentRequest enrollmentRequest)
        {
            Analytics.TrackEvent("SendResetEmailToUser");
            try
            {
                if (ConnectivityHelper.DoIHaveInternet())
                {
                    var isServerReachable = await ConnectivityHelper.IsServerReachableAndRunning(HTTPStrings.JALVIRIO.APIM_BASE_URL, HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT, HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS);
                    if (!isServerReachable)
                    {
                        throw new ServerNotReachableException(" Server : " + HTTPStrings.JALVIRIO.APIM_BASE_URL + " is not reachable.");
                    }

                    var clientRequestIdHeaderValue = Guid.NewGuid();
                    // The default client, built from the customer base URL, is kept unless source
                    // is "qa".
                    FlurlClient urlClient = new FlurlClient(HTTPStrings.JALVIRIO.AZURE_CUSTOMER_BASE_URL);
                    if (HTTPStrings.source == "qa")
                    {
                        if (Xamarin.Forms.Device.RuntimePlatform == Xamarin.Forms.Device.Android)
                        {

                            // For Android under "qa", the client wraps a fresh HttpClient with a
                            // default handler, and the base URL is set on the Flurl client instead
                            // of on HttpClient.
                            urlClient = new FlurlClient(new HttpClient(new HttpClientHandler()));
                            urlClient.BaseUrl = HTTPStrings.JALVIRIO.AZURE_CUSTOMER_BASE_URL;

                        }
                        else
                        {
                            // For other platforms under "qa", this callback accepts a server
                            // certificate only when SslPolicyErrors is None. Any name, chain or
                            // missing-certificate error makes the connection fail.
                            HttpClientHandler httpHandler = new HttpClientHandler
                            {
                                ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) =>
                                {
                                    var id = sender?.Headers?.Authorization;
                                    return sslPolicyErrors == SslPolicyErrors.None;
                                }

                            };
                            // Passing false means disposing this HttpClient leaves the handler
                            // undisposed. BaseAddress is set here because the Flurl client is
                            // built from the HttpClient, not from a URL.
                            HttpClient httpClient = new HttpClient(httpHandler, false);
                            httpClient.BaseAddress = new Uri(HTTPStrings.JALVIRIO.AZURE_CUSTOMER_BASE_URL);

                            urlClient = new FlurlClient(httpClient);
                        }
                    }

                    // The relative path resolves against the base URL of whichever client was
                    // chosen above.
                    var queryResponse = await urlClient.Request("Customer/SendAuthorizationCodeToCustomer")
                        .WithHeader(HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN_KEY, HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN)
                        .AllowHttpStatus()
                        .SetQueryParam("appCode", ApplicationSettings.ApplicationID)
                        .SetQueryParam("resetPassword", true)
                        .SetQueryParam("sendEmail", true)
                        .SetQueryParam("templateType", "ResetPasswordAndCode")
                        .SetQueryParam("source", "Mobile")
                        .SetQueryParam("AuthCode", enrollmentRequest.AuthCode)
                        .PostJsonAsync(new
                        {
                            enrollmentRequest.EmailAddress
                        })
                        .ConfigureAwait(false);

                    // A non-2xx reply skips parsing and ends in the null return below without a
                    // crash report.
                    if (queryResponse.IsSuccessStatusCode)
                    {
                        var responseString = await queryResponse.Content.ReadAsStringAsync();
                        // Uses Newtonsoft's default settings; the other two POST methods here pass
                        // explicit settings.
                        var validatePasswordTokenResponse = JsonConvert.DeserializeObject<SendAuthEmailResponse>(responseString);

                        return validatePasswordTokenResponse;
                    }

                }


                return null;

            }
            catch (Exception ex)
            {

                ex.Data.Add("BaseServer", HTTPStrings.JALVIRIO.APIM_BASE_URL);
                ex.Data.Add("DeviceToken", ApplicationSettings.DeviceToken);
                ex.Data.Add("DeviceId", ApplicationSettings.DeviceID);
                ex.Data.Add("ApplicationID", ApplicationSettings.ApplicationID);

                Crashes.TrackError(ex);

                return null;
            }
            finally
            {
                Analytics.TrackEvent("SendResetEmailToUser");
            }
        }
        #endregion

        #region Validate password token from email Customer

        /// <summary>
        /// Checks the customer's email and password against the ValidatePasswordToken endpoint on
        /// the mobile-first base URL. On success it also stores the customer's birth date in
        /// ApplicationSettings, and it returns the parsed reply, or null otherwise.
        /// </summary>
        public async Task<ValidatePasswordTokenResponse> ValidatePasswordTokenResponse(string email, string password)
        {
            Analytics.TrackEvent("ValidatePasswordTokenFromEmail");
            try
            {
                if (ConnectivityHelper.DoIHaveInternet())
                {
                    var isServerReachable = await ConnectivityHelper.IsServerReachableAndRunning(HTTPStrings.JALVIRIO.APIM_BASE_URL, HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT, HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS);
                    if (!isServerReachable)
                    {
                        throw new ServerNotReachableException(" Server : " + HTTPStrings.JALVIRIO.APIM_BASE_URL + " is not reachable.");
                    }

                    var clientRequestIdHeaderValue = Guid.NewGuid();
                    FlurlClient urlClient = new FlurlClient(HTTPStrings.JALVIRIO.MOBILE_FIRST_APIM_BASE_URL);
                    // The "qa" client choice follows the same two platform branches as
                    // SendAuthEmailResponse, but against the mobile-first base URL.
                    if (HTTPStrings.source == "qa")
                    {
                        if (Xamarin.Forms.Device.RuntimePlatform == Xamarin.Forms.Device.Android)
                        {
                            urlClient = new FlurlClient(new HttpClient(new HttpClientHandler()));
                            urlClient.BaseUrl = HTTPStrings.JALVIRIO.MOBILE_FIRST_APIM_BASE_URL;
                        }
                        else
                        {
                            HttpClientHandler httpHandler = new HttpClientHandler
                            {
                                ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) =>
                                {
                                    var id = sender?.Headers?.Authorization;
                                    return sslPolicyErrors == SslPolicyErrors.None;
                                }

                            };
                            HttpClient httpClient = new HttpClient(httpHandler, false);
                            httpClient.BaseAddress = new Uri(HTTPStrings.JALVIRIO.MOBILE_FIRST_APIM_BASE_URL);

                            urlClient = new FlurlClient(httpClient);
                        }
                    }

                    // The endpoint version is chosen through the api-version query value "1.0",
                    // not through the path.
                    var queryResponse = await urlClient.Request("Customer/ValidatePasswordToken")
                            .WithHeader(HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN_KEY, HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN)
                            .AllowHttpStatus()
                            .SetQueryParam("api-version", "1.0")
                            .PostJsonAsync(new
                            {
                                email,
                                appCode = 4,
                                password,
                                source = "Mobile",
                                deviceId = ApplicationSettings.UserDeviceID,
                                apiKey = ApplicationSettings.ApplicationID
                            })
                            .ConfigureAwait(false);

                    if (queryResponse.IsSuccessStatusCode)
                    {
                        var responseString = await queryResponse.Content.ReadAsStringAsync();
                        var jsonSettings = new JsonSerializerSettings();
                        // Ignore leaves a property at its default when the JSON holds null. Utc
                        // makes the parsed DateTime values carry the UTC kind.
                        jsonSettings.NullValueHandling = NullValueHandling.Ignore;
                        jsonSettings.DateTimeZoneHandling = Newtonsoft.Json.DateTimeZoneHandling.Utc;
                        var validatePasswordTokenResponse = JsonConvert.DeserializeObject<ValidatePasswordTokenResponse>(responseString, jsonSettings);
                        // This needs Object and Customer to be non-null. If either is missing, the
                        // NullReferenceException is caught and the call returns null even though
                        // the server replied with success. The invariant culture keeps the
                        // slashes, giving two-digit month, two-digit day and four-digit year in
                        // that order.
                        ApplicationSettings.CustomerBirthDate = validatePasswordTokenResponse.Object.Customer.BirthDate.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);
                        return validatePasswordTokenResponse;
                    }

                }


                return null;

            }
            catch (Exception ex)
            {

                // The crash data names APIM_BASE_URL, the host that was probed for reachability.
                ex.Data.Add("BaseServer", HTTPStrings.JALVIRIO.APIM_BASE_URL);
                ex.Data.Add("DeviceToken", ApplicationSettings.DeviceToken);
                ex.Data.Add("DeviceId", ApplicationSettings.DeviceID);
                ex.Data.Add("ApplicationID", ApplicationSettings.ApplicationID);

                Crashes.TrackError(ex);

                return null;
            }
            finally
            {
                Analytics.TrackEvent("ValidatePasswordTokenFromEmail");
            }
        }
        #endregion

        #region Verify Tokens

        /// <summary>
        /// Sends the phone number, customer code and encrypted code to Auth/VerifyCode and returns
        /// the parsed verification reply on a 2xx status. It returns null when offline, on a
        /// non-success status, or when anything throws, including a null aVerifyAuthCodeRequest.
        /// </summary>
        public async Task<VerifyAuthCodeResponse> VerifyTokenCodeResponse(
            VerifyAuthCodeRequest aVerifyAuthCodeRequest)
        {
            Analytics.TrackEvent("ValidateCodeFromPhoneNumber");
            try
            {
                if (ConnectivityHelper.DoIHaveInternet())
                {
                    // Reachability is checked against APIM_BASE_URL even though the request itself
                    // goes to the mobile-first base URL.
                    var isServerReachable = await ConnectivityHelper.IsServerReachableAndRunning(HTTPStrings.JALVIRIO.APIM_BASE_URL, HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT, HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS);
                    if (!isServerReachable)
                    {
                        throw new ServerNotReachableException(
                            " Server : " + HTTPStrings.JALVIRIO.APIM_BASE_URL + " is not reachable.");
                    }

                    FlurlClient urlClient = new FlurlClient(HTTPStrings.JALVIRIO.MOBILE_FIRST_APIM_BASE_URL);
                    if (HTTPStrings.source == "qa")
                    {
                        if (Xamarin.Forms.Device.RuntimePlatform == Xamarin.Forms.Device.Android)
                        {
                            urlClient = new FlurlClient(new HttpClient(new HttpClientHandler()));
                            urlClient.BaseUrl = HTTPStrings.JALVIRIO.MOBILE_FIRST_APIM_BASE_URL;
                        }
                        else
                        {
                            HttpClientHandler httpHandler = new HttpClientHandler
                            {
                                ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) =>
                                {
                                    var id = sender?.Headers?.Authorization;
                                    return sslPolicyErrors == SslPolicyErrors.None;
                                }

                            };
                            HttpClient httpClient = new HttpClient(httpHandler, false);
                            httpClient.BaseAddress = new Uri(HTTPStrings.JALVIRIO.MOBILE_FIRST_APIM_BASE_URL);

                            urlClient = new FlurlClient(httpClient);
                        }
                    }

                    var queryResponse = await urlClient.Request("Auth/VerifyCode")
                            .WithHeader(HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN_KEY, HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN)
                            .AllowHttpStatus()
                            .SetQueryParam("api-version", "1.0")
                            .PostJsonAsync(new
                            {
                                aVerifyAuthCodeRequest.PhoneNumber,
                                aVerifyAuthCodeRequest.CustomerCode,
                                aVerifyAuthCodeRequest.EncryptedCode
                            })
                            .ConfigureAwait(false);

                    if (queryResponse.IsSuccessStatusCode)
                    {
                        var responseString = await queryResponse.Content.ReadAsStringAsync();
                        var jsonSettings = new JsonSerializerSettings();
                        // Only null handling is set here; dates keep Newtonsoft's default zone
                        // handling, unlike ValidatePasswordTokenResponse.
                        jsonSettings.NullValueHandling = NullValueHandling.Ignore;
                        var verifyTokenResponse = JsonConvert.DeserializeObject<VerifyAuthCodeResponse>(responseString, jsonSettings);
                        return verifyTokenResponse;
                    }

                }

                return null;

            }
            catch (Exception ex)
            {

                // Here the crash data names the mobile-first URL, which is the host the request
                // was actually sent to.
                ex.Data.Add("BaseServer", HTTPStrings.JALVIRIO.MOBILE_FIRST_APIM_BASE_URL);
                ex.Data.Add("DeviceToken", ApplicationSettings.DeviceToken);
                ex.Data.Add("DeviceId", ApplicationSettings.DeviceID);
                ex.Data.Add("ApplicationID", ApplicationSettings.ApplicationID);

                Crashes.TrackError(ex);

                return null;
            }
            finally
            {
                // Logged in finally, so this event is recorded whether the call succeeds, returns
                // null or fails.
                Analytics.TrackEvent("ValidateCodeFromPhoneNumber");
            }
        }
        #endregion
    }
}
