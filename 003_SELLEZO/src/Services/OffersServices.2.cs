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
                                             return true;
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

        }
    }
}
