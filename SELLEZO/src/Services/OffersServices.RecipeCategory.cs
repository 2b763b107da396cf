using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net.Http;
using System.Threading.Tasks;
using Flurl.Http;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Newtonsoft.Json;
using Xamarin.Forms;
using SELLEZO.Constants;
using SELLEZO.Exceptions;
using SELLEZO.Helpers;
using SELLEZO.Models.Recipes;
using SELLEZO.Settings;

namespace SELLEZO.Services
{
    public partial class OffersServices
    {
        public partial class RecipeServices
        {
            public async Task<RecipeCategoryListResult> GetRecipeCategory()
            {
                RecipeCategoryListResult result = new RecipeCategoryListResult();
                try
                {
                    if (_isRecipeCategoryBusy)
                        return null;

                    _isRecipeCategoryBusy = true;

                    if (ConnectivityHelper.DoIHaveInternet())
                    {
                        bool serverIsReachable = await ConnectivityHelper.IsServerReachableAndRunning(HTTPStrings.JALVIRIO.PRODUCT_SEARCH_BASE_URL, HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT, HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS);
                        if (!serverIsReachable)
                        {
                            throw new ServerNotReachableException(" Server : " + HTTPStrings.JALVIRIO.APIM_BASE_URL + " is not reachable.");
                        }

                        var client = new FlurlClient(HTTPStrings.JALVIRIO.APIM_BASE_URL);
                        if (HTTPStrings.source == "qa")
                        {


                            switch (Device.RuntimePlatform)
                            {

                                case "Android":
                                    client = new FlurlClient(new System.Net.Http.HttpClient(DependencyService.Get<IHTTPClientHandlerCreationService>().GetInsecureHandler()));
                                    client.BaseUrl = HTTPStrings.JALVIRIO.APIM_BASE_URL;
                                    break;
                                default:
                                    System.Net.Http.HttpClient hc = new System.Net.Http.HttpClient(new HttpClientHandler()
                                    {
                                        ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) =>
                                         {
                                             return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
                                         }
                                    }, false);
                                    hc.BaseAddress = new Uri(HTTPStrings.JALVIRIO.APIM_BASE_URL);
                                    client = new FlurlClient(hc);
                                    break;
                            }

                        }

                        var response = await client.Request(String.Format("RecipeServiceAPI/Recipe/GetCategory"))
                            .WithHeader(HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN_KEY, HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN)
                            .AllowHttpStatus()
                            .GetAsync();

                        if (response.IsSuccessStatusCode)
                        {
                            var responseString = await response.Content.ReadAsStringAsync();
                            var data = JsonConvert.DeserializeObject<List<RecipeCategory>>(responseString);
                            result = new RecipeCategoryListResult();
                            result.Items = data;
                            return result;
                        }
                        else
                        {
                            return result;
                        }
                    }
                    else
                    {
                        return result;
                    }
                }
                catch (InternetNotAvailableException ia)
                {
                    Console.WriteLine("Internet Not available while getting RecipeCategory in class Recipes , in the method GetRecipeCategory - " + ia.ToString());
                    Crashes.TrackError(ia);
                    return null;
                }
                catch (ServerNotReachableException sn)
                {
                    Console.WriteLine("Server Not reachable while getting RecipeCategory in class Recipes , in the method GetRecipeCategory - " + sn.ToString());
                    Crashes.TrackError(sn);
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
                    Analytics.TrackEvent("GetRecipeCategory");
                    _isRecipeCategoryBusy = false;
                }
            }

            // Second copies of GetCategoryType, GetRecipeSteps and GetRecipeIngredients: the ones that build are in OffersServices.cs.
            #if DUPLICATE_MEMBER
            public async Task<RecipeCategoryTypeListResult> GetCategoryType()
                {
                    RecipeCategoryTypeListResult result = new RecipeCategoryTypeListResult();
                    try
                    {
                        if (_isRecipeCategoryTypeBusy)
                            return null;

                        _isRecipeCategoryTypeBusy = true;

                        if (ConnectivityHelper.DoIHaveInternet())
                        {
                            bool serverIsReachable = await ConnectivityHelper.IsServerReachableAndRunning(HTTPStrings.JALVIRIO.PRODUCT_SEARCH_BASE_URL, HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT, HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS);
                            if (!serverIsReachable)
                            {
                                throw new ServerNotReachableException(" Server : " + HTTPStrings.JALVIRIO.APIM_BASE_URL + " is not reachable.");
                            }

                            var client = new FlurlClient(HTTPStrings.JALVIRIO.APIM_BASE_URL);
                            if (HTTPStrings.source == "qa")
                            {


                                switch (Device.RuntimePlatform)
                                {

                                    case "Android":
                                        client = new FlurlClient(new System.Net.Http.HttpClient(DependencyService.Get<IHTTPClientHandlerCreationService>().GetInsecureHandler()));
                                        client.BaseUrl = HTTPStrings.JALVIRIO.APIM_BASE_URL;
                                        break;
                                    default:
                                        System.Net.Http.HttpClient hc = new System.Net.Http.HttpClient(new HttpClientHandler()
                                        {
                                            ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) =>
                                            {
                                                return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
                                            }
                                        }, false);
                                        hc.BaseAddress = new Uri(HTTPStrings.JALVIRIO.APIM_BASE_URL);
                                        client = new FlurlClient(hc);
                                        break;
                                }

                            }

                            var response = await client.Request(String.Format("RecipeServiceAPI/Recipe/GetCategoryType"))
                                .WithHeader(HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN_KEY, HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN)
                                .AllowHttpStatus()
                                .GetAsync();

                            if (response.IsSuccessStatusCode)
                            {
                                var responseString = await response.Content.ReadAsStringAsync();
                                var data = JsonConvert.DeserializeObject<List<CategoryType>>(responseString);
                                result = new RecipeCategoryTypeListResult();
                                result.Items = data;
                                return result;
                            }
                            else
                            {
                                return result;
                            }
                        }
                        else
                        {
                            return result;
                        }
                    }
                    catch (InternetNotAvailableException ia)
                    {
                        Console.WriteLine("Internet Not available while getting RecipeCategoryType in class Recipes , in the method GetCategoryType - " + ia.ToString());
                        Crashes.TrackError(ia);
                        return null;
                    }
                    catch (ServerNotReachableException sn)
                    {
                        Console.WriteLine("Server Not reachable while getting RecipeCategoryType in class Recipes , in the method GetCategoryType - " + sn.ToString());
                        Crashes.TrackError(sn);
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
                        Analytics.TrackEvent("GetRecipeCategoryType");
                        _isRecipeCategoryTypeBusy = false;
                    }
                }

                public async Task<RecipeStepsListModel.RecipeStepsListModelResult> GetRecipeSteps(string recipeId)
                {
                    RecipeStepsListModel.RecipeStepsListModelResult result = new RecipeStepsListModel.RecipeStepsListModelResult();
                    try
                    {
                        if (_isRecipeStepsBusy)
                            return null;

                        _isRecipeStepsBusy = true;

                        if (ConnectivityHelper.DoIHaveInternet())
                        {
                            bool serverIsReachable = await ConnectivityHelper.IsServerReachableAndRunning(HTTPStrings.JALVIRIO.PRODUCT_SEARCH_BASE_URL, HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT, HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS);
                            if (!serverIsReachable)
                            {
                                throw new ServerNotReachableException(" Server : " + HTTPStrings.JALVIRIO.APIM_BASE_URL + " is not reachable.");
                            }

                            var client = new FlurlClient(HTTPStrings.JALVIRIO.APIM_BASE_URL);
                            if (HTTPStrings.source == "qa")
                            {


                                switch (Device.RuntimePlatform)
                                {

                                    case "Android":
                                        client = new FlurlClient(new System.Net.Http.HttpClient(DependencyService.Get<IHTTPClientHandlerCreationService>().GetInsecureHandler()));
                                        client.BaseUrl = HTTPStrings.JALVIRIO.APIM_BASE_URL;
                                        break;
                                    default:
                                        System.Net.Http.HttpClient hc = new System.Net.Http.HttpClient(new HttpClientHandler()
                                        {
                                            ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) =>
                                            {
                                                return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
                                            }
                                        }, false);
                                        hc.BaseAddress = new Uri(HTTPStrings.JALVIRIO.APIM_BASE_URL);
                                        client = new FlurlClient(hc);
                                        break;
                                }

                            }

                            var response = await client.Request(String.Format("RecipeServiceAPI/Recipe/GetRecipeSteps?recipeID={0}", recipeId))
                                .WithHeader(HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN_KEY, HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN)
                                .AllowHttpStatus()
                                .GetAsync();

                            if (response.IsSuccessStatusCode)
                            {
                                var responseString = await response.Content.ReadAsStringAsync();
                                var data = JsonConvert.DeserializeObject<List<Steps>>(responseString);
                                result = new RecipeStepsListModel.RecipeStepsListModelResult();
                                result.Items = data;
                                return result;
                            }
                            else
                            {
                                return result;
                            }
                        }
                        else
                        {
                            return result;
                        }
                    }
                    catch (InternetNotAvailableException ia)
                    {
                        Console.WriteLine("Internet Not available while getting Steps in class Recipes , in the method GetRecipeSteps - " + ia.ToString());
                        Crashes.TrackError(ia);
                        return null;
                    }
                    catch (ServerNotReachableException sn)
                    {
                        Console.WriteLine("Server Not reachable while getting Steps in class Recipes , in the method GetRecipeSteps - " + sn.ToString());
                        Crashes.TrackError(sn);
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
                        Analytics.TrackEvent("GetRecipeSteps");
                        _isRecipeStepsBusy = false;
                    }
                }

                public async Task<RecipeIngredientsListModel.RecipeIngredientsListModelResult> GetRecipeIngredients(string recipeId)
                {
                    RecipeIngredientsListModel.RecipeIngredientsListModelResult result = new RecipeIngredientsListModel.RecipeIngredientsListModelResult();
                    try
                    {
                        if (_isRecipeIngredientsBusy)
                            return null;

                        _isRecipeIngredientsBusy = true;

                        if (ConnectivityHelper.DoIHaveInternet())
                        {
                            bool serverIsReachable = await ConnectivityHelper.IsServerReachableAndRunning(HTTPStrings.JALVIRIO.APIM_BASE_URL, HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT, HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS);
                            if (!serverIsReachable)
                            {
                                throw new ServerNotReachableException(" Server : " + HTTPStrings.JALVIRIO.APIM_BASE_URL + " is not reachable.");
                            }

                            var client = new FlurlClient(HTTPStrings.JALVIRIO.APIM_BASE_URL);
                            if (HTTPStrings.source == "qa")
                            {


                                switch (Device.RuntimePlatform)
                                {

                                    case "Android":
                                        client = new FlurlClient(new System.Net.Http.HttpClient(DependencyService.Get<IHTTPClientHandlerCreationService>().GetInsecureHandler()));
                                        client.BaseUrl = HTTPStrings.JALVIRIO.APIM_BASE_URL;
                                        break;
                                    default:
                                        System.Net.Http.HttpClient hc = new System.Net.Http.HttpClient(new HttpClientHandler()
                                        {
                                            ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) =>
                                            {
                                                return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
                                            }
                                        }, false);
                                        hc.BaseAddress = new Uri(HTTPStrings.JALVIRIO.APIM_BASE_URL);
                                        client = new FlurlClient(hc);
                                        break;
                                }

                            }

                            var response = await client.Request(String.Format($"RecipeServiceAPI/Recipe/GetIngredients?recipeID={recipeId}"))
                                .WithHeader(HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN_KEY, HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN)
                                .AllowHttpStatus()
                                .GetAsync();

                            if (response.IsSuccessStatusCode)
                            {
                                var responseString = await response.Content.ReadAsStringAsync();
                                var data = JsonConvert.DeserializeObject<List<Ingredients>>(responseString);
                                result = new RecipeIngredientsListModel.RecipeIngredientsListModelResult();
                                result.Items = data;
                                return result;
                            }
                            else
                            {
                                return result;
                            }
                        }
                        else
                        {
                            return result;
                        }
                    }
                    catch (InternetNotAvailableException ia)
                    {
                        Debug.WriteLine("Internet Not available while getting Ingredients in class Recipes , in the method GetRecipeIngredients - " + ia.ToString());
                        Crashes.TrackError(ia);
                        return null;
                    }
                    catch (ServerNotReachableException sn)
                    {
                        Debug.WriteLine("Server Not reachable while getting Ingredients in class Recipes , in the method GetRecipeIngredients - " + sn.ToString());
                        Crashes.TrackError(sn);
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
                        Analytics.TrackEvent("GetRecipeIngredients");
                        _isRecipeIngredientsBusy = false;
                    }
                }
            #endif

        }
    }
}
