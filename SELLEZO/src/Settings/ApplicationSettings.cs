/*
 * Holds the app's settings as static members, so any page or service can read and write them
 * without an instance. Most properties in ApplicationSettings map to one key in the
 * Plugin.Settings store, named after the property, and return a typed default when the key is
 * absent. A few identifiers are generated on first read and saved, so later reads agree; some
 * values live only in memory for the current run. PreferencesSettings saves the fields of one
 * promo banner through Xamarin.Essentials Preferences and decides at save time whether the loading
 * page should show. SetStatusBar routes status-bar text styling to a platform handler, on Android
 * only.
 */
namespace SELLEZO.Settings
{
    using Plugin.DeviceInfo;
    using Plugin.Settings;
    using Plugin.Settings.Abstractions;
    using System;
    using System.Security.Cryptography;
    using System.Text;
    using Xamarin.Essentials;
    using Xamarin.Forms;
    using SELLEZO.Models.MVVMModels;
    using SELLEZO.Services;

    /// <summary>
    /// Every member is static although the class is not, so an instance carries no state of its own
    /// and all readers share the same values.
    /// </summary>
    public class ApplicationSettings
    {
        /// <summary>
        /// Const values are copied into the code that uses them, so a change here reaches other
        /// assemblies only after they are rebuilt.
        /// </summary>
        public const string RecipeParam = "recipeid";
        public const string CouponParam = "cid";
        public const string ListStarterParam = "liststarterid";
        public const string OpenDirectDomain = "mellevio.example";
        public const string DeepLinkDomain = "links.mellevio.example";
        public const string BranchDeepLinkDomain = "link.mellevio.example";
        public const string BranchKey = "BRANCH_KEY_PLACEHOLDER";
        /// <summary>
        /// Held as the text "false" rather than a bool, so any check on it has to compare or parse
        /// the string.
        /// </summary>
        public const string TestMode = "false";
        public const string URIScheme = "mellevio";
        public const string QRDataDomain = "mellevio.example";

        /// <summary>
        /// Evaluated on every access, so each property asks CrossSettings for its current instance.
        /// Each persisted property uses nameof(property) as its key, so renaming a property changes
        /// the key and leaves earlier saved values unread.
        /// </summary>
        private static ISettings AppSettings => CrossSettings.Current;

        public static bool FromViewPage
        {
            // Reads false until a value has been written; the setter saves straight away, and this
            // class caches nothing.
            get => AppSettings.GetValueOrDefault(nameof(FromViewPage), false);
            set => AppSettings.AddOrUpdateValue(nameof(FromViewPage), value);
        }

        public static bool EnableInboxTimer
        {
            get => AppSettings.GetValueOrDefault(nameof(EnableInboxTimer), false);
            set => AppSettings.AddOrUpdateValue(nameof(EnableInboxTimer), value);
        }

        /// <summary>
        /// Persisted, so the flag survives restarts and stays true until code writes false.
        /// </summary>
        public static bool IsUserLoggedIn
        {
            get => AppSettings.GetValueOrDefault(nameof(IsUserLoggedIn), false);
            set => AppSettings.AddOrUpdateValue(nameof(IsUserLoggedIn), value);
        }
        public static string CDSDisplay
        {
            // Unset string settings read as string.Empty rather than null.
            get => AppSettings.GetValueOrDefault(nameof(CDSDisplay), string.Empty);
            set => AppSettings.AddOrUpdateValue(nameof(CDSDisplay), value);
        }

        /// <summary>
        /// Not persisted: a plain static auto-property that is null at each launch and holds its
        /// value only while the process runs.
        /// </summary>
        public static string BranchDeepLinkURL { get; set; } = null;

        public static string UserAliasNumber
        {
            get => AppSettings.GetValueOrDefault(nameof(UserAliasNumber), string.Empty);
            set => AppSettings.AddOrUpdateValue(nameof(UserAliasNumber), value);
        }
        public static string CircularItemCategory
        {
            get => AppSettings.GetValueOrDefault(nameof(CircularItemCategory), string.Empty);
            set => AppSettings.AddOrUpdateValue(nameof(CircularItemCategory), value);
        }
        /// <summary>
        /// Memory only, like BranchDeepLinkURL, so it is null again after a restart.
        /// </summary>
        public static string AppShortcutLink { get; set; } = null;
        public static bool IsFlexiUpdatePrompt
        {
            get => AppSettings.GetValueOrDefault(nameof(IsFlexiUpdatePrompt), false);
            set => AppSettings.AddOrUpdateValue(nameof(IsFlexiUpdatePrompt), value);
        }

        public static string FlyerID
        {
            get => AppSettings.GetValueOrDefault(nameof(FlyerID), string.Empty);
            set => AppSettings.AddOrUpdateValue(nameof(FlyerID), value);
        }

        public static string CircularIssueId
        {
            get => AppSettings.GetValueOrDefault(nameof(CircularIssueId), string.Empty);
            set => AppSettings.AddOrUpdateValue(nameof(CircularIssueId), value);
        }
        public static string SMSAuthorizationCode
        {
            get => AppSettings.GetValueOrDefault(nameof(SMSAuthorizationCode), string.Empty);
            set => AppSettings.AddOrUpdateValue(nameof(SMSAuthorizationCode), value);
        }
        public static string SaveCustomerInAzureCustomerInfo
        {
            get => AppSettings.GetValueOrDefault(nameof(SaveCustomerInAzureCustomerInfo), string.Empty);
            set => AppSettings.AddOrUpdateValue(nameof(SaveCustomerInAzureCustomerInfo), value);
        }
        public static string EnrollmentCustomerInfo
        {
            get => AppSettings.GetValueOrDefault(nameof(EnrollmentCustomerInfo), string.Empty);
            set => AppSettings.AddOrUpdateValue(nameof(EnrollmentCustomerInfo), value);
        }
        public static string PreEnrolledCustomerInfo
        {
            get => AppSettings.GetValueOrDefault(nameof(PreEnrolledCustomerInfo), string.Empty);
            set => AppSettings.AddOrUpdateValue(nameof(PreEnrolledCustomerInfo), value);
        }

        public static string EnrollmentCustomerResponse
        {
            get => AppSettings.GetValueOrDefault(nameof(EnrollmentCustomerResponse), string.Empty);
            set => AppSettings.AddOrUpdateValue(nameof(EnrollmentCustomerResponse), value);
        }
        /// <summary>
        /// The storage key is this exact spelling, so renaming the property stops it reading what
        /// was saved under the old name.
        /// </summary>
        public static string EnrollmetNewCustomerInfodata
        {
            get => AppSettings.GetValueOrDefault(nameof(EnrollmetNewCustomerInfodata), string.Empty);
            set => AppSettings.AddOrUpdateValue(nameof(EnrollmetNewCustomerInfodata), value);
        }

        public static string CouponAlias
        {
            get => AppSettings.GetValueOrDefault(nameof(CouponAlias), string.Empty);
            set => AppSettings.AddOrUpdateValue(nameof(CouponAlias), value);
        }
        public static string PersonalizedPromos
        {
            get => AppSettings.GetValueOrDefault(nameof(PersonalizedPromos), string.Empty);
            set => AppSettings.AddOrUpdateValue(nameof(PersonalizedPromos), value);
        }
        /// <summary>
        /// Created on first read: when no usable token is stored, a new GUID is saved and used, so
        /// later reads return the same value until the setting is removed.
        /// </summary>
        public static string DeviceToken
        {
            get
            {
                var deviceToken = CrossSettings.Current.GetValueOrDefault(nameof(DeviceToken), string.Empty);
                // A blank or whitespace-only stored value counts as missing and is replaced rather
                // than returned.
                if (string.IsNullOrWhiteSpace(deviceToken))
                {
                    deviceToken = Guid.NewGuid().ToString();
                    CrossSettings.Current.AddOrUpdateValue(nameof(DeviceToken), deviceToken);
                }

                // The GUID is saved in its default lowercase form and only upper-cased on the way
                // out, so the stored text and the returned text differ in case.
                return deviceToken.ToUpper();
            }
        }

        /// <summary>
        /// Unlike the other properties, the key is the literal "ApplicationDeviceId", so renaming
        /// DeviceID does not move its stored value. The first read derives the value from the
        /// device Id through GenerateDeviceId and saves it. Later reads return the saved value even
        /// if the device Id changes.
        /// </summary>
        public static string DeviceID
        {
            get
            {
                var deviceId = CrossSettings.Current.GetValueOrDefault("ApplicationDeviceId", string.Empty);
                if (string.IsNullOrWhiteSpace(deviceId))
                {
                    deviceId = GenerateDeviceId();
                    CrossSettings.Current.AddOrUpdateValue("ApplicationDeviceId", deviceId); // store value to settings
                }

                // GenerateDeviceId already returns upper case, so upper-casing again leaves its
                // output unchanged.
                return deviceId.ToUpper();
            }
        }

        /// <summary>
        /// Hashes the device Id with MD5 and writes the 16-byte digest as hex, two characters per
        /// byte, giving a 32-character upper-case string. The same device Id always gives the same
        /// result. Passing alternate as true appends "ALT" before hashing, which yields an
        /// unrelated digest for the same device.
        /// </summary>
        private static string GenerateDeviceId(bool alternate = false)
        {
            // String interpolation turns a null Id into empty text instead of throwing.
            var device = $"{CrossDeviceInfo.Current.Id}";

            using (var md5 = MD5.Create())
            {
                // Encoding.Unicode is UTF-16 little-endian, two bytes per character, so hashing
                // the same Id as UTF-8 would give a different digest.
                var bytes = md5.ComputeHash(Encoding.Unicode.GetBytes(device + (alternate ? "ALT" : "")));
                var builder = new StringBuilder();
                for (var i = 0; i < bytes.Length; i++)
                {
                    // "x2" writes each byte as exactly two lowercase hex digits, e.g. 10 becomes
                    // "0a" and 255 becomes "ff", so the text is always twice the digest length.
                    builder.Append(bytes[i].ToString("x2"));
                }
                // Upper-casing here turns "0a" into "0A", so the saved id is all capitals.
                return $"{builder}".ToUpper();
            }
        }




        public static string ApplicationID
        {
            get => AppSettings.GetValueOrDefault(nameof(ApplicationID), string.Empty); //Get setting from local storage
            set => AppSettings.AddOrUpdateValue(nameof(ApplicationID), value); //Update setting to local storage
        }

        /// <summary>
        /// The value is a random GUID created and saved on first read, not read from network
        /// hardware. Like DeviceToken, it is stored lowercase and returned upper-cased.
        /// </summary>
        public static string DeviceMAC
        {

            get
            {
                var deviceMAC = CrossSettings.Current.GetValueOrDefault(nameof(DeviceMAC), string.Empty);
                if (string.IsNullOrWhiteSpace(deviceMAC))
                {
                    deviceMAC = Guid.NewGuid().ToString();
                    CrossSettings.Current.AddOrUpdateValue(nameof(DeviceMAC), deviceMAC);
                }
                return deviceMAC.ToUpper();
            }
        }


        public static string FirebaseToken
        {
            get => AppSettings.GetValueOrDefault(nameof(FirebaseToken), string.Empty);
            set => AppSettings.AddOrUpdateValue(nameof(FirebaseToken), value);
        }

        public static string UserDeviceID
        {
            get => AppSettings.GetValueOrDefault(nameof(UserDeviceID), string.Empty);
            set => AppSettings.AddOrUpdateValue(nameof(UserDeviceID), value);
        }

        public static string UserMobilePhoneNumber
        {
            get => AppSettings.GetValueOrDefault(nameof(UserMobilePhoneNumber), string.Empty);
            set => AppSettings.AddOrUpdateValue(nameof(UserMobilePhoneNumber), value);
        }

        public static string UserFirstName
        {
            get => AppSettings.GetValueOrDefault(nameof(UserFirstName), string.Empty);
            set => AppSettings.AddOrUpdateValue(nameof(UserFirstName), value);
        }

        public static double ScreenHeight
        {
            // Doubles default to 0.0, so a saved zero and a never-saved value read the same.
            get => AppSettings.GetValueOrDefault(nameof(ScreenHeight), 0.0);
            set => AppSettings.AddOrUpdateValue(nameof(ScreenHeight), value);
        }
        public static double ScreenWidth
        {
            get => AppSettings.GetValueOrDefault(nameof(ScreenWidth), 0.0);
            set => AppSettings.AddOrUpdateValue(nameof(ScreenWidth), value);
        }


        public static bool WD_SettingsYN
        {
            get => AppSettings.GetValueOrDefault(nameof(WD_SettingsYN), false);
            set => AppSettings.AddOrUpdateValue(nameof(WD_SettingsYN), value);
        }
        public static string ModelType
        {
            get => AppSettings.GetValueOrDefault(nameof(ModelType), string.Empty);
            set => AppSettings.AddOrUpdateValue(nameof(ModelType), value);
        }
        public static string DeviceGUID
        {
            get => AppSettings.GetValueOrDefault(nameof(DeviceGUID), string.Empty);
            set => AppSettings.AddOrUpdateValue(nameof(DeviceGUID), value);
        }
        public static string DeviceOS
        {
            get => AppSettings.GetValueOrDefault(nameof(DeviceOS), string.Empty);
            set => AppSettings.AddOrUpdateValue(nameof(DeviceOS), value);
        }

        public static int CurrentBanner
        {
            // The default 0 and a saved 0 cannot be told apart when read.
            get => AppSettings.GetValueOrDefault(nameof(CurrentBanner), 0);
            set => AppSettings.AddOrUpdateValue(nameof(CurrentBanner), value);
        }

        public static string UserMemberNumber
        {
            get => AppSettings.GetValueOrDefault(nameof(UserMemberNumber), string.Empty);
            set => AppSettings.AddOrUpdateValue(nameof(UserMemberNumber), value);
        }
        /// <summary>
        /// These four values are memory-only statics, so they are null at each process start
        /// instead of being restored.
        /// </summary>
        public static string CouponCodeFromIntent { get; set; } = null;
        public static string CouponFromQRCode { get; set; } = null;
        public static string RecipeIdFromIntent { get; set; } = null;
        public static string ListStarterIdFromIntent { get; set; } = null;
        /// <summary>
        /// Its key differs from IsLocationServicePageOpen below, so the two flags are stored and
        /// read independently.
        /// </summary>
        public static bool IslocationservicePage
        {
            get => AppSettings.GetValueOrDefault(nameof(IslocationservicePage), false);
            set => AppSettings.AddOrUpdateValue(nameof(IslocationservicePage), value);
        }

        public static string DeepLinkDataQuery
        {
            get => AppSettings.GetValueOrDefault(nameof(DeepLinkDataQuery), string.Empty);
            set => AppSettings.AddOrUpdateValue(nameof(DeepLinkDataQuery), value);
        }

        public static string UserStoreID
        {
            get => AppSettings.GetValueOrDefault(nameof(UserStoreID), string.Empty);
            set => AppSettings.AddOrUpdateValue(nameof(UserStoreID), value);
        }

        public static string ResendSMSCodeUserStoreID
        {
            get => AppSettings.GetValueOrDefault(nameof(ResendSMSCodeUserStoreID), string.Empty);
            set => AppSettings.AddOrUpdateValue(nameof(ResendSMSCodeUserStoreID), value);
        }
        public static string ParentStoreID
        {
            get => AppSettings.GetValueOrDefault(nameof(ParentStoreID), string.Empty);
            set => AppSettings.AddOrUpdateValue(nameof(ParentStoreID), value);
        }

        public static string ChildStore
        {
            get => AppSettings.GetValueOrDefault(nameof(ChildStore), string.Empty);
            set => AppSettings.AddOrUpdateValue(nameof(ChildStore), value);
        }

        public static string ChildPhone
        {
            get => AppSettings.GetValueOrDefault(nameof(ChildPhone), string.Empty);
            set => AppSettings.AddOrUpdateValue(nameof(ChildPhone), value);
        }

        public static string WD_Address
        {
            get => AppSettings.GetValueOrDefault(nameof(WD_Address), string.Empty);
            set => AppSettings.AddOrUpdateValue(nameof(WD_Address), value);
        }
        public static string WD_ShoppingCenterAddress
        {
            get => AppSettings.GetValueOrDefault(nameof(WD_ShoppingCenterAddress), string.Empty);
            set => AppSettings.AddOrUpdateValue(nameof(WD_ShoppingCenterAddress), value);
        }
        public static string WD_City
        {
            get => AppSettings.GetValueOrDefault(nameof(WD_City), string.Empty);
            set => AppSettings.AddOrUpdateValue(nameof(WD_City), value);
        }
        public static string WD_State
        {
            get => AppSettings.GetValueOrDefault(nameof(WD_State), string.Empty);
            set => AppSettings.AddOrUpdateValue(nameof(WD_State), value);
        }

        public static string WD_Zip
        {
            get => AppSettings.GetValueOrDefault(nameof(WD_Zip), string.Empty);
            set => AppSettings.AddOrUpdateValue(nameof(WD_Zip), value);
        }

        public static string WD_StorePhone
        {
            get => AppSettings.GetValueOrDefault(nameof(WD_StorePhone), string.Empty);
            set => AppSettings.AddOrUpdateValue(nameof(WD_StorePhone), value);
        }

        public static string WD_DepartmentList
        {
            get => AppSettings.GetValueOrDefault(nameof(WD_DepartmentList), string.Empty);
            set => AppSettings.AddOrUpdateValue(nameof(WD_DepartmentList), value);
        }
        public static string WD_PharmacyPhone
        {
            get => AppSettings.GetValueOrDefault(nameof(WD_PharmacyPhone), string.Empty);
            set => AppSettings.AddOrUpdateValue(nameof(WD_PharmacyPhone), value);
        }

        public static string UserChainID
        {
            get => AppSettings.GetValueOrDefault(nameof(UserChainID), string.Empty);
            set => AppSettings.AddOrUpdateValue(nameof(UserChainID), value);
        }
        /// <summary>
        /// The key is this exact spelling; renaming the property leaves saved data under the old
        /// key.
        /// </summary>
        public static string WD_LoactionTypeDescription
        {
            get => AppSettings.GetValueOrDefault(nameof(WD_LoactionTypeDescription), string.Empty);
            set => AppSettings.AddOrUpdateValue(nameof(WD_LoactionTypeDescription), value);
        }
        public static string WD_Description
        {
            get => AppSettings.GetValueOrDefault(nameof(WD_Description), string.Empty);
            set => AppSettings.AddOrUpdateValue(nameof(WD_Description), value);
        }
        public static double WD_Latitude
        {
            // Coordinates default to 0.0, which is also a real position, so an unset store
            // location and one at 0, 0 read the same.
            get => AppSettings.GetValueOrDefault(nameof(WD_Latitude), 0.0);
            set => AppSettings.AddOrUpdateValue(nameof(WD_Latitude), value);
        }

        public static double WD_Distance
        {
            get => AppSettings.GetValueOrDefault(nameof(WD_Distance), 0.0);
            set => AppSettings.AddOrUpdateValue(nameof(WD_Distance), value);
        }

        public static double WD_Longitude
        {
            get => AppSettings.GetValueOrDefault(nameof(WD_Longitude), 0.0);
            set => AppSettings.AddOrUpdateValue(nameof(WD_Longitude), value);
        }
        public static string WD_Name
        {
            get => AppSettings.GetValueOrDefault(nameof(WD_Name), string.Empty);
            set => AppSettings.AddOrUpdateValue(nameof(WD_Name), value);
        }
        public static string WD_StoreBannerDescription
        {
            get => AppSettings.GetValueOrDefault(nameof(WD_StoreBannerDescription), string.Empty);
            set => AppSettings.AddOrUpdateValue(nameof(WD_StoreBannerDescription), value);
        }
        public static string WD_WorkingHours
        {
            get => AppSettings.GetValueOrDefault(nameof(WD_WorkingHours), string.Empty);
            set => AppSettings.AddOrUpdateValue(nameof(WD_WorkingHours), value);
        }

        public static string WD_PharmacyHours
        {
            get => AppSettings.GetValueOrDefault(nameof(WD_PharmacyHours), string.Empty);
            set => AppSettings.AddOrUpdateValue(nameof(WD_PharmacyHours), value);
        }

        public static DateTime WD_StoreOpenDate
        {
            // Dates read as DateTime.MinValue until saved, which callers can test to detect that
            // nothing was stored.
            get => AppSettings.GetValueOrDefault(nameof(WD_StoreOpenDate), DateTime.MinValue);
            set => AppSettings.AddOrUpdateValue(nameof(WD_StoreOpenDate), value);
        }
        public static string CouponCategories
        {
            get => AppSettings.GetValueOrDefault(nameof(CouponCategories), string.Empty);
            set => AppSettings.AddOrUpdateValue(nameof(CouponCategories), value);
        }
        public static string CouponCategory
        {
            get => AppSettings.GetValueOrDefault(nameof(CouponCategory), string.Empty);
            set => AppSettings.AddOrUpdateValue(nameof(CouponCategory), value);
        }
        public static string GuestShoppingList
        {
            get => AppSettings.GetValueOrDefault(nameof(GuestShoppingList), string.Empty);
            set => AppSettings.AddOrUpdateValue(nameof(GuestShoppingList), value);
        }
        public static string ShoppingListID
        {
            get => AppSettings.GetValueOrDefault(nameof(ShoppingListID), string.Empty);
            set => AppSettings.AddOrUpdateValue(nameof(ShoppingListID), value);
        }

        public static bool ReceiveFuturePushNotifications
        {
            get => AppSettings.GetValueOrDefault(nameof(ReceiveFuturePushNotifications), false);
            set => AppSettings.AddOrUpdateValue(nameof(ReceiveFuturePushNotifications), value);
        }

        public static bool IsUserNetNewUserPreEnrolledUserBefore
        {
            get => AppSettings.GetValueOrDefault(nameof(IsUserNetNewUserPreEnrolledUserBefore), false);
            set => AppSettings.AddOrUpdateValue(nameof(IsUserNetNewUserPreEnrolledUserBefore), value);
        }

        public static string SelectedCulture
        {
            get => AppSettings.GetValueOrDefault(nameof(SelectedCulture), string.Empty);
            set => AppSettings.AddOrUpdateValue(nameof(SelectedCulture), value);
        }

        public static bool IsUserPreEnrolledUserBefore
        {
            get => AppSettings.GetValueOrDefault(nameof(IsUserPreEnrolledUserBefore), false);
            set => AppSettings.AddOrUpdateValue(nameof(IsUserPreEnrolledUserBefore), value);
        }

        public static bool IsLocationServicePageOpen
        {
            get => AppSettings.GetValueOrDefault(nameof(IsLocationServicePageOpen), false);
            set => AppSettings.AddOrUpdateValue(nameof(IsLocationServicePageOpen), value);
        }

        public static bool IsSMSVerificationCodeValidated
        {
            get => AppSettings.GetValueOrDefault(nameof(IsSMSVerificationCodeValidated), false);
            set => AppSettings.AddOrUpdateValue(nameof(IsSMSVerificationCodeValidated), value);
        }
        public static bool IsUserNetNewUserPreEnrolledWelcomeSaveCouponClicked
        {
            get => AppSettings.GetValueOrDefault(nameof(IsUserNetNewUserPreEnrolledWelcomeSaveCouponClicked), false);
            set => AppSettings.AddOrUpdateValue(nameof(IsUserNetNewUserPreEnrolledWelcomeSaveCouponClicked), value);
        }

        /// <summary>
        /// Does nothing unless running on Android. There it resolves the IStatusBarStyleHandler
        /// registered with DependencyService on every call and asks it for light or dark status-bar
        /// text over bgColor. Any style other than Light or Dark leaves the status bar unchanged.
        /// </summary>
        public static void SetStatusBar(StatusBarStyle statusBarStyle, Color bgColor)
        {
            if (Device.RuntimePlatform == Device.Android)
            {
                var _statusBarStyleHandler = DependencyService.Get<IStatusBarStyleHandler>();
                switch (statusBarStyle)
                {
                    case StatusBarStyle.Light:
                        _statusBarStyleHandler.SetStatusBarTextLight(bgColor);
                        break;
                    case StatusBarStyle.Dark:
                        _statusBarStyleHandler.SetStatusBarTextDark(bgColor);
                        break;
                }
            }
        }
        public static string ClippedMBO
        {
            get => AppSettings.GetValueOrDefault(nameof(ClippedMBO), string.Empty);
            set => AppSettings.AddOrUpdateValue(nameof(ClippedMBO), value);
        }
        /// <summary>
        /// Nullable and not persisted: null until set during the current run, which keeps "not
        /// known yet" apart from an explicit false.
        /// </summary>
        public static Boolean? AlcoholPromoOptInStatus { get; set; }
        public static bool AvailableMBO
        {
            // Unlike the other flags this defaults to true, so it reads true until false is saved.
            get => AppSettings.GetValueOrDefault(nameof(AvailableMBO), true);
            set => AppSettings.AddOrUpdateValue(nameof(AvailableMBO), value);
        }

        public static int AppVersion
        {
            // Returns 20 when no value has been saved.
            get => AppSettings.GetValueOrDefault(nameof(AppVersion), 20);
            set => AppSettings.AddOrUpdateValue(nameof(AppVersion), value);
        }

        public static bool IsAppCenterAnalyticsEnabled
        {
            get => AppSettings.GetValueOrDefault(nameof(IsAppCenterAnalyticsEnabled), false);
            set => AppSettings.AddOrUpdateValue(nameof(IsAppCenterAnalyticsEnabled), value);
        }
        public static string CustomerBirthDate
        {
            get => AppSettings.GetValueOrDefault(nameof(CustomerBirthDate), string.Empty);
            set => AppSettings.AddOrUpdateValue(nameof(CustomerBirthDate), value);
        }
        public static bool IsUserSetPasswordPIN
        {
            get => AppSettings.GetValueOrDefault(nameof(IsUserSetPasswordPIN), false);
            set => AppSettings.AddOrUpdateValue(nameof(IsUserSetPasswordPIN), value);
        }

        public static DateTime LastAppReviewStatusDate
        {
            get => AppSettings.GetValueOrDefault(nameof(LastAppReviewStatusDate), DateTime.MinValue);
            set => AppSettings.AddOrUpdateValue(nameof(LastAppReviewStatusDate), value);
        }

        public static DateTime LastInboxUpdateDate
        {
            // MinValue until saved, so the time elapsed since it, e.g. DateTime.Now minus this
            // value, is very large on a first run.
            get => AppSettings.GetValueOrDefault(nameof(LastInboxUpdateDate), DateTime.MinValue);
            set => AppSettings.AddOrUpdateValue(nameof(LastInboxUpdateDate), value);
        }
        public static bool ShoppingListTutorialEnabled
        {
            get => AppSettings.GetValueOrDefault(nameof(ShoppingListTutorialEnabled), false);
            set => AppSettings.AddOrUpdateValue(nameof(ShoppingListTutorialEnabled), value);
        }

        public static bool SavingsTutorialEnabled
        {
            get => AppSettings.GetValueOrDefault(nameof(SavingsTutorialEnabled), false);
            set => AppSettings.AddOrUpdateValue(nameof(SavingsTutorialEnabled), value);
        }


        public static bool RewardsTutorialEnabled
        {
            get => AppSettings.GetValueOrDefault(nameof(RewardsTutorialEnabled), false);
            set => AppSettings.AddOrUpdateValue(nameof(RewardsTutorialEnabled), value);
        }

        public static bool BoostersIntroEnabled
        {
            get => AppSettings.GetValueOrDefault(nameof(BoostersIntroEnabled), false);
            set => AppSettings.AddOrUpdateValue(nameof(BoostersIntroEnabled), value);
        }

        public static bool RewardsActivateBooster
        {
            get => AppSettings.GetValueOrDefault(nameof(RewardsActivateBooster), false);
            set => AppSettings.AddOrUpdateValue(nameof(RewardsActivateBooster), value);
        }

        public static string AllRewardsHash
        {
            // Defaults to null rather than string.Empty, so an unset hash can be told apart from a
            // saved empty string.
            get => AppSettings.GetValueOrDefault(nameof(AllRewardsHash), null);
            set => AppSettings.AddOrUpdateValue(nameof(AllRewardsHash), value);
        }

        /// <summary>
        /// Memory only; false at each launch until code sets it.
        /// </summary>
        public static bool isPushEnabled { get; set; }
        /// <summary>
        /// A public mutable static field rather than a setting: it starts as an empty string at
        /// each launch and is shared by every reader.
        /// </summary>
        public static string SavingsPageFrom = string.Empty;

        #region Account services
        /// <summary>
        /// Whether the customer chose to save the password and the PIN; the account services
        /// switch these when a save succeeds.
        /// </summary>
        public static bool IsPasswordSaved
        {
            get => AppSettings.GetValueOrDefault(nameof(IsPasswordSaved), false);
            set => AppSettings.AddOrUpdateValue(nameof(IsPasswordSaved), value);
        }

        public static bool IsCustomerPinSaved
        {
            get => AppSettings.GetValueOrDefault(nameof(IsCustomerPinSaved), false);
            set => AppSettings.AddOrUpdateValue(nameof(IsCustomerPinSaved), value);
        }

        /// <summary>
        /// The customer's aMember number, sent with the preference calls.
        /// </summary>
        public static string CustomerAmemberID
        {
            get => AppSettings.GetValueOrDefault(nameof(CustomerAmemberID), string.Empty);
            set => AppSettings.AddOrUpdateValue(nameof(CustomerAmemberID), value);
        }

        /// <summary>
        /// The phone number an SMS sign-in code was sent to.
        /// </summary>
        public static string PhoneNumber
        {
            get => AppSettings.GetValueOrDefault(nameof(PhoneNumber), string.Empty);
            set => AppSettings.AddOrUpdateValue(nameof(PhoneNumber), value);
        }

        /// <summary>
        /// The site the recipe settings fall back to when no store is selected.
        /// </summary>
        public static string DefaultSiteName
        {
            get => AppSettings.GetValueOrDefault(nameof(DefaultSiteName), string.Empty);
            set => AppSettings.AddOrUpdateValue(nameof(DefaultSiteName), value);
        }

        public static string DefaultSiteNumber
        {
            get => AppSettings.GetValueOrDefault(nameof(DefaultSiteNumber), string.Empty);
            set => AppSettings.AddOrUpdateValue(nameof(DefaultSiteNumber), value);
        }
        #endregion
    }

    /// <summary>
    /// Saves one banner's fields through Xamarin.Essentials Preferences rather than the
    /// CrossSettings instance used above.
    /// </summary>
    public static class PreferencesSettings
    {
        /// <summary>
        /// A null banner is ignored and leaves the fields saved before unchanged. Otherwise each
        /// field is saved and ShowLoadPage is computed once from the clock at call time. It is true
        /// only when ActionValue is "on" in any letter case and now lies from StartDateTime up to,
        /// but not including, EndDateTime. For example, with start 09:00 and end 17:00, a call at
        /// 12:00 saves true and a call at exactly 17:00 saves false. ShowLoadPage is not recomputed
        /// on read, so it keeps its saved value after EndDateTime until this method runs again.
        /// </summary>
        public static void SetLoadingPageProperties(PromoBanner loadingPage)
        {
            if (loadingPage != null)
            {
                ImageUrl = loadingPage.ImageUrl;
                ActionId = loadingPage.ActionId;
                ActionValue = loadingPage.ActionValue;
                ActionDescription = loadingPage.ActionDescription;
                StartDateTime = loadingPage.StartDateTime;
                EndDateTime = loadingPage.EndDateTime;
                // CompareTo ignores DateTimeKind, so a UTC start or end time is compared with
                // local DateTime.Now as if it were local.
                ShowLoadPage = (loadingPage.ActionValue.ToLower().Equals("on") && (loadingPage.StartDateTime.CompareTo(DateTime.Now) <= 0)) && (loadingPage.EndDateTime.CompareTo(DateTime.Now) > 0) ? true : false;
            }
        }

        /// <summary>
        /// Builds a new PromoBanner from the saved fields on every call, so editing the returned
        /// object does not change what is stored. ShowLoadPage is not copied and must be read on
        /// its own.
        /// </summary>
        public static PromoBanner GetLoadingPageProperties()
        {
            PromoBanner bannerPage = new PromoBanner
            {
                ImageUrl = ImageUrl,
                ActionId = ActionId,
                ActionValue = ActionValue,
                ActionDescription = ActionDescription,
                StartDateTime = StartDateTime,
                EndDateTime = EndDateTime
            };
           
            return bannerPage;
        }

        public static string ImageUrl
        {
            // Strings here default to "" and dates to DateTime.MinValue, so calling
            // GetLoadingPageProperties before any save returns a banner with empty text and
            // MinValue dates.
            get => Preferences.Get(nameof(ImageUrl), "");
            set => Preferences.Set(nameof(ImageUrl), value);
        }

        public static string ActionId
        {
            get => Preferences.Get(nameof(ActionId), "");
            set => Preferences.Set(nameof(ActionId), value);
        }

        public static string ActionValue
        {
            get => Preferences.Get(nameof(ActionValue), "");
            set => Preferences.Set(nameof(ActionValue), value);
        }

        public static string ActionDescription
        {
            get => Preferences.Get(nameof(ActionDescription), "");
            set => Preferences.Set(nameof(ActionDescription), value);
        }

        public static DateTime StartDateTime
        {
            get => Preferences.Get(nameof(StartDateTime), DateTime.MinValue);
            set => Preferences.Set(nameof(StartDateTime), value);
        }

        public static DateTime EndDateTime
        {
            get => Preferences.Get(nameof(EndDateTime), DateTime.MinValue);
            set => Preferences.Set(nameof(EndDateTime), value);
        }

        public static bool ShowLoadPage
        {
            // SetLoadingPageProperties writes this; it reads false until a banner has been saved.
            get => Preferences.Get(nameof(ShowLoadPage), false);
            set => Preferences.Set(nameof(ShowLoadPage), value);
        }
    }
}
