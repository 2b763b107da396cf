using System;
using System.Collections.Generic;
using Flurl.Http;
using System.Threading.Tasks;
using SELLEZO.Exceptions;
using SELLEZO.Helpers;
using SELLEZO.Constants;
using SELLEZO.Interfaces;
using Xamarin.Forms;
using Acr.UserDialogs;
using Newtonsoft.Json;
using SELLEZO.Settings;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using System.Net.Http;
using SELLEZO.Models.Recipes;
using static SELLEZO.Models.Recipes.RecipeStepsListModel;
using static SELLEZO.Models.Recipes.RecipeIngredientsListModel;
using SELLEZO.Models.StoreLocate;
using System.Text;

namespace SELLEZO.Services
{
    public partial class OffersServices
    {
        public OffersServices()
        {

        }
        public partial class RecipeServices
        {
            /// <summary>
            /// There is one busy flag per fetch. A call that finds its flag set returns null at
            /// once instead of waiting for the call in progress. Because that return is inside the
            /// try, the finally block still runs and clears the flag, as it does on every other
            /// exit. GetRecipeFavorites and the two save methods have no flag.
            /// </summary>
            bool _isRecipeBusy = false;
            bool _isRecipeCategoryBusy = false;
            bool _isRecipeCategoryTypeBusy = false;
            bool _isRecipeStepsBusy = false;
            bool _isRecipeIngredientsBusy = false;
            bool _isRecipeOTMBusy = false;
            bool _isSimilarRecipeBusy = false;
            /// <summary>
            /// This posts the list query and returns the parsed list. It returns null when busy,
            /// offline, unreachable or on any exception. A non-success status returns an empty
            /// RecipeListResult instead, so callers must handle both null and empty.
            /// </summary>
            public async Task<RecipeListResult> GetRecipes(RecipeListPostData postData)
            {
                var favorityList = new RecipeListResult();

                try
                {
                    if (_isRecipeBusy)
                        return null;
                    _isRecipeBusy = true;
                    if (ConnectivityHelper.DoIHaveInternet())
                    {
                        // Before any request, the server is probed at PRODUCT_SEARCH_BASE_URL on
                        // the JALVIRIO port within the global timeout. A failed probe is turned into
                        // ServerNotReachableException so that its own catch below logs it.
                        if (!await ConnectivityHelper.IsServerReachableAndRunning(HTTPStrings.JALVIRIO.PRODUCT_SEARCH_BASE_URL, HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT, HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS))
                            throw new ServerNotReachableException(" Server : " + HTTPStrings.JALVIRIO.APIM_BASE_URL + " is not reachable.");

                        // A new client is built on every call. Nothing is shared between methods
                        // or between calls, so a change to the client setup has to be repeated in
                        // each method.
                        var _flurlClient = new FlurlClient(HTTPStrings.JALVIRIO.APIM_BASE_URL);
                        // Only the qa source swaps the client. On Android the handler comes from
                        // the platform's IHTTPClientHandlerCreationService. On other platforms the
                        // callback accepts a certificate only when SslPolicyErrors is None. In
                        // both cases the base URL is set again, because the new client is no
                        // longer built from it.
                        if (HTTPStrings.source == "qa")
                        {
                            var platform = Device.RuntimePlatform;
                            if (platform == Device.Android)
                            {
                                _flurlClient = new FlurlClient(new System.Net.Http.HttpClient(DependencyService.Get<IHTTPClientHandlerCreationService>().GetInsecureHandler()));
                                _flurlClient.BaseUrl = HTTPStrings.JALVIRIO.APIM_BASE_URL;
                            }
                            else
                            {
                                var httpClient = new HttpClient(new HttpClientHandler()
                                {
                                    ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) =>
                                    {
                                        var token = sender?.Headers?.Authorization;//accessToken
                                        return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
                                    }
                                });
                                httpClient.BaseAddress = new Uri(HTTPStrings.JALVIRIO.APIM_BASE_URL);
                                _flurlClient = new FlurlClient(httpClient); 
                            }
                        }

                        // A null query is replaced with a default built from the banner id, the
                        // current member id, 0, 40, "newest" and three nulls. GetRecipeFavorites
                        // and GetSimilarRecipes build the same default, so change all three
                        // together. If BANNER_ID is not a whole number, int.Parse throws
                        // FormatException, which the general catch turns into null.
                        if (postData == null)
                        {
                            postData = new RecipeListPostData(int.Parse(HTTPStrings.JALVIRIO.BANNER_ID), CustomerInfoHelper.Instance.GetCustomerMemberId(), 0, 40, "newest", null, null, null);
                        }
                        // The whole RecipeListPostData is serialized, so renaming its properties
                        // changes the field names the server receives.
                        var json = JsonConvert.SerializeObject(postData);
                        var content = new StringContent(json, Encoding.UTF8, "application/json");
                        var httpResponse = await _flurlClient.Request(string.Format("RecipeServiceAPI/Recipe/GetRecipes")).
                            WithHeader(HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN_KEY, HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN).
                            AllowHttpStatus().PostAsync(content);
                        // Only a 2xx status is read. A response body of null deserializes to null,
                        // so null can come back even on success.
                        if (httpResponse.IsSuccessStatusCode)
                        {
                            var jsonString = await httpResponse.Content.ReadAsStringAsync();
                            favorityList = JsonConvert.DeserializeObject<RecipeListResult>(jsonString);
                        }
                    }
                    else
                        return null;
                }
                catch (InternetNotAvailableException ex)
                {
                    // These two catches must stay ahead of the catch of Exception, because C#
                    // rejects a specific catch placed after a more general one. Both log and
                    // return null, just like the general catch.
                    Console.WriteLine("Internet Not available while getting Recipes in class Recipes , in the method GetRecipes - " + ex);
                    Crashes.TrackError(ex);
                    return null;
                }
                catch (ServerNotReachableException ex)
                {
                    Console.WriteLine("Server Not reachable while getting Recipes in class Recipes , in the method GetRecipes - " + ex);
                    Crashes.TrackError(ex);
                    return null;
                }
                catch (Exception e)
                {
                    // The server and device identifiers are attached to the exception's Data so
                    // that they travel with the crash report. Data.Add throws ArgumentException if
                    // a key is already present, and that exception would leave the catch.
                    e.Data.Add("BaseServer", HTTPStrings.JALVIRIO.APIM_BASE_URL);
                    e.Data.Add("DeviceToken", ApplicationSettings.DeviceToken);
                    e.Data.Add("DeviceId", ApplicationSettings.DeviceID);
                    e.Data.Add("ApplicationID", ApplicationSettings.ApplicationID);
                    Crashes.TrackError(e);
                    return null;
                }
                finally
                {
                    // This runs on every exit, including the early busy return and failures, so
                    // the event counts attempts rather than successes.
                    Analytics.TrackEvent("GetRecipes");
                    _isRecipeBusy = false;
                }
                return favorityList;
            }

            /// <summary>
            /// This fetches all recipe categories with a GET and sends no body. Unlike GetRecipes,
            /// it has no else branch for the connectivity check, so without internet it returns the
            /// empty RecipeCategoryListResult, not null. Null means busy, unreachable or an
            /// exception.
            /// </summary>
            public async Task<RecipeCategoryListResult> GetCategory()
            {
                var recipeCategoryList = new RecipeCategoryListResult();
                try
                {
                    if (_isRecipeCategoryBusy)
                        return null;
                    _isRecipeCategoryBusy = true;
                    if (ConnectivityHelper.DoIHaveInternet())
                    {
                        if (!await ConnectivityHelper.IsServerReachableAndRunning(HTTPStrings.JALVIRIO.PRODUCT_SEARCH_BASE_URL, HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT, HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS))
                            throw new ServerNotReachableException(" Server : " + HTTPStrings.JALVIRIO.APIM_BASE_URL + " is not reachable.");

                        FlurlClient _flurlClient = new FlurlClient(HTTPStrings.JALVIRIO.APIM_BASE_URL);
                        if (HTTPStrings.source == "qa")
                        {
                            var platform = Device.RuntimePlatform;
                            if (platform == Device.Android)
                            {
                                _flurlClient = new FlurlClient(new System.Net.Http.HttpClient(DependencyService.Get<IHTTPClientHandlerCreationService>().GetInsecureHandler()));
                                _flurlClient.BaseUrl = HTTPStrings.JALVIRIO.APIM_BASE_URL;
                            }
                            else
                            {
                                var httpClient = new HttpClient(new HttpClientHandler()
                                {
                                    ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) =>
                                    {
                                        var token = sender?.Headers?.Authorization;//accessToken
                                        return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
                                    }
                                });
                                httpClient.BaseAddress = new Uri(HTTPStrings.JALVIRIO.APIM_BASE_URL);
                                _flurlClient = new FlurlClient(httpClient);
                            }
                        }
                        var httpResponse = await _flurlClient.Request(string.Format("RecipeServiceAPI/RecipeCategory/GetRecipeCategories")).
                           WithHeader(HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN_KEY, HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN).
                           AllowHttpStatus().GetAsync();
                        // A non-success status keeps the empty instance from the top of the
                        // method.
                        if (httpResponse != null && httpResponse.IsSuccessStatusCode)
                        {
                            var jsonString = await httpResponse.Content.ReadAsStringAsync();
                            recipeCategoryList = JsonConvert.DeserializeObject<RecipeCategoryListResult>(jsonString);
                        }
                    }
                }
                catch (InternetNotAvailableException ex)
                {
                    Console.WriteLine("Internet Not available while getting Recipe Category in class Recipes , in the method GetCategory - " + ex);
                    Crashes.TrackError(ex);
                    return null;
                }
                catch (ServerNotReachableException ex)
                {
                    Console.WriteLine("Server Not reachable while getting Recipe Category in class Recipes , in the method GetCategory - " + ex);
                    Crashes.TrackError(ex);
                    return null;
                }
                catch (Exception e)
                {
                    e.Data.Add("BaseServer", HTTPStrings.JALVIRIO.APIM_BASE_URL);
                    e.Data.Add("DeviceToken", ApplicationSettings.DeviceToken);
                    e.Data.Add("DeviceId", ApplicationSettings.DeviceID);
                    e.Data.Add("ApplicationID", ApplicationSettings.ApplicationID);
                    Crashes.TrackError(e);
                    return null;
                }
                finally
                {
                    Analytics.TrackEvent("GetCategory");
                    _isRecipeCategoryBusy = false;
                }
                return recipeCategoryList;
            }
            /// <summary>
            /// This fetches the category types with a GET. Like GetCategory, it returns the empty
            /// instance when there is no internet or the status is not 2xx. It returns null when
            /// busy, unreachable or on an exception.
            /// </summary>
            public async Task<RecipeCategoryTypeListResult> GetCategoryType()
            {
                var recipeCategoryTypeList = new RecipeCategoryTypeListResult();
                try
                {
                    if (_isRecipeCategoryTypeBusy)
                        return null;
                    _isRecipeCategoryTypeBusy = true;
                    if (ConnectivityHelper.DoIHaveInternet())
                    {
                        if (!await ConnectivityHelper.IsServerReachableAndRunning(HTTPStrings.JALVIRIO.PRODUCT_SEARCH_BASE_URL, HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT, HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS))
                            throw new ServerNotReachableException(" Server : " + HTTPStrings.JALVIRIO.APIM_BASE_URL + " is not reachable.");

                        FlurlClient _flurlClient = new FlurlClient(HTTPStrings.JALVIRIO.APIM_BASE_URL);
                        if (HTTPStrings.source == "qa")
                        {
                            var platform = Device.RuntimePlatform;
                            if (platform == Device.Android)
                            {
                                _flurlClient = new FlurlClient(new System.Net.Http.HttpClient(DependencyService.Get<IHTTPClientHandlerCreationService>().GetInsecureHandler()));
                                _flurlClient.BaseUrl = HTTPStrings.JALVIRIO.APIM_BASE_URL;
                            }
                            else
                            {
                                var httpClient = new HttpClient(new HttpClientHandler()
                                {
                                    ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) =>
                                    {
                                        var token = sender?.Headers?.Authorization;//accessToken
                                        return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
                                    }
                                });
                                httpClient.BaseAddress = new Uri(HTTPStrings.JALVIRIO.APIM_BASE_URL);
                                _flurlClient = new FlurlClient(httpClient);
                            }
                        }
                        var httpResponse = await _flurlClient.Request(string.Format("RecipeServiceAPI/RecipeCategoryType/GetRecipeCategoryTypes")).
                           WithHeader(HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN_KEY, HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN).
                           AllowHttpStatus().GetAsync();
                        if (httpResponse != null && httpResponse.IsSuccessStatusCode)
                        {
                            var jsonString = await httpResponse.Content.ReadAsStringAsync();
                            recipeCategoryTypeList = JsonConvert.DeserializeObject<RecipeCategoryTypeListResult>(jsonString);
                        }
                    }
                }
                catch (InternetNotAvailableException ex)
                {
                    Console.WriteLine("Internet Not available while getting Recipe Category type in class Recipes , in the method GetCategoryType - " + ex);
                    Crashes.TrackError(ex);
                    return null;
                }
                catch (ServerNotReachableException ex)
                {
                    Console.WriteLine("Server Not reachable while getting Recipe Category type in class Recipes , in the method GetCategoryType - " + ex);
                    Crashes.TrackError(ex);
                    return null;
                }
                catch (Exception e)
                {
                    e.Data.Add("BaseServer", HTTPStrings.JALVIRIO.APIM_BASE_URL);
                    e.Data.Add("DeviceToken", ApplicationSettings.DeviceToken);
                    e.Data.Add("DeviceId", ApplicationSettings.DeviceID);
                    e.Data.Add("ApplicationID", ApplicationSettings.ApplicationID);
                    Crashes.TrackError(e);
                    return null;
                }
                finally
                {
                    Analytics.TrackEvent("GetCategoryType");
                    _isRecipeCategoryTypeBusy = false;
                }
                return recipeCategoryTypeList;
            }
            /// <summary>
            /// This fetches the steps of one recipe. With no internet or a non-success status it
            /// returns the empty RecipeStepsListModelResult. It returns null when busy, unreachable
            /// or on an exception. The busy flag is shared by every recipe id, so asking for a
            /// second recipe while the first is loading returns null.
            /// </summary>
            public async Task<RecipeStepsListModelResult> GetRecipeSteps(string recipeId)
            {
                var recipeSteps = new RecipeStepsListModelResult();
                try
                {
                    if (_isRecipeStepsBusy)
                        return null;
                    _isRecipeStepsBusy = true;
                    if (ConnectivityHelper.DoIHaveInternet())
                    {
                        if (!await ConnectivityHelper.IsServerReachableAndRunning(HTTPStrings.JALVIRIO.PRODUCT_SEARCH_BASE_URL, HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT, HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS))
                            throw new ServerNotReachableException(" Server : " + HTTPStrings.JALVIRIO.APIM_BASE_URL + " is not reachable.");

                        FlurlClient _flurlClient = new FlurlClient(HTTPStrings.JALVIRIO.APIM_BASE_URL);
                        if (HTTPStrings.source == "qa")
                        {
                            var platform = Device.RuntimePlatform;
                            if (platform == Device.Android)
                            {
                                _flurlClient = new FlurlClient(new System.Net.Http.HttpClient(DependencyService.Get<IHTTPClientHandlerCreationService>().GetInsecureHandler()));
                                _flurlClient.BaseUrl = HTTPStrings.JALVIRIO.APIM_BASE_URL;
                            }
                            else
                            {
                                var httpClient = new HttpClient(new HttpClientHandler()
                                {
                                    ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) =>
                                    {
                                        var token = sender?.Headers?.Authorization;//accessToken
                                        return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
                                    }
                                });
                                httpClient.BaseAddress = new Uri(HTTPStrings.JALVIRIO.APIM_BASE_URL);
                                _flurlClient = new FlurlClient(httpClient);
                            }
                        }
                        // recipeId is posted as a JSON string literal: an id of 42a becomes the
                        // body "42a", quotes included. A null id is sent as the bare body null.
                        var json = JsonConvert.SerializeObject(recipeId);
                        var content = new StringContent(json, Encoding.UTF8, "application/json");
                        var httpResponse = await _flurlClient.Request(string.Format("RecipeServiceAPI/RecipeStepDetail/GetRecipeSteps")).
                           WithHeader(HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN_KEY, HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN).
                           AllowHttpStatus().PostAsync(content);
                        if (httpResponse != null && httpResponse.IsSuccessStatusCode)
                        {
                            var jsonString = await httpResponse.Content.ReadAsStringAsync();
                            recipeSteps = JsonConvert.DeserializeObject<RecipeStepsListModelResult>(jsonString);
                        }
                    }
                }
                catch (InternetNotAvailableException ex)
                {
                    Console.WriteLine("Internet Not available while getting Recipe steps in class Recipes , in the method GetRecipeSteps " + ex);
                    Crashes.TrackError(ex);
                    return null;
                }
                catch (ServerNotReachableException ex)
                {
                    Console.WriteLine("Server Not reachable while getting Recipe steps in class Recipes , in the method GetRecipeSteps - " + ex);
                    Crashes.TrackError(ex);
                    return null;
                }
                catch (Exception e)
                {
                    e.Data.Add("BaseServer", HTTPStrings.JALVIRIO.APIM_BASE_URL);
                    e.Data.Add("DeviceToken", ApplicationSettings.DeviceToken);
                    e.Data.Add("DeviceId", ApplicationSettings.DeviceID);
                    e.Data.Add("ApplicationID", ApplicationSettings.ApplicationID);
                    Crashes.TrackError(e);
                    return null;
                }
                finally
                {
                    Analytics.TrackEvent("GetRecipeSteps");
                    _isRecipeStepsBusy = false;
                }
                return recipeSteps;
            }
            /// <summary>
            /// This fetches the ingredients of one recipe and follows the same return rules as
            /// GetRecipeSteps. Its busy flag is separate, so steps and ingredients for the same
            /// recipe can load at the same time.
            /// </summary>
            public async Task<RecipeIngredientsListModelResult> GetRecipeIngredients(string recipeId)
            {
                var recipeIngredients = new RecipeIngredientsListModelResult();
                try
                {
                    if (_isRecipeIngredientsBusy)
                        return null;
                    _isRecipeIngredientsBusy = true;
                    if (ConnectivityHelper.DoIHaveInternet())
                    {
                        if (!await ConnectivityHelper.IsServerReachableAndRunning(HTTPStrings.JALVIRIO.PRODUCT_SEARCH_BASE_URL, HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT, HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS))
                            throw new ServerNotReachableException(" Server : " + HTTPStrings.JALVIRIO.APIM_BASE_URL + " is not reachable.");

                        FlurlClient _flurlClient = new FlurlClient(HTTPStrings.JALVIRIO.APIM_BASE_URL);
                        if (HTTPStrings.source == "qa")
                        {
                            var platform = Device.RuntimePlatform;
                            if (platform == Device.Android)
                            {
                                _flurlClient = new FlurlClient(new System.Net.Http.HttpClient(DependencyService.Get<IHTTPClientHandlerCreationService>().GetInsecureHandler()));
                                _flurlClient.BaseUrl = HTTPStrings.JALVIRIO.APIM_BASE_URL;
                            }
                            else
                            {
                                var httpClient = new HttpClient(new HttpClientHandler()
                                {
                                    ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) =>
                                    {
                                        var token = sender?.Headers?.Authorization;//accessToken
                                        return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
                                    }
                                });
                                httpClient.BaseAddress = new Uri(HTTPStrings.JALVIRIO.APIM_BASE_URL);
                                _flurlClient = new FlurlClient(httpClient);
                            }
                        }
                        // The id is sent the same way as in GetRecipeSteps, as a quoted JSON
                        // string.
                        var json = JsonConvert.SerializeObject(recipeId);
                        var content = new StringContent(json, Encoding.UTF8, "application/json");
                        var httpResponse = await _flurlClient.Request(string.Format("RecipeServiceAPI/RecipeIngredient/GetRecipeIngredients")).
                           WithHeader(HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN_KEY, HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN).
                           AllowHttpStatus().PostAsync(content);
                        if (httpResponse != null && httpResponse.IsSuccessStatusCode)
                        {
                            var jsonString = await httpResponse.Content.ReadAsStringAsync();
                            recipeIngredients = JsonConvert.DeserializeObject<RecipeIngredientsListModelResult>(jsonString);
                        }
                    }
                }
                catch (InternetNotAvailableException ex)
                {
                    Console.WriteLine("Internet Not available while getting Recipe ingredients in class Recipes , in the method GetRecipeIngredients " + ex);
                    Crashes.TrackError(ex);
                    return null;
                }
                catch (ServerNotReachableException ex)
                {
                    Console.WriteLine("Server Not reachable while getting Recipe ingredients in class Recipes , in the method GetRecipeIngredients - " + ex);
                    Crashes.TrackError(ex);
                    return null;
                }
                catch (Exception e)
                {
                    e.Data.Add("BaseServer", HTTPStrings.JALVIRIO.APIM_BASE_URL);
                    e.Data.Add("DeviceToken", ApplicationSettings.DeviceToken);
                    e.Data.Add("DeviceId", ApplicationSettings.DeviceID);
                    e.Data.Add("ApplicationID", ApplicationSettings.ApplicationID);
                    Crashes.TrackError(e);
                    return null;
                }
                finally
                {
                    Analytics.TrackEvent("GetRecipeIngredients");
                    _isRecipeIngredientsBusy = false;
                }
                return recipeIngredients;
            }
            /// <summary>
            /// This fetches the recipe of the month for the current member. Without internet or on
            /// a non-success status, it returns an empty Recipe rather than null. It returns null
            /// when busy, unreachable or on an exception.
            /// </summary>
            public async Task<Recipe> GetRecipeOfTheMonth()
            {
                var recipe = new Recipe();
                try
                {
                    if (_isRecipeOTMBusy)
                        return null;
                    _isRecipeOTMBusy = true;
                    if (ConnectivityHelper.DoIHaveInternet())
                    {
                        if (!await ConnectivityHelper.IsServerReachableAndRunning(HTTPStrings.JALVIRIO.PRODUCT_SEARCH_BASE_URL, HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT, HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS))
                            throw new ServerNotReachableException(" Server : " + HTTPStrings.JALVIRIO.APIM_BASE_URL + " is not reachable.");

                        FlurlClient _flurlClient = new FlurlClient(HTTPStrings.JALVIRIO.APIM_BASE_URL);
                        if (HTTPStrings.source == "qa")
                        {
                            var platform = Device.RuntimePlatform;
                            if (platform == Device.Android)
                            {
                                _flurlClient = new FlurlClient(new System.Net.Http.HttpClient(DependencyService.Get<IHTTPClientHandlerCreationService>().GetInsecureHandler()));
                                _flurlClient.BaseUrl = HTTPStrings.JALVIRIO.APIM_BASE_URL;
                            }
                            else
                            {
                                var httpClient = new HttpClient(new HttpClientHandler()
                                {
                                    ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) =>
                                    {
                                        var token = sender?.Headers?.Authorization;//accessToken
                                        return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
                                    }
                                });
                                httpClient.BaseAddress = new Uri(HTTPStrings.JALVIRIO.APIM_BASE_URL);
                                _flurlClient = new FlurlClient(httpClient);
                            }
                        }
                        // The member id is posted as a bare JSON number, for example the body
                        // 1234. When the helper reports 0, the body is 0.
                        int memberId = 0;
                        if (int.TryParse(CustomerInfoHelper.Instance.GetCustomerMemberId(), out int customerMemberId) && customerMemberId != 0)
                        {
                            memberId = customerMemberId;
                        }
                        var json = JsonConvert.SerializeObject(memberId);
                        var content = new StringContent(json, Encoding.UTF8, "application/json");
                        var httpResponse = await _flurlClient.Request(string.Format("RecipeServiceAPI/Recipe/GetOfTheMonth")).
                           WithHeader(HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN_KEY, HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN).
                           AllowHttpStatus().PostAsync(content);
                        if (httpResponse != null && httpResponse.IsSuccessStatusCode)
                        {
                            var jsonString = await httpResponse.Content.ReadAsStringAsync();
                            recipe = JsonConvert.DeserializeObject<Recipe>(jsonString);
                        }
                    }
                }
                catch (InternetNotAvailableException ex)
                {
                    Console.WriteLine("Internet Not available while getting Recipe of the month in class Recipes , in the method GetRecipeOfTheMonth " + ex);
                    Crashes.TrackError(ex);
                    return null;
                }
                catch (ServerNotReachableException ex)
                {
                    Console.WriteLine("Server Not reachable while getting Recipe of the month in class Recipes , in the method GetRecipeOfTheMonth - " + ex);
                    Crashes.TrackError(ex);
                    return null;
                }
                catch (Exception e)
                {
                    e.Data.Add("BaseServer", HTTPStrings.JALVIRIO.APIM_BASE_URL);
                    e.Data.Add("DeviceToken", ApplicationSettings.DeviceToken);
                    e.Data.Add("DeviceId", ApplicationSettings.DeviceID);
                    e.Data.Add("ApplicationID", ApplicationSettings.ApplicationID);
                    Crashes.TrackError(e);
                    return null;
                }
                finally
                {
                    Analytics.TrackEvent("GetRecipeOfTheMonth");
                    _isRecipeOTMBusy = false;
                }
                return recipe;
            }

            /// <summary>
            /// There is no busy flag here, so overlapping calls each send their own request. It
            /// returns null when offline, unreachable or on an exception. A non-success status
            /// returns an empty RecipeListResult.
            /// </summary>
            public async Task<RecipeListResult> GetRecipeFavorites(RecipeListPostData recipeListPostData)
            {
                var recipeListResult = new RecipeListResult();

                try
                {
                    if (ConnectivityHelper.DoIHaveInternet())
                    {
                        if (!await ConnectivityHelper.IsServerReachableAndRunning(HTTPStrings.JALVIRIO.PRODUCT_SEARCH_BASE_URL, HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT, HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS))
                            throw new ServerNotReachableException(" Server : " + HTTPStrings.JALVIRIO.APIM_BASE_URL + " is not reachable.");

                        var _flurlClient = new FlurlClient(HTTPStrings.JALVIRIO.APIM_BASE_URL);
                        if (HTTPStrings.source == "qa")
                        {
                            var platform = Device.RuntimePlatform;
                            if (platform == Device.Android)
                            {
                                _flurlClient = new FlurlClient(new System.Net.Http.HttpClient(DependencyService.Get<IHTTPClientHandlerCreationService>().GetInsecureHandler()));
                                _flurlClient.BaseUrl = HTTPStrings.JALVIRIO.APIM_BASE_URL;
                            }
                            else
                            {
                                var httpClient = new HttpClient(new HttpClientHandler()
                                {
                                    ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) =>
                                    {
                                        var token = sender?.Headers?.Authorization;//accessToken
                                        return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
                                    }
                                });
                                httpClient.BaseAddress = new Uri(HTTPStrings.JALVIRIO.APIM_BASE_URL);
                                _flurlClient = new FlurlClient(httpClient);
                            }
                        }

                        // This is the same default query as in GetRecipes. An unparsable BANNER_ID
                        // again ends in the general catch and returns null.
                        if (recipeListPostData == null)
                        {
                            recipeListPostData = new RecipeListPostData(int.Parse(HTTPStrings.JALVIRIO.BANNER_ID), CustomerInfoHelper.Instance.GetCustomerMemberId(), 0, 40, "newest",null,null,null);
                        }
                        var json = JsonConvert.SerializeObject(recipeListPostData);
                        var content = new StringContent(json, Encoding.UTF8, "application/json");
                        var httpResponse = await _flurlClient.Request(string.Format("RecipeServiceAPI/Recipe/GetFavoriteRecipes")).
                            WithHeader(HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN_KEY, HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN).
                            AllowHttpStatus().PostAsync(content);
                        if (httpResponse.IsSuccessStatusCode)
                        {
                            var jsonString = await httpResponse.Content.ReadAsStringAsync();
                            recipeListResult = JsonConvert.DeserializeObject<RecipeListResult>(jsonString);
                        }
                    }
                    else
                        return null;
                }
                catch (InternetNotAvailableException ex)
                {
                    Console.WriteLine("Internet Not available while getting favorite Recipes in class Recipes , in the method GetRecipeFavorites - " + ex);
                    Crashes.TrackError(ex);
                    return null;
                }
                catch (ServerNotReachableException ex)
                {
                    Console.WriteLine("Server Not reachable while getting favorite Recipes in class Recipes , in the method GetRecipeFavorites - " + ex);
                    Crashes.TrackError(ex);
                    return null;
                }
                catch (Exception e)
                {
                    e.Data.Add("BaseServer", HTTPStrings.JALVIRIO.APIM_BASE_URL);
                    e.Data.Add("DeviceToken", ApplicationSettings.DeviceToken);
                    e.Data.Add("DeviceId", ApplicationSettings.DeviceID);
                    e.Data.Add("ApplicationID", ApplicationSettings.ApplicationID);
                    Crashes.TrackError(e);
                    return null;
                }
                finally
                {
                    Analytics.TrackEvent("GetRecipeFavorites");
                }
                return recipeListResult;
            }
            // A second copy of GetSimilarRecipes: the one that builds is in RecipeServices.cs.
            #if DUPLICATE_MEMBER
            /// <summary>
            /// This posts to the same GetRecipes endpoint as GetRecipes but uses its own busy flag.
            /// A similar-recipes call and a main list call can therefore be in flight together
            /// without one returning null for the other. The return rules match GetRecipes.
            /// </summary>
            public async Task<RecipeListResult> GetSimilarRecipes(RecipeListPostData recipeListPostData)
            {
                var recipeListResult = new RecipeListResult();

                try
                {
                    if (_isSimilarRecipeBusy)
                        return null;
                    _isSimilarRecipeBusy = true;
                    if (ConnectivityHelper.DoIHaveInternet())
                    {
                        if (!await ConnectivityHelper.IsServerReachableAndRunning(HTTPStrings.JALVIRIO.PRODUCT_SEARCH_BASE_URL, HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT, HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS))
                            throw new ServerNotReachableException(" Server : " + HTTPStrings.JALVIRIO.APIM_BASE_URL + " is not reachable.");

                        var _flurlClient = new FlurlClient(HTTPStrings.JALVIRIO.APIM_BASE_URL);
                        if (HTTPStrings.source == "qa")
                        {
                            var platform = Device.RuntimePlatform;
                            if (platform == Device.Android)
                            {
                                _flurlClient = new FlurlClient(new System.Net.Http.HttpClient(DependencyService.Get<IHTTPClientHandlerCreationService>().GetInsecureHandler()));
                                _flurlClient.BaseUrl = HTTPStrings.JALVIRIO.APIM_BASE_URL;
                            }
                            else
                            {
                                var httpClient = new HttpClient(new HttpClientHandler()
                                {
                                    ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) =>
                                    {
                                        var token = sender?.Headers?.Authorization;//accessToken
                                        return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
                                    }
                                });
                                httpClient.BaseAddress = new Uri(HTTPStrings.JALVIRIO.APIM_BASE_URL);
                                _flurlClient = new FlurlClient(httpClient);
                            }
                        }

                        // This is the same default query as in GetRecipes, so a null argument
                        // fetches the general list rather than recipes related to any one recipe.
                        if (recipeListPostData == null)
                        {
                            recipeListPostData = new RecipeListPostData(int.Parse(HTTPStrings.JALVIRIO.BANNER_ID), CustomerInfoHelper.Instance.GetCustomerMemberId(), 0, 40, "newest", null, null, null);
                        }
                        var json = JsonConvert.SerializeObject(recipeListPostData);
                        var content = new StringContent(json, Encoding.UTF8, "application/json");
                        var httpResponse = await _flurlClient.Request(string.Format("RecipeServiceAPI/Recipe/GetRecipes")).
                            WithHeader(HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN_KEY, HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN).
                            AllowHttpStatus().PostAsync(content);
                        if (httpResponse.IsSuccessStatusCode)
                        {
                            var jsonString = await httpResponse.Content.ReadAsStringAsync();
                            recipeListResult = JsonConvert.DeserializeObject<RecipeListResult>(jsonString);
                        }
                    }
                    else
                        return null;
                }
                catch (InternetNotAvailableException ex)
                {
                    Console.WriteLine("Internet Not available while getting Similar Recipes in class Recipes , in the method GetSimilarRecipes - " + ex);
                    Crashes.TrackError(ex);
                    return null;
                }
                catch (ServerNotReachableException ex)
                {
                    Console.WriteLine("Server Not reachable while getting Similar Recipes in class Recipes , in the method GetSimilarRecipes - " + ex);
                    Crashes.TrackError(ex);
                    return null;
                }
                catch (Exception e)
                {
                    e.Data.Add("BaseServer", HTTPStrings.JALVIRIO.APIM_BASE_URL);
                    e.Data.Add("DeviceToken", ApplicationSettings.DeviceToken);
                    e.Data.Add("DeviceId", ApplicationSettings.DeviceID);
                    e.Data.Add("ApplicationID", ApplicationSettings.ApplicationID);
                    Crashes.TrackError(e);
                    return null;
                }
                finally
                {
                    Analytics.TrackEvent("GetRecipes");
                    _isSimilarRecipeBusy = false;
                }
                return recipeListResult;
            }
            #endif
            /// <summary>
            /// This returns true only for a 2xx status, and false for no internet, any other status
            /// or an exception. There is no reachability probe before the post, so an unreachable
            /// server shows up as an exception from the request and ends in the general catch.
            /// </summary>
            public async Task<bool> SaveRecipeLikes(string recipeId,bool isLike)
            {
                var recipeListResult = new RecipeListResult();
                try
                {
                    if (ConnectivityHelper.DoIHaveInternet())
                    {
                        FlurlClient _flurlClient = new FlurlClient(HTTPStrings.JALVIRIO.APIM_BASE_URL);
                        if (HTTPStrings.source == "qa")
                        {
                            var platform = Device.RuntimePlatform;
                            if (platform == Device.Android)
                            {
                                _flurlClient = new FlurlClient(new System.Net.Http.HttpClient(DependencyService.Get<IHTTPClientHandlerCreationService>().GetInsecureHandler()));
                                _flurlClient.BaseUrl = HTTPStrings.JALVIRIO.APIM_BASE_URL;
                            }
                            else
                            {
                                var httpClient = new HttpClient(new HttpClientHandler()
                                {
                                    ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) =>
                                    {
                                        var token = sender?.Headers?.Authorization;//accessToken
                                        return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
                                    }
                                });
                                httpClient.BaseAddress = new Uri(HTTPStrings.JALVIRIO.APIM_BASE_URL);
                                _flurlClient = new FlurlClient(httpClient);
                            }
                        }
                        // The payload carries the recipe id, the like flag and the updater. isLike
                        // false is sent as an explicit false, not left out.
                        SaveRecipeLikes saveRecipeLikes = new SaveRecipeLikes();
                        saveRecipeLikes.RecipeId = recipeId;
                        saveRecipeLikes.IsLikeRecipe = isLike;
                        // A null DeviceID is sent as an empty string, so LastUpdatedBy is never
                        // null in the JSON.
                        saveRecipeLikes.LastUpdatedBy = ApplicationSettings.DeviceID == null ? string.Empty : ApplicationSettings.DeviceID;
                        // This logs only whether the device token is present, never its value.
                        Console.WriteLine("SaveRecipeLikes DeviceToken is" + (string.IsNullOrEmpty(ApplicationSettings.DeviceToken) ? " missing" : " set"));
                        var json = JsonConvert.SerializeObject(saveRecipeLikes);
                        var content = new StringContent(json, Encoding.UTF8, "application/json");
                        var httpResponse = await _flurlClient.Request(string.Format("RecipeServiceAPI/Recipe/SaveLikedRecipe",Xamarin.Essentials.AppInfo.VersionString)).
                            WithHeader(HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN_KEY, HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN).
                            AllowHttpStatus().PostAsync(content);
                        if (httpResponse.IsSuccessStatusCode)
                        {
                            Crashes.TrackError(new Exception("Success httpresponse"+ httpResponse), new Dictionary<string, string> { { "StatusCode", httpResponse.StatusCode.ToString() }, { "DeviceID", Xamarin.Essentials.DeviceInfo.Id }, { "AppVersion", Xamarin.Essentials.AppInfo.VersionString }, { "ScreenName", "RecipeService Save LikedRecipe Exception" }, { "LocalDateTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") }, { "SQLiteDB", Storetraits.SELECTEDSTORE?.SQLiteDBName } });
                            Analytics.TrackEvent("SaveRecipeLikes" + httpResponse);
                            return true;
                        }
                        else
                        {
                            Crashes.TrackError(new Exception("failed httpresponse" + httpResponse), new Dictionary<string, string> { { "StatusCode", httpResponse.StatusCode.ToString() }, { "DeviceID", Xamarin.Essentials.DeviceInfo.Id }, { "AppVersion", Xamarin.Essentials.AppInfo.VersionString }, { "ScreenName", "RecipeService Save LikedRecipe Exception" }, { "LocalDateTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") }, { "SQLiteDB", Storetraits.SELECTEDSTORE.SQLiteDBName } });
                            return false;
                        }
                    }
                    else
                        return false;
                }
                catch (InternetNotAvailableException ex)
                {
                    // The tagged report and the plain report are two separate calls, so each
                    // failure here is recorded twice.
                    Crashes.TrackError(ex, new Dictionary<string, string> { { "StatusCode", "InternetNotAvailableException" }, { "DeviceID", Xamarin.Essentials.DeviceInfo.Id }, { "AppVersion", Xamarin.Essentials.AppInfo.VersionString }, { "ScreenName", "RecipeService Save LikedRecipe Exception" }, { "LocalDateTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") }, { "SQLiteDB", Storetraits.SELECTEDSTORE.SQLiteDBName } });
                    Crashes.TrackError(ex);
                    Console.WriteLine("Internet Not available while saving Recipes likes in class RecipeServices , in the method SaveRecipeLikes - " + ex);
                    return false;
                }
                catch (ServerNotReachableException ex)
                {
                    Crashes.TrackError(ex, new Dictionary<string, string> { { "StatusCode", "ServerNotReachableException" }, { "DeviceID", Xamarin.Essentials.DeviceInfo.Id }, { "AppVersion", Xamarin.Essentials.AppInfo.VersionString }, { "ScreenName", "RecipeService Save LikedRecipe Exception" }, { "LocalDateTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") }, { "SQLiteDB", Storetraits.SELECTEDSTORE.SQLiteDBName } });
                    Crashes.TrackError(ex);
                    Console.WriteLine("Server Not reachable while saving Recipes likes in class RecipeServices , in the method SaveRecipeLikes - " + ex);
                    return false;
                }
                catch (Exception e)
                {
                    e.Data.Add("BaseServer", HTTPStrings.JALVIRIO.APIM_BASE_URL);
                    e.Data.Add("DeviceToken", ApplicationSettings.DeviceToken);
                    e.Data.Add("DeviceId", ApplicationSettings.DeviceID);
                    e.Data.Add("ApplicationID", ApplicationSettings.ApplicationID);
                    Crashes.TrackError(e);
                    return false;
                }
                finally
                {
                    Analytics.TrackEvent("SaveRecipeLikes");
                }
            }
            /// <summary>
            /// This returns the status text the server sends back after adding the recipe to
            /// favourites. It returns null for no internet, a non-success status or an exception,
            /// so callers cannot tell a failure from a null reply. Like SaveRecipeLikes, it does no
            /// reachability probe.
            /// </summary>
            public async Task<string> SaveRecipeFavorites(SaveRecipeFavorites recipe)
            {
                var recipeListResult = new RecipeListResult();
                try
                {
                    if (ConnectivityHelper.DoIHaveInternet())
                    {
                        FlurlClient _flurlClient = new FlurlClient(HTTPStrings.JALVIRIO.APIM_BASE_URL);
                        if (HTTPStrings.source == "qa")
                        {
                            var platform = Device.RuntimePlatform;
                            if (platform == Device.Android)
                            {
                                _flurlClient = new FlurlClient(new System.Net.Http.HttpClient(DependencyService.Get<IHTTPClientHandlerCreationService>().GetInsecureHandler()));
                                _flurlClient.BaseUrl = HTTPStrings.JALVIRIO.APIM_BASE_URL;
                            }
                            else
                            {
                                var httpClient = new HttpClient(new HttpClientHandler()
                                {
                                    ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) =>
                                    {
                                        var token = sender?.Headers?.Authorization;//accessToken
                                        return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
                                    }
                                });
                                httpClient.BaseAddress = new Uri(HTTPStrings.JALVIRIO.APIM_BASE_URL);
                                _flurlClient = new FlurlClient(httpClient);
                            }
                        }
                        
                        // The caller's SaveRecipeFavorites object is serialized as it is, with no
                        // defaults filled in. A null argument is sent as the bare body null.
                        var json = JsonConvert.SerializeObject(recipe);
                        var content = new StringContent(json, Encoding.UTF8, "application/json");
                        Console.WriteLine("apm url is" + HTTPStrings.JALVIRIO.APIM_BASE_URL +" uri is RecipeServiceAPI/Recipe/AddRecipeToFavorites");
                        var httpResponse = await _flurlClient.Request(string.Format("RecipeServiceAPI/Recipe/AddRecipeToFavorites")).
                            WithHeader(HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN_KEY, HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN).
                            AllowHttpStatus().PostAsync(content);
                        Console.WriteLine("httpresponse is" + httpResponse);
                        if (httpResponse.IsSuccessStatusCode)
                        {
                            var jsonString = await httpResponse.Content.ReadAsStringAsync();
                            Console.WriteLine("AddRecipeToFavorites: "+ jsonString);
                            // The body must be a JSON string literal. A reply of "Added" in quotes
                            // yields Added. An unquoted reply throws JsonReaderException, which
                            // the general catch turns into null.
                            var addStatus = JsonConvert.DeserializeObject<string>(jsonString);
                            // The event name has the response text appended, so each different
                            // response produces a separate event name.
                            Analytics.TrackEvent("SaveRecipeFavorites" + httpResponse);
                            return addStatus;
                        }
                        else
                        {
                            Crashes.TrackError(new Exception("Failed httpresponse" + httpResponse), new Dictionary<string, string> { { "StatusCode", httpResponse.StatusCode.ToString() }, { "DeviceID", Xamarin.Essentials.DeviceInfo.Id }, { "AppVersion", Xamarin.Essentials.AppInfo.VersionString }, { "ScreenName", "RecipeService Save SaveRecipeFavorites Exception" }, { "LocalDateTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") }, { "SQLiteDB", Storetraits.SELECTEDSTORE.SQLiteDBName } });
                            return null;
                        }
                    }
                    else
                        return null;
                }
                catch (InternetNotAvailableException ex)
                {
                    // As in SaveRecipeLikes, this failure is reported twice: once with the tagged
                    // properties and once without.
                    Crashes.TrackError(ex, new Dictionary<string, string> { { "StatusCode", "InternetNotAvailableException" }, { "DeviceID", Xamarin.Essentials.DeviceInfo.Id }, { "AppVersion", Xamarin.Essentials.AppInfo.VersionString }, { "ScreenName", "RecipeService Save SaveRecipeFavorites Exception" }, { "LocalDateTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") }, { "SQLiteDB", Storetraits.SELECTEDSTORE.SQLiteDBName } });
                    Crashes.TrackError(ex);
                    Console.WriteLine("Internet Not available while saving Recipes likes in class RecipeServices , in the method SaveRecipeFavorites - " + ex);
                    return null;
                }
                catch (ServerNotReachableException ex)
                {
                    Crashes.TrackError(ex, new Dictionary<string, string> { { "StatusCode", "ServerNotReachableException" }, { "DeviceID", Xamarin.Essentials.DeviceInfo.Id }, { "AppVersion", Xamarin.Essentials.AppInfo.VersionString }, { "ScreenName", "RecipeService Save SaveRecipeFavorites Exception" }, { "LocalDateTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") }, { "SQLiteDB", Storetraits.SELECTEDSTORE.SQLiteDBName } });
                    Crashes.TrackError(ex);
                    Console.WriteLine("Server Not reachable while saving Recipes likes in class RecipeServices , in the method SaveRecipeFavorites - " + ex);
                    return null;
                }
                catch (Exception e)
                {
                    e.Data.Add("BaseServer", HTTPStrings.JALVIRIO.APIM_BASE_URL);
                    e.Data.Add("DeviceToken", ApplicationSettings.DeviceToken);
                    e.Data.Add("DeviceId", ApplicationSettings.DeviceID);
                    e.Data.Add("ApplicationID", ApplicationSettings.ApplicationID);
                    Crashes.TrackError(e);
                    return null;
                }
                finally
                {
                    Analytics.TrackEvent("SaveRecipeFavorites");
                }
            }
            /// <summary>
            /// This updates Storetraits with the site name, number and division as a side effect,
            /// then posts storeAddress and returns the parsed settings. It returns null for no
            /// internet, an unreachable server or an exception. A non-success status returns the
            /// empty RecipeApplicationSetting created at the top. The request body carries only
            /// storeAddress, not the site values set here.
            /// </summary>
            public async Task<RecipeApplicationSetting> GetRecipeApplicationSetting()
            {
                var applicationSettings = new RecipeApplicationSetting();
                try
                {
                    // These copies run before the connectivity check, so Storetraits changes even
                    // when the method returns null for lack of internet. A null selected store
                    // leaves all three values null, and the division check below then replaces
                    // them with the defaults.
                    Storetraits.SITENAME = Storetraits.SELECTEDSTORE?.SiteName;
                    Storetraits.SITENUMBER = Storetraits.SELECTEDSTORE?.SiteNumber;
                    Storetraits.DIVISIONID = Storetraits.SELECTEDSTORE?.Division;
                    
                    if (ConnectivityHelper.DoIHaveInternet())
                    {
                        if (!await ConnectivityHelper.IsServerReachableAndRunning
                            (HTTPStrings.JALVIRIO.PRODUCT_SEARCH_BASE_URL, HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT
                            , HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS))
                            throw new ServerNotReachableException(" Server : " + HTTPStrings.JALVIRIO.APIM_BASE_URL + " is not reachable.");
                        // The empty base only gives the variable a starting value, because both
                        // branches below replace it. When the recipes base URL is set, HRLHEADER
                        // is posted to it; otherwise the JALVIRIO base is used and HHLHEADER is posted
                        // instead.
                        var _flurlClient = new FlurlClient("");
                        string storeAddress = HTTPStrings.RECIPES.HRLHEADER;
                        if (!string.IsNullOrWhiteSpace(HTTPStrings.RECIPES.APIM_BASE_URL))
                        {
                            _flurlClient = new FlurlClient(HTTPStrings.RECIPES.APIM_BASE_URL);
                        }
                        else
                        {
                            _flurlClient = new FlurlClient(HTTPStrings.JALVIRIO.APIM_BASE_URL);
                            storeAddress = HTTPStrings.JALVIRIO.HHLHEADER;
                        }
                        // In the qa source this replaces whichever base URL was chosen above with
                        // HTTPStrings.JALVIRIO.APIM_BASE_URL, even when the recipes base URL is set.
                        // storeAddress keeps the value picked alongside that earlier choice, so in
                        // qa the HRLHEADER value can go to the JALVIRIO host.
                        if (HTTPStrings.source == "qa")
                        {
                            var platform = Device.RuntimePlatform;
                            if (platform == Device.Android)
                            {
                                _flurlClient = new FlurlClient(new System.Net.Http.HttpClient(DependencyService.Get<IHTTPClientHandlerCreationService>().GetInsecureHandler()));
                                _flurlClient.BaseUrl = HTTPStrings.JALVIRIO.APIM_BASE_URL;
                            }
                            else
                            {
                                var httpClient = new HttpClient(new HttpClientHandler()
                                {
                                    ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) =>
                                    {
                                        var token = sender?.Headers?.Authorization;//accessToken
                                        return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
                                    }
                                });
                                httpClient.BaseAddress = new Uri(HTTPStrings.JALVIRIO.APIM_BASE_URL);
                                _flurlClient = new FlurlClient(httpClient);
                            }
                        }
                        // When the flag is set, the defaults replace the selected store's values
                        // even if that store has a division. A null, empty or whitespace division
                        // falls back the same way. Site name, number and division are always
                        // replaced together, so they never mix two stores.
                        if (Storetraits.USEWWDIVISIONID || string.IsNullOrEmpty(Storetraits.DIVISIONID) || string.IsNullOrWhiteSpace(Storetraits.DIVISIONID))
                        {
                            Storetraits.SITENAME = ApplicationSettings.DefaultSiteName;
                            Storetraits.SITENUMBER = ApplicationSettings.DefaultSiteNumber;
                            Storetraits.DIVISIONID = Storetraits.WESTERN_WASHINGTON_KEY;
                        }
                        // This falls back first to the store kept in storage and then to the
                        // application defaults. The division taken from storage is used as it is
                        // and is not checked again for blanks.
                        if (Storetraits.SELECTEDSTORE == null && string.IsNullOrEmpty(Storetraits.SITENUMBER))
                        {
                            var selectedStore = StorageService.GetSelectedStore();
                            if (selectedStore != null)
                            {
                                Storetraits.SITENUMBER = selectedStore.SiteNumber;
                                Storetraits.SITENAME = selectedStore.StoreName;
                                Storetraits.DIVISIONID = selectedStore.Division;
                            }
                            else
                            {
                                Storetraits.SITENUMBER = ApplicationSettings.DefaultSiteNumber;
                                Storetraits.SITENAME = ApplicationSettings.DefaultSiteName;
                                Storetraits.DIVISIONID = Storetraits.WESTERN_WASHINGTON_KEY;
                            }
                        }
                        // storeAddress is posted as a bare JSON string, not inside an object. A
                        // value abc goes out as the four-character body "abc", quotes included.
                        var json = JsonConvert.SerializeObject(storeAddress);
                        var content = new StringContent(json, Encoding.UTF8, "application/json");
                        var httpResponse = await _flurlClient.Request(string.Format("RecipeServiceAPI/RecipeAppSetting/GetRecipeAppSetting")).
                              WithHeader(HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN_KEY, HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN).
                              AllowHttpStatus().PostAsync(content);
                        // Only a 2xx status is read. Any other status keeps the empty instance
                        // from the top, so callers cannot tell a rejected request from empty
                        // settings.
                        if (httpResponse.IsSuccessStatusCode)
                        {
                            var jsonString = await httpResponse.Content.ReadAsStringAsync();
                            applicationSettings = JsonConvert.DeserializeObject<RecipeApplicationSetting>(jsonString);
                        }
                    }
                    else
                        return null;
                }
                catch (InternetNotAvailableException ex)
                {
                    Crashes.TrackError(ex, new Dictionary<string, string> { { "StatusCode", "InternetNotAvailableException" }, { "DeviceID", Xamarin.Essentials.DeviceInfo.Id }, { "AppVersion", Xamarin.Essentials.AppInfo.VersionString }, { "ScreenName", "RecipeService GetRecipeApplicationSetting Exception" }, { "LocalDateTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") }, { "SQLiteDB", Storetraits.SELECTEDSTORE.SQLiteDBName } });
                    Crashes.TrackError(ex);
                    Console.WriteLine("Internet Not available while retrieving getting Recipes ApplicationSetting in class RecipeServices , in the method GetRecipeApplicationSetting - " + ex);
                    return null;
                }
                catch (ServerNotReachableException ex)
                {
                    Crashes.TrackError(ex, new Dictionary<string, string> { { "StatusCode", "ServerNotReachableException" }, { "DeviceID", Xamarin.Essentials.DeviceInfo.Id }, { "AppVersion", Xamarin.Essentials.AppInfo.VersionString }, { "ScreenName", "RecipeService GetRecipeApplicationSetting Exception" }, { "LocalDateTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") }, { "SQLiteDB", Storetraits.SELECTEDSTORE?.SQLiteDBName } });
                    Crashes.TrackError(ex);
                    Console.WriteLine("Server Not reachable while retrieving getting Recipes ApplicationSetting in class RecipeServices , in the method GetRecipeApplicationSetting - " + ex);
                    return null;
                }
                catch (Exception e)
                {
                    e.Data.Add("BaseServer", HTTPStrings.JALVIRIO.APIM_BASE_URL);
                    e.Data.Add("DeviceToken", ApplicationSettings.DeviceToken);
                    e.Data.Add("DeviceId", ApplicationSettings.DeviceID);
                    e.Data.Add("ApplicationID", ApplicationSettings.ApplicationID);
                    Crashes.TrackError(e);
                    return null;
                }
                finally
                {
                    Analytics.TrackEvent("GetRecipeApplicationSetting");
                }
                return applicationSettings;
            }
        }
    }
}
