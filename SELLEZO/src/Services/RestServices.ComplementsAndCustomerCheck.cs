/*
 * Three calls to the JALVIRIO back end: complementary products for a product code at the
 * customer's store, a redirect URL for a coupon link, and a customer lookup by phone number and
 * chain. Each one checks device connectivity and then server reachability, and it returns an empty
 * or null result when the device is offline. It builds a FlurlClient, which is replaced by a
 * QA-specific client when HTTPStrings.source is "qa", and sends one request with an access-token
 * header. AllowHttpStatus lets non-success statuses through so they become an empty or null result
 * instead of an exception. Caught failures are reported and also end in that empty or null result.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Net.Http;
using System.Net.Http.Headers;
using SELLEZO.Constants;
using Xamarin.Forms;
using SELLEZO.Settings;
using SELLEZO.Helpers;
using SELLEZO.Exceptions;
using Newtonsoft.Json;
using NullValueHandling = Newtonsoft.Json.NullValueHandling;
using SELLEZO.Data;
using Flurl.Http;
using System.Globalization;
using Xamarin.Essentials;
using System.Net;
using System.Text;
using SELLEZO.Models;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using SELLEZO.Models.JALVIRIO;
using SELLEZO.ViewModels;
using SELLEZO.Models.Coupons;
using SELLEZO.Models.SmartShoppingList;
using SELLEZO.Models.SmartShoppingList.ProductSearch;

namespace SELLEZO.Services
{
	public partial class RestServices
	{
		/// <summary>
		/// Returns the complementary products for wdCode at the customer's store. An offline
		/// device, a store id that doesn't parse, a non-success status and any caught exception all
		/// give an empty list.
		/// </summary>
		public async Task<List<ProductResult>> GetProductComplements(int wdCode = -1)
		{
			var productResults = new List<ProductResult>();

			try
			{
				// The default -1 means no code was passed. The exception thrown here is caught by
				// the general catch below, so the caller still gets an empty list, and the error
				// is reported.
				if (wdCode == -1)
					throw new Exception("A Product WD Code must be set!");

				if (ConnectivityHelper.DoIHaveInternet())
				{
					var serverIsReacheable = await ConnectivityHelper.IsServerReachableAndRunning(HTTPStrings.JALVIRIO.SSL_BASE_URL, HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT, HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS);
					if (!serverIsReacheable)
						throw new ServerNotReachableException($" Server : {HTTPStrings.JALVIRIO.SSL_BASE_URL} is not reachable.");
				}
				else
				{
					// Going offline ends the call quietly, with no error report.
					return productResults;
				}

				var client = new FlurlClient(HTTPStrings.JALVIRIO.SSL_BASE_URL);

				if (HTTPStrings.source == "qa")
					client = UpdateClientForQAEnv(client, HTTPStrings.JALVIRIO.SSL_BASE_URL);

				// storeId is parsed only as a check, and the query below reads the raw string from
				// GetCustomerStoreId again. For example, "12" passes and is sent as StoreID=12,
				// while "abc" ends the call with an empty list.
				if (!int.TryParse(CustomerInfoHelper.Instance.GetCustomerStoreId(), out int storeId))
					return productResults;

				// This endpoint uses the product-search token under the SSL header key, not the
				// APIM token that the other two methods send.
				var response = await client.Request($"productsearch/GetComplementaryProducts?StoreID={CustomerInfoHelper.Instance.GetCustomerStoreId()}&WDCode={wdCode}").WithHeader(HTTPStrings.JALVIRIO.SSL_OCP_APIM_ACCESS_TOKEN_KEY, HTTPStrings.JALVIRIO.PRODUCT_SEARCH_OCP_APIM_ACCESS_TOKEN).AllowHttpStatus().GetAsync();
				if (response.IsSuccessStatusCode)
				{
					var res = await response.Content.ReadAsStringAsync();
					var json = res;
					var p = JsonConvert.DeserializeObject<ComplementaryProductsResult>(json);

					// A body of JSON null, or one with no ComplementaryProducts list, still gives
					// an empty list rather than null.
					return p?.ComplementaryProducts ?? new List<ProductResult>();
				}
				else
				{
					return productResults;
				}
			}
			catch (InternetNotAvailableException iex)
			{
				System.Console.WriteLine("Internet Not available while getting product complements," + iex.ToString());
				ErrorHelper.ReportError(iex, customMessage: "GetProductComplements");
				return productResults;
			}
			catch (ServerNotReachableException iex)
			{
				System.Console.WriteLine("Server Not reachable while updating Product , in the method GetProductComplements -  with parameters -" + iex.ToString());
				ErrorHelper.ReportError(iex, customMessage: "GetProductComplements");
				return productResults; 
			}
			catch (Exception ex)
			{
				// Server and device identifiers are attached to the exception's Data so the report
				// can be traced to a device.
				ex.Data.Add("BaseServer", HTTPStrings.JALVIRIO.SSL_BASE_URL);
				ex.Data.Add("DeviceToken", ApplicationSettings.DeviceToken);
				ex.Data.Add("DeviceId", ApplicationSettings.DeviceID);
				ex.Data.Add("ApplicationID", ApplicationSettings.ApplicationID);
				ErrorHelper.ReportError(ex, customMessage: "GetProductComplements");

				return productResults;
			}
		}
		
		/// <summary>
		/// Posts the coupon link as oldLink and returns RedirectedUrl only when the reply's
		/// IsSuccess is true. In every other case, including offline and any caught exception, it
		/// returns null.
		/// </summary>
		public async Task<string> GetCouponRedirectUrl(string neptuneurl)
		{
			Analytics.TrackEvent("GetCouponRedirectUrl");
			try
			{
				if (ConnectivityHelper.DoIHaveInternet())
				{
					// Reachability is probed on APIM_BASE_URL, while the request itself goes to
					// MOBILE_FIRST_APIM_BASE_URL.
					var serverIsReacheable = await ConnectivityHelper.IsServerReachableAndRunning(HTTPStrings.JALVIRIO.APIM_BASE_URL, HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT, HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS);
					if (!serverIsReacheable)
						throw new ServerNotReachableException($" Server : {HTTPStrings.JALVIRIO.APIM_BASE_URL} is not reachable.");
				}
				else
				{
					return null;
				}

				var payload = new
				{
					oldLink = neptuneurl
				};

				// The body is serialized here by hand as UTF-8 JSON and sent with PostAsync, not
				// PostJsonAsync.
				var content = new StringContent(JsonConvert.SerializeObject(payload), Encoding.UTF8, "application/json");

				var client = new FlurlClient(HTTPStrings.JALVIRIO.MOBILE_FIRST_APIM_BASE_URL);

				if (HTTPStrings.source == "qa")
				{
					if (Device.RuntimePlatform == "Android")
					{
						// The handler comes from a platform implementation of
						// IHTTPClientHandlerCreationService resolved through DependencyService.
						// BaseUrl is set on the next lines because this FlurlClient is built from
						// an HttpClient, not from a URL.
						var fetchedInsecureHandler = (HttpMessageHandler)DependencyService.Get<IHTTPClientHandlerCreationService>().GetInsecureHandler();

						client = new FlurlClient(new HttpClient(fetchedInsecureHandler));
						client.BaseUrl = HTTPStrings.JALVIRIO.MOBILE_FIRST_APIM_BASE_URL;
					}
					else
					{
						//ignore cert validation for dev server
						var httpHandlerCouponUrl = new HttpClientHandler
						{
							ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) =>
							{
								var authorizationHeader = sender?.Headers?.Authorization; // access request header
								return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
							}
						};

						// Passing false for disposeHandler means disposing this HttpClient leaves
						// the handler undisposed.
						var httpClientCouponUrl = new HttpClient(httpHandlerCouponUrl, false);
						httpClientCouponUrl.BaseAddress = new Uri(HTTPStrings.JALVIRIO.MOBILE_FIRST_APIM_BASE_URL);
						client = new FlurlClient(httpClientCouponUrl);
					}
				}

				// The api-version query parameter selects version 2.0 of the endpoint. With
				// ConfigureAwait(false), the code after this await may run off the UI thread.
				var response = await client.Request($"Customer/NeptuneRedirect").AllowHttpStatus().WithHeader(HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN_KEY, HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN).SetQueryParam("api-version", "2.0").PostAsync(content).ConfigureAwait(false);
				if (response.IsSuccessStatusCode)
				{
					var res = await response.Content.ReadAsStringAsync();
					var json = res;
					var redirect = JsonConvert.DeserializeObject<CouponRedirectUrl>(json);
					if (redirect.IsSuccess)
						return redirect.RedirectedUrl;
					else
						return null;
				}
				else
				{
					return null;
				}
			}
			catch (InternetNotAvailableException iex)
			{
				Crashes.TrackError(iex);
				return null;
			}
			catch (ServerNotReachableException iex)
			{
				Crashes.TrackError(iex);
				return null;
			}
			catch (Exception ex)
			{
				ex.Data.Add("BaseServer", HTTPStrings.JALVIRIO.MOBILE_FIRST_APIM_BASE_URL);
				ex.Data.Add("DeviceToken", ApplicationSettings.DeviceToken);
				ex.Data.Add("DeviceId", ApplicationSettings.DeviceID);
				ex.Data.Add("ApplicationID", ApplicationSettings.ApplicationID);
				Crashes.TrackError(ex);

				return null;
			}
			finally
			{
				Analytics.TrackEvent("GetCouponRedirectUrl");
			}
		}

		/// <summary>
		/// Looks up a customer through version 5.0 of the endpoint. On success it also stores the
		/// birth date in ApplicationSettings before returning the deserialized response. It returns
		/// null when offline, on a failed status, or after a caught exception.
		/// </summary>
		public async Task<GetCustomerResponseV5> CheckCustomerByPhoneNumberAndChainId(EnrollmentRequest enrollmentRequest)
		{
			Analytics.TrackEvent("CheckCustomerByPhoneNumberAndChainId");
			try
			{
				if (ConnectivityHelper.DoIHaveInternet())
				{
					var serverIsReacheable = await ConnectivityHelper.IsServerReachableAndRunning(HTTPStrings.JALVIRIO.APIM_BASE_URL, HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT, HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS);
					if (!serverIsReacheable)
						throw new ServerNotReachableException($" Server : {HTTPStrings.JALVIRIO.APIM_BASE_URL} is not reachable.");
				}
				else
				{
					return null;
				}

				var client = new FlurlClient(HTTPStrings.JALVIRIO.MOBILE_FIRST_APIM_BASE_URL);
				if (HTTPStrings.source == "qa")
				{
					if (Device.RuntimePlatform == "Android")
					{
						var fetchedInsecureHandler = (HttpMessageHandler)DependencyService.Get<IHTTPClientHandlerCreationService>().GetInsecureHandler();

						client = new FlurlClient(new HttpClient(fetchedInsecureHandler));
						client.BaseUrl = HTTPStrings.JALVIRIO.MOBILE_FIRST_APIM_BASE_URL;
					}
					else
					{
						//ignore cert validation for dev server
						var httpHandlerCheckCust = new HttpClientHandler
						{
							ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) =>
							{
								var authorizationHeader = sender?.Headers?.Authorization; // access request header
								return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
							}
						};

						var httpClientCheckCust = new HttpClient(httpHandlerCheckCust, false);
						httpClientCheckCust.BaseAddress = new Uri(HTTPStrings.JALVIRIO.MOBILE_FIRST_APIM_BASE_URL);
						client = new FlurlClient(httpClientCheckCust);
					}
				}

				// Removes parentheses, hyphens and spaces, so "(555) 123-4567" becomes
				// "5551234567". Other characters, such as dots or a leading plus sign, stay.
				var phone = enrollmentRequest.PhoneNumber.Replace("(", string.Empty).Replace(")", string.Empty).Replace("-", string.Empty).Trim().Replace(" ", string.Empty).Trim();
				// Flurl serializes the anonymous object, so the JSON keys are phoneNumber and
				// chainId exactly as written.
				var response = await client.Request($"Customer/GetCustomerByPhoneNumberAndChainId").AllowHttpStatus().WithHeader(HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN_KEY, HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN).SetQueryParam("api-version", "5.0").PostJsonAsync(new
				{
					phoneNumber = phone,
					chainId = enrollmentRequest.ChainId
				}).ConfigureAwait(false);
				if (response.IsSuccessStatusCode)
				{
					var res = await response.Content.ReadAsStringAsync();
					var json = res;

					JsonSerializerSettings serializerSettings = new JsonSerializerSettings();
					// JSON nulls are skipped, so those properties keep their default values
					// instead of being set to null.
					serializerSettings.NullValueHandling = NullValueHandling.Ignore;
					// Dates that carry a zone or offset are converted to device local time, which
					// can change the day that BirthDate shows below.
					serializerSettings.DateTimeZoneHandling = DateTimeZoneHandling.Local;

					var notRegistered = JsonConvert.DeserializeObject<GetCustomerResponseV5>(json, serializerSettings);
					// With InvariantCulture, the slashes in MM/dd/yyyy stay slashes whatever the
					// device culture is.
					ApplicationSettings.CustomerBirthDate = notRegistered.BirthDate.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);

					return notRegistered;
				}
				else
				{
					return null;
				}
			}
			catch (Exception ex)
			{
				// This is the only catch in this method, so a reachability failure is also
				// reported here with these tags before null is returned.
				ex.Data.Add("BaseServer", HTTPStrings.JALVIRIO.APIM_BASE_URL);
				ex.Data.Add("DeviceToken", ApplicationSettings.DeviceToken);
				ex.Data.Add("DeviceId", ApplicationSettings.DeviceID);
				ex.Data.Add("ApplicationID", ApplicationSettings.ApplicationID);
				Crashes.TrackError(ex);

				return null;
			}
			finally
			{
				Analytics.TrackEvent("CheckCustomerByPhoneNumberAndChainId");
			}
		}
	}
}
