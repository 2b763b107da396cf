/*
 * Chooses the app's first page at startup and then starts an update check. Begin first requires a
 * fully enrolled customer. When online, it syncs the store, reads update settings and asks the
 * platform toast service whether a token exists, blocking until all three finish; a true answer
 * logs the customer out. A customer with a validated SMS code and a set password or PIN reaches
 * MainPage, unless the wallet or member id is empty and GetWalletIDfromAPI cannot restore it.
 * Every other path, including any exception, lands on OnboardingPage inside a NavigationPage.
 */
using System;
using System.Linq;
using Acr.UserDialogs;
using Plugin.Settings;
using System.Threading.Tasks;

using Xamarin.Forms;
using SELLEZO.Models;
using SELLEZO.Settings;
using SELLEZO.Views;
using SELLEZO.Views.Login;
using Newtonsoft.Json;
using SELLEZO.Models.JALVIRIO;
using System.Collections.Generic;
using SELLEZO.Models.AccountSettings;
using SELLEZO.Services;
using static SELLEZO.Services.OffersServices;
using SELLEZO.Helpers.AppUpdate;
using static ZXing.Net.Mobile.Forms.ZXingBarcodeImageView;

namespace SELLEZO.Helpers
{
    public class AppInitHelper
    {
		/// <summary>
		/// When isLoadPage is true, each page swap is posted through
		/// Device.BeginInvokeOnMainThread, so the call may come from a background thread. When it
		/// is false, MainPage is set directly and the caller must already be on the main thread.
		/// </summary>
		public void Begin(bool isLoadPage = false)
		{
			bool IsTokenExits;
			try
			{
                // Starting at false means an offline start skips the token check and carries on
                // toward login.
                IsTokenExits = false;
				if (CustomerInfoHelper.Instance.IsFullyEnrolledUser())
				{
					if (ConnectivityHelper.DoIHaveInternet())
					{
						RestServices _restService = new RestServices();
						// The async calls run on a thread-pool thread while Begin waits for them.
						// An exception inside surfaces as an AggregateException, which the outer
						// catch turns into the onboarding page.
						Task.Run(async () =>
						{
							await CustomerInfoHelper.Instance.WebsiteMobileStoreSync();
							await DependencyService.Get<IToastService>().ReadAppUpdateSettings();
							IsTokenExits = await DependencyService.Get<IToastService>().IsTokenExits();
						}).Wait();
					}
				
					if (IsTokenExits)
					{
						CustomerInfoHelper.Instance.CleanAfterLogOut();
						if (isLoadPage)
						{
							Device.BeginInvokeOnMainThread(
						                () =>
						                {
						                    Application.Current.MainPage = new NavigationPage(new OnboardingPage());
						                }
						            );
						}
						else
						{
						    Application.Current.MainPage = new NavigationPage(new OnboardingPage());
						}
					}
					else
					{
						// Stays true unless the wallet lookup below runs and reports failure.
						bool canLogin = true;
						if (ApplicationSettings.IsSMSVerificationCodeValidated
							&& ApplicationSettings.IsUserSetPasswordPIN)
						{
							if (string.IsNullOrEmpty(CustomerInfoHelper.Instance.GetCustomerWalletId())
							   || string.IsNullOrEmpty(CustomerInfoHelper.Instance.GetCustomerMemberId()))
							{
								// Two events bracket the lookup: Nowallet before it and Newwallet
								// after it. The second event records the wallet id as it stands
								// after the lookup, which may still be empty.
								Dictionary<string, string> aDimention = new Dictionary<string, string> {

													{ "EventLocation", "app.xaml.cs" },
													{ "Method", "begin()" },
													{ "Parameters", "MemberId: "+CustomerInfoHelper.Instance.GetCustomerMemberId()+", CrcId: "+CustomerInfoHelper.Instance.GetCustomerCRCNumber()+", StoreId: "+CustomerInfoHelper.Instance.GetCustomerStoreId()+",Reason: Empty WalletId" }
												};
								FirebaseEventHelper.SendAnalytics(FirebaseEvent.Nowallet, aDimention);
								//get wallet id from api if null
								Task.Run(async () => {
									// On false, GetWalletIDfromAPI has already cleared the
									// customer data, so the branch below shows onboarding.
									canLogin = await GetWalletIDfromAPI();
								}).Wait(); ;
								aDimention = new Dictionary<string, string> {

													{ "EventLocation", "app.xaml.cs" },
													{ "Method", "begin()" },
													{ "Parameters", "MemberId: "+CustomerInfoHelper.Instance.GetCustomerMemberId()+", CrcId: "+CustomerInfoHelper.Instance.GetCustomerCRCNumber()+", StoreId: "+CustomerInfoHelper.Instance.GetCustomerStoreId()+",Reason: User has walletID: "+CustomerInfoHelper.Instance.GetCustomerWalletId() }
												};
								FirebaseEventHelper.SendAnalytics(FirebaseEvent.Newwallet, aDimention);
							}
							if (isLoadPage )
							{
								Device.BeginInvokeOnMainThread(
										() =>
										{
											if (canLogin)
											{
												Application.Current.MainPage = new MainPage(null);
											}
											else
											{
												Application.Current.MainPage = new NavigationPage(new OnboardingPage());
											}
										}
								);
							
							}
							else
							{
								if (canLogin)
								{
									Application.Current.MainPage = new MainPage(null);
								}
								else
								{
									Application.Current.MainPage = new NavigationPage(new OnboardingPage());
								}
							}
						}
						else
						{
							if (isLoadPage)
							{
								Device.BeginInvokeOnMainThread(
						                () =>
						                {
						                    Application.Current.MainPage = new NavigationPage(new OnboardingPage());
						                }
						            );
							}
							else
							{
							    Application.Current.MainPage = new NavigationPage(new OnboardingPage());
							}
						}
					}
				}
				else
				{
					if (isLoadPage)
					{
						Device.BeginInvokeOnMainThread(
					                () =>
					                {
					                    Application.Current.MainPage = new NavigationPage(new OnboardingPage());
					                }
					            );
					}
					else
					{
					    Application.Current.MainPage = new NavigationPage(new OnboardingPage());
					}
				}
                // Runs after the page choice on every path that does not throw. Because
                // ManageUpdate is async void, Begin returns without waiting for the check. The
                // catch path skips it.
                ManageUpdate();
            }
            catch (Exception ex)
			{
				// Logs with the final flag true, unlike the other calls here, and then falls back
				// to onboarding using the same isLoadPage rule.
				ErrorHelper.LoggingError(ex, "Error loading app.", "Error loading app.", "", "Begin" , true);
				if (isLoadPage)
					Device.BeginInvokeOnMainThread(() => Application.Current.MainPage = new NavigationPage(new OnboardingPage()));
				else
					Application.Current.MainPage = new NavigationPage(new OnboardingPage());
			}
		}

        /// <summary>
        /// Being async void, nothing can await this method, so its own catch is the only place a
        /// failed check or update gets logged. The tuple from CheckForUpdate is passed unchanged to
        /// UpdateApp.
        /// </summary>
        async void ManageUpdate()
        {
            try
            {
                var app = DependencyService.Get<IAppUpdateService>();
                var (result, currentVersion) = await app.CheckForUpdate();
                app.UpdateApp(result, currentVersion);
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, "", "", "", "ManageUpdate", false);
            }
        }
		/// <summary>
		/// Returns false only when the wallet or member id is still empty after the lookup. It
		/// returns true both on success and when any exception occurs, so a failed call lets Begin
		/// open MainPage.
		/// </summary>
		private async Task<bool> GetWalletIDfromAPI()
		{
			try
			{
				Dictionary<string, string> messageForLog = new Dictionary<string, string>
												{
													{ "EventLocation", "App.xaml.cs" },
													{ "Method", "GetWalletIDfromAPI()" },
													{ "Parameters", "MemberId: "+CustomerInfoHelper.Instance.GetCustomerMemberId()+", CrcId: "+CustomerInfoHelper.Instance.GetCustomerCRCNumber()+", StoreId: "+CustomerInfoHelper.Instance.GetCustomerStoreId()+", PhoneNumber: "+ CustomerInfoHelper.Instance.GetCustomerMobilePhoneNumber() + ", " }
												};
				// Logs the customer's identifiers and phone number before the search, so the
				// lookup input can be traced.
				AppLogging.TrackEvent("Customer Info for User.", messageForLog);
				//user API call
				AccountSettingsServices _accountSettingsSvc = new AccountSettingsServices();
				CustomerSearchResponse customer = await _accountSettingsSvc.GetCustomerByCriteria(
														new CustomerSearchRequest
														{
															MobilePhoneNumber = CustomerInfoHelper.Instance.GetCustomerMobilePhoneNumber()
														});
				// When several customers share the phone number, only the first one is kept. It is
				// stored as a successful customer response, and the member number, first name and
				// phone settings are refreshed from it.
				if (customer != null && customer.IsSuccessful && customer.Customers != null && customer.Customers.Any())
				{

					ApplicationSettings.EnrollmentCustomerInfo = JsonConvert.SerializeObject(
						new GetCustomerResponseV3 { Customer = customer.Customers.FirstOrDefault(), IsSuccess = true, ValidPhoneNumber = true, ErrorMessage = null });

					ApplicationSettings.UserMemberNumber = customer.Customers.FirstOrDefault().MemberId;
                    ApplicationSettings.UserFirstName = customer.Customers.FirstOrDefault().FirstName;
					ApplicationSettings.UserMobilePhoneNumber = Utility.GetPhoneNumber(CustomerInfoHelper.Instance.GetCustomerMobilePhoneNumber());
				
				}
				// This check runs whether or not the search found anyone, so an empty or failed
				// search ends here.
				if (string.IsNullOrEmpty(CustomerInfoHelper.Instance.GetCustomerWalletId())
					|| string.IsNullOrEmpty(CustomerInfoHelper.Instance.GetCustomerMemberId()))
				{
					// The key is a fixed prefix plus the member id. For example, member id 123
					// gives "Default list created123". With an empty id the key is just the
					// prefix.
					string DefaultShoppingList = "Default list created"
												+ CustomerInfoHelper.Instance.GetCustomerMemberId();
					if (Application.Current.Properties.ContainsKey(DefaultShoppingList))
					{
						Application.Current.Properties.Remove(DefaultShoppingList);
					}

					// Clears the stored customer before returning false, which sends Begin to
					// onboarding.
					CustomerInfoHelper.Instance.CleanAfterLogOut();
					return false;
				}
				return true;
			}
			catch (Exception ex)
			{
				ErrorHelper.LoggingError(ex, "", "", "", "GetWalletIDfromAPI", false);
				return true;
			}
		}
	}
}
