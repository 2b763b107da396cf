/*
 * Posts the signed-in customer's member id to two promotion endpoints and turns the JSON replies
 * into response models. Both methods follow the same path: log an analytics event, show a toast
 * and return null when the device is offline, probe the server, then build a Flurl client. The
 * client gets a platform-specific handler only when the source is "qa". Each request carries the
 * APIM access-token header, a bearer token and an api-version query value. Failures are logged to
 * Crashes and become an empty response object, so null means only "offline". Reward promotions are
 * filtered by the current banner, while personalized tiles are cached as raw JSON in settings.
 */
using Flurl.Http;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using SELLEZO.Constants;
using SELLEZO.Exceptions;
using SELLEZO.Helpers;
using SELLEZO.Localization;
using SELLEZO.Models.Rewards;
using SELLEZO.Services;
using SELLEZO.Settings;
using Xamarin.Forms;

namespace SELLEZO.Services
{
    public partial class RestServices
    {
		/// <summary>
		/// Returns the reward promotions that match the current banner. Any failure, a non-success
		/// HTTP status or a body whose IsSuccess is false gives a new empty RewardPromoResponse.
		/// </summary>
		public async Task<RewardPromoResponse> GetCustomerRewardPromotions()
		{
			try
			{
				Analytics.TrackEvent("GetCustomerRewardPromotions");

				// Being offline returns null rather than an empty object, so callers must
				// null-check; the toast is the only feedback the user gets.
				if (!ConnectivityHelper.DoIHaveInternet())
				{
					ConnectivityHelper.DisplayToast(TranslateExtension.ProvideValue("InternetOfflineMessage"));

					return null;
				}

				// A reachability failure throws here only so that the matching catch below logs it
				// and returns an empty response.
				if (!await ConnectivityHelper.IsServerReachableAndRunning(HTTPStrings.JALVIRIO.APIM_BASE_URL,
				HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT,
				HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS))
				{
					throw new ServerNotReachableException($" Server : {HTTPStrings.JALVIRIO.APIM_BASE_URL} is not reachable.");
				}

				var flurlClient = new FlurlClient(HTTPStrings.JALVIRIO.MOBILE_FIRST_APIM_BASE_URL);

				// Outside "qa" the client built above, using only the base URL, is the one that is
				// used.
				if (HTTPStrings.source == "qa")
				{
					switch (Device.RuntimePlatform)
					{
						case Device.Android:
							// On Android the HttpClient wraps a handler that a platform
							// implementation supplies through DependencyService.
							flurlClient = new FlurlClient(new System.Net.Http.HttpClient(DependencyService.Get<IHTTPClientHandlerCreationService>().GetInsecureHandler()));
							flurlClient.BaseUrl = HTTPStrings.JALVIRIO.MOBILE_FIRST_APIM_BASE_URL;
							break;
						default:
							// On other platforms the callback accepts a certificate only when
							// SslPolicyErrors is None; the header values it reads have no effect
							// on the result.
							var httpClientHandler = new HttpClientHandler
							{
								ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) =>
								{
									var headers = sender?.Headers;
									var authorization = headers?.Authorization;
									return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
								}
							};
							// Passing false means disposing this HttpClient does not dispose the
							// handler.
							var handler = new HttpClient(httpClientHandler, false);
							handler.BaseAddress = new Uri(HTTPStrings.JALVIRIO.MOBILE_FIRST_APIM_BASE_URL);
							flurlClient = new FlurlClient(handler);
							break;
					}
				}

				IFlurlRequest webServiceRequest = flurlClient.Request("Customer/GetCustomerRewardPromo")
										 .WithHeader(HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN_KEY, HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN);



				string apiToken = await SaveAuthAPIToken.FetchAPIToken();

				// This endpoint is called with api-version 2.0, and the body is a JSON object
				// holding only memberId.
				var flurlResponse = await webServiceRequest.SetQueryParam("api-version", "2.0")
														   .WithOAuthBearerToken(apiToken)
														   .AllowHttpStatus()
														   .PostJsonAsync(new { memberId = CustomerInfoHelper.Instance.GetCustomerMemberId() })
														   .ConfigureAwait(false);

				webServiceRequest = null;


				// A non-success status skips parsing and falls through to the empty response
				// below.
				if (flurlResponse.IsSuccessStatusCode)
				{
					var responseString = await flurlResponse.Content.ReadAsStringAsync();

					var promoResponse = JsonConvert.DeserializeObject<RewardPromoResponse>(responseString);
					if (promoResponse?.ListRewardPromo != null)
					{
						// Keeps a promo only when its Banner, converted to Int16, equals
						// CurrentBanner; for example, Banner "3" is kept when CurrentBanner is 3.
						// A value that cannot be converted throws and ends in the general catch.
						promoResponse.ListRewardPromo = promoResponse.ListRewardPromo.Where(
							promo => Convert.ToInt16(promo.Banner) == ApplicationSettings.CurrentBanner).ToList();
					}


					// Filtering runs before this check, so a successful reply can still come back
					// with an empty list.
					if (promoResponse != null && promoResponse.IsSuccess)
					{
						return promoResponse;
					}

					return new RewardPromoResponse();
				}

				return new RewardPromoResponse();
			}
			catch (InternetNotAvailableException ex)
			{
				// Logged without the device context that the general catch adds.
				Crashes.TrackError(ex);
				return new RewardPromoResponse();
			}
			catch (ServerNotReachableException ex)
			{
				Crashes.TrackError(ex);
				return new RewardPromoResponse();
			}
			catch (Exception ex)
			{
				// Server URL and device identifiers go into Data so that the Crashes report
				// carries them.
				ex.Data.Add("BaseServer", HTTPStrings.JALVIRIO.MOBILE_FIRST_APIM_BASE_URL);
				ex.Data.Add("DeviceToken", ApplicationSettings.DeviceToken);
				ex.Data.Add("DeviceId", ApplicationSettings.DeviceID);
				ex.Data.Add("ApplicationID", ApplicationSettings.ApplicationID);

				Crashes.TrackError(ex);
				return new RewardPromoResponse();
			}
			finally
			{
				// The finally block runs on every exit, including the offline return, so each call
				// records this event twice.
				Analytics.TrackEvent("GetCustomerRewardPromotions");
			}
		}

		/// <summary>
		/// Fetches personalized promotion tiles using api-version 1.0. The reply is returned
		/// unfiltered and without any IsSuccess check.
		/// </summary>
		public async Task<PersonalizedPromosResponse> GetPersonalizedTiles()
		{
			try
			{
				Analytics.TrackEvent("GetPersonalizedTiles");

				if (!ConnectivityHelper.DoIHaveInternet())
				{
					ConnectivityHelper.DisplayToast(TranslateExtension.ProvideValue("InternetOfflineMessage"));

					return null;
				}

				if (!await ConnectivityHelper.IsServerReachableAndRunning(HTTPStrings.JALVIRIO.APIM_BASE_URL,
				HTTPStrings.JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT,
				HTTPStrings.Global.SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS))
				{
					throw new ServerNotReachableException($" Server : {HTTPStrings.JALVIRIO.APIM_BASE_URL} is not reachable.");
				}

				var flurlClient = new FlurlClient(HTTPStrings.JALVIRIO.MOBILE_FIRST_APIM_BASE_URL);

				if (HTTPStrings.source == "qa")
				{
					switch (Device.RuntimePlatform)
					{
						case Device.Android:
							flurlClient = new FlurlClient(new System.Net.Http.HttpClient(DependencyService.Get<IHTTPClientHandlerCreationService>().GetInsecureHandler()));
							flurlClient.BaseUrl = HTTPStrings.JALVIRIO.MOBILE_FIRST_APIM_BASE_URL;
							break;
						default:
							var httpClientHandler = new HttpClientHandler
							{
								ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) =>
								{
									var headers = sender?.Headers;
									var authorization = headers?.Authorization;
									return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
								}
							};
							var handler = new HttpClient(httpClientHandler, false);
							handler.BaseAddress = new Uri(HTTPStrings.JALVIRIO.MOBILE_FIRST_APIM_BASE_URL);
							flurlClient = new FlurlClient(handler);
							break;
					}
				}

				IFlurlRequest webServiceRequest = flurlClient.Request("Customer/GetPersonalizedTiles")
										 .WithHeader(HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN_KEY, HTTPStrings.JALVIRIO.APIM_ACCESS_TOKEN);



				string apiToken = await SaveAuthAPIToken.FetchAPIToken();

				var flurlResponse = await webServiceRequest.SetQueryParam("api-version", "1.0")
														   .WithOAuthBearerToken(apiToken)
														   .AllowHttpStatus()
														   .PostJsonAsync(new { memberId = CustomerInfoHelper.Instance.GetCustomerMemberId() })
														   .ConfigureAwait(false);

				webServiceRequest = null;


				if (flurlResponse.IsSuccessStatusCode)
				{
					var responseString = await flurlResponse.Content.ReadAsStringAsync();

					var promoResponse = JsonConvert.DeserializeObject<PersonalizedPromosResponse>(responseString);

					if (promoResponse != null)
					{
						// The raw JSON string is stored rather than the object, so later readers
						// must deserialize it themselves.
						ApplicationSettings.PersonalizedPromos = responseString;

					}

					// If the body deserializes to null, that null is returned as is, just like the
					// offline case.
					return promoResponse;

				}

				return new PersonalizedPromosResponse();
			}
			catch (InternetNotAvailableException ex)
			{
				Crashes.TrackError(ex);
				return new PersonalizedPromosResponse();
			}
			catch (ServerNotReachableException ex)
			{
				Crashes.TrackError(ex);
				return new PersonalizedPromosResponse();
			}
			catch (Exception ex)
			{
				ex.Data.Add("BaseServer", HTTPStrings.JALVIRIO.MOBILE_FIRST_APIM_BASE_URL);
				ex.Data.Add("DeviceToken", ApplicationSettings.DeviceToken);
				ex.Data.Add("DeviceId", ApplicationSettings.DeviceID);
				ex.Data.Add("ApplicationID", ApplicationSettings.ApplicationID);

				Crashes.TrackError(ex);
				return new PersonalizedPromosResponse();
			}
			finally
			{
				// As in the method above, this event is logged once on entry and again on every
				// exit.
				Analytics.TrackEvent("GetPersonalizedTiles");
			}
		}
	}
}
