/*
 * Fetches recipe data from a remote recipe service over HTTP: the ingredients of one recipe, a
 * single recipe of the month, and a list of recipes posted to the favorites endpoint. Each method
 * follows the same path: confirm the device has a connection, probe the server, build a Flurl
 * client, send the request with the access-token header, and deserialize the JSON body only on a
 * success status. When the source setting equals "qa", the client is rebuilt around a differently
 * configured HttpClient. Caught exceptions are logged or reported as crash errors and become a
 * null result, and an analytics event is recorded in each finally block. The two instance methods
 * each guard themselves with a busy flag, so an overlapping call returns null at once instead of
 * sending a second request.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Flurl.Http;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Newtonsoft.Json;
using SELLEZO.Constants;
using SELLEZO.Exceptions;
using SELLEZO.Helpers;
using SELLEZO.Models.Recipes;
using SELLEZO.Settings;
using Xamarin.Forms;
using Device = Xamarin.Forms.Device;

namespace SELLEZO.Services
{
    public partial class OffersServices 
    { 

        public partial class RecipeServices
        {
            /// <summary>
            /// Returns null when a call is already in flight or when any exception is caught. It
            /// returns an empty result with Items unset when the device is offline or the server
            /// answers with a non-success status. Otherwise it returns a result holding the
            /// deserialized ingredient list.
            /// </summary>
            public async Task<RecipeIngredientsListModel.RecipeIngredientsListModelResult> GetRecipeIngredients(string recipeId)
            {

                // This return sits outside the try, so it leaves the flag alone; a return inside
                // the try would run the finally block and clear a flag still owned by the running
                // call.
                if (_isRecipeIngredientsBusy)
                    return null;
                // The flag is set before any await, so a second call arriving while this one waits
                // on the network sees it and backs off. The finally block clears it on every exit
                // path.
                _isRecipeIngredientsBusy = true;
                // The result is created up front so that the offline and non-success paths hand
                // back an empty object rather than null, which lets callers tell an empty answer
                // from the null returned on errors.
                var recipes = new RecipeIngredientsListModel.RecipeIngredientsListModelResult();

                try
                {

                    if (ConnectivityHelper.DoIHaveInternet())
                    {
                        // The probe, bounded by the configured response timeout, gates the
                        // request. An unreachable server is signalled by throwing, so the
                        // dedicated catch below logs it and the method returns null.
                        if (!await ConnectivityHelper.IsServerReachableAndRunning(HTTPStrings.JALVIRIO.PRODUCT_SEARCH_BASE_URL,
                            HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT,
                            HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS))

                        {
                            throw new ServerNotReachableException(" Server : " + HTTPStrings.JALVIRIO.APIM_BASE_URL +
                                                                  " is not reachable.");
                        }

                        // This default client is bound to the base URL and is replaced below only
                        // when the source setting equals "qa".
                        var shoppingCartClient = new FlurlClient(HTTPStrings.JALVIRIO.APIM_BASE_URL);

                        if (HTTPStrings.source == "qa")
                        {
                            var runtimePlatform = Device.RuntimePlatform;
                            // On Android the handler comes from a platform service resolved
                            // through DependencyService; other platforms build an
                            // HttpClientHandler right here.
                            if (runtimePlatform == Device.Android)
                            {
                                shoppingCartClient = new FlurlClient(
                                    new HttpClient(DependencyService.Get<IHTTPClientHandlerCreationService>()
                                        .GetInsecureHandler()));
                                // In this branch the base URL is assigned on the FlurlClient,
                                // whereas the other branch sets it as the HttpClient's BaseAddress
                                // before wrapping, so both give the relative request path a base.
                                shoppingCartClient.BaseUrl = HTTPStrings.JALVIRIO.APIM_BASE_URL;
                            }
                            else
                            {
                                HttpClient httpClient = new HttpClient(new HttpClientHandler
                                {
                                    ServerCertificateCustomValidationCallback =
                                        (sender, cert, chain, sslPolicyErrors) =>
                                        {

                                            // The callback accepts a server certificate only when
                                            // the platform reported no policy errors; any chain,
                                            // name or availability error rejects the connection.
                                            return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
                                        }
                                });
                                httpClient.BaseAddress = new Uri(HTTPStrings.JALVIRIO.APIM_BASE_URL);
                                shoppingCartClient = new FlurlClient(httpClient);
                            }
                        }

                        // The path is relative to the client's base URL, and recipeId is inserted
                        // as given: "42" yields
                        // RecipeServiceAPI/Recipe/GetRecipeIngredients?recipeID=42. The access
                        // token travels as a header under the configured header name.
                        HttpResponseMessage response = await shoppingCartClient
                            .Request(string.Format("RecipeServiceAPI/Recipe/GetRecipeIngredients?recipeID={0}",
                                recipeId))
                            .WithHeader(HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN_KEY, HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN)
                            .AllowHttpStatus()
                            .GetAsync();
                        // Only a 2xx response is read; any other status falls through and returns
                        // the empty result created above.
                        if (response.IsSuccessStatusCode)
                        {
                            var json = await response.Content.ReadAsStringAsync();
                            // The body is a bare JSON array of ingredients rather than a wrapper
                            // object, so it is parsed as a list and then placed into the result
                            // type.
                            var allIngredients = JsonConvert.DeserializeObject<List<Ingredients>>(json);
                            recipes = new RecipeIngredientsListModel.RecipeIngredientsListModelResult();
                            recipes.Items = allIngredients;
                        }

                        return recipes;
                    }
                    else
                    {
                        // When offline, no probe or request is made and the empty result goes back
                        // instead of null.
                        return recipes;
                    }

                }
                catch (InternetNotAvailableException inae)
                {
                    // The console line and the crash report carry the exception text; no device
                    // context is added here, unlike in the general catch.
                    Console.WriteLine(
                        "Internet Not available while getting Ingredients in class Recipes , in the method GetRecipeIngredients - " +
                        inae.ToString());
                    Crashes.TrackError(inae);
                    return null;
                }
                catch (ServerNotReachableException snp)
                {
                    Console.WriteLine(
                        "Server Not reachable while getting Ingredients in class Recipes , in the method GetRecipeIngredients - " +
                        snp.ToString());
                    Crashes.TrackError(snp);
                    return null;
                }
                catch (Exception ex)
                {
                    // Server and device identifiers are attached to the exception's Data
                    // dictionary so the crash report carries them. This catch also covers parse
                    // failures such as malformed JSON.
                    ex.Data.Add("BaseServer", HTTPStrings.JALVIRIO.APIM_BASE_URL);
                    ex.Data.Add("DeviceToken", ApplicationSettings.DeviceToken);
                    ex.Data.Add("DeviceId", ApplicationSettings.DeviceID);
                    ex.Data.Add("ApplicationID", ApplicationSettings.ApplicationID);
                    Crashes.TrackError(ex);

                    return null;
                }
                finally
                {
                    // This runs on every path past the busy guard, failures included, so the event
                    // counts attempts rather than successes. Clearing the flag afterwards reopens
                    // the method for the next call.
                    Analytics.TrackEvent("GetRecipeIngredients");
                    _isRecipeIngredientsBusy = false;
                }
            }

            /// <summary>
            /// Follows the same flow as the ingredients call but sends a POST with a recipe-list
            /// body. Because recipeOTM starts out null, the offline and non-success cases also
            /// return null; only a success status yields a Recipe.
            /// </summary>
            public async Task<Recipe> GetRecipeOfTheMonth()
            {

                // A concurrent call gets null here, which looks the same as a failure or an empty
                // outcome to the caller.
                if (_isRecipeOTMBusy)
                    return null;
                _isRecipeOTMBusy = true;
                Recipe recipeOTM = null;

                try
                {
                    if (ConnectivityHelper.DoIHaveInternet())
                    {
                        // An unreachable server throws, and the matching catch turns that into a
                        // null result.
                        if (!await ConnectivityHelper.IsServerReachableAndRunning(HTTPStrings.JALVIRIO.PRODUCT_SEARCH_BASE_URL,
                            HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT,
                            HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS))

                        {
                            throw new ServerNotReachableException(" Server : " + HTTPStrings.JALVIRIO.APIM_BASE_URL +
                                                                  " is not reachable.");
                        }

                        var shoppingCartClient = new FlurlClient(HTTPStrings.JALVIRIO.APIM_BASE_URL);
                        if (HTTPStrings.source == "qa")
                        {
                            var runtimePlatform = Device.RuntimePlatform;
                            if (runtimePlatform == Device.Android)
                            {
                                shoppingCartClient = new FlurlClient(
                                    new HttpClient(DependencyService.Get<IHTTPClientHandlerCreationService>()
                                        .GetInsecureHandler()));
                                shoppingCartClient.BaseUrl = HTTPStrings.JALVIRIO.APIM_BASE_URL;
                            }
                            else
                            {
                                HttpClient httpClient = new HttpClient(new HttpClientHandler
                                {
                                    ServerCertificateCustomValidationCallback =
                                        (sender, cert, chain, sslPolicyErrors) =>
                                        {

                                            return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
                                        }
                                });
                                httpClient.BaseAddress = new Uri(HTTPStrings.JALVIRIO.APIM_BASE_URL);
                                shoppingCartClient = new FlurlClient(httpClient);
                            }
                        }

                        // The body is built from the banner id parsed from configuration, the
                        // current customer's member id, and the fixed arguments 0, 40 and
                        // "newest". A non-numeric banner id makes int.Parse throw FormatException,
                        // which the general catch turns into null.
                        var recipeListPostData = new RecipeListPostData(int.Parse(HTTPStrings.JALVIRIO.BANNER_ID),
                            CustomerInfoHelper.Instance.GetCustomerMemberId(),
                            0, 40, "newest");

                        var postData = JsonConvert.SerializeObject(recipeListPostData);
                        // The body is serialized by hand into a UTF-8 StringContent with a JSON
                        // media type, so PostAsync sends exactly this text.
                        var httpContent = new StringContent(postData, Encoding.UTF8, "application/json");

                        HttpResponseMessage response = await shoppingCartClient
                            .Request("RecipeServiceAPI/Recipe/GetRecipeOfTheMonth")
                            .WithHeader(HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN_KEY, HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN)
                            .AllowHttpStatus()
                            .PostAsync(httpContent);
                        if (response.IsSuccessStatusCode)
                        {
                            var json = await response.Content.ReadAsStringAsync();
                            // The response body is a single Recipe object, deserialized directly.
                            recipeOTM = JsonConvert.DeserializeObject<Recipe>(json);
                        }

                        return recipeOTM;
                    }
                    else
                    {
                        return recipeOTM;
                    }

                }
                catch (InternetNotAvailableException inae)
                {
                    Console.WriteLine(
                        "Internet Not available while getting Recipe of the Month in class Recipes , in the method GetRecipeOfTheMonth - " +
                        inae.ToString());
                    Crashes.TrackError(inae);
                    return null;
                }
                catch (ServerNotReachableException snp)
                {
                    Console.WriteLine(
                        "Server Not reachable while getting Recipe of the Month in class Recipes , in the method GetRecipeOfTheMonth - " +
                        snp.ToString());
                    Crashes.TrackError(snp);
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
                    // This event is recorded on every path past the busy guard, before the flag is
                    // released.
                    Analytics.TrackEvent("GetRecipeOfTheMonth");
                    _isRecipeOTMBusy = false;
                }
            }

            /// <summary>
            /// Because this method is static, it has no busy flag, and concurrent calls each send
            /// their own request. A null argument is replaced with the same default body the
            /// recipe-of-the-month call uses, and the request goes to the favorites endpoint. It
            /// returns an empty RecipeListResult when offline or on a non-success status, the
            /// deserialized list on success, and null when an exception is caught.
            /// </summary>
            public static async Task<RecipeListResult> GetRecipes(RecipeListPostData recipeListPostData = null)
            {

                var recipes = new RecipeListResult();

                try
                {
                    if (ConnectivityHelper.DoIHaveInternet())
                    {
                        if (!await ConnectivityHelper.IsServerReachableAndRunning(HTTPStrings.JALVIRIO.PRODUCT_SEARCH_BASE_URL,
                            HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT,
                            HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS))

                        {
                            throw new ServerNotReachableException(" Server : " + HTTPStrings.JALVIRIO.APIM_BASE_URL +
                                                                  " is not reachable.");
                        }

                        FlurlClient flurlClient = new FlurlClient(HTTPStrings.JALVIRIO.APIM_BASE_URL);
                        // The client setup is the same as in the other two methods, including the
                        // "qa" replacement.
                        if (HTTPStrings.source == "qa")
                        {
                            var runtimePlatform = Device.RuntimePlatform;
                            if (runtimePlatform == Device.Android)
                            {
                                flurlClient = new FlurlClient(
                                    new HttpClient(DependencyService.Get<IHTTPClientHandlerCreationService>()
                                        .GetInsecureHandler()));
                                flurlClient.BaseUrl = HTTPStrings.JALVIRIO.APIM_BASE_URL;
                            }
                            else
                            {
                                HttpClient httpClient = new HttpClient(new HttpClientHandler
                                {
                                    ServerCertificateCustomValidationCallback =
                                        (sender, cert, chain, sslPolicyErrors) =>
                                        {

                                            return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
                                        }
                                });
                                httpClient.BaseAddress = new Uri(HTTPStrings.JALVIRIO.APIM_BASE_URL);
                                flurlClient = new FlurlClient(httpClient);
                            }
                        }

                        // Defaulting happens only after the connectivity and server checks pass,
                        // so the customer lookup and banner parse are skipped when offline or
                        // unreachable.
                        if (recipeListPostData == null)
                            recipeListPostData = new RecipeListPostData(int.Parse(HTTPStrings.JALVIRIO.BANNER_ID),
                                CustomerInfoHelper.Instance.GetCustomerMemberId(),
                                0, 40, "newest");

                        var postData = JsonConvert.SerializeObject(recipeListPostData);
                        var httpContent = new StringContent(postData, Encoding.UTF8, "application/json");

                        HttpResponseMessage response = await flurlClient
                            .Request("RecipeServiceAPI/Recipe/GetRecipeFavorites")
                            .WithHeader(HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN_KEY, HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN)
                            .AllowHttpStatus()
                            .PostAsync(httpContent);
                        if (response.IsSuccessStatusCode)
                        {
                            var json = await response.Content.ReadAsStringAsync();
                            // The body already has the RecipeListResult shape, so it is
                            // deserialized directly and replaces the empty object created earlier.
                            recipes = JsonConvert.DeserializeObject<RecipeListResult>(json);
                        }

                        return recipes;
                    }
                    else
                    {
                        return recipes;
                    }
                }
                catch (InternetNotAvailableException inae)
                {
                    Console.WriteLine(
                        "Internet Not available while getting Recipe Favorites in class Recipes , in the method GetRecipes - " +
                        inae.ToString());
                    Crashes.TrackError(inae);
                    return null;
                }
                catch (ServerNotReachableException snp)
                {
                    Console.WriteLine(
                        "Server Not reachable while getting Recipe Favorites in class Recipes , in the method GetRecipes - " +
                        snp.ToString());
                    Crashes.TrackError(snp);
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
                    // The event name differs from the method name, and there is no busy flag to
                    // reset in this method.
                    Analytics.TrackEvent("GetRecipeFavorites");
                }
            }
        }
    }
  
   } 
