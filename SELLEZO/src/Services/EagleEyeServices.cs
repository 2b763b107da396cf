/*
 * Wraps the loyalty coupon, wallet, rewards and recipe HTTP endpoints behind async methods that
 * each return a deserialized model or null. Each call follows the same path: check device
 * connectivity, probe the server port with a timeout, build a FlurlClient for a base URL, send a
 * POST or GET with the APIM access-token header, and deserialize a 2xx body with Newtonsoft.Json.
 * When source equals "qa" on Android or iOS, the default client is replaced by one over a custom
 * HttpClient. Request bodies read member, store and alcohol-eligibility values from
 * CustomerInfoHelper.Instance and the chain id from ElveMex at send time. Caught failures are
 * reported and turned into null, and all but the recipe call log an Analytics event in a finally
 * block.
 */
using Flurl.Http;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SELLEZO.Constants;
using static SELLEZO.Constants.Themes;
using SELLEZO.Exceptions;
using SELLEZO.Helpers;
using SELLEZO.Models.EagleEye;
using SELLEZO.Models.Recipes;
using SELLEZO.Models.Rewards;
using SELLEZO.Settings;
using Xamarin.Forms;
using static SELLEZO.Constants.HTTPStrings;

namespace SELLEZO.Services
{
    /// <summary>
    /// Has no fields, so every method builds its own client and calls don't depend on each other.
    /// Callers must treat null as "nothing available": being offline, an unreachable server, a
    /// non-success status and an exception all come back as null. The return value alone can't tell
    /// these cases apart. The only shared state this class writes is
    /// ApplicationSettings.AllRewardsHash, and only GetAllRewards writes it.
    /// </summary>
    public class EagleEyeServices
    {
        /// <summary>
        /// Fetches one page of offers for a wallet. offset is a page index, not a row count,
        /// because it is multiplied by limit before sending. With the default limit of 100, offset
        /// 0 asks for rows 0 to 99 and offset 1 for rows 100 to 199. memberId and the
        /// alcohol-eligibility flag go into the body here, so the server can tailor the offer list
        /// to the current customer.
        /// </summary>
        public async Task<EEAllOffers> GetAllOffers(string walletID, int offset, int limit = 100)
        {
            // Everything up to the deserialized result is inside this try, so exceptions from the
            // connectivity helpers, from CustomerInfoHelper and from Flurl all end in one of the
            // catches below. None of them reaches the caller.
            try
            {
                // With no connection the method returns null at once and throws nothing, so this
                // case never reaches App Center Crashes. The finally block still records the
                // analytics event.
                if (ConnectivityHelper.DoIHaveInternet())
                {
                    // The reachability probe runs before any HTTP client is built, against the
                    // APIM host on the configured port with the global response timeout. A false
                    // result is turned into ServerNotReachableException so it is logged apart from
                    // other errors.
                    bool bIsServerUp = await ConnectivityHelper.IsServerReachableAndRunning(HTTPStrings.JALVIRIO.APIM_BASE_URL, HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT, HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS);
                    if (bIsServerUp == false)
                    {
                        // This exception is raised only so that the ServerNotReachableException
                        // handler of this same method catches it. That handler writes a console
                        // line, reports to App Center and returns null.
                        throw new ServerNotReachableException(" Server : " + HTTPStrings.JALVIRIO.APIM_BASE_URL + " is not reachable.");
                    }
                    else
                    {
                        // This is the client used outside QA. source is not declared in this
                        // class, so it resolves through the using static imports at the top. The
                        // next two branches replace this client only when source is "qa" and the
                        // platform string is "Android" or "iOS".
                        var client = new FlurlClient(HTTPStrings.JALVIRIO.APIM_BASE_URL);
                        if(source == "qa" && Device.RuntimePlatform == "Android")
                        {
                            // On Android in QA, the HttpClient is built over the handler that the
                            // platform supplies through DependencyService's
                            // IHTTPClientHandlerCreationService. That FlurlClient constructor
                            // takes no URL, so BaseUrl has to be set by hand on the next line.
                            client = new FlurlClient(new System.Net.Http.HttpClient(DependencyService.Get<IHTTPClientHandlerCreationService>().GetInsecureHandler()));
                            client.BaseUrl = HTTPStrings.JALVIRIO.APIM_BASE_URL;
                        }
                        else if (source == "qa" && Device.RuntimePlatform == "iOS")
                        {
                            System.Net.ServicePointManager.ServerCertificateValidationCallback += (sender, cert, chain, sslPolicyErrors) => sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
                            // On iOS in QA, the custom validation callback on the handler returns
                            // true only when sslPolicyErrors is None. A certificate with any
                            // policy error therefore still fails the request.
                            System.Net.Http.HttpClientHandler httpClientHandler = new System.Net.Http.HttpClientHandler()
                            {
                                ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) =>
                                {
                                    if (sender != null && sender.Headers != null)
                                    {
                                        var authorizationSender = sender.Headers.Authorization;
                                    }
                                    else
                                    { }
                                    return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
                                }
                            };
                            // disposeHandler is false, so disposing this HttpClient does not
                            // dispose httpClientHandler. The BaseAddress is set on the HttpClient
                            // itself because FlurlClient is constructed from it without a URL.
                            System.Net.Http.HttpClient httpClient = new System.Net.Http.HttpClient(httpClientHandler, false);
                            httpClient.BaseAddress = new Uri(HTTPStrings.JALVIRIO.APIM_BASE_URL);
                            client = new FlurlClient(httpClient);
                        }
                        // Turns the page index into a row count. For example, offset 3 with limit
                        // 25 gives 75. The product is an int computed with unchecked arithmetic
                        // under default compiler settings, so very large values wrap instead of
                        // throwing.
                        int offsetRows = limit * offset;
                        // The anonymous object is serialized as JSON with its property names as
                        // keys, so the key "offset" carries offsetRows and not the page index.
                        // AllowHttpStatus is set before sending, and ConfigureAwait(false) lets
                        // the code after the await continue off the UI thread. Anything that
                        // follows must therefore not touch UI elements directly.
                        var result = await client.Request(new object[] { "EagleEyeServiceWebAPI/EE/GetAllOffersCache" })
                                .AllowHttpStatus()
                                .WithHeader(HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN_KEY, HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN)
                                .PostJsonAsync(new { walletID, limit, offset = offsetRows, memberId = CustomerInfoHelper.Instance.GetCustomerMemberId(), storeId = CustomerInfoHelper.Instance.GetCustomerStoreId(), chainId = ElveMex.ChainId, isAlcoholPromoEligible = CustomerInfoHelper.Instance.IsAlcoholPromoEligible() })
                                .ConfigureAwait(false);
                        // Only 2xx responses are read. Any other status that Flurl lets through
                        // goes to the else branch and yields null without a crash report.
                        if (result.IsSuccessStatusCode)
                        {
                            var jsonResult = await result.Content.ReadAsStringAsync();
                            // A body of "null" or an empty body deserializes to null and is
                            // returned as such. Malformed JSON throws, and the general catch then
                            // returns null with device context attached.
                            var ret = JsonConvert.DeserializeObject<EEAllOffers>(jsonResult);
                            return ret;
                        }
                        else
                        { return null; }
                    }
                }
                else
                {
                    return null;
                }
            }
            catch (InternetNotAvailableException ex)
            {
                // Logged to the console and reported to App Center Crashes before returning null.
                // No line in this try throws this type itself, so it can only come from a helper
                // called inside the try.
                Console.WriteLine("Internet Not available while fetching coupons EE," + ex.ToString());
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);


                return null;
            }
            catch (ServerNotReachableException ex)
            {
                // Reached when the probe above returns false. The exception message names the APIM
                // base URL, so the console line and the crash report identify which host failed.
                Console.WriteLine("Server Not reachable while fetching coupons EE -  with parameters -" + ex.ToString());
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
                return null;
            }
            catch (Exception ex)
            {
                // For any other exception, the base server, device token, device id and
                // application id are attached to ex.Data before reporting. The App Center entry
                // then carries them as context. Flurl HTTP errors and JSON parse errors end up
                // here.
                ex.Data.Add("BaseServer", HTTPStrings.JALVIRIO.APIM_BASE_URL);
                ex.Data.Add("DeviceToken", ApplicationSettings.DeviceToken);
                ex.Data.Add("DeviceId", ApplicationSettings.DeviceID);
                ex.Data.Add("ApplicationID", ApplicationSettings.ApplicationID);
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);

                return null;
            }
            finally
            {
                // A finally block runs on every exit path, including the early null returns and
                // every catch. Each call records exactly one event under this name.
                Microsoft.AppCenter.Analytics.Analytics.TrackEvent("EagleEyeServices => GetAllOffers");
            }
        }

        /// <summary>
        /// Accepts a recommendation into a wallet and returns the resulting coupon. The body sends
        /// recommendationId and catalogueId together with the member, chain and store ids read at
        /// send time. Any failure returns null, in the same way as GetAllOffers.
        /// </summary>
        public async Task<EEWalletCoupon> LoadRecommendation(string walletID, string recommendationId, string catalogueId)
        {
            try
            {
                // If the device is offline, null is returned without a crash report; the finally
                // still logs the analytics event.
                if (ConnectivityHelper.DoIHaveInternet())
                {
                    // Probes the APIM host before building a client. A false result becomes a
                    // ServerNotReachableException, which this method's own catch handles.
                    bool bIsServerUp = await ConnectivityHelper.IsServerReachableAndRunning(HTTPStrings.JALVIRIO.APIM_BASE_URL, HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT, HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS);
                    if (bIsServerUp == false)
                    {
                        throw new ServerNotReachableException(" Server : " + HTTPStrings.JALVIRIO.APIM_BASE_URL + " is not reachable.");
                    }
                    else
                    {
                        // Default APIM client, replaced only in the QA branches below.
                        var client = new FlurlClient(HTTPStrings.JALVIRIO.APIM_BASE_URL);
                        if(source == "qa" && Device.RuntimePlatform == "Android")
                        {
                            client = new FlurlClient(new System.Net.Http.HttpClient(DependencyService.Get<IHTTPClientHandlerCreationService>().GetInsecureHandler()));
                            client.BaseUrl = HTTPStrings.JALVIRIO.APIM_BASE_URL;
                        }
                        else if (source == "qa" && Device.RuntimePlatform == "iOS")
                        {
                            System.Net.ServicePointManager.ServerCertificateValidationCallback += (sender, cert, chain, sslPolicyErrors) => sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
                            System.Net.Http.HttpClientHandler httpClientHandler = new System.Net.Http.HttpClientHandler()
                            {
                                ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) =>
                                {
                                    if (sender != null && sender.Headers != null)
                                    {
                                        var authorizationSender = sender.Headers.Authorization;
                                    }
                                    else
                                    { }
                                    return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
                                }
                            };
                            System.Net.Http.HttpClient httpClient = new System.Net.Http.HttpClient(httpClientHandler, false);
                            httpClient.BaseAddress = new Uri(HTTPStrings.JALVIRIO.APIM_BASE_URL);
                            client = new FlurlClient(httpClient);
                        }
                        // The pattern "100-299,4xx" stops Flurl from throwing on client errors. A
                        // 4xx lands on the IsSuccessStatusCode check below and returns null
                        // quietly. A 5xx is outside the pattern, so Flurl throws, and the general
                        // catch reports it with device context.
                        var result = await client.Request(new object[] { "EagleEyeServiceWebAPI/EE/AcceptRecommendation" })
                                .AllowHttpStatus("100-299,4xx")
                                .WithHeader(HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN_KEY, HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN)
                                .PostJsonAsync(new { walletID, memberId = CustomerInfoHelper.Instance.GetCustomerMemberId(), chainId = ElveMex.ChainId, storeId = CustomerInfoHelper.Instance.GetCustomerStoreId(), recommendationId, catalogueId })
                                .ConfigureAwait(false);
                        // A 4xx let through by the pattern above fails this check, and the method
                        // returns null without reporting anything.
                        if (result.IsSuccessStatusCode)
                        {
                            var jsonResult = await result.Content.ReadAsStringAsync();
                            // The accepted recommendation is read back as an EEWalletCoupon, the
                            // same model that LoadWallet and the reload and unload calls return.
                            var ret = JsonConvert.DeserializeObject<EEWalletCoupon>(jsonResult);
                            return ret;
                        }
                        else
                        { return null; }
                    }
                }
                else
                {
                    return null;
                }
            }
            catch (InternetNotAvailableException ex)
            {
                // Offline errors raised by the helpers are logged and reported, then turned into
                // null.
                Console.WriteLine("Internet Not available while loading recommended coupon EE," + ex.ToString());
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);


                return null;
            }
            catch (ServerNotReachableException ex)
            {
                Console.WriteLine("Server Not reachable while loading recommended coupon EE -  with parameters -" + ex.ToString());
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
                return null;
            }
            catch (Exception ex)
            {
                // Device and server identifiers are attached to the exception before it goes to
                // App Center.
                ex.Data.Add("BaseServer", HTTPStrings.JALVIRIO.APIM_BASE_URL);
                ex.Data.Add("DeviceToken", ApplicationSettings.DeviceToken);
                ex.Data.Add("DeviceId", ApplicationSettings.DeviceID);
                ex.Data.Add("ApplicationID", ApplicationSettings.ApplicationID);
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
                return null;
            }
            finally
            {
                // Records one analytics event per call, whatever the outcome.
                Microsoft.AppCenter.Analytics.Analytics.TrackEvent("EagleEyeServices => LoadRecommendation");
            }
        }

        /// <summary>
        /// Iniitial Wallet Load - Load Coupon/LoadRecommendation
        /// </summary>
        /// <param name="walletID"></param>
        /// <param name="campaignID"></param>
        /// <param name="qrCode"></param>
        /// <returns></returns>
        public async Task<EEWalletCoupon> LoadWallet(string walletID, string campaignID, string qrCode = null)
        {
            try
            {
                // With no connection the method returns null and sends no crash report.
                if (ConnectivityHelper.DoIHaveInternet())
                {
                    bool bIsServerUp = await ConnectivityHelper.IsServerReachableAndRunning(HTTPStrings.JALVIRIO.APIM_BASE_URL, HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT, HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS);
                    if (bIsServerUp == false)
                    {
                        throw new ServerNotReachableException(" Server : " + HTTPStrings.JALVIRIO.APIM_BASE_URL + " is not reachable.");
                    }
                    else
                    {
                        // Default APIM client; the QA branches below may replace it before the
                        // request is sent.
                        var client = new FlurlClient(HTTPStrings.JALVIRIO.APIM_BASE_URL);
                        if (source == "qa" && Device.RuntimePlatform == "Android")
                        {
                            client = new FlurlClient(new System.Net.Http.HttpClient(DependencyService.Get<IHTTPClientHandlerCreationService>().GetInsecureHandler()));
                            client.BaseUrl = HTTPStrings.JALVIRIO.APIM_BASE_URL;
                        }
                        else if (source == "qa" && Device.RuntimePlatform == "iOS")
                        {
                            System.Net.ServicePointManager.ServerCertificateValidationCallback += (sender, cert, chain, sslPolicyErrors) => sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
                            System.Net.Http.HttpClientHandler httpClientHandler = new System.Net.Http.HttpClientHandler()
                            {
                                ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) =>
                                {
                                    if (sender != null && sender.Headers != null)
                                    {
                                        var authorizationSender = sender.Headers.Authorization;
                                    }
                                    else
                                    { }
                                    return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
                                }
                            };
                            System.Net.Http.HttpClient httpClient = new System.Net.Http.HttpClient(httpClientHandler, false);
                            httpClient.BaseAddress = new Uri(HTTPStrings.JALVIRIO.APIM_BASE_URL);
                            client = new FlurlClient(httpClient);
                        }
                        // Builds the value sent under the key googleAdvertisingId. It starts as an
                        // empty string, so on a platform that is neither iOS nor Android an empty
                        // value is sent. For example, on Android with an id of X, the value
                        // becomes "Mobile-Android,MobileAppleAdvertisingId = X".
                        string googleAdvertisingId = string.Empty;
                        // Device.iOS and Device.Android are the same platform strings that the QA
                        // checks above compare against as literals.
                        if (Device.RuntimePlatform == Device.iOS)
                        {
                            googleAdvertisingId = $"Mobile-IOS,MobileAppleAdvertisingId = {HTTPStrings.googleAdvertisingId}";
                        }
                        else if (Device.RuntimePlatform == Device.Android)
                        {
                            googleAdvertisingId = $"Mobile-Android,MobileAppleAdvertisingId = {HTTPStrings.googleAdvertisingId}";
                        }
                        // Any non-empty qrCode replaces the platform tag with the fixed
                        // HTTPStrings.CouponQRCode value. The qrCode text itself is never sent;
                        // only whether it was supplied matters. Both null and "" keep the platform
                        // tag.
                        if (!string.IsNullOrEmpty(qrCode))
                        {
                            googleAdvertisingId = HTTPStrings.CouponQRCode;
                        }

                        // The anonymous-object keys become the JSON field names, including
                        // campaignID in its mixed case. The 4xx allowance means the server's
                        // rejection of a campaign surfaces as a null result and not as an
                        // exception.
                        var result = await client.Request(new object[] { "EagleEyeServiceWebAPI/EE/LoadWalletAccount" })
                                .AllowHttpStatus("100-299,4xx")
                                .WithHeader(HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN_KEY, HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN)
                                .PostJsonAsync(new { walletID, campaignID, storeId = CustomerInfoHelper.Instance.GetCustomerStoreId(), chainId = ElveMex.ChainId, googleAdvertisingId })
                                .ConfigureAwait(false);
                        // Only a 2xx body is deserialized; anything else returns null.
                        if (result.IsSuccessStatusCode)
                        {
                            var jsonResult = await result.Content.ReadAsStringAsync();
                            var ret = JsonConvert.DeserializeObject<EEWalletCoupon>(jsonResult);
                            return ret;
                        }
                        else
                        { return null; }
                    }
                }
                else
                {
                    return null;
                }
            }
            catch (InternetNotAvailableException ex)
            {
                // Offline errors from the helpers are logged to the console and App Center, then
                // return null.
                Console.WriteLine("Internet Not available while fetching coupons EE," + ex.ToString());
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);


                return null;
            }
            catch (ServerNotReachableException ex)
            {
                Console.WriteLine("Server Not reachable while fetching coupons EE -  with parameters -" + ex.ToString());
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
                return null;
            }
            catch (Exception ex)
            {
                // Other failures get server and device identifiers added to ex.Data before
                // reporting.
                ex.Data.Add("BaseServer", HTTPStrings.JALVIRIO.APIM_BASE_URL);
                ex.Data.Add("DeviceToken", ApplicationSettings.DeviceToken);
                ex.Data.Add("DeviceId", ApplicationSettings.DeviceID);
                ex.Data.Add("ApplicationID", ApplicationSettings.ApplicationID);
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);

                return null;
            }
            finally
            {
                Microsoft.AppCenter.Analytics.Analytics.TrackEvent("EagleEyeServices => LoadWallet");
            }
        }

        /// <summary>
        /// Re-Load REWARD
        /// </summary>
        /// <param name="walletID"></param>
        /// <param name="accountID"></param>
        /// <returns></returns>
        public async Task<EEWalletCoupon> ReLoadWallet(string walletID, string accountID)
        {
            try
            {
                // Offline returns null at once without a crash report.
                if (ConnectivityHelper.DoIHaveInternet())
                {
                    // The server probe must succeed before a client is built; otherwise
                    // ServerNotReachableException is raised and caught below.
                    bool bIsServerUp = await ConnectivityHelper.IsServerReachableAndRunning(HTTPStrings.JALVIRIO.APIM_BASE_URL, HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT, HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS);
                    if (bIsServerUp == false)
                    {
                        throw new ServerNotReachableException(" Server : " + HTTPStrings.JALVIRIO.APIM_BASE_URL + " is not reachable.");
                    }
                    else
                    {
                        // APIM client, replaced only for QA on Android or iOS.
                        var client = new FlurlClient(HTTPStrings.JALVIRIO.APIM_BASE_URL);
                        if (source == "qa" && Device.RuntimePlatform == "Android")
                        {
                            client = new FlurlClient(new System.Net.Http.HttpClient(DependencyService.Get<IHTTPClientHandlerCreationService>().GetInsecureHandler()));
                            client.BaseUrl = HTTPStrings.JALVIRIO.APIM_BASE_URL;
                        }
                        else if (source == "qa" && Device.RuntimePlatform == "iOS")
                        {
                            System.Net.ServicePointManager.ServerCertificateValidationCallback += (sender, cert, chain, sslPolicyErrors) => sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
                            System.Net.Http.HttpClientHandler httpClientHandler = new System.Net.Http.HttpClientHandler()
                            {
                                ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) =>
                                {
                                    if (sender != null && sender.Headers != null)
                                    {
                                        var authorizationSender = sender.Headers.Authorization;
                                    }
                                    else
                                    { }
                                    return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
                                }
                            };
                            System.Net.Http.HttpClient httpClient = new System.Net.Http.HttpClient(httpClientHandler, false);
                            httpClient.BaseAddress = new Uri(HTTPStrings.JALVIRIO.APIM_BASE_URL);
                            client = new FlurlClient(httpClient);
                        }
                        // The body has no memberId, so the account is identified only by walletID
                        // and accountID within the given store and chain.
                        var result = await client.Request(new object[] { "EagleEyeServiceWebAPI/EE/SetWalletAccountStateToLoaded" })
                                .AllowHttpStatus("100-299,4xx")
                                .WithHeader(HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN_KEY, HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN)
                                .PostJsonAsync(new { walletID, accountID, storeId = CustomerInfoHelper.Instance.GetCustomerStoreId(), chainId = ElveMex.ChainId })
                                .ConfigureAwait(false);
                        // Non-2xx responses, including an allowed 4xx, return null.
                        if (result.IsSuccessStatusCode)
                        {
                            var jsonResult = await result.Content.ReadAsStringAsync();
                            // The updated account comes back as an EEWalletCoupon.
                            var ret = JsonConvert.DeserializeObject<EEWalletCoupon>(jsonResult);
                            return ret;
                        }
                        else
                        { return null; }
                    }
                }
                else
                {
                    return null;
                }
            }
            catch (InternetNotAvailableException ex)
            {
                // Offline failures raised inside the try are logged, reported and turned into
                // null.
                Console.WriteLine("Internet Not available while fetching coupons EE," + ex.ToString());
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);


                return null;
            }
            catch (ServerNotReachableException ex)
            {
                Console.WriteLine("Server Not reachable while fetching coupons EE -  with parameters -" + ex.ToString());
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
                return null;
            }
            catch (Exception ex)
            {
                // Server and device identifiers are added as context before the App Center report.
                ex.Data.Add("BaseServer", HTTPStrings.JALVIRIO.APIM_BASE_URL);
                ex.Data.Add("DeviceToken", ApplicationSettings.DeviceToken);
                ex.Data.Add("DeviceId", ApplicationSettings.DeviceID);
                ex.Data.Add("ApplicationID", ApplicationSettings.ApplicationID);
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);

                return null;
            }
            finally
            {
                Microsoft.AppCenter.Analytics.Analytics.TrackEvent("EagleEyeServices => LoadWallet");
            }
        }

        /// <summary>
        /// Un-Load REWARD
        /// </summary>
        /// <param name="walletID"></param>
        /// <param name="accountID"></param>
        /// <returns></returns>
        public async Task<EEWalletCoupon> UnLoadWallet(string walletID, string accountID)
        {
            try
            {
                // When the device is offline, null comes back without a request or a crash report.
                if (ConnectivityHelper.DoIHaveInternet())
                {
                    // Probes the APIM host first; an unreachable host becomes
                    // ServerNotReachableException, handled by this method's catch.
                    bool bIsServerUp = await ConnectivityHelper.IsServerReachableAndRunning(HTTPStrings.JALVIRIO.APIM_BASE_URL, HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT, HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS);
                    if (bIsServerUp == false)
                    {
                        throw new ServerNotReachableException(" Server : " + HTTPStrings.JALVIRIO.APIM_BASE_URL + " is not reachable.");
                    }
                    else
                    {
                        // Default APIM client; the QA branches below may swap it.
                        var client = new FlurlClient(HTTPStrings.JALVIRIO.APIM_BASE_URL);
                        if (source == "qa" && Device.RuntimePlatform == "Android")
                        {
                            client = new FlurlClient(new System.Net.Http.HttpClient(DependencyService.Get<IHTTPClientHandlerCreationService>().GetInsecureHandler()));
                            client.BaseUrl = HTTPStrings.JALVIRIO.APIM_BASE_URL;
                        }
                        else if (source == "qa" && Device.RuntimePlatform == "iOS")
                        {
                            System.Net.ServicePointManager.ServerCertificateValidationCallback += (sender, cert, chain, sslPolicyErrors) => sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
                            System.Net.Http.HttpClientHandler httpClientHandler = new System.Net.Http.HttpClientHandler()
                            {
                                ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) =>
                                {
                                    if (sender != null && sender.Headers != null)
                                    {
                                        var authorizationSender = sender.Headers.Authorization;
                                    }
                                    else
                                    { }
                                    return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
                                }
                            };
                            System.Net.Http.HttpClient httpClient = new System.Net.Http.HttpClient(httpClientHandler, false);
                            httpClient.BaseAddress = new Uri(HTTPStrings.JALVIRIO.APIM_BASE_URL);
                            client = new FlurlClient(httpClient);
                        }
                        // Unlike ReLoadWallet, this call uses AllowHttpStatus without the
                        // "100-299,4xx" pattern. The body shape is otherwise the same.
                        var result = await client.Request(new object[] { "EagleEyeServiceWebAPI/EE/UnLoadWalletAccount" })
                                .AllowHttpStatus()
                                .WithHeader(HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN_KEY, HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN)
                                .PostJsonAsync(new { walletID, accountID, storeId = CustomerInfoHelper.Instance.GetCustomerStoreId(), chainId = ElveMex.ChainId })
                                .ConfigureAwait(false);
                        // Only a 2xx body is read; other statuses yield null.
                        if (result.IsSuccessStatusCode)
                        {
                            var jsonResult = await result.Content.ReadAsStringAsync();
                            var ret = JsonConvert.DeserializeObject<EEWalletCoupon>(jsonResult);
                            return ret;
                        }
                        else
                        { return null; }
                    }
                }
                else
                {
                    return null;
                }
            }
            catch (InternetNotAvailableException ex)
            {
                // Logs and reports offline errors, then returns null.
                Console.WriteLine("Internet Not available while fetching coupons EE," + ex.ToString());
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);


                return null;
            }
            catch (ServerNotReachableException ex)
            {
                Console.WriteLine("Server Not reachable while fetching coupons EE -  with parameters -" + ex.ToString());
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
                return null;
            }
            catch (Exception ex)
            {
                // Attaches server and device identifiers before reporting an unexpected failure.
                ex.Data.Add("BaseServer", HTTPStrings.JALVIRIO.APIM_BASE_URL);
                ex.Data.Add("DeviceToken", ApplicationSettings.DeviceToken);
                ex.Data.Add("DeviceId", ApplicationSettings.DeviceID);
                ex.Data.Add("ApplicationID", ApplicationSettings.ApplicationID);
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);

                return null;
            }
            finally
            {
                // One analytics event per call, recorded in every outcome.
                Microsoft.AppCenter.Analytics.Analytics.TrackEvent("EagleEyeServices => UnLoadWallet");
            }
        }

        /// <summary>
        ///  Load all the account, REWARD coupons in the MY REWARDS / Load More Tab
        /// </summary>
        /// <param name="walletID"></param>
        /// <param name="offset"></param>
        /// <param name="limit"></param>
        /// <returns></returns>
        public async Task<EEAllOffers> GetWalletAccount(string walletID, int offset, int limit = 100)
        {
            try
            {
                // Offline returns null without a report.
                if (ConnectivityHelper.DoIHaveInternet())
                {
                    // Server probe before building a client; failure is raised and caught below.
                    bool bIsServerUp = await ConnectivityHelper.IsServerReachableAndRunning(HTTPStrings.JALVIRIO.APIM_BASE_URL, HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT, HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS);
                    if (bIsServerUp == false)
                    {
                        throw new ServerNotReachableException(" Server : " + HTTPStrings.JALVIRIO.APIM_BASE_URL + " is not reachable.");
                    }
                    else
                    {
                        // APIM client, replaced for QA on Android or iOS.
                        var client = new FlurlClient(HTTPStrings.JALVIRIO.APIM_BASE_URL);
                        if (source == "qa" && Device.RuntimePlatform == "Android")
                        {
                            client = new FlurlClient(new System.Net.Http.HttpClient(DependencyService.Get<IHTTPClientHandlerCreationService>().GetInsecureHandler()));
                            client.BaseUrl = HTTPStrings.JALVIRIO.APIM_BASE_URL;
                        }
                        else if (source == "qa" && Device.RuntimePlatform == "iOS")
                        {
                            System.Net.ServicePointManager.ServerCertificateValidationCallback += (sender, cert, chain, sslPolicyErrors) => sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
                            System.Net.Http.HttpClientHandler httpClientHandler = new System.Net.Http.HttpClientHandler()
                            {
                                ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) =>
                                {
                                    if (sender != null && sender.Headers != null)
                                    {
                                        var authorizationSender = sender.Headers.Authorization;
                                    }
                                    else
                                    { }
                                    return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
                                }
                            };
                            System.Net.Http.HttpClient httpClient = new System.Net.Http.HttpClient(httpClientHandler, false);
                            httpClient.BaseAddress = new Uri(HTTPStrings.JALVIRIO.APIM_BASE_URL);
                            client = new FlurlClient(httpClient);
                        }
                        // Page index to row count. For example, offset 2 with the default limit
                        // 100 sends 200. Large products wrap under unchecked int arithmetic.
                        int offsetRows = offset * limit;
                        // The key "offset" carries offsetRows. CustomerInfoHelper values are read
                        // when the body is built.
                        var result = await client.Request(new object[] { "EagleEyeServiceWebAPI/EE/GetWalletAccountsCache" })
                                .AllowHttpStatus()
                                .WithHeader(HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN_KEY, HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN)
                                .PostJsonAsync(new { walletID, storeId = CustomerInfoHelper.Instance.GetCustomerStoreId(), chainId = ElveMex.ChainId, limit, offset = offsetRows, isAlcoholPromoEligible = CustomerInfoHelper.Instance.IsAlcoholPromoEligible() })
                                .ConfigureAwait(false);
                        // Non-2xx responses return null without deduplication or a report.
                        if (result.IsSuccessStatusCode)
                        {
                            var jsonResult = await result.Content.ReadAsStringAsync();
                            var ret = JsonConvert.DeserializeObject<EEAllOffers>(jsonResult);
                            // Deduplication runs only when the list is non-null and non-empty. A
                            // null or empty coupons list is returned as the server sent it.
                            if (ret.coupons != null && ret.coupons.Count > 0)
                            {
                                // Distinct keeps the first item of each group that
                                // DistinctWalletItemComparer treats as equal, in the original
                                // order. A full page from the server can therefore come back with
                                // fewer than limit coupons. For example, 100 items with 3
                                // duplicates return 97.
                                List<EECoupon> list = ret.coupons.Distinct(new DistinctWalletItemComparer()).ToList();
                                // The filtered list replaces ret.coupons on the same object that
                                // is returned.
                                ret.coupons = list;
                            }
                            return ret;
                        }
                        else
                        { return null; }
                    }
                }
                else
                {
                    return null;
                }
            }
            catch (InternetNotAvailableException ex)
            {
                // Offline errors raised in the try are logged and reported, then null is returned.
                Console.WriteLine("Internet Not available while fetching coupons EE," + ex.ToString());
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);


                return null;
            }
            catch (ServerNotReachableException ex)
            {
                Console.WriteLine("Server Not reachable while fetching coupons EE -  with parameters -" + ex.ToString());
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
                return null;
            }
            catch (Exception ex)
            {
                // Unexpected failures carry server and device identifiers to App Center.
                ex.Data.Add("BaseServer", HTTPStrings.JALVIRIO.APIM_BASE_URL);
                ex.Data.Add("DeviceToken", ApplicationSettings.DeviceToken);
                ex.Data.Add("DeviceId", ApplicationSettings.DeviceID);
                ex.Data.Add("ApplicationID", ApplicationSettings.ApplicationID);
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);

                return null;
            }
            finally
            {
                // Records the analytics event on every exit path.
                Microsoft.AppCenter.Analytics.Analytics.TrackEvent("EagleEyeServices => GetWalletAccount");
            }
        }

        /// <summary>
        /// Load Single EECoupon for E-COUPON sharing
        /// </summary>
        /// <param name="campaignId"></param>
        /// <returns></returns>
        public async Task<EECoupon> GetOfferById(string campaignId)
        {
            try
            {
                // Offline returns null at once.
                if (ConnectivityHelper.DoIHaveInternet())
                {
                    // Probes the APIM host; an unreachable host becomes
                    // ServerNotReachableException, handled below.
                    bool bIsServerUp = await ConnectivityHelper.IsServerReachableAndRunning(HTTPStrings.JALVIRIO.APIM_BASE_URL, HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT, HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS);
                    if (bIsServerUp == false)
                    {
                        throw new ServerNotReachableException(" Server : " + HTTPStrings.JALVIRIO.APIM_BASE_URL + " is not reachable.");
                    }
                    else
                    {
                        // APIM client, swapped only in the QA branches.
                        var client = new FlurlClient(HTTPStrings.JALVIRIO.APIM_BASE_URL);
                        if (source == "qa" && Device.RuntimePlatform == "Android")
                        {
                            client = new FlurlClient(new System.Net.Http.HttpClient(DependencyService.Get<IHTTPClientHandlerCreationService>().GetInsecureHandler()));
                            client.BaseUrl = HTTPStrings.JALVIRIO.APIM_BASE_URL;
                        }
                        else if (source == "qa" && Device.RuntimePlatform == "iOS")
                        {
                            System.Net.ServicePointManager.ServerCertificateValidationCallback += (sender, cert, chain, sslPolicyErrors) => sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
                            System.Net.Http.HttpClientHandler httpClientHandler = new System.Net.Http.HttpClientHandler()
                            {
                                ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) =>
                                {
                                    if (sender != null && sender.Headers != null)
                                    {
                                        var authorizationSender = sender.Headers.Authorization;
                                    }
                                    else
                                    { }
                                    return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
                                }
                            };
                            System.Net.Http.HttpClient httpClient = new System.Net.Http.HttpClient(httpClientHandler, false);
                            httpClient.BaseAddress = new Uri(HTTPStrings.JALVIRIO.APIM_BASE_URL);
                            client = new FlurlClient(httpClient);
                        }
                        // A GET with campaignId as a query parameter and the access-token header,
                        // and no request body.
                        var result = await client.Request(new object[] { "EagleEyeServiceWebAPI/EE/GetCampaignIdCache" })
                                .AllowHttpStatus()
                                .WithHeader(HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN_KEY, HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN)
                                .SetQueryParam("campaignId", campaignId)
                                .GetAsync()
                                .ConfigureAwait(false);
                        // Only a 2xx body is deserialized into EECoupon; other statuses return
                        // null.
                        if (result.IsSuccessStatusCode)
                        {
                            var jsonResult = await result.Content.ReadAsStringAsync();
                            var ret = JsonConvert.DeserializeObject<EECoupon>(jsonResult);
                            return ret;
                        }
                        else
                        { return null; }
                    }
                }
                else
                {
                    return null;
                }
            }
            catch (InternetNotAvailableException ex)
            {
                // Logs and reports offline errors, returning null.
                Console.WriteLine("Internet Not available while fetching coupons EE," + ex.ToString());
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);


                return null;
            }
            catch (ServerNotReachableException ex)
            {
                Console.WriteLine("Server Not reachable while fetching coupons EE -  with parameters -" + ex.ToString());
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
                return null;
            }
            catch (Exception ex)
            {
                // Server and device context are added before reporting.
                ex.Data.Add("BaseServer", HTTPStrings.JALVIRIO.APIM_BASE_URL);
                ex.Data.Add("DeviceToken", ApplicationSettings.DeviceToken);
                ex.Data.Add("DeviceId", ApplicationSettings.DeviceID);
                ex.Data.Add("ApplicationID", ApplicationSettings.ApplicationID);
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);

                return null;
            }
            finally
            {
                // One analytics event per call.
                Microsoft.AppCenter.Analytics.Analytics.TrackEvent("EagleEyeServices => GetOfferById");
            }
        }


        /// <summary>
        /// Method to get Enrollment Offer
        /// </summary>
        /// <returns></returns>
        public async Task<string> GetEnrollmentOffer()
        {
            try
            {
                // Offline returns null without a report.
                if (ConnectivityHelper.DoIHaveInternet())
                {
                    bool bIsServerUp = await ConnectivityHelper.IsServerReachableAndRunning(HTTPStrings.JALVIRIO.APIM_BASE_URL, HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT, HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS);
                    if (bIsServerUp == false)
                    {
                        throw new ServerNotReachableException(" Server : " + HTTPStrings.JALVIRIO.APIM_BASE_URL + " is not reachable.");
                    }
                    else
                    {
                        // This client targets AZURE_CUSTOMER_BASE_URL, not the APIM base used by
                        // the wallet calls. The QA branches below build their clients against the
                        // same URL.
                        var client = new FlurlClient(HTTPStrings.JALVIRIO.AZURE_CUSTOMER_BASE_URL);
                        if (source == "qa" && Device.RuntimePlatform == "Android")
                        {
                            client = new FlurlClient(new System.Net.Http.HttpClient(DependencyService.Get<IHTTPClientHandlerCreationService>().GetInsecureHandler()));
                            client.BaseUrl = HTTPStrings.JALVIRIO.AZURE_CUSTOMER_BASE_URL;
                        }
                        else if (source == "qa" && Device.RuntimePlatform == "iOS")
                        {
                            System.Net.ServicePointManager.ServerCertificateValidationCallback += (sender, cert, chain, sslPolicyErrors) => sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
                            System.Net.Http.HttpClientHandler httpClientHandler = new System.Net.Http.HttpClientHandler()
                            {
                                ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) =>
                                {
                                    if (sender != null && sender.Headers != null)
                                    {
                                        var authorizationSender = sender.Headers.Authorization;
                                    }
                                    else
                                    { }
                                    return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
                                }
                            };
                            System.Net.Http.HttpClient httpClient = new System.Net.Http.HttpClient(httpClientHandler, false);
                            httpClient.BaseAddress = new Uri(HTTPStrings.JALVIRIO.AZURE_CUSTOMER_BASE_URL);
                            client = new FlurlClient(httpClient);
                        }
                        // The header is added before AllowHttpStatus here, unlike the other
                        // methods; in a fluent chain both settings apply either way.
                        var result = await client.Request(new object[] { "Utility/GetEnrollmentOfferEE" })
                                .WithHeader(HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN_KEY, HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN)
                                .AllowHttpStatus()
                                .SetQueryParam("chainId", ElveMex.ChainId)
                                .GetAsync()
                                .ConfigureAwait(false);
                        // Only a 2xx response is parsed.
                        if (result.IsSuccessStatusCode)
                        {
                            var jsonResult = await result.Content.ReadAsStringAsync();
                            // Expects the body to be a JSON string literal, with quotes.
                            // Newtonsoft removes them, so a body of "ABC" in quotes yields ABC. An
                            // object or array body can't be read as a string and throws, and the
                            // general catch then returns null.
                            var ret = JsonConvert.DeserializeObject<string>(jsonResult); //parsing a string.
                            return ret;
                        }
                        else
                        { return null; }
                    }
                }
                else
                {
                    return null;
                }
            }
            catch (InternetNotAvailableException ex)
            {
                // Offline errors are logged with their own message and reported, then null is
                // returned.
                Console.WriteLine("Internet Not available while fetching new coupon EE," + ex.ToString());
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);


                return null;
            }
            catch (ServerNotReachableException ex)
            {
                Console.WriteLine("Server Not reachable while fetching coupon EE -  with parameters -" + ex.ToString());
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
                return null;
            }
            catch (Exception ex)
            {
                // Context is added and the error reported, and the method returns null.
                ex.Data.Add("BaseServer", HTTPStrings.JALVIRIO.APIM_BASE_URL);
                ex.Data.Add("DeviceToken", ApplicationSettings.DeviceToken);
                ex.Data.Add("DeviceId", ApplicationSettings.DeviceID);
                ex.Data.Add("ApplicationID", ApplicationSettings.ApplicationID);
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);

                return null;
            }
            finally
            {
                // Records one analytics event per call.
                Microsoft.AppCenter.Analytics.Analytics.TrackEvent("EagleEyeServices => GetEnrollmentOffer");
            }
        }

        /// <summary>
        /// Get all rewards
        /// </summary>
        /// <param name="walletID"></param>
        /// <param name="offset"></param>
        /// <param name="limit"></param>
        /// <returns></returns>
        public async Task<EEAllOffers> GetAllRewards(string walletID, int offset = 0, int limit = 100)
        {
            try
            {
                // Offline returns null and leaves the stored hash unchanged.
                if (ConnectivityHelper.DoIHaveInternet())
                {
                    // Probes the APIM host before any client is built.
                    bool bIsServerUp = await ConnectivityHelper.IsServerReachableAndRunning(HTTPStrings.JALVIRIO.APIM_BASE_URL, HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT, HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS);
                    if (bIsServerUp == false)
                    {
                        throw new ServerNotReachableException(" Server : " + HTTPStrings.JALVIRIO.APIM_BASE_URL + " is not reachable.");
                    }
                    else
                    {
                        // APIM client, swapped for QA on Android or iOS.
                        var client = new FlurlClient(HTTPStrings.JALVIRIO.APIM_BASE_URL);
                        if (source == "qa" && Device.RuntimePlatform == "Android")
                        {
                            client = new FlurlClient(new System.Net.Http.HttpClient(DependencyService.Get<IHTTPClientHandlerCreationService>().GetInsecureHandler()));
                            client.BaseUrl = HTTPStrings.JALVIRIO.APIM_BASE_URL;
                        }
                        else if (source == "qa" && Device.RuntimePlatform == "iOS")
                        {
                            System.Net.ServicePointManager.ServerCertificateValidationCallback += (sender, cert, chain, sslPolicyErrors) => sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
                            System.Net.Http.HttpClientHandler httpClientHandler = new System.Net.Http.HttpClientHandler()
                            {
                                ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) =>
                                {
                                    if (sender != null && sender.Headers != null)
                                    {
                                        var authorizationSender = sender.Headers.Authorization;
                                    }
                                    else
                                    { }
                                    return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
                                }
                            };
                            System.Net.Http.HttpClient httpClient = new System.Net.Http.HttpClient(httpClientHandler, false);
                            httpClient.BaseAddress = new Uri(HTTPStrings.JALVIRIO.APIM_BASE_URL);
                            client = new FlurlClient(httpClient);
                        }
                        // Page index times limit gives the row count. For example, offset 1 with
                        // limit 100 sends 100.
                        int offsetRows = limit * offset;
                        // The body sends both memberId and storeId with the chain id, but no
                        // alcohol-eligibility flag.
                        var result = await client.Request(new object[] { "EagleEyeServiceWebAPI/EE/GetAllMBOCache" })
                                .AllowHttpStatus()
                                .WithHeader(HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN_KEY, HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN)
                                .PostJsonAsync(new { walletID, limit, offset = offsetRows, storeId = CustomerInfoHelper.Instance.GetCustomerStoreId(), memberId = CustomerInfoHelper.Instance.GetCustomerMemberId(), chainId = ElveMex.ChainId })
                                .ConfigureAwait(false);
                        // A non-2xx status returns null and leaves AllRewardsHash as it was.
                        if (result.IsSuccessStatusCode)
                        {
                            var jsonResult = await result.Content.ReadAsStringAsync();

                            // Deserialization comes first, so malformed JSON throws before the
                            // hash is written and the previous hash survives.
                            var ret = JsonConvert.DeserializeObject<EEAllOffers>(jsonResult);
                            // Stores string.GetHashCode of the exact body text, not of the parsed
                            // object. Identical bodies give identical values within a process,
                            // while any change in the text gives a different value in almost all
                            // cases.
                            Settings.ApplicationSettings.AllRewardsHash = jsonResult.GetHashCode().ToString();

                            return ret;
                        }
                        else
                        { return null; }
                    }
                }
                else
                {
                    return null;
                }
            }
            catch (InternetNotAvailableException ex)
            {
                // Offline errors raised in the try are logged and reported; the hash is not
                // touched.
                Console.WriteLine("Internet Not available while fetching coupons EE," + ex.ToString());
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);


                return null;
            }
            catch (ServerNotReachableException ex)
            {
                Console.WriteLine("Server Not reachable while fetching coupons EE -  with parameters -" + ex.ToString());
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
                return null;
            }
            catch (Exception ex)
            {
                // Server and device context are attached before reporting.
                ex.Data.Add("BaseServer", HTTPStrings.JALVIRIO.APIM_BASE_URL);
                ex.Data.Add("DeviceToken", ApplicationSettings.DeviceToken);
                ex.Data.Add("DeviceId", ApplicationSettings.DeviceID);
                ex.Data.Add("ApplicationID", ApplicationSettings.ApplicationID);
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);

                return null;
            }
            finally
            {
                // One analytics event per call.
                Microsoft.AppCenter.Analytics.Analytics.TrackEvent("EagleEyeServices => GetAllRewards");
            }
        }

        /// <summary>
        /// Get Wallet Points
        /// </summary>
        /// <param name="walletID"></param>
        /// <returns></returns>
        public async Task<EEWalletPoints> GetWalletAccountPoints(string walletID)
        {
            try
            {
                // Offline returns null without a report.
                if (ConnectivityHelper.DoIHaveInternet())
                {
                    // Probes the APIM host; failure is raised and caught below.
                    bool bIsServerUp = await ConnectivityHelper.IsServerReachableAndRunning(HTTPStrings.JALVIRIO.APIM_BASE_URL, HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT, HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS);
                    if (bIsServerUp == false)
                    {
                        throw new ServerNotReachableException(" Server : " + HTTPStrings.JALVIRIO.APIM_BASE_URL + " is not reachable.");
                    }
                    else
                    {
                        // APIM client, swapped only in the QA branches.
                        var client = new FlurlClient(HTTPStrings.JALVIRIO.APIM_BASE_URL);
                        if (source == "qa" && Device.RuntimePlatform == "Android")
                        {
                            client = new FlurlClient(new System.Net.Http.HttpClient(DependencyService.Get<IHTTPClientHandlerCreationService>().GetInsecureHandler()));
                            client.BaseUrl = HTTPStrings.JALVIRIO.APIM_BASE_URL;
                        }
                        else if (source == "qa" && Device.RuntimePlatform == "iOS")
                        {
                            System.Net.ServicePointManager.ServerCertificateValidationCallback += (sender, cert, chain, sslPolicyErrors) => sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
                            System.Net.Http.HttpClientHandler httpClientHandler = new System.Net.Http.HttpClientHandler()
                            {
                                ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) =>
                                {
                                    if (sender != null && sender.Headers != null)
                                    {
                                        var authorizationSender = sender.Headers.Authorization;
                                    }
                                    else
                                    { }
                                    return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
                                }
                            };
                            System.Net.Http.HttpClient httpClient = new System.Net.Http.HttpClient(httpClientHandler, false);
                            httpClient.BaseAddress = new Uri(HTTPStrings.JALVIRIO.APIM_BASE_URL);
                            client = new FlurlClient(httpClient);
                        }
                        // The body has a single key, walletID.
                        var result = await client.Request(new object[] { "EagleEyeServiceWebAPI/EE/GetWalletAccountPoints" })
                                .AllowHttpStatus()
                                .WithHeader(HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN_KEY, HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN)
                                .PostJsonAsync(new { walletID })
                                .ConfigureAwait(false);
                        // Only a 2xx body is read.
                        if (result.IsSuccessStatusCode)
                        {
                            var jsonResult = await result.Content.ReadAsStringAsync();
                            var ret = JsonConvert.DeserializeObject<EEWalletPoints>(jsonResult);
                            return ret;
                        }
                        else
                        { return null; }
                    }
                }
                else
                {
                    return null;
                }
            }
            catch (InternetNotAvailableException ex)
            {
                // Offline errors are logged under the account-points message and reported.
                Console.WriteLine("Internet Not available while fetching Account Points," + ex.ToString());
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);


                return null;
            }
            catch (ServerNotReachableException ex)
            {
                Console.WriteLine("Server Not reachable while fetching Account Points -  with parameters -" + ex.ToString());
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
                return null;
            }
            catch (Exception ex)
            {
                // Context is attached and reported, and null is returned.
                ex.Data.Add("BaseServer", HTTPStrings.JALVIRIO.APIM_BASE_URL);
                ex.Data.Add("DeviceToken", ApplicationSettings.DeviceToken);
                ex.Data.Add("DeviceId", ApplicationSettings.DeviceID);
                ex.Data.Add("ApplicationID", ApplicationSettings.ApplicationID);
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);

                return null;
            }
            finally
            {
                // One analytics event per call.
                Microsoft.AppCenter.Analytics.Analytics.TrackEvent("EagleEyeServices => GetWalletAccountPoints");
            }
        }

        /// <summary>
        /// Get Wallet Transaction History
        /// </summary>
        /// <param name="walletID"></param>
        /// <param name="limit"></param>
        /// <param name="offset"></param>
        /// <returns></returns>
        public async Task<EEWalletTransactions> GetWalletTransactions(string walletID, int limit = 20, int offset = 0)
        {
            try
            {
                // Offline returns null at once.
                if (ConnectivityHelper.DoIHaveInternet())
                {
                    // Probes the APIM host before any client is built.
                    bool bIsServerUp = await ConnectivityHelper.IsServerReachableAndRunning(HTTPStrings.JALVIRIO.APIM_BASE_URL, HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT, HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS);
                    if (bIsServerUp == false)
                    {
                        throw new ServerNotReachableException(" Server : " + HTTPStrings.JALVIRIO.APIM_BASE_URL + " is not reachable.");
                    }
                    else
                    {
                        // APIM client, swapped for QA on Android or iOS.
                        var client = new FlurlClient(HTTPStrings.JALVIRIO.APIM_BASE_URL);
                        if (source == "qa" && Device.RuntimePlatform == "Android")
                        {
                            client = new FlurlClient(new System.Net.Http.HttpClient(DependencyService.Get<IHTTPClientHandlerCreationService>().GetInsecureHandler()));
                            client.BaseUrl = HTTPStrings.JALVIRIO.APIM_BASE_URL;
                        }
                        else if (source == "qa" && Device.RuntimePlatform == "iOS")
                        {
                            System.Net.ServicePointManager.ServerCertificateValidationCallback += (sender, cert, chain, sslPolicyErrors) => sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
                            System.Net.Http.HttpClientHandler httpClientHandler = new System.Net.Http.HttpClientHandler()
                            {
                                ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) =>
                                {
                                    if (sender != null && sender.Headers != null)
                                    {
                                        var authorizationSender = sender.Headers.Authorization;
                                    }
                                    else
                                    { }
                                    return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
                                }
                            };
                            System.Net.Http.HttpClient httpClient = new System.Net.Http.HttpClient(httpClientHandler, false);
                            httpClient.BaseAddress = new Uri(HTTPStrings.JALVIRIO.APIM_BASE_URL);
                            client = new FlurlClient(httpClient);
                        }
                        // The body carries walletID, limit and the raw offset.
                        var result = await client.Request(new object[] { "EagleEyeServiceWebAPI/EE/GetWalletTransactions" })
                                .AllowHttpStatus()
                                .WithHeader(HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN_KEY, HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN)
                                .PostJsonAsync(new { walletID, limit, offset })
                                .ConfigureAwait(false);
                        // Non-2xx statuses return null.
                        if (result.IsSuccessStatusCode)
                        {
                            var jsonResult = await result.Content.ReadAsStringAsync();
                            var ret = JsonConvert.DeserializeObject<EEWalletTransactions>(jsonResult);
                            return ret;
                        }
                        else
                        { return null; }
                    }
                }
                else
                {
                    return null;
                }
            }
            catch (InternetNotAvailableException ex)
            {
                // Offline errors are logged under the transactions message and reported.
                Console.WriteLine("Internet Not available while fetching Account Transactions," + ex.ToString());
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);


                return null;
            }
            catch (ServerNotReachableException ex)
            {
                Console.WriteLine("Server Not reachable while fetching Account Transactions -  with parameters -" + ex.ToString());
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
                return null;
            }
            catch (Exception ex)
            {
                // Server and device context are added before the report.
                ex.Data.Add("BaseServer", HTTPStrings.JALVIRIO.APIM_BASE_URL);
                ex.Data.Add("DeviceToken", ApplicationSettings.DeviceToken);
                ex.Data.Add("DeviceId", ApplicationSettings.DeviceID);
                ex.Data.Add("ApplicationID", ApplicationSettings.ApplicationID);
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);

                return null;
            }
            finally
            {
                // One analytics event per call.
                Microsoft.AppCenter.Analytics.Analytics.TrackEvent("EagleEyeServices => GetWalletTransactions");
            }
        }

        /// <summary>
        /// Set Sale COngrat Screen Data
        /// </summary>
        /// <param name="campaignID"></param>
        /// <param name="mboLastUpdatedDate"></param>
        /// <param name="createdDate"></param>
        /// <returns></returns>
        public async Task<EEMobileResponse> SetRewardsCongratsData(string campaignID, DateTime mboLastUpdatedDate, DateTime createdDate)
        {
            // The same event name is tracked here and again in the finally block, so each call
            // records it twice: once on entry and once on exit.
            Microsoft.AppCenter.Analytics.Analytics.TrackEvent("SetRewardsCongratsData");
            try
            {
                // Offline returns null; the finally still records the second event.
                if (ConnectivityHelper.DoIHaveInternet())
                {
                    // The probe targets the APIM base URL and port even though the request goes to
                    // the mobile-first host.
                    bool bIsServerUp = await ConnectivityHelper.IsServerReachableAndRunning(HTTPStrings.JALVIRIO.APIM_BASE_URL, HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT, HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS);
                    if (bIsServerUp == false)
                    {
                        throw new ServerNotReachableException(" Server : " + HTTPStrings.JALVIRIO.APIM_BASE_URL + " is not reachable.");
                    }
                    else
                    {
                        // The client is built for MOBILE_FIRST_APIM_BASE_URL, and the QA branches
                        // below use that URL as well.
                        var client = new FlurlClient(HTTPStrings.JALVIRIO.MOBILE_FIRST_APIM_BASE_URL);
                        if (source == "qa" && Device.RuntimePlatform == "Android")
                        {
                            client = new FlurlClient(new System.Net.Http.HttpClient(DependencyService.Get<IHTTPClientHandlerCreationService>().GetInsecureHandler()));
                            client.BaseUrl = HTTPStrings.JALVIRIO.MOBILE_FIRST_APIM_BASE_URL;
                        }
                        else if (source == "qa" && Device.RuntimePlatform == "iOS")
                        {
                            System.Net.ServicePointManager.ServerCertificateValidationCallback += (sender, cert, chain, sslPolicyErrors) => sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
                            System.Net.Http.HttpClientHandler httpClientHandler = new System.Net.Http.HttpClientHandler()
                            {
                                ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) =>
                                {
                                    if (sender != null && sender.Headers != null)
                                    {
                                        var authorizationSender = sender.Headers.Authorization;
                                    }
                                    else
                                    { }
                                    return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
                                }
                            };
                            System.Net.Http.HttpClient httpClient = new System.Net.Http.HttpClient(httpClientHandler, false);
                            httpClient.BaseAddress = new Uri(HTTPStrings.JALVIRIO.MOBILE_FIRST_APIM_BASE_URL);
                            client = new FlurlClient(httpClient);
                        }
                        // api-version=1.0 is sent as a query parameter, and the two DateTime
                        // values are serialized by the JSON serializer in its configured date
                        // format. memberId is read from CustomerInfoHelper when the body is built.
                        var result = await client.Request(new object[] { "Customer/InsertMBOCongratsData" })
                                .AllowHttpStatus()
                                .WithHeader(HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN_KEY, HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN)
                                .SetQueryParam("api-version", "1.0")
                                .PostJsonAsync(new { memberId = CustomerInfoHelper.Instance.GetCustomerMemberId(), mboLastUpdatedDate, campaignID, createdDate })
                                .ConfigureAwait(false);
                        // Only a 2xx body is parsed into EEMobileResponse.
                        if (result.IsSuccessStatusCode)
                        {
                            var jsonResult = await result.Content.ReadAsStringAsync();
                            var ret = JsonConvert.DeserializeObject<EEMobileResponse>(jsonResult);
                            return ret;
                        }
                        else
                        { return null; }
                    }
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                ex.Data.Add("BaseServer", HTTPStrings.JALVIRIO.MOBILE_FIRST_APIM_BASE_URL);
                ex.Data.Add("DeviceToken", ApplicationSettings.DeviceToken);
                ex.Data.Add("DeviceId", ApplicationSettings.DeviceID);
                ex.Data.Add("ApplicationID", ApplicationSettings.ApplicationID);
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);

                return null;
            }
            finally
            {
                // Second analytics event of the call, recorded on every exit path.
                Microsoft.AppCenter.Analytics.Analytics.TrackEvent("SetRewardsCongratsData");
            }
        }


        /// <summary>
        /// Get Rewards Congrat screen data
        /// </summary>
        /// <returns></returns>
        public async Task<RewardsCongratsResponse> GetRewardsCongratsData()
        {
            Microsoft.AppCenter.Analytics.Analytics.TrackEvent("GetRewardsCongratsData");
            try
            {
                // Offline returns null without a report.
                if (ConnectivityHelper.DoIHaveInternet())
                {
                    // Probes the APIM host before building the mobile-first client.
                    bool bIsServerUp = await ConnectivityHelper.IsServerReachableAndRunning(HTTPStrings.JALVIRIO.APIM_BASE_URL, HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT, HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS);
                    if (bIsServerUp == false)
                    {
                        throw new ServerNotReachableException(" Server : " + HTTPStrings.JALVIRIO.APIM_BASE_URL + " is not reachable.");
                    }
                    else
                    {
                        // Mobile-first client, swapped for QA on Android or iOS with the same URL.
                        var client = new FlurlClient(HTTPStrings.JALVIRIO.MOBILE_FIRST_APIM_BASE_URL);
                        if (source == "qa" && Device.RuntimePlatform == "Android")
                        {
                            client = new FlurlClient(new System.Net.Http.HttpClient(DependencyService.Get<IHTTPClientHandlerCreationService>().GetInsecureHandler()));
                            client.BaseUrl = HTTPStrings.JALVIRIO.MOBILE_FIRST_APIM_BASE_URL;
                        }
                        else if (source == "qa" && Device.RuntimePlatform == "iOS")
                        {
                            System.Net.ServicePointManager.ServerCertificateValidationCallback += (sender, cert, chain, sslPolicyErrors) => sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
                            System.Net.Http.HttpClientHandler httpClientHandler = new System.Net.Http.HttpClientHandler()
                            {
                                ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) =>
                                {
                                    if (sender != null && sender.Headers != null)
                                    {
                                        var authorizationSender = sender.Headers.Authorization;
                                    }
                                    else
                                    { }
                                    return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
                                }
                            };
                            System.Net.Http.HttpClient httpClient = new System.Net.Http.HttpClient(httpClientHandler, false);
                            httpClient.BaseAddress = new Uri(HTTPStrings.JALVIRIO.MOBILE_FIRST_APIM_BASE_URL);
                            client = new FlurlClient(httpClient);
                        }
                        // memberId and api-version travel as query parameters; there is no request
                        // body.
                        var result = await client.Request(new object[] { "Customer/GetMBOCongratsData" })
                                .AllowHttpStatus()
                                .WithHeader(HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN_KEY, HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN)
                                .SetQueryParam("memberId", CustomerInfoHelper.Instance.GetCustomerMemberId())
                                .SetQueryParam("api-version", "1.0")
                                .GetAsync()
                                .ConfigureAwait(false);
                        // Non-2xx statuses return null.
                        if (result.IsSuccessStatusCode)
                        {
                            var jsonResult = await result.Content.ReadAsStringAsync();
                            var ret = JsonConvert.DeserializeObject<RewardsCongratsResponse>(jsonResult);
                            return ret;
                        }
                        else
                        { return null; }
                    }
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                // A single catch handles every failure, including the probe's
                // ServerNotReachableException, and attaches the mobile-first URL and device
                // context.
                ex.Data.Add("BaseServer", HTTPStrings.JALVIRIO.MOBILE_FIRST_APIM_BASE_URL);
                ex.Data.Add("DeviceToken", ApplicationSettings.DeviceToken);
                ex.Data.Add("DeviceId", ApplicationSettings.DeviceID);
                ex.Data.Add("ApplicationID", ApplicationSettings.ApplicationID);
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);

                return null;
            }
            finally
            {
                // Records the second event of the call.
                Microsoft.AppCenter.Analytics.Analytics.TrackEvent("GetRewardsCongratsData");
            }
        }

        /// <summary>
        /// GEt PERSONALIZED RECIPE
        /// </summary>
        /// <returns></returns>
        public async Task<RecipeListResult> GetRecommendedRecipes()
        {
            try
            {
                // Offline returns null without a report.
                if (ConnectivityHelper.DoIHaveInternet())
                {
                    bool bIsServerUp = await ConnectivityHelper.IsServerReachableAndRunning(HTTPStrings.JALVIRIO.SSL_BASE_URL, HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT, HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS);
                    if (bIsServerUp == false)
                    {
                        throw new ServerNotReachableException(" Server : " + HTTPStrings.JALVIRIO.APIM_BASE_URL + " is not reachable.");
                    }
                    else
                    {                        
                        // APIM client, replaced for QA on Android or iOS.
                        var client = new FlurlClient(HTTPStrings.JALVIRIO.APIM_BASE_URL);
                        if (source == "qa" && Device.RuntimePlatform == "Android")
                        {
                            client = new FlurlClient(new System.Net.Http.HttpClient(DependencyService.Get<IHTTPClientHandlerCreationService>().GetInsecureHandler()));
                            client.BaseUrl = HTTPStrings.JALVIRIO.APIM_BASE_URL;
                        }
                        else if (source == "qa" && Device.RuntimePlatform == "iOS")
                        {
                            System.Net.ServicePointManager.ServerCertificateValidationCallback += (sender, cert, chain, sslPolicyErrors) => sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
                            System.Net.Http.HttpClientHandler httpClientHandler = new System.Net.Http.HttpClientHandler()
                            {
                                ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) =>
                                {
                                    if (sender != null && sender.Headers != null)
                                    {
                                        var authorizationSender = sender.Headers.Authorization;
                                    }
                                    else
                                    { }
                                    return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
                                }
                            };
                            System.Net.Http.HttpClient httpClient = new System.Net.Http.HttpClient(httpClientHandler, false);
                            httpClient.BaseAddress = new Uri(HTTPStrings.JALVIRIO.APIM_BASE_URL);
                            client = new FlurlClient(httpClient);
                        }
                        // bannerId is parsed from HTTPStrings.JALVIRIO.BANNER_ID with int.Parse. A
                        // non-numeric value throws FormatException, which the general catch turns
                        // into null. The 4xx allowance makes client errors return null quietly.
                        var result = await client.Request(new object[] { "RecipeServiceAPI/Recipe/GetRecommendations" })
                                .AllowHttpStatus("100-299,4xx")
                                .WithHeader(HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN_KEY, HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN)
                                .PostJsonAsync(new { bannerId = int.Parse(HTTPStrings.JALVIRIO.BANNER_ID), limit = 10, offset = 0, memberId = CustomerInfoHelper.Instance.GetCustomerMemberId() })
                                .ConfigureAwait(false);
                        // Only a 2xx body is parsed into RecipeListResult.
                        if (result.IsSuccessStatusCode)
                        {
                            var jsonResult = await result.Content.ReadAsStringAsync();
                            var ret = JsonConvert.DeserializeObject<RecipeListResult>(jsonResult);
                            return ret;
                        }
                        else
                        { return null; }
                    }
                }
                else
                {
                    return null;
                }
            }
            catch (InternetNotAvailableException ex)
            {
                // Offline errors raised inside the try are logged with the method name and
                // reported to App Center.
                Console.WriteLine("Internet Not available while getting RecommendedRecipes , in the method GetRecommendedRecipes - " + ex.ToString());
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
                return null;
            }
            catch (ServerNotReachableException ex)
            {
                // An unreachable server is logged and reported, then null is returned.
                Console.WriteLine("Server Not reachable while getting RecommendedRecipes , in the method GetRecommendedRecipes - " + ex.ToString());
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
                return null;
            }
            catch (Exception ex)
            {
                // The identifiers are added to ex.Data before handing the exception to
                // ErrorHelper.
                ex.Data.Add("BaseServer", HTTPStrings.JALVIRIO.APIM_BASE_URL);
                ex.Data.Add("DeviceToken", ApplicationSettings.DeviceToken);
                ex.Data.Add("DeviceId", ApplicationSettings.DeviceID);
                ex.Data.Add("ApplicationID", ApplicationSettings.ApplicationID);
                // Unlike the other methods, the general failure is passed to
                // ErrorHelper.ReportError, tagged with the method name, instead of going to App
                // Center Crashes directly.
                ErrorHelper.ReportError(ex, false, "", "", false, "GetRecommendedRecipes");
                return null;
            }
        }
    }
}
