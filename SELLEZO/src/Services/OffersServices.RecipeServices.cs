/*
 * Fetches recipe application settings from the API gateway and returns them as a
 * RecipeApplicationSetting. GetRecipeApplicationSetting first checks connectivity and probes the
 * server. It then builds a Flurl client, which is swapped for a custom HttpClient when the build
 * source is "qa", sends a GET, and reads the NumberOfCategories entry from a key/value list. No
 * internet or a non-success status returns a fresh default instance. An unreachable server or any
 * exception returns null, so callers must handle both outcomes.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Flurl.Http;
using Xamarin.Forms;
using SELLEZO.Models.Recipes;
using SELLEZO.Exceptions;

namespace SELLEZO.Services
{
    public partial class OffersServices
    {
        public partial class RecipeServices
        {
            public async Task<RecipeApplicationSetting> GetRecipeApplicationSetting()
            {
                // This default instance is returned unchanged on every non-exception path except
                // the one that finds NumberOfCategories.
                RecipeApplicationSetting applicationSettings =
                    new RecipeApplicationSetting();

                try
                {
                    // Without internet the method returns the default settings directly instead of
                    // throwing, so the InternetNotAvailableException handler below is not reached
                    // from this branch.
                    if (Helpers.ConnectivityHelper.DoIHaveInternet())
                    {
                        // The probe targets the product-search base URL and port with the shared
                        // timeout, while the request itself goes to the APIM base URL.
                        bool isServerRunning = await Helpers.ConnectivityHelper.IsServerReachableAndRunning(Constants.HTTPStrings.JALVIRIO.PRODUCT_SEARCH_BASE_URL, Constants.HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT, Constants.HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS);
                        if (isServerRunning)
                        {
                            var client = new Flurl.Http.FlurlClient(Constants.HTTPStrings.JALVIRIO.APIM_BASE_URL);
                            if (Constants.HTTPStrings.source == "qa")
                            {
                                if (Device.RuntimePlatform == Device.Android)
                                {
                                    // A FlurlClient that wraps a raw HttpClient has no base URL of
                                    // its own. BaseUrl is set here so the relative path at the
                                    // request below still resolves.
                                    client = new Flurl.Http.FlurlClient(new System.Net.Http.HttpClient(DependencyService.Get<Helpers.IHTTPClientHandlerCreationService>().GetInsecureHandler()));
                                    client.BaseUrl = Constants.HTTPStrings.JALVIRIO.APIM_BASE_URL;
                                }
                                else
                                {
                                    // The callback accepts a certificate only when sslPolicyErrors
                                    // is None. Passing false means disposing the HttpClient leaves
                                    // this handler undisposed.
                                    var httpClient = new System.Net.Http.HttpClient(new System.Net.Http.HttpClientHandler
                                    {
                                        ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) =>
                                        {
                                            var x = sender?.Headers?.Authorization;
                                            return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
                                        }
                                    }, false);
                                    httpClient.BaseAddress = new Uri(Constants.HTTPStrings.JALVIRIO.APIM_BASE_URL);
                                    client = new Flurl.Http.FlurlClient(httpClient);
                                }
                            }
                            // AllowHttpStatus makes non-2xx responses come back as a response
                            // instead of an exception, so the IsSuccessStatusCode branch decides
                            // the result.
                            var response = await client.Request("RecipeServiceAPI/Recipe/GetRecipeApplicationSetting")
                                       .WithHeader(Constants.HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN_KEY, Constants.HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN)
                                       .AllowHttpStatus().GetAsync();
                            var result = response;


                            if (result.IsSuccessStatusCode)
                            {
                                var apiResponse = await result.Content.ReadAsStringAsync();

                                string responseRead = apiResponse;
                                // The body is expected to be a JSON array of Key/Value string
                                // pairs. If it is not, deserialization throws and the general
                                // handler returns null.
                                var dictionaryData = Newtonsoft.Json.JsonConvert.DeserializeObject<System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>>>(responseRead);
                                var NumberOfCategories = dictionaryData.Where(v => v.Key == "NumberOfCategories").ToList();
                                if (NumberOfCategories == null || NumberOfCategories.Count == 0)
                                {
                                    return applicationSettings;
                                }
                                // Only the first matching pair is used. For example, a Value of
                                // "8" gives "8", and a null Value falls back to "5".
                                applicationSettings.NumberOfCategories = NumberOfCategories[0].Value ?? "5";
                                return applicationSettings;
                            }
                            else
                            {
                                return applicationSettings;
                            }
                        }
                        else
                        {
                            // Throwing here routes the unreachable-server case to its own handler,
                            // which returns null rather than default settings.
                            throw new SELLEZO.Exceptions.ServerNotReachableException(" Server : " + Constants.HTTPStrings.JALVIRIO.APIM_BASE_URL + " is not reachable.");
                        }
                    }
                    else
                    {
                        return applicationSettings;
                    }
                }
                catch (InternetNotAvailableException inaex)
                {
                    System.Console.WriteLine(
                        "Internet Not available while getting RecipeApplicationSetting in class Recipes , in the method GetRecipeApplicationSetting - " + inaex.ToString());
                    Microsoft.AppCenter.Crashes.Crashes.TrackError(inaex);

                    return null;
                }
                catch (ServerNotReachableException snaex)
                {
                    System.Console.WriteLine(
                        "Server Not reachable while getting RecipeApplicationSetting in class Recipes , in the method GetRecipeApplicationSetting - " + snaex.ToString());
                    Microsoft.AppCenter.Crashes.Crashes.TrackError(snaex);
                    return null;
                }
                catch (Exception exception)
                {
                    // These keys are attached before TrackError so the crash report carries the
                    // server and device identifiers.
                    exception.Data.Add("BaseServer", Constants.HTTPStrings.JALVIRIO.APIM_BASE_URL);
                    exception.Data.Add("DeviceToken", Settings.ApplicationSettings.DeviceToken);
                    exception.Data.Add("DeviceId", Settings.ApplicationSettings.DeviceID);
                    exception.Data.Add("ApplicationID", Settings.ApplicationSettings.ApplicationID);
                    Microsoft.AppCenter.Crashes.Crashes.TrackError(exception);
                    return null;
                }
                finally
                {
                    // The finally block runs on every exit, including early returns and null
                    // returns, so each call records exactly one analytics event.
                    Microsoft.AppCenter.Analytics.Analytics.TrackEvent("GetRecipeApplicationSetting");
                }
            }

        }
    }
}
