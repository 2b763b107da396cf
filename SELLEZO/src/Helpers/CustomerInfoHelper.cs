/*
 * Reads and updates the signed-in customer's profile kept in application settings. Most getters
 * deserialize the EnrollmentCustomerInfo JSON string again on every call and return one field,
 * falling back to an empty string when the setting is empty or holds no customer. A second source
 * is the mobile customer search, taken either from a remote call through AccountSettingsServices
 * or from the cached HTTPStrings.SearchMobileCustInfo text, with the HTTPStrings.CustPINPushStatus
 * counter limiting how often the remote call is made. Store selection flows from that search into
 * SetCustomerStoreId, which also marks the stored profile as enrolled, and then into store details
 * fetched through GetMyStore and copied into settings. CleanAfterLogOut clears the shared
 * settings, static counters, caches and local databases that the other methods read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using System.Threading.Tasks;
using SELLEZO.Models.AccountSettings;
using SELLEZO.Models.Enrollment;
using SELLEZO.Models.JALVIRIO;
using SELLEZO.Models.Stores.MyStore1;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SELLEZO.Constants;
using SELLEZO.Services;
using static SELLEZO.Services.OffersServices;
using Xamarin.Forms;
using System.Text.RegularExpressions;
using SELLEZO.Data;

namespace SELLEZO.Helpers
{
    /// <summary>
    /// Holds no instance state of its own: every method reads or writes the static
    /// Settings.ApplicationSettings, HTTPStrings and helper fields, so separate instances all share
    /// the same data.
    /// </summary>
    public class CustomerInfoHelper
    {
        /// <summary>
        /// Lazy&lt;T&gt; with its default thread-safety mode runs the factory once, even if several
        /// threads ask for Instance at the same time.
        /// </summary>
        static readonly Lazy<CustomerInfoHelper> _instanceHolder =
               new Lazy<CustomerInfoHelper>(() => new CustomerInfoHelper());

        /// <summary>
        /// The constructor is public, so Instance is a shared convenience rather than the only way
        /// to get an object.
        /// </summary>
        public static CustomerInfoHelper Instance => _instanceHolder.Value;

        public CustomerInfoHelper()
        {

        }

        /// <summary>
        /// Reports the persisted flag as is; CleanAfterLogOut resets it to false.
        /// </summary>
        public bool IsUserNetNewUserPreEnrolledUserBefore()
        {
            if (Settings.ApplicationSettings.IsUserNetNewUserPreEnrolledUserBefore)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Decides the push opt-in setting. When the mobile customer search returns a customer, its
        /// opt-out status is mirrored inverted into ReceiveFuturePushNotifications. When the
        /// response is missing, failed or has no customer, an opt-in default is saved remotely and
        /// the local flag is set to true only if that save succeeds. SearchMobileCustomerInfoAsync
        /// returns null when its one remote call is already used and nothing is cached, so that
        /// case also takes the default opt-in path. Every exception is logged and swallowed.
        /// </summary>
        private async Task ExecuteCheckPushCommand()
        {
            var accountSettings = new AccountSettingsServices();
            var updateWithDefaultPushAsOptIn = false;
            try
            {
                Dictionary<string, string> requestPayLoad = new Dictionary<string, string>();
                requestPayLoad.Add("MemberId", Settings.ApplicationSettings.UserMemberNumber);
                var profileResponse = await Instance.SearchMobileCustomerInfoAsync();

                if (profileResponse != null && profileResponse.IsSuccess)
                {
                    if (profileResponse.Customer != null)
                    {
                        // Subscribers registered for a Customer sender with the message
                        // "GetCustomerAttributesResponse" receive the fetched customer before the
                        // local flag is updated.
                        MessagingCenter.Send<Customer>(profileResponse.Customer, "GetCustomerAttributesResponse");
                        // The local flag is the inverse of the server value: opt-out false becomes
                        // ReceiveFuturePushNotifications true.
                        if (!profileResponse.Customer.PushNotificationOptOutStatus)
                        {
                            Settings.ApplicationSettings.ReceiveFuturePushNotifications = true;
                        }
                        else
                        {
                            Settings.ApplicationSettings.ReceiveFuturePushNotifications = false;
                        }
                    }
                    else
                    {
                        updateWithDefaultPushAsOptIn = true;
                    }
                }
                else
                {
                    updateWithDefaultPushAsOptIn = true;
                }


                if (updateWithDefaultPushAsOptIn)
                {
                    Dictionary<string, object> requestSavePayLoad = new Dictionary<string, object>();
                    // The status is sent as the string "false", not a boolean, alongside the
                    // update source and the local time as text.
                    requestSavePayLoad.Add("PushNotificationOptOutStatus", "false");
                    requestSavePayLoad.Add("LastUpdateSource", "mobile");
                    requestSavePayLoad.Add("LastUpdateDate", DateTime.Now.ToString());
                    // Taken from the stored enrollment JSON, so it is an empty string when that
                    // setting is empty.
                    requestSavePayLoad.Add("MemberId", Instance.GetCustomerMemberId());
                    var response = await accountSettings.SaveMobileCustomerInfo(requestSavePayLoad, false, false);
                    // If the save fails, the local flag keeps whatever value it had before.
                    if (response != null && response.IsSuccess)
                    {
                        Settings.ApplicationSettings.ReceiveFuturePushNotifications = true;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex);
            }
            finally
            {
                accountSettings = null;
            }
            
        }

        /// <summary>
        /// True only when the stored enrollment JSON has a customer whose EnrollmentStatus equals
        /// "N" ignoring case, so "n" also counts. An empty setting, a missing customer, or a null
        /// or empty status all give false. Malformed JSON is not caught here and throws to the
        /// caller.
        /// </summary>
        public bool IsNetNewUser()
        {
            if (!string.IsNullOrEmpty(Settings.ApplicationSettings.EnrollmentCustomerInfo))
            {
                var customerResponseV3 = Newtonsoft.Json.JsonConvert.DeserializeObject<GetCustomerResponseV3>(Settings.ApplicationSettings.EnrollmentCustomerInfo);
                if (customerResponseV3 != null && customerResponseV3.Customer != null && customerResponseV3.Customer.EnrollmentStatus != null)
                {
                    if (string.IsNullOrEmpty(customerResponseV3.Customer.EnrollmentStatus))
                    {
                        return false;
                    }
                    else
                    {
                        if (customerResponseV3.Customer.EnrollmentStatus.Equals("N", StringComparison.OrdinalIgnoreCase))
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Same checks as IsNetNewUser but matches "E"; SetCustomerToBeFullyEnrolledUser writes
        /// exactly that value, so after it succeeds this returns true.
        /// </summary>
        public bool IsFullyEnrolledUser()
        {
            if (!string.IsNullOrEmpty(Settings.ApplicationSettings.EnrollmentCustomerInfo))
            {
                var customerResponseV3 = Newtonsoft.Json.JsonConvert.DeserializeObject<GetCustomerResponseV3>(Settings.ApplicationSettings.EnrollmentCustomerInfo);
                if (customerResponseV3 != null && customerResponseV3.Customer != null && customerResponseV3.Customer.EnrollmentStatus != null)
                {
                    if (string.IsNullOrEmpty(customerResponseV3.Customer.EnrollmentStatus))
                    {
                        return false;
                    }
                    else
                    {
                        if (customerResponseV3.Customer.EnrollmentStatus.Equals("E", StringComparison.OrdinalIgnoreCase))
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Same checks as IsNetNewUser but matches "P". Because the status is a single string, at
        /// most one of the three enrollment checks is true at a time.
        /// </summary>
        public bool IsPartiallyEnrolledUser()
        {
            if (!string.IsNullOrEmpty(Settings.ApplicationSettings.EnrollmentCustomerInfo))
            {
                var customerResponseV3 = Newtonsoft.Json.JsonConvert.DeserializeObject<GetCustomerResponseV3>(Settings.ApplicationSettings.EnrollmentCustomerInfo);
                if (customerResponseV3 != null && customerResponseV3.Customer != null && customerResponseV3.Customer.EnrollmentStatus != null)
                {
                    if (string.IsNullOrEmpty(customerResponseV3.Customer.EnrollmentStatus))
                    {
                        return false;
                    }
                    else
                    {
                        if (customerResponseV3.Customer.EnrollmentStatus.Equals("P", StringComparison.OrdinalIgnoreCase))
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Because this is async void, the caller resumes at the first await, so the settings and
        /// token are cleared before the database deletes start. A delete that throws is logged and
        /// stops the later deletes.
        /// </summary>
        public async void CleanAfterLogOut()
        {
            // Clearing EnrollmentCustomerInfo makes every getter below return empty or default
            // values until new profile JSON is stored.
            Settings.ApplicationSettings.SMSAuthorizationCode = string.Empty;
            Settings.ApplicationSettings.EnrollmentCustomerInfo = string.Empty;
            Settings.ApplicationSettings.ClippedMBO = string.Empty;

            Settings.ApplicationSettings.UserStoreID = string.Empty;
            Settings.ApplicationSettings.ParentStoreID = string.Empty;
            Settings.ApplicationSettings.UserAliasNumber = null;
            Settings.ApplicationSettings.CouponAlias = null;
            Settings.ApplicationSettings.UserMemberNumber = null;
            Settings.ApplicationSettings.UserFirstName = string.Empty;

            Settings.ApplicationSettings.IsLocationServicePageOpen = false;
            Settings.ApplicationSettings.WD_Address = null;
            Settings.ApplicationSettings.WD_DepartmentList = string.Empty;
            Settings.ApplicationSettings.WD_ShoppingCenterAddress = null;

            Settings.ApplicationSettings.IsUserNetNewUserPreEnrolledUserBefore = false;
            Settings.ApplicationSettings.IsUserPreEnrolledUserBefore = false;
            Settings.ApplicationSettings.IsSMSVerificationCodeValidated = false;
            Settings.ApplicationSettings.IsUserNetNewUserPreEnrolledWelcomeSaveCouponClicked = false;
            Settings.ApplicationSettings.IsUserSetPasswordPIN = false;
            // DateTime.MinValue marks that no review status date is recorded.
            Settings.ApplicationSettings.LastAppReviewStatusDate = DateTime.MinValue;

            // These statics live outside Settings and would otherwise carry the last user's
            // clipped savings totals into the next session.
            WalletHelper.IsInitClippedSavings = false;
            SavingsHelper.TOTAL_CLIPPED_ITEM_AMOUNT = 0.00;
            SavingsHelper.TOTAL_CLIPPED_ITEM_COUNT = 0;
            App.activatedCouponFromPromoSlider = null;

            // Emptying the cached search text makes the next search go remote again instead of
            // deserializing the old user's data.
            HTTPStrings.SearchMobileCustInfo = string.Empty;
            // Resetting the counter to 0 allows one more remote search in
            // GetCustomerAliasNumberAsync or SearchMobileCustomerInfoAsync.
            HTTPStrings.CustPINPushStatus = 0;
            // An empty GetMyStoreId lets WebsiteMobileStoreSync fetch store details again instead
            // of returning early.
            HTTPStrings.GetMyStoreId = string.Empty;
            Settings.ApplicationSettings.PersonalizedPromos = string.Empty;
            HTTPStrings.MyPromoBanners = true;

            Settings.ApplicationSettings.CustomerBirthDate = string.Empty;

            // The API token is removed before the local database data is deleted.
            SaveAuthAPIToken.DeleteAPIToken();

            try
            {
                // Deletes run one after another; if one throws, the rest are skipped and the
                // exception is only logged.
                await WalletItemModelDatabase.DeleteAllWalletItem();
                await CouponCategoryModelDatabase.DeleteAllCouponCategoryItems();
                await WalletPointModelDatabase.DeleteAllWalletPoints();
                await SaveAppUpdateSettings.DeleteAppUpdateSettingsItem();
                await ClippedSavingsModelDatabase.DeleteAllClippedSavings();
                await AppInfoDatabase.DeleteAllAppInfoAsync();
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex);
            }
        }

        /// <summary>
        /// Returns the first name with surrounding spaces trimmed, or an empty string when the
        /// setting, the customer or the name is missing.
        /// </summary>
        public string GetCustomerFirstName()
        {
            if (!string.IsNullOrEmpty(Settings.ApplicationSettings.EnrollmentCustomerInfo))
            {
                var customerResponseV3 = Newtonsoft.Json.JsonConvert.DeserializeObject<GetCustomerResponseV3>(Settings.ApplicationSettings.EnrollmentCustomerInfo);
                if (customerResponseV3 != null && customerResponseV3.Customer != null && customerResponseV3.Customer.FirstName != null)
                {
                    return customerResponseV3.Customer.FirstName.Trim();
                }
                else
                {
                    return string.Empty;
                }
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Same pattern as GetCustomerFirstName for the last name, also trimmed.
        /// </summary>
        public string GetCustomerLastName()
        {
            if (!string.IsNullOrEmpty(Settings.ApplicationSettings.EnrollmentCustomerInfo))
            {
                var customerResponseV3 = Newtonsoft.Json.JsonConvert.DeserializeObject<GetCustomerResponseV3>(Settings.ApplicationSettings.EnrollmentCustomerInfo);
                if (customerResponseV3 != null && customerResponseV3.Customer != null && customerResponseV3.Customer.LastName != null)
                {
                    return customerResponseV3.Customer.LastName.Trim();
                }
                else
                {
                    return string.Empty;
                }
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Unlike the name getters, the address is returned untrimmed, and it is null whenever the
        /// stored customer has no EmailAddress.
        /// </summary>
        public string GetCustomerEmailId()
        {
            if (!string.IsNullOrEmpty(Settings.ApplicationSettings.EnrollmentCustomerInfo))
            {
                var customerResponseV3 = Newtonsoft.Json.JsonConvert.DeserializeObject<GetCustomerResponseV3>(Settings.ApplicationSettings.EnrollmentCustomerInfo);
                if (customerResponseV3 != null && customerResponseV3.Customer != null)
                {
                    return customerResponseV3.Customer.EmailAddress;
                }
                else
                {
                    return string.Empty;
                }
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Uses only the first wallet entry. For example, wallets [{walletId:"A"},{walletId:"B"}]
        /// give "A"; a null or empty wallet list gives an empty string.
        /// </summary>
        public string GetCustomerWalletId()
        {
            if (!string.IsNullOrEmpty(Settings.ApplicationSettings.EnrollmentCustomerInfo))
            {
                var customerResponseV3 = Newtonsoft.Json.JsonConvert.DeserializeObject<GetCustomerResponseV3>(Settings.ApplicationSettings.EnrollmentCustomerInfo);
                if (customerResponseV3 != null && customerResponseV3.Customer != null)
                {
                    if (customerResponseV3.Customer.CustomerWallet != null && customerResponseV3.Customer.CustomerWallet.Any())
                    {
                        return customerResponseV3.Customer.CustomerWallet.FirstOrDefault().walletId;
                    }
                    else
                    {
                        return string.Empty;
                    }
                }
                else
                {
                    return string.Empty;
                }
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Return values differ by case: an empty string when the setting or customer is missing,
        /// null when the customer has no CRC entries, and otherwise the CrcId of the first entry
        /// with ChainId "1". That last value can still be null when no entry has that chain.
        /// </summary>
        public string GetCustomerCRCNumber()
        {
            if (!string.IsNullOrEmpty(Settings.ApplicationSettings.EnrollmentCustomerInfo))
            {
                var customerResponseV3 = Newtonsoft.Json.JsonConvert.DeserializeObject<GetCustomerResponseV3>(Settings.ApplicationSettings.EnrollmentCustomerInfo);
                if (customerResponseV3 != null && customerResponseV3.Customer != null)
                {
                    var crcNumber = customerResponseV3.Customer;
                    if (crcNumber != null && crcNumber.CustomerCRC != null && crcNumber.CustomerCRC.Count() > 0)
                    {
                        var refreshCrc = GetCustomerCRCBasedOnBanner(crcNumber);
                        return refreshCrc;
                    }
                    else
                    {
                        return null;
                    }
                }
                else
                {
                    return string.Empty;
                }
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Builds the card number from the chain "1" CRC. For chains "1" and "4" the value gets the
        /// prefix "9800" unless it already starts with it after trimming. For example, "12345"
        /// becomes "980012345", while " 9800123" comes back unchanged, leading space included. For
        /// any other chain the CRC is returned as stored. A null CRC list gives null, and a missing
        /// setting or customer gives an empty string.
        /// </summary>
        public string GetCustomerLoyaltyCardNumber()
        {
            if (!string.IsNullOrEmpty(Settings.ApplicationSettings.EnrollmentCustomerInfo))
            {
                var customerResponseV3 = Newtonsoft.Json.JsonConvert.DeserializeObject<GetCustomerResponseV3>(Settings.ApplicationSettings.EnrollmentCustomerInfo);
                if (customerResponseV3 != null && customerResponseV3.Customer != null)
                {
                    if (customerResponseV3.Customer.CustomerCRC != null)
                    {
                        var crc = GetCustomerCRCBasedOnBanner(customerResponseV3.Customer);
                        var chainIds = new List<string>() { "1", "4" };
                        // The chain comes from the theme constant through GetCustomerChainId, not
                        // from the stored customer.
                        if( chainIds.Contains(GetCustomerChainId()))
                        {
                            if(crc == null || crc.Trim().StartsWith("9800"))
                            {
                                return crc;
                            }
                            else
                            {
                                return "9800" + crc.Trim();
                            }
                        }
                        else
                        {
                            return crc;
                        }                        
                    }
                    else
                    {
                        return null;
                    }
                }
                else
                {
                    return string.Empty;
                }
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Prefers the alias number of the first alias with AliasType 2 and AliasStatus 0. If that
        /// alias has no number, or no alias matches, it falls back to the chain "1" CRC. A later
        /// matching alias is never considered. A null or empty alias list gives null, and a missing
        /// setting or customer gives an empty string.
        /// </summary>
        public string GetCustomerAliasNumber()
        {
            if (!string.IsNullOrEmpty(Settings.ApplicationSettings.EnrollmentCustomerInfo))
            {
                JsonSerializerSettings jsonSerializerSettings = new JsonSerializerSettings();
                // Nulls in the JSON leave model defaults in place, and JSON properties with no
                // model member are skipped instead of failing deserialization.
                jsonSerializerSettings.NullValueHandling = NullValueHandling.Ignore;
                jsonSerializerSettings.MissingMemberHandling = MissingMemberHandling.Ignore;

                var customerResponseV3 = Newtonsoft.Json.JsonConvert.DeserializeObject<GetCustomerResponseV3>(Settings.ApplicationSettings.EnrollmentCustomerInfo, jsonSerializerSettings);
                if (customerResponseV3 != null && customerResponseV3.Customer != null)
                {
                    if (customerResponseV3.Customer.CustomerAlias != null && customerResponseV3.Customer.CustomerAlias?.Count() > 0)
                    {
                        if (customerResponseV3.Customer.CustomerAlias.FirstOrDefault(x => x.AliasType == 2 && x.AliasStatus == 0)?.AliasNumber != null)
                        {
                            return customerResponseV3.Customer.CustomerAlias.FirstOrDefault(x => x.AliasType == 2 && x.AliasStatus == 0).AliasNumber;
                        }
                        else
                        {
                            return GetCustomerCRCBasedOnBanner(customerResponseV3.Customer);
                        }
                    }
                    else
                    {
                        return null;
                    }
                }
                else
                {
                    return string.Empty;
                }
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Applies the alias-or-CRC rule of GetCustomerAliasNumber to the mobile search result
        /// instead of the enrollment JSON. The cached HTTPStrings.SearchMobileCustInfo text is used
        /// when present. Otherwise a remote search is made only while CustPINPushStatus is below 1.
        /// When that call has already been used and nothing is cached, customerResponse stays null
        /// and the method returns an empty string.
        /// </summary>
        public async Task<string> GetCustomerAliasNumberAsync()
        {
            AccountSettingsServices d365 = new AccountSettingsServices();
            AzureCustomerSaveResponse customerResponse = null;
            if (string.IsNullOrEmpty(HTTPStrings.SearchMobileCustInfo))
            {
                if (HTTPStrings.CustPINPushStatus < 1)
                {
                    // The counter is raised before the await, so a second caller arriving during
                    // the call sees 1 and skips the remote search.
                    HTTPStrings.CustPINPushStatus++;
                    var mobilCustomerResponse = await d365.SearchMobileCustomerInfo(Settings.ApplicationSettings.UserMemberNumber);
                    customerResponse = mobilCustomerResponse;
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(HTTPStrings.SearchMobileCustInfo))
                {
                    JsonSerializerSettings jsonSerializerSettings = new JsonSerializerSettings();
                    jsonSerializerSettings.NullValueHandling = NullValueHandling.Ignore;
                    jsonSerializerSettings.MissingMemberHandling = MissingMemberHandling.Ignore;
                    customerResponse = JsonConvert.DeserializeObject<AzureCustomerSaveResponse>(HTTPStrings.SearchMobileCustInfo, jsonSerializerSettings);
                }
            }


            if (customerResponse != null && customerResponse.Customer != null)
            {
                if (customerResponse.Customer.CustomerAlias != null && customerResponse.Customer.CustomerAlias?.Count() > 0)
                {
                    if (customerResponse.Customer.CustomerAlias.FirstOrDefault(x => x.AliasType == 2 && x.AliasStatus == 0)?.AliasNumber != null)
                    {
                        return customerResponse.Customer.CustomerAlias.FirstOrDefault(x => x.AliasType == 2 && x.AliasStatus == 0).AliasNumber;
                    }
                    else
                    {
                        return GetCustomerCRCBasedOnBanner(customerResponse.Customer);
                    }
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns the mobile search result from the cache or from a single remote call gated by
        /// CustPINPushStatus, and returns null when neither is available. Only the remote path
        /// sends the "RefreshSearchMobileCustomerInfo" message; reading the cache sends nothing.
        /// </summary>
        public async Task<AzureCustomerSaveResponse> SearchMobileCustomerInfoAsync()
        {
            AccountSettingsServices d365 = new AccountSettingsServices();
            AzureCustomerSaveResponse customerResponse = null;
            if (string.IsNullOrEmpty(HTTPStrings.SearchMobileCustInfo))
            {
                if (HTTPStrings.CustPINPushStatus < 1)
                {
                    // Incremented before awaiting, so overlapping callers cannot start a second
                    // remote search; they receive null instead.
                    HTTPStrings.CustPINPushStatus++;
                    var mobilCustomerResponse = await d365.SearchMobileCustomerInfo(Settings.ApplicationSettings.UserMemberNumber);
                    customerResponse = mobilCustomerResponse;
                    // send message search mobile cuustomer info response complete
                    Xamarin.Forms.MessagingCenter.Send<string>("RefreshSearchMobileCustomerInfo", "RefreshSearchMobileCustomerInfo");
                }
            }
            else
            {
                JsonSerializerSettings jsonSerializerSettings = new JsonSerializerSettings();
                jsonSerializerSettings.NullValueHandling = NullValueHandling.Ignore;
                jsonSerializerSettings.MissingMemberHandling = MissingMemberHandling.Ignore;
                customerResponse = JsonConvert.DeserializeObject<AzureCustomerSaveResponse>(HTTPStrings.SearchMobileCustInfo, jsonSerializerSettings);
            }



            return customerResponse;
        }

        /// <summary>
        /// Falls back to "1" when the theme constant is null or empty.
        /// </summary>
        public string GetCustomerChainId()
        {
            if (!(string.IsNullOrEmpty(Constants.Themes.ElveMex.ChainId)))
            {
                return Constants.Themes.ElveMex.ChainId;
            }
            else
            {
                return "1";
            }
        }

        /// <summary>
        /// Returns the stored MemberId unchanged, which can be null even when a customer exists.
        /// </summary>
        public string GetCustomerMemberId()
        {
            if (!string.IsNullOrEmpty(Settings.ApplicationSettings.EnrollmentCustomerInfo))
            {
                var customerResponseV3 = Newtonsoft.Json.JsonConvert.DeserializeObject<GetCustomerResponseV3>(Settings.ApplicationSettings.EnrollmentCustomerInfo);
                if (customerResponseV3 != null && customerResponseV3.Customer != null)
                {
                    return customerResponseV3.Customer.MemberId;
                }
                else
                {
                    return string.Empty;
                }
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns the stored MobilePhone as is; SaveMobileNumber writes a digits-only form into
        /// the same setting under a different model.
        /// </summary>
        public string GetCustomerMobilePhoneNumber()
        {
            if (!string.IsNullOrEmpty(Settings.ApplicationSettings.EnrollmentCustomerInfo))
            {
                var customerResponseV3 = Newtonsoft.Json.JsonConvert.DeserializeObject<GetCustomerResponseV3>(Settings.ApplicationSettings.EnrollmentCustomerInfo);
                if (customerResponseV3 != null && customerResponseV3.Customer != null)
                {
                    return customerResponseV3.Customer.MobilePhone;
                }
                else
                {
                    return string.Empty;
                }
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Formats the two-digit year with "yy", so a CreatedDate in 2019 gives "19". When there is
        /// no setting or customer, the current local year is used instead.
        /// </summary>
        public string GetCustomerCreatedDateYear()
        {
            if (!string.IsNullOrEmpty(Settings.ApplicationSettings.EnrollmentCustomerInfo))
            {
                var customerResponseV3 = Newtonsoft.Json.JsonConvert.DeserializeObject<GetCustomerResponseV3>(Settings.ApplicationSettings.EnrollmentCustomerInfo);
                if (customerResponseV3 != null && customerResponseV3.Customer != null)
                {
                    var memberSince = customerResponseV3.Customer.CreatedDate;
                    return customerResponseV3.Customer.CreatedDate.ToString("yy");
                }
                else
                {
                    return (DateTime.Now.ToString("yy"));
                }
            }
            else
            {
                return (DateTime.Now.ToString("yy"));
            }
        }

        /// <summary>
        /// A stored "0" is treated the same as no store, so callers get an empty string in both
        /// cases.
        /// </summary>
        public string GetCustomerStoreId()
        {
            if (!string.IsNullOrEmpty(Settings.ApplicationSettings.UserStoreID))
            {
                if (Settings.ApplicationSettings.UserStoreID.Equals("0"))
                {
                    return string.Empty;
                }
                else
                {
                    return Settings.ApplicationSettings.UserStoreID;
                }
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// When checkLiquorStore is set and the saved location type is "Liquor" ignoring case, the
        /// parent store ID is returned even if it is blank, after a toast is shown. Every other
        /// case uses the saved store ID with the "0" rule of the overload.
        /// </summary>
        public string GetCustomerStoreId(bool checkLiquorStore)
        {
            if (Settings.ApplicationSettings.WD_LoactionTypeDescription.Equals("Liquor", StringComparison.OrdinalIgnoreCase)
                && checkLiquorStore)
            {
                if (string.IsNullOrWhiteSpace(Settings.ApplicationSettings.ParentStoreID))
                {
                    AppLogging.Toast("Liquor Store does not have a parent store.");
                }
                return Settings.ApplicationSettings.ParentStoreID;
            }
            return GetCustomerStoreId();
        }

        /// <summary>
        /// A storeId that trims to "0" clears the saved store. Any other value is stored untrimmed.
        /// The two assigning branches cover an empty saved ID and a changed one, and an unchanged
        /// ID is left alone. In every non-empty case the profile is then marked fully enrolled, and
        /// the return value is that method's result. A null or empty storeId clears the store and
        /// returns true without touching enrollment.
        /// </summary>
        public bool SetCustomerStoreId(string storeId)
        {
            bool isSetStoreSuccss = false;
            if (!string.IsNullOrEmpty(storeId))
            {
                if (storeId.Trim().Equals("0"))
                {
                    Settings.ApplicationSettings.UserStoreID = string.Empty;
                }
                else if (string.IsNullOrEmpty(Settings.ApplicationSettings.UserStoreID))
                {
                    Settings.ApplicationSettings.UserStoreID = storeId;
                }
                else if (!Settings.ApplicationSettings.UserStoreID.Equals(storeId))
                {
                    Settings.ApplicationSettings.UserStoreID = storeId;
                }

                // Runs for " 0 " as well, so clearing the store still rewrites the enrollment
                // status to "E".
                isSetStoreSuccss = SetCustomerToBeFullyEnrolledUser();
            }
            else
            {
                Settings.ApplicationSettings.UserStoreID = string.Empty;
                isSetStoreSuccss = true;
            }
            return isSetStoreSuccss;
        }

        /// <summary>
        /// Syncs the saved store with the one chosen on the customer record, then loads that
        /// store's details into settings. Unlike the two search methods above, the remote search
        /// here is not gated by CustPINPushStatus and runs whenever the cache is empty. It also
        /// sits outside the try block, so an exception from it reaches the caller instead of being
        /// logged.
        /// </summary>
        public async Task WebsiteMobileStoreSync()
        {
            AccountSettingsServices d365 = new AccountSettingsServices();
            AzureCustomerSaveResponse customerResponse = null;
            if (string.IsNullOrEmpty(HTTPStrings.SearchMobileCustInfo))
            {
                var mobilCustomerResponse = await d365.SearchMobileCustomerInfo(Settings.ApplicationSettings.UserMemberNumber);
                customerResponse = mobilCustomerResponse;
            }
            else
            {
                if (!string.IsNullOrEmpty(HTTPStrings.SearchMobileCustInfo))
                {
                    JsonSerializerSettings jsonSerializerSettings = new JsonSerializerSettings();
                    jsonSerializerSettings.NullValueHandling = NullValueHandling.Ignore;
                    jsonSerializerSettings.MissingMemberHandling = MissingMemberHandling.Ignore;
                    customerResponse = JsonConvert.DeserializeObject<AzureCustomerSaveResponse>(HTTPStrings.SearchMobileCustInfo, jsonSerializerSettings);
                }
            }



            var getMyStoreInfoService = new GetMyStore();
            try
            {
                if (customerResponse != null && customerResponse.Customer != null)
                {
                    // Fills the first name from the search result only when none is saved yet, so
                    // an existing local name wins.
                    Settings.ApplicationSettings.UserFirstName = string.IsNullOrEmpty(Settings.ApplicationSettings.UserFirstName) ? customerResponse.Customer.FirstName : Settings.ApplicationSettings.UserFirstName;
                    // The WD selection is the default, so any franchise code other than the four
                    // listed uses it.
                    var storeId = customerResponse.Customer.SelfSelectedStoreWD;
                    if (Constants.Themes.Franchise == "WD")
                    {
                        storeId = customerResponse.Customer.SelfSelectedStoreWD;
                    }
                    else if (Constants.Themes.Franchise == "HA")
                    {
                        storeId = customerResponse.Customer.SelfSelectedStoreHvy;
                    }
                    else if (Constants.Themes.Franchise == "BL")
                    {
                        storeId = customerResponse.Customer.SelfSelectedStoreBL;
                    }
                    else if (Constants.Themes.Franchise == "FR")
                    {
                        storeId = customerResponse.Customer.SelfSelectedStoreFYM;
                    }


                    // storeId.ToString() is used to test for emptiness and is also the value
                    // passed on, so SetCustomerStoreId receives the text form.
                    if (!string.IsNullOrEmpty(storeId.ToString()))
                    {
                        this.SetCustomerStoreId(storeId.ToString());
                    }
                }


                if (!string.IsNullOrEmpty(Settings.ApplicationSettings.UserStoreID))
                {
                    // Store details are fetched at most once while GetMyStoreId holds a value;
                    // CleanAfterLogOut clears it. This early return still runs the finally block.
                    if (!(string.IsNullOrEmpty(HTTPStrings.GetMyStoreId)))
                    {
                        return;
                    }
                    
                    var response = await getMyStoreInfoService.GetStore(Settings.ApplicationSettings.UserStoreID, false);
                    if (response != null)
                    {
                        var customerStoreInfo = response;
                        // The response's ToString text is cached as the marker checked above, so
                        // later syncs skip the store request.
                        HTTPStrings.GetMyStoreId = customerStoreInfo.ToString();
                        Settings.ApplicationSettings.WD_Zip = customerStoreInfo.Address.Zipcode;
                        Settings.ApplicationSettings.WD_Address = customerStoreInfo.Address.AddressLine2;
                        Settings.ApplicationSettings.WD_ShoppingCenterAddress = customerStoreInfo.Address.AddressLine1;
                        Settings.ApplicationSettings.WD_City = customerStoreInfo.Address.City;
                        Settings.ApplicationSettings.WD_DepartmentList = customerStoreInfo.DepartmentList;
                        Settings.ApplicationSettings.WD_State = customerStoreInfo.Address.State;
                        Settings.ApplicationSettings.FlyerID = customerStoreInfo.WeeklyAds;
                        Settings.ApplicationSettings.WD_StorePhone = customerStoreInfo.Phone;
                        Settings.ApplicationSettings.WD_PharmacyPhone = customerStoreInfo.Pharmacy.PharmacyPhone;
                        Settings.ApplicationSettings.WD_Latitude = customerStoreInfo.Location.Latitude;
                        Settings.ApplicationSettings.WD_Longitude = customerStoreInfo.Location.Longitude;
                        Settings.ApplicationSettings.UserChainID = customerStoreInfo.Chain_ID;
                        Settings.ApplicationSettings.WD_Description = customerStoreInfo.StoreInformation;
                        Settings.ApplicationSettings.WD_LoactionTypeDescription = customerStoreInfo.Location.LocationTypeDescription;
                        Settings.ApplicationSettings.WD_Name = customerStoreInfo.StoreName;
                        if (!string.IsNullOrEmpty(Convert.ToString(customerStoreInfo.PharmacyHours)))
                        {
                            Settings.ApplicationSettings.WD_PharmacyHours = Convert.ToString(customerStoreInfo.PharmacyHours);
                        }
                        else
                        {
                            Settings.ApplicationSettings.WD_PharmacyHours = "";
                        }
                        Settings.ApplicationSettings.WD_StoreBannerDescription = customerStoreInfo.StoreBannerTypDesc;
                        Settings.ApplicationSettings.WD_WorkingHours = customerStoreInfo.WorkingHours;
                        Settings.ApplicationSettings.ParentStoreID = customerStoreInfo.ParentStore;
                        Settings.ApplicationSettings.ChildStore = customerStoreInfo.ChildStore.ToString();
                        Settings.ApplicationSettings.ChildPhone = customerStoreInfo.ChildPhone;
                        Settings.ApplicationSettings.WD_StoreOpenDate = customerStoreInfo.StoreOpenDate;
                        // The message is sent after all store fields are written, so subscribers
                        // read the updated settings.
                        MessagingCenter.Send<string>("UpdatedWebsiteStoreAddress", "UpdatedWebsiteStoreAddress");
                        // Re-applies the store code from the fetched details, which also rewrites
                        // the enrollment status through SetCustomerStoreId.
                        this.SetCustomerStoreId(customerStoreInfo.StoreCode.ToString());
                    }
                }

            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex);
            }
            finally
            {
                d365 = null;
                customerResponse = null;
                getMyStoreInfoService = null;
            }
        }

        /// <summary>
        /// Sets EnrollmentStatus to "E" by deserializing the stored JSON, changing the status, and
        /// merging the model back onto the original JObject, so properties the model does not map
        /// are kept. Arrays from the model replace stored arrays rather than being appended. With
        /// Newtonsoft's default merge handling, null model values do not overwrite existing ones.
        /// Returns true whenever the setting is non-empty, even if no customer was found and
        /// nothing was written.
        /// </summary>
        public bool SetCustomerToBeFullyEnrolledUser()
        {
            if (!string.IsNullOrEmpty(Settings.ApplicationSettings.EnrollmentCustomerInfo))
            {
                var customerResponseV3 = Newtonsoft.Json.JsonConvert.DeserializeObject<GetCustomerResponseV3>(Settings.ApplicationSettings.EnrollmentCustomerInfo);
                if (customerResponseV3 != null && customerResponseV3.Customer != null)
                {
                    customerResponseV3.Customer.EnrollmentStatus = "E";
                    var storedInfo = JObject.Parse(Settings.ApplicationSettings.EnrollmentCustomerInfo);
                    // For example, stored {"Customer":{"EnrollmentStatus":"P"}} becomes
                    // {"Customer":{"EnrollmentStatus":"E"}}, with other stored fields left in
                    // place.
                    storedInfo.Merge(JObject.FromObject(customerResponseV3), new JsonMergeSettings { MergeArrayHandling = MergeArrayHandling.Replace });
                    Settings.ApplicationSettings.EnrollmentCustomerInfo = storedInfo.ToString(Newtonsoft.Json.Formatting.None);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Updates the separate EnrollmentCustomerResponse setting with the entered name, birthday,
        /// email and deals opt-in. MemberId and ChainId are copied from the AzureCustomerDetail in
        /// EnrollmentCustomerInfo when present; otherwise only ChainId is set, from the theme
        /// constant. Nothing here checks for empty settings, so the method expects both to already
        /// hold JSON objects.
        /// </summary>
        public void SaveNameBirthdayEmailOptin(string firstname, string birthDay, string emailAddress, bool checkMarkSelected)
        {
            var customerResponse = Newtonsoft.Json.JsonConvert.DeserializeObject<CustomerResponse>(Settings.ApplicationSettings.EnrollmentCustomerResponse);
            customerResponse.FirstName = firstname;
            customerResponse.Birthday = birthDay;
            customerResponse.EmailAddress = emailAddress;
            customerResponse.AllowDealsEmails = checkMarkSelected;
            var customerInfo = Newtonsoft.Json.JsonConvert.DeserializeObject<EnrollmentResponse>(Settings.ApplicationSettings.EnrollmentCustomerInfo);
            if (customerInfo.AzureCustomerDetail != null)
            {
                customerResponse.MemberId = customerInfo.AzureCustomerDetail.MemberId;
                customerResponse.ChainId = customerInfo.AzureCustomerDetail.ChainId;
            }
            else
            {
                customerResponse.ChainId = Constants.Themes.ElveMex.ChainId;
            }
            Settings.ApplicationSettings.EnrollmentCustomerResponse = Newtonsoft.Json.JsonConvert.SerializeObject(customerResponse);
        }

        /// <summary>
        /// Strips parentheses, hyphens and spaces from the number, so "(555) 123-4567" is stored as
        /// "5551234567". Other characters such as dots or a leading plus are kept. Unlike
        /// SetCustomerToBeFullyEnrolledUser, it serializes the whole EnrollmentResponse back
        /// instead of merging. It returns true even when the setting is empty and nothing is saved.
        /// </summary>
        public bool SaveMobileNumber(string mobileNumber)
        {
            if (!string.IsNullOrEmpty(Settings.ApplicationSettings.EnrollmentCustomerInfo))
            {
                var customerInfo = Newtonsoft.Json.JsonConvert.DeserializeObject<EnrollmentResponse>(Settings.ApplicationSettings.EnrollmentCustomerInfo);
                if (customerInfo.AzureCustomerDetail == null)
                {
                    customerInfo.AzureCustomerDetail = new AzureCustomerDetail();
                }
                customerInfo.AzureCustomerDetail.MobilePhoneNumber = mobileNumber.Replace("(", string.Empty).Replace(")", string.Empty).Replace("-", string.Empty).Trim().Replace(" ", string.Empty).Trim();
                Settings.ApplicationSettings.EnrollmentCustomerInfo = Newtonsoft.Json.JsonConvert.SerializeObject(customerInfo);

            }
            return true;
        }

        /// <summary>
        /// Accepts 8 to 16 ASCII letters and digits with at least one uppercase letter, one
        /// lowercase letter and one digit. For example, "Abcdef12" passes, "abcdef12" fails for
        /// lacking an uppercase letter, and "Abcdef1!" fails because symbols are not allowed.
        /// Regex.Match throws ArgumentNullException for a null password.
        /// </summary>
        public bool IsPasswordValid(string password)
        {
            var validatePassword = new Regex(@"^(?=.*?[A-Z])(?=.*?[a-z])(?=.*?[0-9])[a-zA-Z0-9]{8,16}$");
            var validMatch = validatePassword.Match(password);
            if (validMatch.Success)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Applies the same alias-or-CRC rule as GetCustomerAliasNumber to a customer supplied by
        /// the caller. A null customer or an empty alias list gives null.
        /// </summary>
        public string GetUserAliasNumber(Customer customer)
        {
            if (customer != null && customer.CustomerAlias != null && customer.CustomerAlias.Count() > 0)
            {
                if (customer.CustomerAlias.FirstOrDefault(x => x.AliasType == 2 && x.AliasStatus == 0)?.AliasNumber != null)
                {
                    return customer.CustomerAlias.FirstOrDefault(x => x.AliasType == 2 && x.AliasStatus == 0)?.AliasNumber;
                }
                else
                {
                    return GetCustomerCRCBasedOnBanner(customer);
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Starts from true, and that value is kept whenever the setting is empty, unreadable or
        /// has no customer, because exceptions are logged and swallowed. When an opt-in status
        /// exists, a birth year of 1901 gives true, and any other year returns the stored status.
        /// Without a status, eligibility depends on age 21: a birth date of 2005-06-01 plus 21
        /// years is 2026-06-01, and the result turns true once the local clock reaches that
        /// instant.
        /// </summary>
        public bool IsAlcoholPromoEligible()
        {
            bool isEligible = true;

            var jsonSerializeSettings = new JsonSerializerSettings
            {
                NullValueHandling = NullValueHandling.Ignore,
                MissingMemberHandling = MissingMemberHandling.Ignore
            };
            try
            {
                var customerInfo = Newtonsoft.Json.JsonConvert.DeserializeObject<GetCustomerResponseV3>(
                        Settings.ApplicationSettings.EnrollmentCustomerInfo, jsonSerializeSettings);
                if (customerInfo != null && customerInfo.Customer != null)
                {
                    if(customerInfo.Customer.AlcoholPromoOptInStatus != null)
                    {
                        if (customerInfo.Customer.BirthDate.Year.ToString() == "1901")
                        {
                            isEligible = true;
                        }
                        else
                        {
                            isEligible = customerInfo.Customer.AlcoholPromoOptInStatus.Value;
                        }
                    }
                    else
                    {
                        DateTime birthDate = customerInfo.Customer.BirthDate;
                        // ToUniversalTime treats a Local or Unspecified birth date as local time
                        // and shifts it to UTC, while the comparison below uses local
                        // DateTime.Now.
                        DateTime birthDateInUtc = birthDate.ToUniversalTime();
                        DateTime birthDatePlusAges = birthDateInUtc.AddYears(21);

                        if (birthDatePlusAges <= DateTime.Now)
                        {
                            isEligible = true;
                        }
                        else
                        {
                            isEligible = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, "Error in IsAlcoholPromoEligible", "Error in IsAlcoholPromoEligible");
            }             

            return isEligible;
        }

        /// <summary>
        /// Picks the first CRC entry whose ChainId is "1" and returns its CrcId, or null when none
        /// matches. Callers pass a customer whose CustomerCRC list is expected to be non-null.
        /// </summary>
        private string GetCustomerCRCBasedOnBanner(Customer customer)
        {
            var crcNumber = customer.CustomerCRC.
                            FirstOrDefault(o => o.ChainId == "1")?.CrcId;
            return crcNumber;
        }

    }
}
