using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Newtonsoft.Json;
using System;
using System.Text;
using System.Threading.Tasks;
using SELLEZO.Constants;
using SELLEZO.Exceptions;
using SELLEZO.Helpers;
using SELLEZO.Settings;
using Flurl.Http;
using SELLEZO.Models.Recipes;
using System.Net.Http;
using Xamarin.Forms;
using System.Net;
using System.Net.Http.Headers;

namespace SELLEZO.Services
{
    public partial class OffersServices
    {
      
        public partial class RecipeServices
        {
           
            /// <summary>
            /// To get Recipes Data based on the RecipeListPostData which is the input for this Method.
            /// </summary>
            /// <param name="recipeListPostData"></param>
            /// <returns>RecipeListResult</returns>
            public  async Task<RecipeListResult> GetSimilarRecipes(RecipeListPostData recipeListPostData = null)
            {

                try
                {

                    if (_isSimilarRecipeBusy) return null;
                    _isSimilarRecipeBusy = true;

                    RecipeListResult recipeListResult = new RecipeListResult();

                    if (!ConnectivityHelper.DoIHaveInternet())
                        return recipeListResult;
        
                    if (!await ConnectivityHelper.IsServerReachableAndRunning(HTTPStrings.JALVIRIO.PRODUCT_SEARCH_BASE_URL, HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT, HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS))
                        throw new ServerNotReachableException(" Server : " + HTTPStrings.JALVIRIO.APIM_BASE_URL + " is not reachable.");


                    FlurlClient flurlClient = new FlurlClient(HTTPStrings.JALVIRIO.APIM_BASE_URL);
                    if (HTTPStrings.source == "qa") {
                        switch (Device.RuntimePlatform)
                        {
                            case Device.Android:
                                var myhttp = new System.Net.Http.HttpClient(DependencyService.Get<IHTTPClientHandlerCreationService>().GetInsecureHandler());
                                flurlClient = new FlurlClient(myhttp);
                                flurlClient.BaseUrl = HTTPStrings.JALVIRIO.APIM_BASE_URL;
                                break;

                            default:
                                HttpClientHandler httpClientHandler = new HttpClientHandler()
                                {
                                    ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) =>
                                    {
                                        var headers = sender?.Headers;
                                        var auth = headers?.Authorization;
                                        return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
                                    }
                                };
                                var httpClient = new System.Net.Http.HttpClient(httpClientHandler, false) {
                                    BaseAddress = new Uri(HTTPStrings.JALVIRIO.APIM_BASE_URL)
                                };
                                flurlClient = new FlurlClient(httpClient);
                                break;
                        }
                    }



                    if (recipeListPostData == null)
                    {
                        recipeListPostData = new RecipeListPostData(int.Parse(HTTPStrings.JALVIRIO.BANNER_ID), CustomerInfoHelper.Instance.GetCustomerMemberId(), 0, 40, "newest");
                    }

                    string doneString = JsonConvert.SerializeObject(recipeListPostData);
                    var body = new StringContent(doneString, Encoding.UTF8, "application/json");

                    var recipeListResultJsonResult =  await flurlClient.Request($"RecipeServiceAPI/Recipe/GetRecipeSimilar") 
                        .WithHeader(HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN_KEY, HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN)
                        .AllowHttpStatus().PostAsync(body);

                   
                        if (recipeListResultJsonResult.IsSuccessStatusCode)
                        {
                            var recipes = await recipeListResultJsonResult.Content.ReadAsStringAsync(); ;

                            recipeListResult = JsonConvert.DeserializeObject<RecipeListResult>(recipes);

                            return recipeListResult;
                        }
                        else
                        {
                            return recipeListResult;
                        }

                }
                catch (InternetNotAvailableException Ex)
                {
                    System.Console.WriteLine("Internet Not available while getting Similar Recipes , in the method GetSimilarRecipes - " + Ex.ToString());
                    Crashes.TrackError(Ex);
                    return null;
                }
                catch (ServerNotReachableException Ex)
                {
                    System.Console.WriteLine("Server Not reachable while getting Recipes in class Recipes , in the method GetSimilarRecipes - " + Ex.ToString());
                    Crashes.TrackError(Ex);
                    return null;
                }
                catch (Exception Ex)
                {
                    Ex.Data.Add("BaseServer", HTTPStrings.JALVIRIO.APIM_BASE_URL);
                    Ex.Data.Add("DeviceToken", ApplicationSettings.DeviceToken);
                    Ex.Data.Add("DeviceId", ApplicationSettings.DeviceID);
                    Ex.Data.Add("ApplicationID", ApplicationSettings.ApplicationID);
                    Crashes.TrackError(Ex);

                    return null;
                }
                finally
                {
                    Analytics.TrackEvent("GetSimilarRecipes");
                    _isSimilarRecipeBusy = false;
                } 


            }

            // Second copies of SaveRecipeLikes and SaveRecipeFavorites: the ones that build are in OffersServices.cs.
            #if DUPLICATE_MEMBER
            /// <summary>
            /// To save whether the customer likes the given recipe.
            /// </summary>
            /// <param name="recipeId"></param>
            /// <param name="isLike"></param>
            /// <returns>true if the server accepted the like</returns>
            public static async Task<bool> SaveRecipeLikes(string recipeId, bool isLike)
            {

                try
                {

                    if (!ConnectivityHelper.DoIHaveInternet())
                        return false;

                    if (!await ConnectivityHelper.IsServerReachableAndRunning(HTTPStrings.JALVIRIO.PRODUCT_SEARCH_BASE_URL, HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT, HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS))
                        throw new ServerNotReachableException(" Server : " + HTTPStrings.JALVIRIO.APIM_BASE_URL + " is not reachable.");


                    FlurlClient flurlClient = new FlurlClient(HTTPStrings.JALVIRIO.APIM_BASE_URL);
                    if (HTTPStrings.source == "qa") {
                        switch (Device.RuntimePlatform)
                        {
                            case Device.Android:
                                var myhttp = new System.Net.Http.HttpClient(DependencyService.Get<IHTTPClientHandlerCreationService>().GetInsecureHandler());
                                flurlClient = new FlurlClient(myhttp);
                                flurlClient.BaseUrl = HTTPStrings.JALVIRIO.APIM_BASE_URL;
                                break;

                            default:
                                HttpClientHandler httpClientHandler = new HttpClientHandler()
                                {
                                    ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) =>
                                    {
                                        var headers = sender?.Headers;
                                        var auth = headers?.Authorization;
                                        return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
                                    }
                                };
                                var httpClient = new System.Net.Http.HttpClient(httpClientHandler, false) {
                                    BaseAddress = new Uri(HTTPStrings.JALVIRIO.APIM_BASE_URL)
                                };
                                flurlClient = new FlurlClient(httpClient);
                                break;
                        }
                    }


                    var  recipe = new
                    {
                        RecipeId=recipeId,
                        MemberID= CustomerInfoHelper.Instance.GetCustomerMemberId(),
                        RecipeLikesDate=DateTime.Now,
                        IsLike= isLike
                    };

                    string doneString = JsonConvert.SerializeObject(recipe);
                    var body = new StringContent(doneString, Encoding.UTF8, "application/json");

                    var recipeListResultJsonResult = await flurlClient.Request($"RecipeServiceAPI/Recipe/SaveRecipeLikes") 
                        .WithHeader(HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN_KEY, HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN)
                        .AllowHttpStatus().PostAsync(body);
                  
                        if (recipeListResultJsonResult.IsSuccessStatusCode)
                        {
                            return true ;
                        }
                        else
                        {
                            return false ;
                        }
                    
                    

                }
                catch (InternetNotAvailableException Ex)
                {
                    System.Console.WriteLine("Internet Not available while Saving RecipeLikes, in the method SaveRecipeLikes - " + Ex.ToString());
                    Crashes.TrackError(Ex);
                    return false;
                }
                catch (ServerNotReachableException Ex)
                {
                    System.Console.WriteLine("Server Not reachable while Saving RecipeLikes , in the method SaveRecipeLikes - " + Ex.ToString());
                    Crashes.TrackError(Ex);
                    return false;
                }
                catch (Exception Ex)
                {
                    Ex.Data.Add("BaseServer", HTTPStrings.JALVIRIO.APIM_BASE_URL);
                    Ex.Data.Add("DeviceToken", ApplicationSettings.DeviceToken);
                    Ex.Data.Add("DeviceId", ApplicationSettings.DeviceID);
                    Ex.Data.Add("ApplicationID", ApplicationSettings.ApplicationID);
                    Crashes.TrackError(Ex);

                    return false;
                }
                finally
                {
                    Analytics.TrackEvent(nameof(SaveRecipeLikes));
                } 


            }

            /// <summary>
            /// To save the given recipe as a favorite of the customer.
            /// </summary>
            /// <param name="recipe"></param>
            /// <returns>The server's response text</returns>
            public static async Task<string> SaveRecipeFavorites(SaveRecipeFavorites recipe )
            {
                string recipeListResult = null;
                try
                {

                    if (!ConnectivityHelper.DoIHaveInternet())
                        return null;

                    if (!await ConnectivityHelper.IsServerReachableAndRunning(HTTPStrings.JALVIRIO.PRODUCT_SEARCH_BASE_URL, HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT, HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS))
                        throw new ServerNotReachableException(" Server : " + HTTPStrings.JALVIRIO.APIM_BASE_URL + " is not reachable.");


                    FlurlClient flurlClient = new FlurlClient(HTTPStrings.JALVIRIO.APIM_BASE_URL);
                    if (HTTPStrings.source == "qa") {
                        switch (Device.RuntimePlatform)
                        {
                            case Device.Android:
                                var myhttp = new System.Net.Http.HttpClient(DependencyService.Get<IHTTPClientHandlerCreationService>().GetInsecureHandler());
                                flurlClient = new FlurlClient(myhttp);
                                flurlClient.BaseUrl = HTTPStrings.JALVIRIO.APIM_BASE_URL;
                                break;

                            default:
                                HttpClientHandler httpClientHandler = new HttpClientHandler()
                                {
                                    ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) =>
                                    {
                                        var headers = sender?.Headers;
                                        var auth = headers?.Authorization;
                                        return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
                                    }
                                };
                                var httpClient = new System.Net.Http.HttpClient(httpClientHandler, false) {
                                    BaseAddress = new Uri(HTTPStrings.JALVIRIO.APIM_BASE_URL)
                                };
                                flurlClient = new FlurlClient(httpClient);
                                break;
                        }
                    }


                    recipe.MemberID = CustomerInfoHelper.Instance.GetCustomerMemberId();
                    recipe.RecipeFavoritesDate = DateTime.Now;
                    string doneString = JsonConvert.SerializeObject(recipe);
                    var body = new StringContent(doneString, Encoding.UTF8, "application/json");

                    var recipeListResultJsonResult = await flurlClient.Request("RecipeServiceAPI/Recipe/SaveRecipeFavorites").WithHeader(HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN_KEY, HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN).AllowHttpStatus().PostAsync(body);
                   
                        if (recipeListResultJsonResult.IsSuccessStatusCode)
                        {
                            var recipes = await recipeListResultJsonResult.Content.ReadAsStringAsync();

                            recipeListResult = recipes;

                            return recipeListResult;
                        }
                        else
                        {
                            return recipeListResult;
                        }
                   
                    

                }
                catch (InternetNotAvailableException Ex)
                {
                    System.Console.WriteLine("Internet Not available while Saving Recipe Favorites in class Recipes , in the method SaveRecipeFavorites - " + Ex.ToString());
                    Crashes.TrackError(Ex);
                    return null;
                }
                catch (ServerNotReachableException Ex)
                {
                    System.Console.WriteLine("Server Not reachable while Saving Recipe Favorites in class Recipes , in the method SaveRecipeFavorites - " + Ex.ToString());
                    Crashes.TrackError(Ex);
                    return null;
                }
                catch (Exception Ex)
                {
                    Ex.Data.Add("BaseServer", HTTPStrings.JALVIRIO.APIM_BASE_URL);
                    Ex.Data.Add("DeviceToken", ApplicationSettings.DeviceToken);
                    Ex.Data.Add("DeviceId", ApplicationSettings.DeviceID);
                    Ex.Data.Add("ApplicationID", ApplicationSettings.ApplicationID);
                    Crashes.TrackError(Ex);

                    return null;
                }
                finally
                {
                    Analytics.TrackEvent("SaveRecipeFavorites");
                } 


            }
            #endif

            /// <summary>
            /// To get the recipe application settings.
            /// </summary>
            /// <returns>RecipeApplicationSetting</returns>
            public async Task<RecipeApplicationSetting> GetApplicationSettings()
            {
               
                try
                {


                    if (!ConnectivityHelper.DoIHaveInternet())
                        return null;

                    if (!await ConnectivityHelper.IsServerReachableAndRunning(HTTPStrings.JALVIRIO.PRODUCT_SEARCH_BASE_URL, HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT, HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS))
                        throw new ServerNotReachableException(" Server : " + HTTPStrings.JALVIRIO.APIM_BASE_URL + " is not reachable.");


                    FlurlClient flurlClient = new FlurlClient(HTTPStrings.JALVIRIO.APIM_BASE_URL);
                    if (HTTPStrings.source == "qa") {
                        switch (Device.RuntimePlatform)
                        {
                            case Device.Android:
                                var myhttp = new System.Net.Http.HttpClient(DependencyService.Get<IHTTPClientHandlerCreationService>().GetInsecureHandler());
                                flurlClient = new FlurlClient(myhttp);
                                flurlClient.BaseUrl = HTTPStrings.JALVIRIO.APIM_BASE_URL;
                                break;

                            default:
                                HttpClientHandler httpClientHandler = new HttpClientHandler()
                                {
                                    ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) =>
                                    {
                                        var headers = sender?.Headers;
                                        var auth = headers?.Authorization;
                                        return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
                                    }
                                };
                                var httpClient = new System.Net.Http.HttpClient(httpClientHandler, false) {
                                    BaseAddress = new Uri(HTTPStrings.JALVIRIO.APIM_BASE_URL)
                                };
                                flurlClient = new FlurlClient(httpClient);
                                break;
                        }
                    }

                    
                    
                    var recipeListResultJsonResult = await flurlClient.Request($"RecipeServiceAPI/Application/GetAppSettings").WithHeader(HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN_KEY, HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN).AllowHttpStatus().GetAsync();
                    if (recipeListResultJsonResult.IsSuccessStatusCode)
                        {
                            var content = await recipeListResultJsonResult.Content.ReadAsStringAsync();

                            RecipeApplicationSetting recipeApplicationSetting = JsonConvert.DeserializeObject<RecipeApplicationSetting>(content);
                            return recipeApplicationSetting;

                        }
                        else
                        {
                            return null;
                        }
                   

                }
                catch (InternetNotAvailableException Ex)
                {
                    System.Console.WriteLine("No Internet Connectivity while getting Application Settings in class Recipes , in the method GetApplicationSettings - " + Ex.ToString());
                    Crashes.TrackError(Ex);
                    return null;
                }
                catch (ServerNotReachableException Ex)
                {
                    System.Console.WriteLine("Server Not reachable while getting Application Settings in class Recipes , in the method GetApplicationSettings - " + Ex.ToString());
                    Crashes.TrackError(Ex);
                    return null;
                }
                catch (Exception Ex)
                {
                    Ex.Data.Add("BaseServer", HTTPStrings.JALVIRIO.APIM_BASE_URL);
                    Ex.Data.Add("DeviceToken", ApplicationSettings.DeviceToken);
                    Ex.Data.Add("DeviceId", ApplicationSettings.DeviceID);
                    Ex.Data.Add("ApplicationID", ApplicationSettings.ApplicationID);
                    Crashes.TrackError(Ex);

                    return null;
                }
                finally
                {
                    Analytics.TrackEvent("GetApplicationSettings");
                }


            }

        }

    }
}
