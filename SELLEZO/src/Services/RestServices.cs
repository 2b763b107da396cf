using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using Flurl.Http;
using Newtonsoft.Json.Linq;
using Xamarin.Forms;
using SELLEZO.Models.AccountSettings;
using SELLEZO.Helpers;
using SELLEZO.Constants;
using SELLEZO.Models;
using Newtonsoft.Json;
using NullValueHandling = Flurl.NullValueHandling;
using SELLEZO.Models.Login;
using SELLEZO.Settings;
using SELLEZO.Exceptions;
using Microsoft.AppCenter.Analytics;
using SELLEZO.Models.JALVIRIO;
using Microsoft.AppCenter.Crashes;
using System.Linq;
using SELLEZO.Models.Rewards;
using SELLEZO.Models.SmartShoppingList;
using Flurl;

using System.Text;
namespace SELLEZO.Services
{
    public partial class RestServices
    {


        // Second copies of GetCouponRedirectUrl and CheckCustomerByPhoneNumberAndChainId: the ones that build are in RestServices.ComplementsAndCustomerCheck.cs.
        #if DUPLICATE_MEMBER
        public async Task<string> GetCouponRedirectUrl(string neptuneurl)
        {
            try
            {
                return "and-orette://deals/detail/from/Neptune/607134";
            }
            catch (Exception ex)
            {

                return null;
            }
        }

        /// <summary>
        /// Looks up the customer for enrollment. Returns the parsed body for 2xx and 400 responses,
        /// and null when offline or on any failure.
        /// </summary>
        public async Task<GetCustomerResponseV5> CheckCustomerByPhoneNumberAndChainId(EnrollmentRequest enrollmentRequest)
        {
            try
            {
                // The request is built before the connectivity check, so a null enrollmentRequest
                // fails here and is reported even when offline. AccountNumber comes from saved
                // settings rather than from the enrollment request, so the phone number must be
                // stored before this call.
                CustomerLookupRequest request = new CustomerLookupRequest
                {
                    CustomerAttributes = enrollmentRequest.CustomerAttributes,
                    CompanyId = ChainCode.COMPANYID,
                    AccountNumber = ApplicationSettings.PhoneNumber,
                    AccountType = 0,
                    LastName = "1234",
                    ZipCode = enrollmentRequest.PostalCode,
                    BirthMonth = enrollmentRequest.CustomerAttributes["CustomerBirthday.BirthMonth"],
                    BirthDay = enrollmentRequest.CustomerAttributes["CustomerBirthday.BirthDay"],
                    BrandID = ChainCode.BRANDID
                };

                if (ConnectivityHelper.DoIHaveInternet())
                {

                    // The probe uses the same APIM base URL and port as the request below. An
                    // unreachable server becomes ServerNotReachableException, so it is reported
                    // through its own catch rather than the general one.
                    bool serverReachable = await ConnectivityHelper.IsServerReachableAndRunning(
                        Constants.HTTPStrings.JALVIRIO.APIM_BASE_URL,
                        HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT,
                        Constants.HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS
                    );

                    if (!serverReachable)
                    {
                        throw new ServerNotReachableException(
                            " Server : " + Constants.HTTPStrings.JALVIRIO.APIM_BASE_URL + " is not reachable."
                        );
                    }
                }
                else
                {
                    // No internet yields null without any report. Every caught failure below also
                    // returns null.
                    return null;
                }

                ApplicationType applicationType = Utils.GetApplicationType();

                // A new client is created per call. When the source is "qa" it is replaced by the
                // one UpdateClientForQAEnv builds, which uses a fresh handler.
                FlurlClient client = new FlurlClient(Constants.HTTPStrings.JALVIRIO.APIM_BASE_URL);
                if (Constants.HTTPStrings.source == "qa")
                {
                    client = UpdateClientForQAEnv(client, Constants.HTTPStrings.JALVIRIO.APIM_BASE_URL);
                }

                // A 400 is accepted rather than thrown, so its body is still deserialized into
                // GetCustomerResponseV5 and returned. A non-null result therefore does not mean
                // the lookup succeeded. Any other non-2xx status throws into the general catch and
                // yields null.
                var results = await client
                    .Request("Customer/LoadCustomer")
                    .WithHeader(
                        HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN_KEY,
                        HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN
                     )
                    .WithHeader(
                        HTTPStrings.JALVIRIO.APIM_CHANNEL_HEADER,
                        applicationType.ToString()
                     )
                    .WithHeader(
                        HTTPStrings.JALVIRIO.APIM_CHANNEL_VERSION_HEADER,
                        Utils.GetApplicationVersion()
                     )
.AllowHttpStatus("2xx,400")
                    .SetQueryParam("api-version", "1.0", NullValueHandling.Ignore)
                    .SetQueryParam("companyId", ChainCode.COMPANYID, NullValueHandling.Ignore)
                    .SetQueryParam("includeCustomerAccounts", false, NullValueHandling.Ignore)
                    .SetQueryParam("includeCards", false, NullValueHandling.Ignore)
                    .SetQueryParam("includeChildAccounts", false, NullValueHandling.Ignore)
                    .PostJsonAsync(request)
                    .ReceiveJson<GetCustomerResponseV5>()
                    .ConfigureAwait(false);

                return results;

            }
            catch (InternetNotAvailableException internetException)
            {
                // The two specific catches must stay ahead of the general one, since C# rejects a
                // derived-type catch placed after a catch of Exception. These two skip the Data
                // tagging done there.
                Console.WriteLine("Internet not available." + internetException.ToString());
                ErrorHelper.ReportError(internetException, false, "", "", false);
                return null;
            }
            catch (ServerNotReachableException serverException)
            {
                Console.WriteLine(
                    "Server not reachable." + serverException.ToString()
                );
                ErrorHelper.ReportError(serverException, false, "", "", false);
                return null;
            }
            catch (Exception ex)
            {
                // Server and device details are attached to the exception before reporting, so the
                // report shows which environment the failure came from.
                ex.Data.Add("BaseServer", HTTPStrings.JALVIRIO.APIM_BASE_URL);
                ex.Data.Add("DeviceToken", ApplicationSettings.DeviceToken);
                ex.Data.Add("DeviceId", ApplicationSettings.DeviceID);
                ex.Data.Add("ApplicationID", ApplicationSettings.ApplicationID);
                ErrorHelper.ReportError(ex, false, "", "", false);
                return null;
            }
        }
        #endif

        /// <summary>
        /// Sends the enrollment verification email. Returns the parsed body for 2xx and 400
        /// responses, and null on any failure.
        /// </summary>
        public async Task<SendAuthEmailResponse> SendEmailToUser(EnrollmentRequest enrollmentRequest)
        {
            try
            {
                // Both keys are read from CustomerAttributes inside the try, so a failed read is
                // reported and returns null.
                var email = enrollmentRequest.CustomerAttributes[Constants.HTTPStrings.JALVIRIO.JALVIRIO_KEY_EMAILADDRESS];
                var emailBodyText = enrollmentRequest.CustomerAttributes[Constants.HTTPStrings.JALVIRIO.JALVIRIO_KEY_EMAIL_BODY_TEXT];

                // The phone number comes from the enrollment request here, while the customer
                // lookup and code validation use the saved ApplicationSettings value.
                AuthenticationEmailRequest emailRequest = new AuthenticationEmailRequest
                {
                    EmailAddress = email,
                    PhoneNumber = enrollmentRequest.PhoneNumber,
                    EmailBodyText = emailBodyText,
                    TokenType = HTTPStrings.JALVIRIO.EMAIL_AUTH_SEND_TOKEN_FOR_ENROLLMENT,
                    EmailSendTypeId = ChainCode.EMAILSENDTYPEID
                };

                FlurlClient client = new FlurlClient(Constants.HTTPStrings.JALVIRIO.APIM_BASE_URL);
                if (Constants.HTTPStrings.source == "qa")
                {
                    client = UpdateClientForQAEnv(client, Constants.HTTPStrings.JALVIRIO.APIM_BASE_URL);
                }

                // No connectivity probe precedes this call, so any transport failure lands in the
                // general catch and yields null.
                var results = await client
                    .Request("Email/Send")
                    .WithHeader(
                        HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN_KEY,
                        HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN
                     )
                    .AllowHttpStatus(
                        "2xx,400"
                    )
                    .SetQueryParam(
                         "api-version",
                         "1.0",
                         NullValueHandling.Ignore
                    )
                    .PostJsonAsync(
                        emailRequest
                    )
                   .ReceiveJson<SendAuthEmailResponse>()
                   .ConfigureAwait(false);

                return results;

            }
            catch (InternetNotAvailableException internetException)
            {
                Console.WriteLine(
                    "Internet not available." + internetException.ToString());
                ErrorHelper.ReportError(internetException, false, "", "", false);
                return null;
            }
            catch (ServerNotReachableException serverException)
            {
                Console.WriteLine(
                    "Server not reachable." + serverException.ToString());
                ErrorHelper.ReportError(serverException, false, "", "", false);
                return null;
            }
            catch (Exception ex)
            {
                ex.Data.Add("BaseServer", HTTPStrings.JALVIRIO.APIM_BASE_URL);
                ex.Data.Add("DeviceToken", ApplicationSettings.DeviceToken);
                ex.Data.Add("DeviceId", ApplicationSettings.DeviceID);
                ex.Data.Add("ApplicationID", ApplicationSettings.ApplicationID);

                ErrorHelper.ReportError(ex, false, "", "", false);

                return null;
            }
        }
        public async Task<ValidatePasswordTokenResponse> ValidatePasswordTokenFromEmail(string email, string password)
        {
            try
            {
                // The password argument is sent as the token value, paired with the
                // password-change token type.
                var aValidatePasswordTokenRequest = new ValidatePasswordTokenRequest
                {
                    Email = email,
                    TokenType = HTTPStrings.JALVIRIO.EMAIL_AUTH_VALIDATE_TOKEN_FOR_PASSWORD_CHANGE,
                    Token = password
                };

                FlurlClient client = new FlurlClient(Constants.HTTPStrings.JALVIRIO.APIM_BASE_URL);
                if (Constants.HTTPStrings.source == "qa")
                {
                    client = UpdateClientForQAEnv(client, Constants.HTTPStrings.JALVIRIO.APIM_BASE_URL);
                }

                // This request carries no api-version query parameter, and a 400 body is
                // deserialized and returned like a success.
                var results = await client
                .Request("Email/ValidateToken")
                    .WithHeader(
                        HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN_KEY,
                        HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN
                     ).AllowHttpStatus(
                     "2xx,400"
                 )
                .PostJsonAsync(
                    aValidatePasswordTokenRequest
                )
                   .ReceiveJson<ValidatePasswordTokenResponse>()
                   .ConfigureAwait(false);

                return results;

            }
            catch (InternetNotAvailableException internetException)
            {
                Console.WriteLine(
                    "Internet not available." + internetException.ToString());
                ErrorHelper.ReportError(internetException, false, "", "", false);
                return null;
            }
            catch (ServerNotReachableException serverException)
            {
                Console.WriteLine(
                    "Server not reachable." + serverException.ToString());
                ErrorHelper.ReportError(serverException, false, "", "", false);
                return null;
            }
            catch (Exception ex)
            {
                ex.Data.Add("BaseServer", HTTPStrings.JALVIRIO.APIM_BASE_URL);
                ex.Data.Add("DeviceToken", ApplicationSettings.DeviceToken);
                ex.Data.Add("DeviceId", ApplicationSettings.DeviceID);
                ex.Data.Add("ApplicationID", ApplicationSettings.ApplicationID);

                ErrorHelper.ReportError(ex, false, "", "", false);
                return null;
            }
        }

        public async Task<VerifyAuthCodeResponse> ValidateCodeFromPhoneNumber(VerifyAuthCodeRequest aVerifyAuthCodeRequest)
        {
            try
            {

                // customerId is the saved phone number prefixed with "Android-", so 5550100
                // becomes "Android-5550100". The phone number comes from ApplicationSettings, not
                // from the request object.
                HttpContent content = new StringContent("{\"code\":\"" + aVerifyAuthCodeRequest.CustomerCode + "\", \"phoneNumber\": \"" + ApplicationSettings.PhoneNumber + "\", \"customerId\": \"Android-" + ApplicationSettings.PhoneNumber + "\" }", Encoding.UTF8, "application/json");


                // The full endpoint is part of the client's base URL, which is why Request() below
                // takes no path segment.
                var client = new FlurlClient(Constants.HTTPStrings.JALVIRIO.JALVIRIO_BASE_URL + "/validateauthcode");
                if (Constants.HTTPStrings.source == "qa")
                {
                    client = UpdateClientForQAEnv(client, Constants.HTTPStrings.JALVIRIO.JALVIRIO_BASE_URL + "/validateauthcode");
                }

                // No connectivity probe precedes this call, so any transport failure lands in the
                // general catch and yields null.
                var results = await client
                .Request()
                    .WithHeader(
                        HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN_KEY,
                        HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN
                     ).AllowHttpStatus(
                     "2xx,400"
                 )
                .PostAsync(
                    content
                )
                   .ReceiveString()
                   .ConfigureAwait(false);

                // The body is read as a string and then deserialized, so a 400 body is parsed into
                // the same response type as a success.
                var verifyAuthCodeResponse = JsonConvert.DeserializeObject<VerifyAuthCodeResponse>(results);
                return verifyAuthCodeResponse;

            }
            catch (InternetNotAvailableException internetException)
            {
                Console.WriteLine(
                "Internet not available." + internetException.ToString());
                ErrorHelper.ReportError(internetException, false, "", "", false);
                return null;
            }
            catch (ServerNotReachableException serverException)
            {
                Console.WriteLine(
                    "Server not reachable." + serverException.ToString());
                ErrorHelper.ReportError(serverException, false, "", "", false);
                return null;
            }
            catch (Exception ex)
            {
                ex.Data.Add("BaseServer", HTTPStrings.JALVIRIO.MOBILE_FIRST_APIM_BASE_URL);
                ex.Data.Add("DeviceToken", ApplicationSettings.DeviceToken);
                ex.Data.Add("DeviceId", ApplicationSettings.DeviceID);
                ex.Data.Add("ApplicationID", ApplicationSettings.ApplicationID);
                ErrorHelper.ReportError(ex, false, "", "", false);
                return null;
            }
        }

        /// <summary>
        /// Returns the server's review status. False also stands for no internet, an unreachable
        /// server, a non-success status and any other exception, so callers cannot tell a failure
        /// from the result alone.
        /// </summary>
        public async Task<bool> GetAppReviewStatus()
        {
            Microsoft.AppCenter.Analytics.Analytics.TrackEvent("GetAppReviewStatus");
            try
            {
                if (ConnectivityHelper.DoIHaveInternet())
                {
                    bool serverReachable = await ConnectivityHelper.IsServerReachableAndRunning(
                        Constants.HTTPStrings.JALVIRIO.APIM_BASE_URL,
                        HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT,
                        Constants.HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS
                    );

                    if (!serverReachable)
                    {
                        throw new ServerNotReachableException(
                            " Server : " + Constants.HTTPStrings.JALVIRIO.APIM_BASE_URL + " is not reachable."
                        );
                    }
                }
                else
                {
                    // Offline returns false without sending the error message or tracking an
                    // error.
                    return false;
                }

                FlurlClient client = new FlurlClient(Constants.HTTPStrings.JALVIRIO.MOBILE_FIRST_APIM_BASE_URL);
                if (Constants.HTTPStrings.source == "qa")
                {
                    client = UpdateClientForQAEnv(client, Constants.HTTPStrings.JALVIRIO.MOBILE_FIRST_APIM_BASE_URL);
                }

                // With NullValueHandling.Remove, a null member id drops the memberid parameter
                // entirely. On a fresh request this has the same effect as Ignore elsewhere.
                var results = await client
                    .Request("Customer/GetAppReviewStatus")
                    .AllowHttpStatus()
                    .WithHeader(
                        HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN_KEY,
                        HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN
                     )
                    .SetQueryParam(
                        "api-version",
                        "1.0",
                        NullValueHandling.Remove
                    )
                    .SetQueryParam(
                        "memberid",
                        CustomerInfoHelper.Instance.GetCustomerMemberId(),
                        NullValueHandling.Remove
                    )
                    .GetAsync()
                    .ConfigureAwait(false);

                // A non-success status reaches the throw in the else branch, and a non-success
                // status Flurl raises itself reaches the general catch; both paths end in false.
                if (results.IsSuccessStatusCode)
                {
                    var apiResponse = await results.Content.ReadAsStringAsync();
                    var appReviewStatusResponse = JsonConvert.DeserializeObject<AppReviewStatusResponse>(apiResponse);
                    // An empty body deserializes to null and makes this line throw. That ends in
                    // the general catch with a false result, and no error message is sent.
                    if (appReviewStatusResponse.IsSuccess)
                    {
                        return appReviewStatusResponse.Status;
                    }
                    // The error message goes out before the throw so subscribers can tell a failed
                    // lookup from a genuine false status. The throw then lands in the general
                    // catch below, which also returns false. Because of ConfigureAwait(false) on
                    // the request, subscribers may be invoked off the UI thread.
                    Xamarin.Forms.MessagingCenter.Send<RestServices>(this, "AppReviewStatusError");
                    throw new ApplicationException(
                        $"Invalid Status Code {results.StatusCode} with Error {appReviewStatusResponse.ErrorMessage}");
                }
                else
                {
                    Xamarin.Forms.MessagingCenter.Send<RestServices>(this, "AppReviewStatusError");
                    throw new ApplicationException($"Invalid Status Code {results.StatusCode}");
                }
            }
            catch (InternetNotAvailableException internetException)
            {
                Crashes.TrackError(internetException);
                return false;
            }
            catch (ServerNotReachableException serverException)
            {
                Crashes.TrackError(serverException);
                return false;
            }
            catch (Exception ex)
            {
                ex.Data.Add("BaseServer", HTTPStrings.JALVIRIO.MOBILE_FIRST_APIM_BASE_URL);
                ex.Data.Add("DeviceToken", ApplicationSettings.DeviceToken);
                ex.Data.Add("DeviceId", ApplicationSettings.DeviceID);
                ex.Data.Add("ApplicationID", ApplicationSettings.ApplicationID);
                Crashes.TrackError(ex);
                return false;
            }
            finally
            {
                Microsoft.AppCenter.Analytics.Analytics.TrackEvent("GetAppReviewStatus");
            }
        }




        // Second copies of GetCustomerRewardPromotions and GetPersonalizedTiles: the ones that build are in RestServices.Promotions.cs.
        #if DUPLICATE_MEMBER
        /// <summary>
        /// Fetches reward promotions for the current store, member and client session. Returns the
        /// parsed body for 2xx and 400 responses, and null when offline or on failure.
        /// </summary>
        public async Task<RewardPromoResponse> GetCustomerRewardPromotions()
        {
            try
            {
                if (ConnectivityHelper.DoIHaveInternet())
                {
                    bool serverReachable = await ConnectivityHelper.IsServerReachableAndRunning(
                        Constants.HTTPStrings.JALVIRIO.APIM_BASE_URL,
                        HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT,
                        Constants.HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS
                    );

                    if (!serverReachable)
                    {
                        throw new ServerNotReachableException(
                            " Server : " + Constants.HTTPStrings.JALVIRIO.APIM_BASE_URL + " is not reachable."
                        );
                    }
                }
                else
                {
                    return null;
                }


                FlurlClient client = new FlurlClient(Constants.HTTPStrings.JALVIRIO.APIM_BASE_URL);
                if (Constants.HTTPStrings.source == "qa")
                {
                    client = UpdateClientForQAEnv(client, Constants.HTTPStrings.JALVIRIO.APIM_BASE_URL);
                }

                // Null store, member or session ids are left out of the query instead of being
                // sent empty.
                var results = await client
                    .Request("CustomerRewardPromotion/GetPromotionsForCustomer")
                    .WithHeader(
                        HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN_KEY,
                        HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN
                     ).AllowHttpStatus(
                     "2xx,400"
                 )
                    .SetQueryParam(
                           "api-version",
                           "1.0",
                           NullValueHandling.Ignore
                        )
                    .SetQueryParam(
                        Constants.HTTPStrings.Global.QUERY_PARAM_KEY_STOREID,
                        CustomerInfoHelper.Instance.GetCustomerStoreId(),
                        NullValueHandling.Ignore
                    )
                    .SetQueryParam(
                        Constants.HTTPStrings.Global.QUERY_PARAM_KEY_MEMBERID,
                        CustomerInfoHelper.Instance.GetCustomerMemberId(),
                        NullValueHandling.Ignore
                    )
                   .SetQueryParam(
                      Constants.HTTPStrings.Global.QUERY_PARAM_KEY_CLIENTSESSIONID,
                      CustomerInfoHelper.Instance.GetCustomerClientSesssionId(),
                      NullValueHandling.Ignore
                   )
                .GetJsonAsync<RewardPromoResponse>()
                .ConfigureAwait(false);

                return results;

            }
            catch (InternetNotAvailableException internetException)
            {
                ErrorHelper.ReportError(internetException, false, "", "", false);
                return null;
            }
            catch (ServerNotReachableException serverException)
            {
                ErrorHelper.ReportError(serverException, false, "", "", false);
                return null;
            }
            catch (Exception ex)
            {
                ex.Data.Add("BaseServer", HTTPStrings.JALVIRIO.MOBILE_FIRST_APIM_BASE_URL);
                ex.Data.Add("DeviceToken", ApplicationSettings.DeviceToken);
                ex.Data.Add("DeviceId", ApplicationSettings.DeviceID);
                ex.Data.Add("ApplicationID", ApplicationSettings.ApplicationID);

                ErrorHelper.ReportError(ex, false, "", "", false);
                return null;
            }
        }


        /// <summary>
        /// Uses the same query shape as GetCustomerRewardPromotions; only the route and response
        /// type differ.
        /// </summary>
        public async Task<PersonalizedPromosResponse> GetPersonalizedTiles()
        {
            try
            {
                if (ConnectivityHelper.DoIHaveInternet())
                {
                    bool serverReachable = await ConnectivityHelper.IsServerReachableAndRunning(
                        Constants.HTTPStrings.JALVIRIO.APIM_BASE_URL,
                        HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT,
                        Constants.HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS
                    );

                    if (!serverReachable)
                    {
                        throw new ServerNotReachableException(
                            " Server : " + Constants.HTTPStrings.JALVIRIO.APIM_BASE_URL + " is not reachable."
                        );
                    }
                }
                else
                {
                    return null;
                }


                FlurlClient client = new FlurlClient(Constants.HTTPStrings.JALVIRIO.APIM_BASE_URL);
                if (Constants.HTTPStrings.source == "qa")
                {
                    client = UpdateClientForQAEnv(client, Constants.HTTPStrings.JALVIRIO.APIM_BASE_URL);
                }

                var results = await client
                    .Request("ProductCategory/GetShoppingTrip")
                    .WithHeader(
                        HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN_KEY,
                        HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN
                     ).AllowHttpStatus(
                     "2xx,400"
                 )
                    .SetQueryParam(
                           "api-version",
                           "1.0",
                           NullValueHandling.Ignore
                        )
                    .SetQueryParam(
                        Constants.HTTPStrings.Global.QUERY_PARAM_KEY_STOREID,
                        CustomerInfoHelper.Instance.GetCustomerStoreId(),
                        NullValueHandling.Ignore
                    )
                    .SetQueryParam(
                        Constants.HTTPStrings.Global.QUERY_PARAM_KEY_MEMBERID,
                        CustomerInfoHelper.Instance.GetCustomerMemberId(),
                        NullValueHandling.Ignore
                    )
                   .SetQueryParam(
                      Constants.HTTPStrings.Global.QUERY_PARAM_KEY_CLIENTSESSIONID,
                      CustomerInfoHelper.Instance.GetCustomerClientSesssionId(),
                      NullValueHandling.Ignore
                   )
                .GetJsonAsync<PersonalizedPromosResponse>()
                .ConfigureAwait(false);

                return results;

            }
            catch (InternetNotAvailableException internetException)
            {
                ErrorHelper.ReportError(internetException, false, "", "", false);
                return null;
            }
            catch (ServerNotReachableException serverException)
            {
                ErrorHelper.ReportError(serverException, false, "", "", false);
                return null;
            }
            catch (Exception ex)
            {
                ex.Data.Add("BaseServer", HTTPStrings.JALVIRIO.MOBILE_FIRST_APIM_BASE_URL);
                ex.Data.Add("DeviceToken", ApplicationSettings.DeviceToken);
                ex.Data.Add("DeviceId", ApplicationSettings.DeviceID);
                ex.Data.Add("ApplicationID", ApplicationSettings.ApplicationID);

                ErrorHelper.ReportError(ex, false, "", "", false);
                return null;
            }
        }
        #endif


        /// <summary>
        /// Returns true only on a success status. False covers offline, an unreachable server, a
        /// non-success status and any exception, so callers cannot tell these apart from the
        /// result.
        /// </summary>
        public async Task<bool> CreateShoppingList(ShoppingList shoppingList)
        {
            try
            {
                if (ConnectivityHelper.DoIHaveInternet())
                {
                    bool serverReachable = await ConnectivityHelper.IsServerReachableAndRunning(
                        Constants.HTTPStrings.JALVIRIO.SSL_BASE_URL,
                        HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT,
                        Constants.HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS
                    );

                    if (!serverReachable)
                    {
                        throw new ServerNotReachableException(
                            " Server : " + Constants.HTTPStrings.JALVIRIO.SSL_BASE_URL + " is not reachable."
                        );
                    }
                }
                else
                {
                    return false;
                }

                // Serialized with Newtonsoft defaults, so wire names follow ShoppingList's
                // property names or its JSON attributes.
                string requestData = JsonConvert.SerializeObject(shoppingList);
                HttpContent content = new StringContent(requestData, Encoding.UTF8, "application/json");

                FlurlClient client = new FlurlClient(Constants.HTTPStrings.JALVIRIO.SSL_BASE_URL);
                if (Constants.HTTPStrings.source == "qa")
                {
                    client = UpdateClientForQAEnv(client, Constants.HTTPStrings.JALVIRIO.SSL_BASE_URL);
                }

                // Store id and member id go into the path as raw strings after the environment
                // segment. For example, store "12" and member "M7" give
                // ShoppingListService{env}/v1/shoppingList/create/12/M7. Create is sent as PUT,
                // while update uses POST on a parallel route, so keep each verb paired with its
                // route.
                var results = await client
                    .Request(string.Format("ShoppingListService{0}/v1/shoppingList/create/{1}/{2}", HTTPStrings.JALVIRIO.JALVIRIO_ROUTE_ENV, CustomerInfoHelper.Instance.GetCustomerStoreId(), CustomerInfoHelper.Instance.GetCustomerMemberId()))
                    .WithHeader(
                        HTTPStrings.JALVIRIO.SSL_OCP_APIM_ACCESS_TOKEN_KEY,
                        HTTPStrings.JALVIRIO.SSL_OCP_APIM_ACCESS_TOKEN
                     )
                    .AllowHttpStatus()
                    .PutAsync(content);

                // Only the status decides the result; the response body is never read.
                if (results.IsSuccessStatusCode)
                {
                    return true;
                }
                else
                {
                    return false;
                }

            }
            catch (InternetNotAvailableException internetException)
            {
                System.Console.WriteLine("Internet Not available while creating ShoppingList," + internetException.ToString());
                ErrorHelper.ReportError(internetException, false, "", "", false, "CreateShoppingList");
                return false;
            }
            catch (ServerNotReachableException serverException)
            {
                System.Console.WriteLine("Server Not reachable while creating ShoppingList , in the method CreateShoppingList -  with parameters -" + serverException.ToString());
                ErrorHelper.ReportError(serverException, false, "", "", false, "CreateShoppingList");
                return false;
            }
            catch (Exception ex)
            {
                ex.Data.Add("BaseServer", HTTPStrings.JALVIRIO.SSL_BASE_URL);
                ex.Data.Add("DeviceToken", ApplicationSettings.DeviceToken);
                ex.Data.Add("DeviceId", ApplicationSettings.DeviceID);
                ex.Data.Add("ApplicationID", ApplicationSettings.ApplicationID);
                ErrorHelper.ReportError(ex, false, "", "", false, "CreateShoppingList");
                return false;
            }
        }

        /// <summary>
        /// Same contract as CreateShoppingList: true only on a success status, false for every
        /// other outcome.
        /// </summary>
        public async Task<bool> UpdateShoppingList(ShoppingList shoppingList)
        {
            try
            {
                if (ConnectivityHelper.DoIHaveInternet())
                {
                    bool serverReachable = await ConnectivityHelper.IsServerReachableAndRunning(
                        Constants.HTTPStrings.JALVIRIO.SSL_BASE_URL,
                        HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT,
                        Constants.HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS
                    );

                    if (!serverReachable)
                    {
                        throw new ServerNotReachableException(
                            " Server : " + Constants.HTTPStrings.JALVIRIO.SSL_BASE_URL + " is not reachable."
                        );
                    }
                }
                else
                {
                    return false;
                }

                string requestData = JsonConvert.SerializeObject(shoppingList);
                HttpContent content = new StringContent(requestData, Encoding.UTF8, "application/json");

                FlurlClient client = new FlurlClient(Constants.HTTPStrings.JALVIRIO.SSL_BASE_URL);
                if (Constants.HTTPStrings.source == "qa")
                {
                    client = UpdateClientForQAEnv(client, Constants.HTTPStrings.JALVIRIO.SSL_BASE_URL);
                }

                // Sent as POST to the update route, with the same store and member path segments
                // as create.
                var results = await client
                    .Request(string.Format("ShoppingListService{0}/v1/shoppingList/update/{1}/{2}", HTTPStrings.JALVIRIO.JALVIRIO_ROUTE_ENV, CustomerInfoHelper.Instance.GetCustomerStoreId(), CustomerInfoHelper.Instance.GetCustomerMemberId()))
                    .WithHeader(
                        HTTPStrings.JALVIRIO.SSL_OCP_APIM_ACCESS_TOKEN_KEY,
                        HTTPStrings.JALVIRIO.SSL_OCP_APIM_ACCESS_TOKEN
                     )
                    .AllowHttpStatus()
                    .PostAsync(content);

                if (results.IsSuccessStatusCode)
                {
                    return true;
                }
                else
                {
                    return false;
                }

            }
            catch (InternetNotAvailableException internetException)
            {
                System.Console.WriteLine("Internet Not available while creating ShoppingList," + internetException.ToString());
                ErrorHelper.ReportError(internetException, false, "", "", false, "UpdateShoppingList");
                return false;
            }
            catch (ServerNotReachableException serverException)
            {
                System.Console.WriteLine("Server Not reachable while updating ShoppingList , in the method UpdateShoppingList -  with parameters -" + serverException.ToString());
                ErrorHelper.ReportError(serverException, false, "", "", false, "UpdateShoppingList");
                return false;
            }
            catch (Exception ex)
            {
                ex.Data.Add("BaseServer", HTTPStrings.JALVIRIO.SSL_BASE_URL);
                ex.Data.Add("DeviceToken", ApplicationSettings.DeviceToken);
                ex.Data.Add("DeviceId", ApplicationSettings.DeviceID);
                ex.Data.Add("ApplicationID", ApplicationSettings.ApplicationID);
                ErrorHelper.ReportError(ex, false, "", "", false, "UpdateShoppingList");
                return false;
            }
        }

        /// <summary>
        /// Builds a replacement client on a fresh HttpClientHandler. The client passed in is
        /// discarded, so callers must assign the return value. The base URL has to be supplied
        /// again because nothing is carried over from the old client.
        /// </summary>
        private FlurlClient UpdateClientForQAEnv(FlurlClient client, string baseURL)
        {
            string platform = Device.RuntimePlatform;
            // On Android the base URL is set on the FlurlClient. Elsewhere it is set as the
            // HttpClient's BaseAddress before wrapping.
            if (platform == Device.Android)
            {
                client = new FlurlClient(new HttpClient(new HttpClientHandler()));
                client.BaseUrl = baseURL;

            }
            else
            {
                var handler = new HttpClientHandler();
                var client1 = new HttpClient(handler);
                client1.BaseAddress = new System.Uri(baseURL);
                client = new FlurlClient(client1);

            }
            return client;
        }

        /// <summary>
        /// Deletes a list by id. Returns true only on a success status.
        /// </summary>
        public async Task<bool> DeleteShoppingList(string shoppingListId)
        {
            try
            {
                if (ConnectivityHelper.DoIHaveInternet())
                {
                    bool serverReachable = await ConnectivityHelper.IsServerReachableAndRunning(
                        Constants.HTTPStrings.JALVIRIO.SSL_BASE_URL,
                        HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT,
                        Constants.HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS
                    );

                    if (!serverReachable)
                    {
                        throw new ServerNotReachableException(
                            " Server : " + Constants.HTTPStrings.JALVIRIO.SSL_BASE_URL + " is not reachable."
                        );
                    }
                }
                else
                {
                    return false;
                }

                FlurlClient client = new FlurlClient(Constants.HTTPStrings.JALVIRIO.SSL_BASE_URL);
                if (Constants.HTTPStrings.source == "qa")
                {
                    client = UpdateClientForQAEnv(client, Constants.HTTPStrings.JALVIRIO.SSL_BASE_URL);
                }

                // The list id is the fourth path segment, after store and member. For example,
                // store "12", member "M7" and list "L1" give
                // ShoppingListService{env}/v1/shoppingList/delete/12/M7/L1.
                var results = await client
                    .Request(string.Format("ShoppingListService{0}/v1/shoppingList/delete/{1}/{2}/{3}", HTTPStrings.JALVIRIO.JALVIRIO_ROUTE_ENV, CustomerInfoHelper.Instance.GetCustomerStoreId(), CustomerInfoHelper.Instance.GetCustomerMemberId(), shoppingListId))
                    .WithHeader(
                        HTTPStrings.JALVIRIO.SSL_OCP_APIM_ACCESS_TOKEN_KEY,
                        HTTPStrings.JALVIRIO.SSL_OCP_APIM_ACCESS_TOKEN
                     )
                    .AllowHttpStatus()
                    .DeleteAsync();

                if (results.IsSuccessStatusCode)
                {
                    return true;
                }
                else
                {
                    return false;
                }

            }
            catch (InternetNotAvailableException internetException)
            {
                System.Console.WriteLine("Internet Not available while deleting ShoppingList," + internetException.ToString());
                ErrorHelper.ReportError(internetException, false, "", "", false, "DeleteShoppingList");
                return false;
            }
            catch (ServerNotReachableException serverException)
            {
                System.Console.WriteLine("Server Not reachable while deleting ShoppingList , in the method DeleteShoppingList -  with parameters -" + serverException.ToString());
                ErrorHelper.ReportError(serverException, false, "", "", false, "DeleteShoppingList");
                return false;
            }
            catch (Exception ex)
            {
                ex.Data.Add("BaseServer", HTTPStrings.JALVIRIO.SSL_BASE_URL);
                ex.Data.Add("DeviceToken", ApplicationSettings.DeviceToken);
                ex.Data.Add("DeviceId", ApplicationSettings.DeviceID);
                ex.Data.Add("ApplicationID", ApplicationSettings.ApplicationID);
                ErrorHelper.ReportError(ex, false, "", "", false, "DeleteShoppingList");
                return false;
            }
        }
        /// <summary>
        /// Adds a product to a list. Returns false when the store id is not numeric, as well as for
        /// every failure path.
        /// </summary>
        public async Task<bool> AddProduct(Product product, string shoppingListId)
        {
            try
            {
                if (ConnectivityHelper.DoIHaveInternet())
                {
                    bool serverReachable = await ConnectivityHelper.IsServerReachableAndRunning(
                        Constants.HTTPStrings.JALVIRIO.SSL_BASE_URL,
                        HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT,
                        Constants.HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS
                    );

                    if (!serverReachable)
                    {
                        throw new ServerNotReachableException(
                            " Server : " + Constants.HTTPStrings.JALVIRIO.SSL_BASE_URL + " is not reachable."
                        );
                    }
                }
                else
                {
                    return false;
                }

                // The product is serialized as the whole request body. The list and member ids
                // travel only in the path.
                string requestData = JsonConvert.SerializeObject(product);
                HttpContent content = new StringContent(requestData, Encoding.UTF8, "application/json");

                FlurlClient client = new FlurlClient(Constants.HTTPStrings.JALVIRIO.SSL_BASE_URL);
                if (Constants.HTTPStrings.source == "qa")
                {
                    client = UpdateClientForQAEnv(client, Constants.HTTPStrings.JALVIRIO.SSL_BASE_URL);
                }

                int storeId;
                // Here the store id travels as an integer query parameter, unlike the list routes
                // that put the raw string in the path. A missing or non-numeric id returns false
                // before any request and without a report. For example, "0042" is sent as
                // store_id=42.
                if(!Int32.TryParse(CustomerInfoHelper.Instance.GetCustomerStoreId(),out storeId))
                {
                    return false;
                }
                // Path order is list id, then member id, with a trailing slash before the query.
                // For example, list "L1", member "M7" and store 12 give
                // ShoppingListService{env}/v1/product/add/L1/M7/?store_id=12.
                var results = await client
                    .Request(string.Format("ShoppingListService{0}/v1/product/add/{1}/{2}/", HTTPStrings.JALVIRIO.JALVIRIO_ROUTE_ENV, shoppingListId, CustomerInfoHelper.Instance.GetCustomerMemberId()))
                    .SetQueryParam(
                        "store_id",
                        storeId,
                        NullValueHandling.Remove
                    )
                    .WithHeader(
                        HTTPStrings.JALVIRIO.SSL_OCP_APIM_ACCESS_TOKEN_KEY,
                        HTTPStrings.JALVIRIO.SSL_OCP_APIM_ACCESS_TOKEN
                     )
                    .AllowHttpStatus()
                    .PutAsync(content);

                if (results.IsSuccessStatusCode)
                {
                    return true;
                }
                else
                {
                    return false;
                }

            }
            catch (InternetNotAvailableException internetException)
            {
                System.Console.WriteLine("Internet Not available while adding product," + internetException.ToString());
                ErrorHelper.ReportError(internetException, false, "", "", false, "AddProduct");
                return false;
            }
            catch (ServerNotReachableException serverException)
            {
                System.Console.WriteLine("Server Not reachable while creating ShoppingList , in the method AddProduct -  with parameters -" + serverException.ToString());
                ErrorHelper.ReportError(serverException, false, "", "", false, "AddProduct");
                return false;
            }
            catch (Exception ex)
            {
                ex.Data.Add("BaseServer", HTTPStrings.JALVIRIO.SSL_BASE_URL);
                ex.Data.Add("DeviceToken", ApplicationSettings.DeviceToken);
                ex.Data.Add("DeviceId", ApplicationSettings.DeviceID);
                ex.Data.Add("ApplicationID", ApplicationSettings.ApplicationID);
                ErrorHelper.ReportError(ex, false, "", "", false, "AddProduct");
                return false;
            }

        }

        /// <summary>
        /// Removes a product from a list. Returns true only on a success status.
        /// </summary>
        public async Task<bool> DeleteProduct(string productId, string shoppingListId)
        {
            try
            {
                if (ConnectivityHelper.DoIHaveInternet())
                {
                    bool serverReachable = await ConnectivityHelper.IsServerReachableAndRunning(
                        Constants.HTTPStrings.JALVIRIO.SSL_BASE_URL,
                        HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT,
                        Constants.HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS
                    );

                    if (!serverReachable)
                    {
                        throw new ServerNotReachableException(
                            " Server : " + Constants.HTTPStrings.JALVIRIO.SSL_BASE_URL + " is not reachable."
                        );
                    }
                }
                else
                {
                    return false;
                }

                FlurlClient client = new FlurlClient(Constants.HTTPStrings.JALVIRIO.SSL_BASE_URL);
                if (Constants.HTTPStrings.source == "qa")
                {
                    client = UpdateClientForQAEnv(client, Constants.HTTPStrings.JALVIRIO.SSL_BASE_URL);
                }

                // As in AddProduct, a store id that does not parse as an integer returns false
                // before any request and without a report.
                int storeId;
                if (!Int32.TryParse(CustomerInfoHelper.Instance.GetCustomerStoreId(), out storeId))
                {
                    return false;
                }
                // The product id comes first, then the list id, then the member id. This order
                // differs from the add route, so the two format strings cannot be shared.
                var results = await client
                    .Request(string.Format("ShoppingListService{0}/v1/product/delete/{1}/{2}/{3}", HTTPStrings.JALVIRIO.JALVIRIO_ROUTE_ENV, productId, shoppingListId, CustomerInfoHelper.Instance.GetCustomerMemberId()))
                    .SetQueryParam(
                        "store_id",
                        storeId,
                        NullValueHandling.Remove
                    )
                    .WithHeader(
                        HTTPStrings.JALVIRIO.SSL_OCP_APIM_ACCESS_TOKEN_KEY,
                        HTTPStrings.JALVIRIO.SSL_OCP_APIM_ACCESS_TOKEN
                     )
                    .AllowHttpStatus()
                    .DeleteAsync();

                if (results.IsSuccessStatusCode)
                {
                    return true;
                }
                else
                {
                    return false;
                }

            }
            catch (InternetNotAvailableException internetException)
            {
                System.Console.WriteLine("Internet Not available while deleting product," + internetException.ToString());
                ErrorHelper.ReportError(internetException, false, "", "", false, "DeleteProduct");
                return false;
            }
            catch (ServerNotReachableException serverException)
            {
                System.Console.WriteLine("Server Not reachable while deleting ShoppingList , in the method DeleteProduct -  with parameters -" + serverException.ToString());
                ErrorHelper.ReportError(serverException, false, "", "", false, "DeleteProduct");
                return false;
            }
            catch (Exception ex)
            {
                ex.Data.Add("BaseServer", HTTPStrings.JALVIRIO.SSL_BASE_URL);
                ex.Data.Add("DeviceToken", ApplicationSettings.DeviceToken);
                ex.Data.Add("DeviceId", ApplicationSettings.DeviceID);
                ex.Data.Add("ApplicationID", ApplicationSettings.ApplicationID);
                ErrorHelper.ReportError(ex, false, "", "", false, "DeleteProduct");
                return false;
            }

        }
    }
}
