using System;
using Flurl.Http;
using Xamarin.Forms;

namespace SELLEZO.Services
{
    public partial class OffersServices
    {
        public partial class AccountSettingsServices
        {
            public async System.Threading.Tasks.Task<SELLEZO.Models.AccountSettings.AzureCustomerSaveResponse> SaveMobileCustomerInfo(System.Collections.Generic.Dictionary<string, object> saveCustomerData,
                 bool isSavePin = false, bool isSavePassword = false)
            {
                SELLEZO.Models.AccountSettings.AzureCustomerSaveResponse customerGetResponse
                           = new Models.AccountSettings.AzureCustomerSaveResponse();

                try
                {
                    bool doIHaveInternet = Helpers.ConnectivityHelper.DoIHaveInternet();

                    Acr.UserDialogs.UserDialogs.Instance.HideLoading();

                    if (!doIHaveInternet)
                    {
                        throw new SELLEZO.Exceptions.InternetNotAvailableException(" Internet not available");
                    }
                    else
                    {
                        bool isServerRunning =
                            await Helpers.ConnectivityHelper.IsServerReachableAndRunning(
                            SELLEZO.Constants.HTTPStrings.JALVIRIO.ACCOUNT_SETTINGS_BASE_URL,
                            SELLEZO.Constants.HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT,
                            SELLEZO.Constants.HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS);
                        if (!isServerRunning)
                        {
                            throw new SELLEZO.Exceptions.ServerNotReachableException(" Server : " + SELLEZO.Constants.HTTPStrings.JALVIRIO.ACCOUNT_SETTINGS_BASE_URL +
                                " is not reachable.");
                        }
                        else
                        {
                            var model = new
                            {
                                encrypted_data = GenerateEncryptedData(saveCustomerData)
                            };
                            if (await Plugin.Connectivity.CrossConnectivity.Current.IsRemoteReachable(SELLEZO.Constants.HTTPStrings.JALVIRIO.APIM_BASE_URL))
                            {
                                var client = new Flurl.Http.FlurlClient(SELLEZO.Constants.HTTPStrings.JALVIRIO.APIM_BASE_URL);
                                if (SELLEZO.Constants.HTTPStrings.source == "qa")
                                {
                                    if (Device.RuntimePlatform == Device.Android)
                                    {
                                        client = new Flurl.Http.FlurlClient(new System.Net.Http.HttpClient(DependencyService.Get<Helpers.IHTTPClientHandlerCreationService>()
                                            .GetInsecureHandler()));
                                        client.BaseUrl = SELLEZO.Constants.HTTPStrings.JALVIRIO.APIM_BASE_URL;
                                    }
                                    else
                                    {
                                        var httpClient = new System.Net.Http.HttpClient(new System.Net.Http.HttpClientHandler
                                        {
                                            ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) =>
                                            {
                                                var x = sender?.Headers?.Authorization;
                                                return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
                                            }
                                        }, false);
                                        httpClient.BaseAddress = new Uri(SELLEZO.Constants.HTTPStrings.JALVIRIO.APIM_BASE_URL);
                                        client = new Flurl.Http.FlurlClient(httpClient);
                                    }
                                }

                                var result = await client.Request($"MobileCustomerInfoService/MobileCustomerInfo/SaveMobileCustomerInfoEncrypted")
                                    .WithHeader(SELLEZO.Constants.HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN_KEY, SELLEZO.Constants.HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN).AllowHttpStatus()
                                     .PostJsonAsync(model).ConfigureAwait(false);

                                if (result.IsSuccessStatusCode)
                                {
                                    var content = await result.Content.ReadAsStringAsync();
                                    customerGetResponse = Newtonsoft.Json.JsonConvert.
                                        DeserializeObject<SELLEZO.Models.AccountSettings.AzureCustomerSaveResponse>(content);
                                }
                                else
                                {
                                    throw new System.Net.Http.HttpRequestException("Response status code: " + (int)result.StatusCode);
                                }
                            }
                            else
                            {
                                throw new Exceptions.ServerNotReachableException();
                            }
                        }
                    }
                    customerGetResponse.IsSuccess = true;
                    if (isSavePassword == true)
                    {
                        if (!Settings.ApplicationSettings.IsPasswordSaved)
                        {
                            Settings.ApplicationSettings.IsPasswordSaved = true;
                            if (SELLEZO.Constants.MobilePush.SFMC.MOBILE_PUSH_INITIALIZE)
                            {
                                SELLEZO.Manager.MobilePushManager.Initialize();
                                SELLEZO.Helpers.ApplicationStatistics.TrackCustomerValueWithAttribute(SELLEZO.Constants.MobilePush.SFMC.CUSTOMER_DATA_TABLE, SELLEZO.Constants.MobilePush.SFMC.SAVE_PASSWORD_ATTRIBUTE, "true");
                            }
                            SELLEZO.Helpers.ApplicationStatistics.TrackAction("SAVE_PASSWORD", "true");
                        }
                    }
                    else
                    {
                        if (Settings.ApplicationSettings.IsPasswordSaved)
                        {
                            Settings.ApplicationSettings.IsPasswordSaved = false;
                            if (SELLEZO.Constants.MobilePush.SFMC.MOBILE_PUSH_INITIALIZE)
                            {
                                SELLEZO.Manager.MobilePushManager.Initialize();
                                SELLEZO.Helpers.ApplicationStatistics.TrackCustomerValueWithAttribute(SELLEZO.Constants.MobilePush.SFMC.CUSTOMER_DATA_TABLE, SELLEZO.Constants.MobilePush.SFMC.SAVE_PASSWORD_ATTRIBUTE, "false");
                            }
                            SELLEZO.Helpers.ApplicationStatistics.TrackAction("SAVE_PASSWORD", "false");
                        }
                    }

                    if (isSavePin == true)
                    {
                        if (!Settings.ApplicationSettings.IsCustomerPinSaved)
                        {
                            Settings.ApplicationSettings.IsCustomerPinSaved = true;

                            if (SELLEZO.Constants.MobilePush.SFMC.MOBILE_PUSH_INITIALIZE)
                            {
                                SELLEZO.Manager.MobilePushManager.Initialize();
                                SELLEZO.Helpers.ApplicationStatistics.TrackCustomerValueWithAttribute(SELLEZO.Constants.MobilePush.SFMC.CUSTOMER_DATA_TABLE, SELLEZO.Constants.MobilePush.SFMC.SAVE_PIN_ATTRIBUTE, "true");
                            }
                            SELLEZO.Helpers.ApplicationStatistics.TrackAction("SAVE_PIN", "true");
                        }
                    }
                    else
                    {
                        if (Settings.ApplicationSettings.IsCustomerPinSaved)
                        {
                            Settings.ApplicationSettings.IsCustomerPinSaved = false;

                            if (SELLEZO.Constants.MobilePush.SFMC.MOBILE_PUSH_INITIALIZE)
                            {
                                SELLEZO.Manager.MobilePushManager.Initialize();
                                SELLEZO.Helpers.ApplicationStatistics.TrackCustomerValueWithAttribute(SELLEZO.Constants.MobilePush.SFMC.CUSTOMER_DATA_TABLE, SELLEZO.Constants.MobilePush.SFMC.SAVE_PIN_ATTRIBUTE, "false");
                            }
                            SELLEZO.Helpers.ApplicationStatistics.TrackAction("SAVE_PIN", "false");
                        }
                    }
                }
                catch (SELLEZO.Exceptions.InternetNotAvailableException inaex)
                {
                    System.Console.WriteLine(
                        "Internet Not available while in method SaveMobileCustomerInfo in the class Services.CustomerServices - " + inaex.ToString());
                    Microsoft.AppCenter.Crashes.Crashes.TrackError(inaex);

                    customerGetResponse.IsSuccess = false;
                    customerGetResponse.ErrorCode = "600";
                    customerGetResponse.ResponseCode = 600;
                    customerGetResponse.ExceptionMessage = inaex.Message;
                    customerGetResponse.ErrorDescription = inaex.Message;
                }
                catch (SELLEZO.Exceptions.ServerNotReachableException snaex)
                {
                    System.Console.WriteLine(
                                    "Server not reachable while in method SaveMobileCustomerInfo in the class Services.CustomerServices - " + snaex.ToString());
                    Microsoft.AppCenter.Crashes.Crashes.TrackError(snaex);

                    customerGetResponse.IsSuccess = false;
                    customerGetResponse.ErrorCode = "500";
                    customerGetResponse.ResponseCode = 500;
                    customerGetResponse.ExceptionMessage = snaex.Message;
                    customerGetResponse.ErrorDescription = snaex.Message;

                }
                catch (Exception exception)
                {
                    Microsoft.AppCenter.Crashes.Crashes.TrackError(exception);
                    customerGetResponse.IsSuccess = false;
                    exception.Data.Add("BaseServer", SELLEZO.Constants.HTTPStrings.JALVIRIO.APIM_BASE_URL);
                    exception.Data.Add("DeviceToken", Settings.ApplicationSettings.DeviceToken);
                    exception.Data.Add("DeviceId", Settings.ApplicationSettings.DeviceID);
                    exception.Data.Add("ApplicationID", Settings.ApplicationSettings.ApplicationID);

                }
                return customerGetResponse;

            }


            // A second copy of SearchMobileCustomerInfo: the one that builds is in AccountSettingsServices.cs.
            #if DUPLICATE_MEMBER
            public async System.Threading.Tasks.Task<SELLEZO.Models.AccountSettings.AzureCustomerSaveResponse> SearchMobileCustomerInfo(string aMemberIDData)
            {
                SELLEZO.Models.AccountSettings.AzureCustomerSaveResponse customerGetResponse
                           = new Models.AccountSettings.AzureCustomerSaveResponse();

                try
                {
                    bool doIHaveInternet = Helpers.ConnectivityHelper.DoIHaveInternet();

                    if (!doIHaveInternet)
                    {
                        throw new SELLEZO.Exceptions.InternetNotAvailableException(" Internet not available");
                    }
                    else
                    {
                        bool isServerRunning =
                            await Helpers.ConnectivityHelper.IsServerReachableAndRunning(
                            SELLEZO.Constants.HTTPStrings.JALVIRIO.ACCOUNT_SETTINGS_BASE_URL,
                            SELLEZO.Constants.HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT,
                            SELLEZO.Constants.HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS);
                        if (!isServerRunning)
                        {
                            throw new SELLEZO.Exceptions.ServerNotReachableException(" Server : " + SELLEZO.Constants.HTTPStrings.JALVIRIO.ACCOUNT_SETTINGS_BASE_URL +
                                " is not reachable.");
                        }
                        else
                        {


                            var model = new
                            {
                                CustomerAMemberID = aMemberIDData.ToString()
                            };
                            var client = new Flurl.Http.FlurlClient(SELLEZO.Constants.HTTPStrings.JALVIRIO.APIM_BASE_URL);
                            if (SELLEZO.Constants.HTTPStrings.source == "qa")
                            {
                                if (Device.RuntimePlatform == Device.Android)
                                {
                                    client = new Flurl.Http.FlurlClient(new System.Net.Http.HttpClient(DependencyService.Get<Helpers.IHTTPClientHandlerCreationService>()
                                            .GetInsecureHandler()));
                                    client.BaseUrl = SELLEZO.Constants.HTTPStrings.JALVIRIO.APIM_BASE_URL;
                                }
                                else
                                {
                                    var httpClient = new System.Net.Http.HttpClient(new System.Net.Http.HttpClientHandler
                                    {
                                        ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) =>
                                        {
                                            var x = sender?.Headers?.Authorization;
                                            return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
                                        }
                                    }, false);
                                    httpClient.BaseAddress = new Uri(SELLEZO.Constants.HTTPStrings.JALVIRIO.APIM_BASE_URL);
                                    client = new Flurl.Http.FlurlClient(httpClient);

                                }
                            }
                            System.Net.Http.HttpResponseMessage result = await client.Request($"MobileCustomerInfoService/MobileCustomerInfo/SearchMobileCustomerInfo")
                                .WithHeader(SELLEZO.Constants.HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN_KEY, SELLEZO.Constants.HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN).AllowHttpStatus()
                                 .PostJsonAsync(model);


                            if (result.IsSuccessStatusCode)
                            {
                                var apiResponse = await result.Content.ReadAsStringAsync();

                                string responseRead = apiResponse;
                                customerGetResponse = Newtonsoft.Json.JsonConvert.
                                    DeserializeObject<SELLEZO.Models.AccountSettings.AzureCustomerSaveResponse>(responseRead);


                            }
                            else
                            {
                                throw new System.Net.Http.HttpRequestException("Response status code: " + (int)result.StatusCode);
                            }
                        }
                    }
                    customerGetResponse.IsSuccess = true;
                }
                catch (SELLEZO.Exceptions.InternetNotAvailableException inaex)
                {
                    System.Console.WriteLine(
                        "Internet Not available while in method SaveMobileCustomerInfo in the class Services.CustomerServices - " + inaex.ToString());
                    Microsoft.AppCenter.Crashes.Crashes.TrackError(inaex);

                    customerGetResponse.IsSuccess = false;
                    customerGetResponse.ErrorCode = "600";
                    customerGetResponse.ResponseCode = 600;
                    customerGetResponse.ExceptionMessage = inaex.Message;
                    customerGetResponse.ErrorDescription = inaex.Message;
                }
                catch (SELLEZO.Exceptions.ServerNotReachableException snaex)
                {
                    System.Console.WriteLine(
                                    "Server not reachable while in method SaveMobileCustomerInfo in the class Services.CustomerServices - " + snaex.ToString());
                    Microsoft.AppCenter.Crashes.Crashes.TrackError(snaex);

                    customerGetResponse.IsSuccess = false;
                    customerGetResponse.ErrorCode = "500";
                    customerGetResponse.ResponseCode = 500;
                    customerGetResponse.ExceptionMessage = snaex.Message;
                    customerGetResponse.ErrorDescription = snaex.Message;

                }
                catch (Exception exception)
                {
                    Microsoft.AppCenter.Crashes.Crashes.TrackError(exception);
                    customerGetResponse.IsSuccess = false;
                    exception.Data.Add("BaseServer", SELLEZO.Constants.HTTPStrings.JALVIRIO.APIM_BASE_URL);
                    exception.Data.Add("DeviceToken", Settings.ApplicationSettings.DeviceToken);
                    exception.Data.Add("DeviceId", Settings.ApplicationSettings.DeviceID);
                    exception.Data.Add("ApplicationID", Settings.ApplicationSettings.ApplicationID);

                }
                return customerGetResponse;

            }
            #endif



            public async System.Threading.Tasks.Task<SELLEZO.Models.JALVIRIO.GetCustomerResponseV3> SaveCustomerInAzure(System.Collections.Generic.Dictionary<string, object> saveCustomerData,
                 bool isSavePin, bool isSavePassword)
            {
                SELLEZO.Models.JALVIRIO.GetCustomerResponseV3 customerGetResponse
                           = new Models.JALVIRIO.GetCustomerResponseV3();
                customerGetResponse.RecentOffers = new System.Collections.Generic.List<SELLEZO.Models.JALVIRIO.OfferV2>();
                customerGetResponse.Customer = new Models.JALVIRIO.CustomerV2();

                try
                {
                    bool errorCaught = false;
                    System.Collections.Specialized.NameValueCollection customerData = new System.Collections.Specialized.NameValueCollection();
                    customerData.Clear();
                    bool doIHaveInternet = Helpers.ConnectivityHelper.DoIHaveInternet();

                    customerData.Add("enc_W1Key", Guid.NewGuid().ToString().Trim().ToUpper());
                    customerData.Add("enc_W1Credential", Guid.NewGuid().ToString().Trim().ToUpper());

                    customerData.Add("enc_W1VisaKey", Guid.NewGuid().ToString().Trim().ToUpper());
                    try
                    {
                        customerData.Add("email_address", Helpers.SecurityHelper.EncryptEmail(saveCustomerData[SELLEZO.Constants.Parameters.EMAIL_ADDRESS].ToString()));
                    }
                    catch (Exception ex)
                    {
                        customerData.Add("email_address", saveCustomerData[SELLEZO.Constants.Parameters.EMAIL_ADDRESS].ToString());
                        Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
                    }
                    customerData.Add("first_name", saveCustomerData[SELLEZO.Constants.Parameters.FIRSTNAME].ToString());
                    customerData.Add("last_name", saveCustomerData[SELLEZO.Constants.Parameters.LASTNAME].ToString());
                    customerData.Add("Address1", saveCustomerData[SELLEZO.Constants.Parameters.ADDRESS_1].ToString());
                    customerData.Add("Address2", saveCustomerData[SELLEZO.Constants.Parameters.ADDRESS_2].ToString());
                    customerData.Add("city", saveCustomerData[SELLEZO.Constants.Parameters.CITY].ToString());
                    customerData.Add("state", saveCustomerData[SELLEZO.Constants.Parameters.STATE].ToString());
                    customerData.Add("zip_code", saveCustomerData[SELLEZO.Constants.Parameters.ZIPCODE].ToString());

                    try
                    {
                        customerData.Add("password", Helpers.SecurityHelper.EncryptPassword(saveCustomerData[SELLEZO.Constants.Parameters.PASSWORD].ToString()));
                    }
                    catch (Exception ex)
                    {
                        customerData.Add("password", saveCustomerData[SELLEZO.Constants.Parameters.PASSWORD].ToString());
                        Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
                        if (doIHaveInternet)
                        {
                            errorCaught = true;
                        }
                    }


                    customerData.Add("country", saveCustomerData[SELLEZO.Constants.Parameters.CUSTOMER_COUNTRY].ToString());
                    customerData.Add("telephone_mobile", saveCustomerData[SELLEZO.Constants.Parameters.TELEPHONE_MOBILE].ToString());
                    customerData.Add("customer_type", saveCustomerData[SELLEZO.Constants.Parameters.CUSTOMER_TYPE].ToString());
                    customerData.Add("date_of_birth", saveCustomerData[SELLEZO.Constants.Parameters.CUSTOMER_DATE_OF_BIRTH].ToString());
                    customerData.Add("phone_card", saveCustomerData[SELLEZO.Constants.Parameters.PHONE_CARD].ToString());
                    customerData.Add("phone_type", saveCustomerData[SELLEZO.Constants.Parameters.PHONE_TYPE].ToString());
                    customerData.Add("carrier_codeID", saveCustomerData[SELLEZO.Constants.Parameters.PROVIDER].ToString());
                    customerData.Add("age_range_code", saveCustomerData[SELLEZO.Constants.Parameters.AGE_RANGE_CODE].ToString());
                    customerData.Add("gender_code", saveCustomerData[SELLEZO.Constants.Parameters.GENDER_CODE].ToString());
                    customerData.Add("ethnicity_code", saveCustomerData[SELLEZO.Constants.Parameters.ETHNICITY_CODE_ID].ToString());
                    customerData.Add("new_unique_identifier", saveCustomerData[SELLEZO.Constants.Parameters.NEW_UNIQUE_IDENTIFIER].ToString());

                    customerData.Add("new_unique_id_type", saveCustomerData[SELLEZO.Constants.Parameters.NEW_UNIQUE_ID_TYPE].ToString());
                    customerData.Add("ocr_id", saveCustomerData[SELLEZO.Constants.Parameters.OCR_ID].ToString());
                    customerData.Add("ocr_id_type", saveCustomerData[SELLEZO.Constants.Parameters.OCR_ID_TYPE].ToString());

                    customerData.Add("aMemberNumber", saveCustomerData[SELLEZO.Constants.Parameters.AMEMEBER_NUMBER].ToString());
                    customerData.Add("generate_id2_Ind", saveCustomerData[SELLEZO.Constants.Parameters.GENERATE_ID_2].ToString());
                    customerData.Add("generate_id3_Ind", saveCustomerData[SELLEZO.Constants.Parameters.GENERATE_ID_3].ToString());
                    customerData.Add("increased_id2_length_Ind", saveCustomerData[SELLEZO.Constants.Parameters.INCREASED_ID2_LENGTH].ToString());

                    customerData.Add("card_id", saveCustomerData[SELLEZO.Constants.Parameters.CARD_ID].ToString());
                    customerData.Add("zip_location", saveCustomerData[SELLEZO.Constants.Parameters.ZIPCODE].ToString());




                    Acr.UserDialogs.UserDialogs.Instance.HideLoading();

                    if (!doIHaveInternet)
                    {
                        throw new SELLEZO.Exceptions.InternetNotAvailableException(" Internet not available");
                    }
                    else
                    {
                        bool isServerRunning =
                            await Helpers.ConnectivityHelper.IsServerReachableAndRunning(
                            SELLEZO.Constants.HTTPStrings.JALVIRIO.NEW_ACCOUNT_BASE_URL,
                            SELLEZO.Constants.HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT,
                            SELLEZO.Constants.HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS);
                        if (!isServerRunning)
                        {
                            throw new SELLEZO.Exceptions.ServerNotReachableException(" Server : " + SELLEZO.Constants.HTTPStrings.JALVIRIO.NEW_ACCOUNT_BASE_URL
                                + " is not reachable.");
                        }
                        else
                        {
                            var client = new Flurl.Http.FlurlClient(SELLEZO.Constants.HTTPStrings.JALVIRIO.NEW_ACCOUNT_BASE_URL);
                            if (SELLEZO.Constants.HTTPStrings.source == "qa")
                            {
                                if (Device.RuntimePlatform == Device.Android)
                                {
                                    client = new Flurl.Http.FlurlClient(new System.Net.Http.HttpClient(DependencyService.Get<Helpers.IHTTPClientHandlerCreationService>()
                                            .GetInsecureHandler()));
                                    client.BaseUrl = SELLEZO.Constants.HTTPStrings.JALVIRIO.NEW_ACCOUNT_BASE_URL;
                                }
                                else
                                {
                                    var httpClient = new System.Net.Http.HttpClient(new System.Net.Http.HttpClientHandler
                                    {
                                        ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) =>
                                        {
                                            var x = sender?.Headers?.Authorization;
                                            return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
                                        }
                                    },
                                     true);
                                    httpClient.BaseAddress = new Uri(SELLEZO.Constants.HTTPStrings.JALVIRIO.NEW_ACCOUNT_BASE_URL);

                                    client = new Flurl.Http.FlurlClient(httpClient);

                                }
                            }
                            System.Net.Http.HttpResponseMessage response = null;
                            if (errorCaught == false)
                            {
                                response = await client
       .Request("NewAccountServices/NewAccount/CreateAccount")
       .WithHeader(SELLEZO.Constants.HTTPStrings.JALVIRIO.NEW_ACCOUNT_API_SECURITY_KEY_HEADER_NAME,
                                                        SELLEZO.Constants.HTTPStrings.JALVIRIO.NEW_ACCOUNT_API_SECURITY_KEY)
       .AllowHttpStatus()
       .SendUrlEncodedAsync(System.Net.Http.HttpMethod.Post, customerData);

                            }

                            if (response != null)
                            {
                                var apiResponse = await response.Content.ReadAsStringAsync();

                                string responseRead = apiResponse;
                                customerGetResponse = Newtonsoft.Json.JsonConvert.
                                    DeserializeObject<SELLEZO.Models.JALVIRIO.GetCustomerResponseV3>(responseRead);
                                customerGetResponse.IsSuccess = true;

                            }
                        }
                    }
                    if (isSavePassword == true)
                    {
                        if (!Settings.ApplicationSettings.IsPasswordSaved)
                        {
                            Settings.ApplicationSettings.IsPasswordSaved = true;
                            if (SELLEZO.Constants.MobilePush.SFMC.MOBILE_PUSH_INITIALIZE)
                            {
                                SELLEZO.Manager.MobilePushManager.Initialize();
                                SELLEZO.Helpers.ApplicationStatistics.TrackCustomerValueWithAttribute(SELLEZO.Constants.MobilePush.SFMC.CUSTOMER_DATA_TABLE, SELLEZO.Constants.MobilePush.SFMC.SAVE_PASSWORD_ATTRIBUTE, "true");
                            }
                            SELLEZO.Helpers.ApplicationStatistics.TrackAction("SAVE_PASSWORD", "true");
                        }
                    }
                    else
                    {
                        if (Settings.ApplicationSettings.IsPasswordSaved)
                        {
                            Settings.ApplicationSettings.IsPasswordSaved = false;
                            if (SELLEZO.Constants.MobilePush.SFMC.MOBILE_PUSH_INITIALIZE)
                            {
                                SELLEZO.Manager.MobilePushManager.Initialize();
                                SELLEZO.Helpers.ApplicationStatistics.TrackCustomerValueWithAttribute(SELLEZO.Constants.MobilePush.SFMC.CUSTOMER_DATA_TABLE, SELLEZO.Constants.MobilePush.SFMC.SAVE_PASSWORD_ATTRIBUTE, "false");
                            }
                            SELLEZO.Helpers.ApplicationStatistics.TrackAction("SAVE_PASSWORD", "false");
                        }
                    }

                    if (isSavePin == true)
                    {
                        if (!Settings.ApplicationSettings.IsCustomerPinSaved)
                        {
                            Settings.ApplicationSettings.IsCustomerPinSaved = true;

                            if (SELLEZO.Constants.MobilePush.SFMC.MOBILE_PUSH_INITIALIZE)
                            {
                                SELLEZO.Manager.MobilePushManager.Initialize();
                                SELLEZO.Helpers.ApplicationStatistics.TrackCustomerValueWithAttribute(SELLEZO.Constants.MobilePush.SFMC.CUSTOMER_DATA_TABLE, SELLEZO.Constants.MobilePush.SFMC.SAVE_PIN_ATTRIBUTE, "true");
                            }
                            SELLEZO.Helpers.ApplicationStatistics.TrackAction("SAVE_PIN", "true");
                        }
                    }
                    else
                    {
                        if (Settings.ApplicationSettings.IsCustomerPinSaved)
                        {
                            Settings.ApplicationSettings.IsCustomerPinSaved = false;

                            if (SELLEZO.Constants.MobilePush.SFMC.MOBILE_PUSH_INITIALIZE)
                            {
                                SELLEZO.Manager.MobilePushManager.Initialize();
                                SELLEZO.Helpers.ApplicationStatistics.TrackCustomerValueWithAttribute(SELLEZO.Constants.MobilePush.SFMC.CUSTOMER_DATA_TABLE, SELLEZO.Constants.MobilePush.SFMC.SAVE_PIN_ATTRIBUTE, "false");
                            }
                            SELLEZO.Helpers.ApplicationStatistics.TrackAction("SAVE_PIN", "false");
                        }
                    }
                }
                catch (SELLEZO.Exceptions.InternetNotAvailableException inaex)
                {
                    System.Console.WriteLine(
                        "Internet Not available while in method SaveCustomerInAzure in the class Services.CustomerServices - " + inaex.ToString());
                    Microsoft.AppCenter.Crashes.Crashes.TrackError(inaex);

                    customerGetResponse.IsSuccess = false;
                    customerGetResponse.ErrorCode = "600";
                    customerGetResponse.ResponseCode = 600;
                    customerGetResponse.ExceptionMessage = inaex.Message;
                    customerGetResponse.ErrorDescription = inaex.Message;
                }
                catch (SELLEZO.Exceptions.ServerNotReachableException snaex)
                {
                    System.Console.WriteLine(
                                    "Server not reachable while in method SaveCustomerInAzure in the class Services.CustomerServices - " + snaex.ToString());
                    Microsoft.AppCenter.Crashes.Crashes.TrackError(snaex);

                    customerGetResponse.IsSuccess = false;
                    customerGetResponse.ErrorCode = "500";
                    customerGetResponse.ResponseCode = 500;
                    customerGetResponse.ExceptionMessage = snaex.Message;
                    customerGetResponse.ErrorDescription = snaex.Message;

                }
                catch (Exception exception)
                {
                    Microsoft.AppCenter.Crashes.Crashes.TrackError(exception);
                    customerGetResponse.IsSuccess = false;
                    exception.Data.Add("BaseServer", SELLEZO.Constants.HTTPStrings.JALVIRIO.APIM_BASE_URL);
                    exception.Data.Add("DeviceToken", Settings.ApplicationSettings.DeviceToken);
                    exception.Data.Add("DeviceId", Settings.ApplicationSettings.DeviceID);
                    exception.Data.Add("ApplicationID", Settings.ApplicationSettings.ApplicationID);

                }
                return customerGetResponse;

            }
            public async System.Threading.Tasks.Task<SELLEZO.Models.JALVIRIO.GetCustomerResponseV3> ValidateSavePassword(System.Collections.Generic.Dictionary<string, object> saveCustomerData)
            {
                SELLEZO.Models.JALVIRIO.GetCustomerResponseV3 customerGetResponse
                           = new Models.JALVIRIO.GetCustomerResponseV3();
                customerGetResponse.RecentOffers = new System.Collections.Generic.List<SELLEZO.Models.JALVIRIO.OfferV2>();
                customerGetResponse.Customer = new Models.JALVIRIO.CustomerV2();
                try
                {
                    System.Collections.Specialized.NameValueCollection customerData = new System.Collections.Specialized.NameValueCollection();
                    customerData.Clear();
                    bool doIHaveInternet = Helpers.ConnectivityHelper.DoIHaveInternet();
                    customerData.Add("password", saveCustomerData[SELLEZO.Constants.Parameters.PASSWORD].ToString());

                    Acr.UserDialogs.UserDialogs.Instance.HideLoading();

                    if (!doIHaveInternet)
                    {
                        throw new SELLEZO.Exceptions.InternetNotAvailableException(" Internet not available");
                    }
                    else
                    {
                        bool isServerRunning =
                            await Helpers.ConnectivityHelper.IsServerReachableAndRunning(
                            SELLEZO.Constants.HTTPStrings.JALVIRIO.NEW_ACCOUNT_BASE_URL,
                            SELLEZO.Constants.HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT,
                            SELLEZO.Constants.HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS);
                        if (!isServerRunning)
                        {
                            throw new SELLEZO.Exceptions.ServerNotReachableException(" Server : " + SELLEZO.Constants.HTTPStrings.JALVIRIO.NEW_ACCOUNT_BASE_URL
                                + " is not reachable.");
                        }
                        else
                        {
                            var client = new Flurl.Http.FlurlClient(SELLEZO.Constants.HTTPStrings.JALVIRIO.NEW_ACCOUNT_BASE_URL);
                            if (SELLEZO.Constants.HTTPStrings.source == "qa")
                            {
                                if (Device.RuntimePlatform == Device.Android)
                                {
                                    client = new Flurl.Http.FlurlClient(new System.Net.Http.HttpClient(DependencyService.Get<Helpers.IHTTPClientHandlerCreationService>()
                                            .GetInsecureHandler()));
                                    client.BaseUrl = SELLEZO.Constants.HTTPStrings.JALVIRIO.NEW_ACCOUNT_BASE_URL;
                                }
                                else
                                {
                                    var httpClient = new System.Net.Http.HttpClient(new System.Net.Http.HttpClientHandler
                                    {
                                        ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) =>
                                        {
                                            var x = sender?.Headers?.Authorization;
                                            return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
                                        }
                                    },
                                    false);
                                    httpClient.BaseAddress = new Uri(SELLEZO.Constants.HTTPStrings.JALVIRIO.NEW_ACCOUNT_BASE_URL);

                                    client = new Flurl.Http.FlurlClient(httpClient);
                                }
                            }

                            var response = await client
                                .Request("NewAccountServices/NewAccount/GetCustomerDetails")
                                .WithHeader(SELLEZO.Constants.HTTPStrings.JALVIRIO.NEW_ACCOUNT_API_SECURITY_KEY_HEADER_NAME,
                                                                 SELLEZO.Constants.HTTPStrings.JALVIRIO.NEW_ACCOUNT_API_SECURITY_KEY)
                                .AllowHttpStatus()
                                .SendUrlEncodedAsync(System.Net.Http.HttpMethod.Post, customerData);


                            if (response != null && response.IsSuccessStatusCode)
                            {
                                var apiResponse = await response.Content.ReadAsStringAsync();

                                string responseRead = apiResponse;
                                customerGetResponse = Newtonsoft.Json.JsonConvert.
                                    DeserializeObject<SELLEZO.Models.JALVIRIO.GetCustomerResponseV3>(responseRead);
                            }
                            else
                            {
                                throw new System.Net.Http.HttpRequestException("Response status code: " + (response == null ? 0 : (int)response.StatusCode));
                            }
                        }
                    }
                    customerGetResponse.IsSuccess = true;

                }
                catch (SELLEZO.Exceptions.InternetNotAvailableException inaex)
                {
                    System.Console.WriteLine(
                        "Internet Not available while in method SaveCustomerInAzure in the class Services.CustomerServices - " + inaex.ToString());
                    Microsoft.AppCenter.Crashes.Crashes.TrackError(inaex);

                    customerGetResponse.IsSuccess = false;
                    customerGetResponse.ErrorCode = "600";
                    customerGetResponse.ResponseCode = 600;
                    customerGetResponse.ExceptionMessage = inaex.Message;
                    customerGetResponse.ErrorDescription = inaex.Message;
                }
                catch (SELLEZO.Exceptions.ServerNotReachableException snaex)
                {
                    System.Console.WriteLine(
                                    "Server not reachable while in method SaveCustomerInAzure in the class Services.CustomerServices - " + snaex.ToString());
                    Microsoft.AppCenter.Crashes.Crashes.TrackError(snaex);

                    customerGetResponse.IsSuccess = false;
                    customerGetResponse.ErrorCode = "500";
                    customerGetResponse.ResponseCode = 500;
                    customerGetResponse.ExceptionMessage = snaex.Message;
                    customerGetResponse.ErrorDescription = snaex.Message;

                }
                catch (Exception exception)
                {
                    Microsoft.AppCenter.Crashes.Crashes.TrackError(exception);
                    customerGetResponse.IsSuccess = false;
                    exception.Data.Add("BaseServer", SELLEZO.Constants.HTTPStrings.JALVIRIO.NEW_ACCOUNT_BASE_URL);
                    exception.Data.Add("DeviceToken", Settings.ApplicationSettings.DeviceToken);
                    exception.Data.Add("DeviceId", Settings.ApplicationSettings.DeviceID);
                    exception.Data.Add("ApplicationID", Settings.ApplicationSettings.ApplicationID);

                }
                return customerGetResponse;
            }

            public async System.Threading.Tasks.Task<SELLEZO.Models.AccountSettings.EmailResponseV2> LoginCheckEmail(string email)
            {
                SELLEZO.Models.AccountSettings.EmailResponseV2 loginCheckEmailResponse = new Models.AccountSettings.EmailResponseV2();

                try
                {
                    bool doIHaveInternet = Helpers.ConnectivityHelper.DoIHaveInternet();

                    if (!doIHaveInternet)
                    {
                        throw new SELLEZO.Exceptions.InternetNotAvailableException(" Internet not available");
                    }
                    else
                    {
                        bool isServerRunning =
                            await Helpers.ConnectivityHelper.IsServerReachableAndRunning(
                            SELLEZO.Constants.HTTPStrings.JALVIRIO.ACCOUNT_SETTINGS_BASE_URL,
                            SELLEZO.Constants.HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT,
                            SELLEZO.Constants.HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS);
                        if (!isServerRunning)
                        {
                            throw new SELLEZO.Exceptions.ServerNotReachableException(" Server : " + SELLEZO.Constants.HTTPStrings.JALVIRIO.ACCOUNT_SETTINGS_BASE_URL + " is not reachable.");
                        }
                        else
                        {
                            var model = new
                            {
                                email_address = Helpers.SecurityHelper.EncryptEmail(email)
                            };
                            var client = new Flurl.Http.FlurlClient(SELLEZO.Constants.HTTPStrings.JALVIRIO.APIM_BASE_URL);
                            if (SELLEZO.Constants.HTTPStrings.source == "qa")
                            {
                                if (Device.RuntimePlatform == Device.Android)
                                {
                                    client = new Flurl.Http.FlurlClient(new System.Net.Http.HttpClient(DependencyService.Get<Helpers.IHTTPClientHandlerCreationService>()
                                            .GetInsecureHandler()));
                                    client.BaseUrl = SELLEZO.Constants.HTTPStrings.JALVIRIO.APIM_BASE_URL;
                                }
                                else
                                {
                                    var httpClient = new System.Net.Http.HttpClient(new System.Net.Http.HttpClientHandler
                                    {
                                        ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) =>
                                        {
                                            var x = sender?.Headers?.Authorization;
                                            return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
                                        }
                                    }, false);
                                    httpClient.BaseAddress = new Uri(SELLEZO.Constants.HTTPStrings.JALVIRIO.APIM_BASE_URL);
                                    client = new Flurl.Http.FlurlClient(httpClient);
                                }
                            }
                            var result = await client.Request($"MobileCustomerInfoService/MobileCustomerInfo/LoginCheckEmailV2")
                                .WithHeader(SELLEZO.Constants.HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN_KEY, SELLEZO.Constants.HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN).AllowHttpStatus()
                             .PostJsonAsync(model);

                            if (result.IsSuccessStatusCode)
                            {
                                var apiResponse = await result.Content.ReadAsStringAsync();

                                string responseRead = apiResponse;
                                loginCheckEmailResponse = Newtonsoft.Json.JsonConvert.
                                    DeserializeObject<SELLEZO.Models.AccountSettings.EmailResponseV2>(responseRead);
                            }
                        }
                    }

                }
                catch (SELLEZO.Exceptions.ServerNotReachableException snaex)
                {
                    System.Console.WriteLine(
                        "Server is not reachable while in method LoginCheckEmail in the class Services.CustomerServices - " + snaex.ToString());
                    Microsoft.AppCenter.Crashes.Crashes.TrackError(snaex);
                    loginCheckEmailResponse.IsSuccess = false;
                    loginCheckEmailResponse.ErrorCode = "500";
                    loginCheckEmailResponse.ResponseCode = 500;
                    loginCheckEmailResponse.ExceptionMessage = snaex.Message;
                    loginCheckEmailResponse.ErrorDescription = snaex.Message;
                }
                catch (SELLEZO.Exceptions.InternetNotAvailableException inaex)
                {
                    System.Console.WriteLine(
                        "Internet not available while in method LoginCheckEmail in the class Services.CustomerServices - " + inaex.ToString());
                    Microsoft.AppCenter.Crashes.Crashes.TrackError(inaex);

                    loginCheckEmailResponse.IsSuccess = false;
                    loginCheckEmailResponse.ErrorCode = "600";
                    loginCheckEmailResponse.ResponseCode = 600;
                    loginCheckEmailResponse.ExceptionMessage = inaex.Message;
                    loginCheckEmailResponse.ErrorDescription = inaex.Message;
                }
                catch (Exception exception)
                {
                    Microsoft.AppCenter.Crashes.Crashes.TrackError(exception);
                    loginCheckEmailResponse.IsSuccess = false;
                    exception.Data.Add("BaseServer", SELLEZO.Constants.HTTPStrings.JALVIRIO.APIM_BASE_URL);
                    exception.Data.Add("DeviceToken", Settings.ApplicationSettings.DeviceToken);
                    exception.Data.Add("DeviceId", Settings.ApplicationSettings.DeviceID);
                    exception.Data.Add("ApplicationID", Settings.ApplicationSettings.ApplicationID);
                }

                return loginCheckEmailResponse;
            }

            // Second copies of GetAppVersion, GetCustomerByCriteria and GetCustomerRecord: the ones that build are in OffersServices.AppVersionAndCustomerSearch.cs.
            #if DUPLICATE_MEMBER
            public async System.Threading.Tasks.Task<SELLEZO.Models.AppSettings.AppVersionsResponse> GetAppVersion()
            {
                SELLEZO.Models.AppSettings.AppVersionsResponse appVersionsResponse = new Models.AppSettings.AppVersionsResponse();

                try
                {
                    bool doIHaveInternet = Helpers.ConnectivityHelper.DoIHaveInternet();

                    if (!doIHaveInternet)
                    {
                        throw new SELLEZO.Exceptions.InternetNotAvailableException(" Internet not available");
                    }
                    else
                    {
                        bool isServerRunning =
                            await Helpers.ConnectivityHelper.IsServerReachableAndRunning(
                            SELLEZO.Constants.HTTPStrings.JALVIRIO.ACCOUNT_SETTINGS_BASE_URL,
                            SELLEZO.Constants.HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT,
                            SELLEZO.Constants.HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS);
                        if (!isServerRunning)
                        {
                            throw new SELLEZO.Exceptions.ServerNotReachableException(" Server : " + SELLEZO.Constants.HTTPStrings.JALVIRIO.ACCOUNT_SETTINGS_BASE_URL + " is not reachable.");
                        }
                        else
                        {
                            var model = new
                            {
                                DummyData = ""
                            };
                            var client = new Flurl.Http.FlurlClient(SELLEZO.Constants.HTTPStrings.JALVIRIO.APIM_BASE_URL);
                            if (SELLEZO.Constants.HTTPStrings.source == "qa")
                            {
                                if (Device.RuntimePlatform == Device.Android)
                                {
                                    client = new Flurl.Http.FlurlClient(new System.Net.Http.HttpClient(DependencyService.Get<Helpers.IHTTPClientHandlerCreationService>()
                                            .GetInsecureHandler()));
                                    client.BaseUrl = SELLEZO.Constants.HTTPStrings.JALVIRIO.APIM_BASE_URL;
                                }
                                else
                                {
                                    var httpClient = new System.Net.Http.HttpClient(new System.Net.Http.HttpClientHandler
                                    {
                                        ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) =>
                                        {
                                            var x = sender?.Headers?.Authorization;
                                            return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
                                        }
                                    }, false);
                                    httpClient.BaseAddress = new Uri(SELLEZO.Constants.HTTPStrings.JALVIRIO.APIM_BASE_URL);
                                    client = new Flurl.Http.FlurlClient(httpClient);
                                }
                            }
                            var result = await client.Request($"MobileCustomerInfoService/MobileCustomerInfo/GetAppVersion")
                                .WithHeader(SELLEZO.Constants.HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN_KEY, SELLEZO.Constants.HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN).AllowHttpStatus()
                             .PostJsonAsync(model);

                            if (result.IsSuccessStatusCode)
                            {
                                var apiResponse = await result.Content.ReadAsStringAsync();

                                string responseRead = apiResponse;
                                appVersionsResponse = Newtonsoft.Json.JsonConvert.
                                    DeserializeObject<SELLEZO.Models.AppSettings.AppVersionsResponse>(responseRead);
                            }
                        }
                    }

                }
                catch (SELLEZO.Exceptions.ServerNotReachableException snaex)
                {
                    System.Console.WriteLine(
                        "Server is not reachable while in method LoginCheckEmail in the class Services.CustomerServices - " + snaex.ToString());
                    Microsoft.AppCenter.Crashes.Crashes.TrackError(snaex);
                    appVersionsResponse.IsSuccess = false;
                    appVersionsResponse.ErrorCode = "500";
                    appVersionsResponse.ResponseCode = 500;
                    appVersionsResponse.ExceptionMessage = snaex.Message;
                    appVersionsResponse.ErrorDescription = snaex.Message;
                }
                catch (SELLEZO.Exceptions.InternetNotAvailableException inaex)
                {
                    System.Console.WriteLine(
                        "Internet not available while in method LoginCheckEmail in the class Services.CustomerServices - " + inaex.ToString());
                    Microsoft.AppCenter.Crashes.Crashes.TrackError(inaex);

                    appVersionsResponse.IsSuccess = false;
                    appVersionsResponse.ErrorCode = "600";
                    appVersionsResponse.ResponseCode = 600;
                    appVersionsResponse.ExceptionMessage = inaex.Message;
                    appVersionsResponse.ErrorDescription = inaex.Message;
                }
                catch (Exception exception)
                {
                    Microsoft.AppCenter.Crashes.Crashes.TrackError(exception);
                    appVersionsResponse.IsSuccess = false;
                    exception.Data.Add("BaseServer", SELLEZO.Constants.HTTPStrings.JALVIRIO.APIM_BASE_URL);
                    exception.Data.Add("DeviceToken", Settings.ApplicationSettings.DeviceToken);
                    exception.Data.Add("DeviceId", Settings.ApplicationSettings.DeviceID);
                    exception.Data.Add("ApplicationID", Settings.ApplicationSettings.ApplicationID);
                }

                return appVersionsResponse;
            }

            public async System.Threading.Tasks.Task<SELLEZO.Models.AccountSettings.CustomerSearchResponse> GetCustomerByCriteria(
                SELLEZO.Models.AccountSettings.CustomerSearchRequest customer)
            {
                SELLEZO.Models.AccountSettings.CustomerSearchResponse customerSearchResponse
                           = new Models.AccountSettings.CustomerSearchResponse();

                try
                {
                    bool doIHaveInternet = Helpers.ConnectivityHelper.DoIHaveInternet();

                    if (!doIHaveInternet)
                    {
                        throw new SELLEZO.Exceptions.InternetNotAvailableException(" Internet not available");
                    }
                    else
                    {
                        bool isServerRunning =
                            await Helpers.ConnectivityHelper.IsServerReachableAndRunning(
                            SELLEZO.Constants.HTTPStrings.JALVIRIO.ACCOUNT_SETTINGS_BASE_URL,
                            SELLEZO.Constants.HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT,
                            SELLEZO.Constants.HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS);
                        if (!isServerRunning)
                        {
                            throw new SELLEZO.Exceptions.ServerNotReachableException(" Server : " + SELLEZO.Constants.HTTPStrings.JALVIRIO.ACCOUNT_SETTINGS_BASE_URL +
                                " is not reachable.");
                        }
                        else
                        {
                            var client = new Flurl.Http.FlurlClient(SELLEZO.Constants.HTTPStrings.JALVIRIO.APIM_BASE_URL);
                            if (SELLEZO.Constants.HTTPStrings.source == "qa")
                            {
                                if (Device.RuntimePlatform == Device.Android)
                                {
                                    client = new Flurl.Http.FlurlClient(new System.Net.Http.HttpClient(DependencyService.Get<Helpers.IHTTPClientHandlerCreationService>()
                                            .GetInsecureHandler()));
                                    client.BaseUrl = SELLEZO.Constants.HTTPStrings.JALVIRIO.APIM_BASE_URL;
                                }
                                else
                                {
                                    var httpClient = new System.Net.Http.HttpClient(new System.Net.Http.HttpClientHandler
                                    {
                                        ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) =>
                                        {
                                            var x = sender?.Headers?.Authorization;
                                            return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
                                        }
                                    }, false);
                                    httpClient.BaseAddress = new Uri(SELLEZO.Constants.HTTPStrings.JALVIRIO.APIM_BASE_URL);
                                    client = new Flurl.Http.FlurlClient(httpClient);
                                }
                            }
                            var result = await client.Request($"MobileCustomerInfoService/MobileCustomerInfo/GetCustomerByCriteria")
                                .WithHeader(SELLEZO.Constants.HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN_KEY, SELLEZO.Constants.HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN).AllowHttpStatus()
                                .PostJsonAsync(customer);
                            if (!result.IsSuccessStatusCode)
                            {
                                throw new System.Net.Http.HttpRequestException("Response status code: " + (int)result.StatusCode);
                            }


                            if (result.IsSuccessStatusCode)
                            {
                                var apiResponse = await result.Content.ReadAsStringAsync();

                                string responseRead = apiResponse;
                                customerSearchResponse = Newtonsoft.Json.JsonConvert.
                                    DeserializeObject<SELLEZO.Models.AccountSettings.CustomerSearchResponse>(responseRead);
                            }
                        }
                    }
                    customerSearchResponse.IsSuccess = true; ;
                }
                catch (SELLEZO.Exceptions.InternetNotAvailableException inaex)
                {
                    System.Console.WriteLine(
                        "Internet Not available while in method GetCustomerByCriteria in the class Services.CustomerServices - " + inaex.ToString());
                    Microsoft.AppCenter.Crashes.Crashes.TrackError(inaex);

                    customerSearchResponse.IsSuccess = false;
                    customerSearchResponse.ErrorCode = "600";
                    customerSearchResponse.ResponseCode = 600;
                    customerSearchResponse.ExceptionMessage = inaex.Message;
                    customerSearchResponse.ErrorDescription = inaex.Message;
                }
                catch (SELLEZO.Exceptions.ServerNotReachableException snaex)
                {
                    System.Console.WriteLine(
                                    "Server not reachable while in method GetCustomerByCriteria in the class Services.CustomerServices - " + snaex.ToString());
                    Microsoft.AppCenter.Crashes.Crashes.TrackError(snaex);

                    customerSearchResponse.IsSuccess = false;
                    customerSearchResponse.ErrorCode = "500";
                    customerSearchResponse.ResponseCode = 500;
                    customerSearchResponse.ExceptionMessage = snaex.Message;
                    customerSearchResponse.ErrorDescription = snaex.Message;
                }
                catch (Exception exception)
                {
                    customerSearchResponse.IsSuccess = false;
                    exception.Data.Add("BaseServer", SELLEZO.Constants.HTTPStrings.JALVIRIO.ACCOUNT_SETTINGS_BASE_URL);
                    exception.Data.Add("DeviceToken", Settings.ApplicationSettings.DeviceToken);
                    exception.Data.Add("DeviceId", Settings.ApplicationSettings.DeviceID);
                    exception.Data.Add("ApplicationID", Settings.ApplicationSettings.ApplicationID);
                    Microsoft.AppCenter.Crashes.Crashes.TrackError(exception);
                }
                return customerSearchResponse;
            }

            public async System.Threading.Tasks.Task<SELLEZO.Models.AccountSettings.CustomerSearchResponse> GetCustomerRecord(
                SELLEZO.Models.AccountSettings.CustomerRecordRequest customer)
            {
                SELLEZO.Models.AccountSettings.CustomerSearchResponse customerSearchResponse
                           = new Models.AccountSettings.CustomerSearchResponse();

                try
                {
                    bool doIHaveInternet = Helpers.ConnectivityHelper.DoIHaveInternet();

                    if (!doIHaveInternet)
                    {
                        throw new SELLEZO.Exceptions.InternetNotAvailableException(" Internet not available");
                    }
                    else
                    {
                        bool isServerRunning =
                            await Helpers.ConnectivityHelper.IsServerReachableAndRunning(
                            SELLEZO.Constants.HTTPStrings.JALVIRIO.ACCOUNT_SETTINGS_BASE_URL,
                            SELLEZO.Constants.HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT,
                            SELLEZO.Constants.HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS);
                        if (!isServerRunning)
                        {
                            throw new SELLEZO.Exceptions.ServerNotReachableException(" Server : " + SELLEZO.Constants.HTTPStrings.JALVIRIO.ACCOUNT_SETTINGS_BASE_URL +
                                " is not reachable.");
                        }
                        else
                        {
                            var client = new Flurl.Http.FlurlClient(SELLEZO.Constants.HTTPStrings.JALVIRIO.APIM_BASE_URL);
                            if (SELLEZO.Constants.HTTPStrings.source == "qa")
                            {
                                if (Device.RuntimePlatform == Device.Android)
                                {
                                    client = new Flurl.Http.FlurlClient(new System.Net.Http.HttpClient(DependencyService.Get<Helpers.IHTTPClientHandlerCreationService>()
                                            .GetInsecureHandler()));
                                    client.BaseUrl = SELLEZO.Constants.HTTPStrings.JALVIRIO.APIM_BASE_URL;
                                }
                                else
                                {
                                    var httpClient = new System.Net.Http.HttpClient(new System.Net.Http.HttpClientHandler
                                    {
                                        ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) =>
                                        {
                                            var x = sender?.Headers?.Authorization;
                                            return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
                                        }
                                    }, false);
                                    httpClient.BaseAddress = new Uri(SELLEZO.Constants.HTTPStrings.JALVIRIO.APIM_BASE_URL);
                                    client = new Flurl.Http.FlurlClient(httpClient);
                                }
                            }
                            var result = await client.Request($"MobileCustomerInfoService/MobileCustomerInfo/GetCustomerRecord")
                                .WithHeader(SELLEZO.Constants.HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN_KEY, SELLEZO.Constants.HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN).AllowHttpStatus()
                                .PostJsonAsync(customer);
                            if (!result.IsSuccessStatusCode)
                            {
                                throw new System.Net.Http.HttpRequestException("Response status code: " + (int)result.StatusCode);
                            }


                            if (result.IsSuccessStatusCode)
                            {
                                var apiResponse = await result.Content.ReadAsStringAsync();

                                string responseRead = apiResponse;
                                customerSearchResponse = Newtonsoft.Json.JsonConvert.
                                    DeserializeObject<SELLEZO.Models.AccountSettings.CustomerSearchResponse>(responseRead);
                            }
                        }
                    }
                    customerSearchResponse.IsSuccess = true; ;
                }
                catch (SELLEZO.Exceptions.InternetNotAvailableException inaex)
                {
                    System.Console.WriteLine(
                        "Internet Not available while in method GetCustomerRecord in the class Services.CustomerServices - " + inaex.ToString());
                    Microsoft.AppCenter.Crashes.Crashes.TrackError(inaex);

                    customerSearchResponse.IsSuccess = false;
                    customerSearchResponse.ErrorCode = "600";
                    customerSearchResponse.ResponseCode = 600;
                    customerSearchResponse.ExceptionMessage = inaex.Message;
                    customerSearchResponse.ErrorDescription = inaex.Message;
                }
                catch (SELLEZO.Exceptions.ServerNotReachableException snaex)
                {
                    System.Console.WriteLine(
                                    "Server not reachable while in method GetCustomerRecord in the class Services.CustomerServices - " + snaex.ToString());
                    Microsoft.AppCenter.Crashes.Crashes.TrackError(snaex);

                    customerSearchResponse.IsSuccess = false;
                    customerSearchResponse.ErrorCode = "500";
                    customerSearchResponse.ResponseCode = 500;
                    customerSearchResponse.ExceptionMessage = snaex.Message;
                    customerSearchResponse.ErrorDescription = snaex.Message;
                }
                catch (Exception exception)
                {
                    customerSearchResponse.IsSuccess = false;
                    exception.Data.Add("BaseServer", SELLEZO.Constants.HTTPStrings.JALVIRIO.ACCOUNT_SETTINGS_BASE_URL);
                    exception.Data.Add("DeviceToken", Settings.ApplicationSettings.DeviceToken);
                    exception.Data.Add("DeviceId", Settings.ApplicationSettings.DeviceID);
                    exception.Data.Add("ApplicationID", Settings.ApplicationSettings.ApplicationID);
                    Microsoft.AppCenter.Crashes.Crashes.TrackError(exception);
                }
                return customerSearchResponse;
            }
            #endif

            public async System.Threading.Tasks.Task<SELLEZO.Models.Profile.GetMyPreference> GetCustomerPreference()
            {
                SELLEZO.Models.Profile.GetMyPreference getCustomerPreference = new Models.Profile.GetMyPreference();

                try
                {
                    bool doIHaveInternet = Helpers.ConnectivityHelper.DoIHaveInternet();

                    if (!doIHaveInternet)
                    {
                        throw new SELLEZO.Exceptions.InternetNotAvailableException(" Internet not available");
                    }
                    else
                    {
                        bool isServerRunning =
                            await Helpers.ConnectivityHelper.IsServerReachableAndRunning(
                            SELLEZO.Constants.HTTPStrings.JALVIRIO.ACCOUNT_SETTINGS_BASE_URL,
                            SELLEZO.Constants.HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT,
                            SELLEZO.Constants.HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS);
                        if (!isServerRunning)
                        {
                            throw new SELLEZO.Exceptions.ServerNotReachableException(" Server : " + SELLEZO.Constants.HTTPStrings.JALVIRIO.ACCOUNT_SETTINGS_BASE_URL +
                                " is not reachable.");
                        }
                        else
                        {
                            var model = new
                            {
                                DataModel = new[]
                                {
                                    new
                                    {
                                        Key = "aMemberNumber",    Value = Settings.ApplicationSettings.CustomerAmemberID,
                                    },
                                }
                            };
                            var client = new Flurl.Http.FlurlClient(SELLEZO.Constants.HTTPStrings.JALVIRIO.APIM_BASE_URL);
                            if (SELLEZO.Constants.HTTPStrings.source == "qa")
                            {
                                if (Device.RuntimePlatform == Device.Android)
                                {
                                    client = new Flurl.Http.FlurlClient(new System.Net.Http.HttpClient(DependencyService.Get<Helpers.IHTTPClientHandlerCreationService>()
                                            .GetInsecureHandler()));
                                    client.BaseUrl = SELLEZO.Constants.HTTPStrings.JALVIRIO.APIM_BASE_URL;
                                }
                                else
                                {
                                    var httpClient = new System.Net.Http.HttpClient(new System.Net.Http.HttpClientHandler
                                    {
                                        ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) =>
                                        {
                                            var x = sender?.Headers?.Authorization;
                                            return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
                                        }
                                    }, false);
                                    httpClient.BaseAddress = new Uri(SELLEZO.Constants.HTTPStrings.JALVIRIO.APIM_BASE_URL);
                                    client = new Flurl.Http.FlurlClient(httpClient);
                                }
                            }
                            var result = await client.Request($"MyPreferencesServices/MyPreferences/GetCustomerPreference")
                                .WithHeader(SELLEZO.Constants.HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN_KEY, SELLEZO.Constants.HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN).AllowHttpStatus()
                                .PostJsonAsync(model);

                            if (result.IsSuccessStatusCode)
                            {
                                var apiResponse = await result.Content.ReadAsStringAsync();

                                string responseRead = apiResponse;
                                getCustomerPreference = Newtonsoft.Json.JsonConvert.
                                    DeserializeObject<SELLEZO.Models.Profile.GetMyPreference>(responseRead);
                            }
                        }
                    }

                }
                catch (SELLEZO.Exceptions.ServerNotReachableException snaex)
                {
                    System.Console.WriteLine(
                        "Server is not reachable while in method GetCustomerPreference in the class Services.CustomerServices - " + snaex.ToString());
                    Microsoft.AppCenter.Crashes.Crashes.TrackError(snaex);
                    getCustomerPreference.IsSuccess = false;
                    getCustomerPreference.ErrorCode = "500";
                    getCustomerPreference.ResponseCode = 500;
                    getCustomerPreference.ExceptionMessage = snaex.Message;
                    getCustomerPreference.ErrorDescription = snaex.Message;
                }
                catch (SELLEZO.Exceptions.InternetNotAvailableException inaex)
                {
                    System.Console.WriteLine(
                        "Internet not available while in method GetCustomerPreference in the class Services.CustomerServices - " + inaex.ToString());
                    Microsoft.AppCenter.Crashes.Crashes.TrackError(inaex);

                    getCustomerPreference.IsSuccess = false;
                    getCustomerPreference.ErrorCode = "600";
                    getCustomerPreference.ResponseCode = 600;
                    getCustomerPreference.ExceptionMessage = inaex.Message;
                    getCustomerPreference.ErrorDescription = inaex.Message;
                }
                catch (Exception exception)
                {
                    Microsoft.AppCenter.Crashes.Crashes.TrackError(exception);
                    getCustomerPreference.IsSuccess = false;
                    exception.Data.Add("BaseServer", SELLEZO.Constants.HTTPStrings.JALVIRIO.APIM_BASE_URL);
                    exception.Data.Add("DeviceToken", Settings.ApplicationSettings.DeviceToken);
                    exception.Data.Add("DeviceId", Settings.ApplicationSettings.DeviceID);
                    exception.Data.Add("ApplicationID", Settings.ApplicationSettings.ApplicationID);
                }

                return getCustomerPreference;
            }

            public async System.Threading.Tasks.Task<SELLEZO.Models.Profile.SaveMyPreference> SaveCustomerPreference(System.Collections.Generic.Dictionary<string, object> customerPreference)
            {
                SELLEZO.Models.Profile.SaveMyPreference saveMyPreference = new Models.Profile.SaveMyPreference();

                try
                {
                    var model = new
                    {
                        DataModel = new[]
                        {
                            new
                            {
                                Key = "aMemberNumber",    Value = Settings.ApplicationSettings.CustomerAmemberID,
                            },
                            new
                            {
                                Key = "ethnicity_code",     Value = customerPreference[SELLEZO.Constants.Parameters.ETHNICITY_CODE_ID].ToString(),
                            },
                            new
                            {
                                Key = "age_range_code",    Value = customerPreference[SELLEZO.Constants.Parameters.AGE_RANGE_CODE].ToString(),
                            },
                            new
                            {
                                Key = "gender_code",    Value = customerPreference[SELLEZO.Constants.Parameters.GENDER_CODE].ToString(),
                            },
                            new
                            {
                                Key = "number_of_children",     Value = customerPreference[SELLEZO.Constants.Parameters.NUMBER_OF_CHILDREN].ToString(),
                            },
                            new
                            {
                                Key = "last_updated_source",     Value = customerPreference[SELLEZO.Constants.Parameters.LAST_UPDATED_SOURCE].ToString(),
                            },
                        }
                    };

                    bool doIHaveInternet = Helpers.ConnectivityHelper.DoIHaveInternet();

                    if (!doIHaveInternet)
                    {
                        throw new SELLEZO.Exceptions.InternetNotAvailableException(" Internet not available");
                    }
                    else
                    {
                        bool isServerRunning =
                            await Helpers.ConnectivityHelper.IsServerReachableAndRunning(
                            SELLEZO.Constants.HTTPStrings.JALVIRIO.ACCOUNT_SETTINGS_BASE_URL,
                            SELLEZO.Constants.HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT,
                            SELLEZO.Constants.HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS);
                        if (!isServerRunning)
                        {
                            throw new SELLEZO.Exceptions.ServerNotReachableException(" Server : " + SELLEZO.Constants.HTTPStrings.JALVIRIO.ACCOUNT_SETTINGS_BASE_URL +
                                " is not reachable.");
                        }
                        else
                        {
                            var client = new Flurl.Http.FlurlClient(SELLEZO.Constants.HTTPStrings.JALVIRIO.APIM_BASE_URL);
                            if (SELLEZO.Constants.HTTPStrings.source == "qa")
                            {
                                if (Device.RuntimePlatform == Device.Android)
                                {
                                    client = new Flurl.Http.FlurlClient(new System.Net.Http.HttpClient(DependencyService.Get<Helpers.IHTTPClientHandlerCreationService>()
                                            .GetInsecureHandler()));
                                    client.BaseUrl = SELLEZO.Constants.HTTPStrings.JALVIRIO.APIM_BASE_URL;
                                }
                                else
                                {
                                    var httpClient = new System.Net.Http.HttpClient(new System.Net.Http.HttpClientHandler
                                    {
                                        ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) =>
                                        {
                                            var x = sender?.Headers?.Authorization;
                                            return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
                                        }
                                    }, false);
                                    httpClient.BaseAddress = new Uri(SELLEZO.Constants.HTTPStrings.JALVIRIO.APIM_BASE_URL);
                                    client = new Flurl.Http.FlurlClient(httpClient);
                                }
                            }
                            var result = await client.Request($"MyPreferencesServices/MyPreferences/SaveCustomerPreference")
                                .WithHeader(SELLEZO.Constants.HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN_KEY, SELLEZO.Constants.HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN).AllowHttpStatus()
                                .PostJsonAsync(model);

                            if (result.IsSuccessStatusCode)
                            {
                                var apiResponse = await result.Content.ReadAsStringAsync();

                                string responseRead = apiResponse;
                                saveMyPreference = Newtonsoft.Json.JsonConvert.
                                    DeserializeObject<SELLEZO.Models.Profile.SaveMyPreference>(responseRead);

                                saveMyPreference.IsSuccess = true;
                            }
                        }
                    }

                }
                catch (SELLEZO.Exceptions.ServerNotReachableException snaex)
                {
                    System.Console.WriteLine(
                        "Server is not reachable while in method SaveCustomerPreference in the class Services.CustomerServices - " + snaex.ToString());
                    Microsoft.AppCenter.Crashes.Crashes.TrackError(snaex);
                    saveMyPreference.IsSuccess = false;
                    saveMyPreference.ErrorCode = "500";
                    saveMyPreference.ResponseCode = 500;
                    saveMyPreference.ExceptionMessage = snaex.Message;
                    saveMyPreference.ErrorDescription = snaex.Message;
                }
                catch (SELLEZO.Exceptions.InternetNotAvailableException inaex)
                {
                    System.Console.WriteLine(
                        "Internet not available while in method SaveCustomerPreference in the class Services.CustomerServices - " + inaex.ToString());
                    Microsoft.AppCenter.Crashes.Crashes.TrackError(inaex);

                    saveMyPreference.IsSuccess = false;
                    saveMyPreference.ErrorCode = "600";
                    saveMyPreference.ResponseCode = 600;
                    saveMyPreference.ExceptionMessage = inaex.Message;
                    saveMyPreference.ErrorDescription = inaex.Message;
                }
                catch (Exception exception)
                {
                    Microsoft.AppCenter.Crashes.Crashes.TrackError(exception);
                    saveMyPreference.IsSuccess = false;
                    exception.Data.Add("BaseServer", SELLEZO.Constants.HTTPStrings.JALVIRIO.APIM_BASE_URL);
                    exception.Data.Add("DeviceToken", Settings.ApplicationSettings.DeviceToken);
                    exception.Data.Add("DeviceId", Settings.ApplicationSettings.DeviceID);
                    exception.Data.Add("ApplicationID", Settings.ApplicationSettings.ApplicationID);
                }

                return saveMyPreference;
            }
        }
    }
}
