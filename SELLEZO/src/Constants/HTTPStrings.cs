/*
 * Picks the app's API endpoints, keys and web links at runtime, and holds values that all pages in
 * the process share. SetStrings uses Themes.Franchise to pick a banner and the static source field
 * to pick dev, qa or prod. It builds the one matching settings class of the twelve nested here and
 * copies its public fields into the static JALVIRIO and RECIPES properties. Six of those classes
 * read the device culture while being built and switch page links to Spanish. SetStrings then
 * calls UseLocalServer, which can move API URLs onto a local server. So ILocalize, source and
 * LocalServerUrl come first, then SetStrings, then readers of JALVIRIO.
 */
using System;
using System.Globalization;
using System.Linq;
using SELLEZO.Localization;
using SELLEZO.Enums;
using Xamarin.Forms;

namespace SELLEZO.Constants
{
    /// <summary>
    /// HTTPStrings keeps the app's shared settings in static members. SetStrings is an instance
    /// method, but it reads and writes only static state, so every instance gives the same result.
    /// The values it writes stay for the life of the process until SetStrings runs again.
    /// </summary>
    public class HTTPStrings
    {
        /// <summary>
        /// A const is copied into every assembly that reads it when that assembly is compiled.
        /// Changing it means rebuilding those callers as well, not only this file.
        /// </summary>
        public const string DEFAULT_APP_CONSTANT_LANGUAGE = "en-US";
        /// <summary>
        /// SetStrings matches this against "prod", "dev" and "qa", ignoring case, to pick the
        /// environment branch. It must be set before SetStrings is called. Any other value matches
        /// no branch, and JALVIRIO keeps what it already held.
        /// </summary>
        public static string source = "qa";
        /// <summary>
        /// Base address of a local stand-in server, e.g. "http://127.0.0.1:5077". When set before
        /// SetStrings runs, every service base URL on the environment's API host keeps its path but
        /// takes this scheme, host and port, and the reachability probe uses this port. Null leaves
        /// every URL as the environment class gives it.
        /// </summary>
        public static string LocalServerUrl = null;
        /// <summary>
        /// These counters and flags are static, so every page that reads or bumps them sees the
        /// same value. Nothing in this file resets them.
        /// </summary>
        public static int helpPagePopupCount = 0;
        /// <summary>
        /// Each of these is a public, non-readonly static field. A value written by one page is
        /// seen by every other page in the process until some code writes it again. A page that
        /// wants a count per visit must zero the counter itself.
        /// </summary>
        public static int AppWebViewPopupCount = 0;
        public static int URLViewPopupCount = 0;
        public static int PromoTileSelectStoreCount = 0;
        /// <summary>
        /// Like the popup counters, this int starts at 0. This class never reads or writes it after
        /// the initializer.
        /// </summary>
        public static int CustPINPushStatus = 0;
        /// <summary>
        /// Of the three flags declared here, only MyPromoBanners starts true.
        /// MapDirectionsNativeAlert and PhoneNumberDeviceDialerAlert start false, so code that
        /// tests them sees false until a page sets them.
        /// </summary>
        public static bool MyPromoBanners = true;
        public static bool MapDirectionsNativeAlert = false;
        public static bool PhoneNumberDeviceDialerAlert = false;
        /// <summary>
        /// This starts as string.Empty rather than null. Calling string methods on it before any
        /// assignment does not throw, and a check for "no store chosen yet" has to test for empty,
        /// not for null.
        /// </summary>
        public static string GetMyStoreId = string.Empty; 
        public static string SearchMobileCustInfo = string.Empty;
        /// <summary>
        /// Empty until some other code stores an id here. A reader that runs first gets an empty
        /// string, not null.
        /// </summary>
        public static string googleAdvertisingId = string.Empty;
        /// <summary>
        /// Static but not const, so the value can be replaced at runtime. Unlike
        /// DEFAULT_APP_CONSTANT_LANGUAGE, it is not copied into callers at compile time: every
        /// reader sees the current value.
        /// </summary>
        public static string CouponQRCode = "QRscan";
        /// <summary>
        /// The value is upper case. CultureInfo.TwoLetterISOLanguageName gives lower-case codes
        /// such as "es", so comparing it with this needs a case-insensitive comparison. The
        /// environment classes here do not use it; their Spanish check reads
        /// CultureInfo.EnglishName instead.
        /// </summary>
        public static string SpanishLanguageCode = "ES";
        /// <summary>
        /// ChangeStoreFrom comes from SELLEZO.Enums. The field starts at None and keeps whatever a
        /// page assigns until another assignment, so a flow that sets it should put it back to None
        /// when it is done.
        /// </summary>
        public static ChangeStoreFrom ChangeStore = ChangeStoreFrom.None;

        /// <summary>
        /// SetStrings never writes anything in Global. These fields keep their initial values
        /// unless other code assigns them.
        /// </summary>
        public static class Global
        {
            /// <summary>
            /// This has no initializer, so it is null until assigned. Its string neighbours start
            /// as "" instead.
            /// </summary>
            public static string CurrentSSLSyncStoreId;
            /// <summary>
            /// Starts false. Because it is static, a page that sets it to true changes the
            /// behaviour of every later reader until something sets it back.
            /// </summary>
            public static bool NavigateBackToCallingPageUponSelection = false;
            /// <summary>
            /// Of the flags in Global, only ToastChecking starts true. IsSSLSyncing,
            /// NavigateBackToCallingPageUponSelection and ShowSSLDealExpirationDate start false.
            /// </summary>
            public static bool ToastChecking = true;
            /// <summary>
            /// These four reward strings start as "" rather than null. string.IsNullOrEmpty treats
            /// both the same, but a plain null check would wrongly see an untouched field as
            /// already filled.
            /// </summary>
            public static string MyTotalRewards = "";
            public static string MyStoreSavings = "";
            public static string MYExpiringPoints = "";
            public static string MYPointsExpiration = "";
            /// <summary>
            /// These two ints are static fields rather than consts. A new value reaches every
            /// reader that reads after the change, while a reader that copied the int earlier keeps
            /// the old number.
            /// </summary>
            public static int SSL_IMAGECACHE_DURATION = 7;
            public static int SSL_IMAGECACHE_SEARCHRESULTS = 1;
            /// <summary>
            /// Starts as string.Empty. An empty value is what readers see when no list has been
            /// chosen.
            /// </summary>
            public static string SelectedShoppingListId = string.Empty;
            /// <summary>
            /// A single process-wide flag with no locking here. Any code that sets it to true must
            /// also set it back, or every later reader keeps seeing a sync in progress.
            /// </summary>
            public static bool IsSSLSyncing = false;
            public static bool ShowSSLDealExpirationDate = false;
            /// <summary>
            /// These are separate from JALVIRIO.FLYERKIT_ACCESS_TOKEN and JALVIRIO.FLYERKIT_MERCHANT_ID.
            /// SetStrings fills the JALVIRIO pair per franchise and environment and leaves these alone.
            /// Code reading Global therefore gets the same token and merchant id for every
            /// franchise.
            /// </summary>
            public static string FLYERKIT_ACCESS_TOKEN = "<FLYERKIT_ACCESS_TOKEN>";
            /// <summary>
            /// "mellevio" here is the same text the MelleVio and LanvaVik classes use for
            /// FLYERKIT_MERCHANT_IDENTIFIER, not for FLYERKIT_MERCHANT_ID; their merchant id field
            /// holds a number string. Code that mixes Global and JALVIRIO values can pair an id
            /// with an identifier from different fields.
            /// </summary>
            public static string FLYERKIT_MERCHANT_ID = "mellevio";
            /// <summary>
            /// 10000 milliseconds is 10 seconds. This is a static field, not a const, so a change
            /// at runtime is seen by every later reader.
            /// </summary>
            public static int SERVER_RESPONSE_TIMEOUT_IN_MILLISECONDS = 10000;
            /// <summary>
            /// Header that carries the client's UTC time with customer look-ups.
            /// </summary>
            public static string CLIENT_TIMESTAMP_HEADER_KEY = "x-client-timestamp";
        }

        /// <summary>
        /// Service names the caching services switch on; each is the key of one cached call.
        /// </summary>
        public static class CacheKeys
        {
            /// <summary>
            /// Each key's text matches its member name. Renaming a member in code does not change
            /// the string the caches store. Two keys with the same text would share one cache
            /// entry, so a new key needs distinct text.
            /// </summary>
            public const string GetShoppingLists = "GetShoppingLists";
            public const string ListModifiedDates = "ListModifiedDates";
            public const string ListRecipe = "ListRecipe";
            public const string RecipeSteps = "RecipeSteps";
            public const string RecipeIngredients = "RecipeIngredients";
        }

        /// <summary>
        /// Copies one franchise and environment's settings into JALVIRIO. Themes.Franchise picks the
        /// banner and source picks the environment, and exactly one settings class is constructed
        /// and read. Themes.Franchise must be non-null, because Equals is called on it. Each branch
        /// assigns only the JALVIRIO properties listed in it. Any property a branch leaves out keeps the
        /// value from an earlier call, or its default if none: null for strings, 0 for the port.
        /// The classes with constructors look up the device language while being built here. A
        /// language change is only reflected in JALVIRIO after SetStrings runs again.
        /// </summary>
        public void SetStrings()
        {
            // The comparison ignores case, so "fr" and "FR" both select the Fresco classes. A
            // franchise code other than FR, WD, BL or HA matches no branch, and nothing in JALVIRIO is
            // assigned.
            if (Themes.Franchise.Equals("FR", StringComparison.InvariantCultureIgnoreCase))
            {
                // There is no fallback branch. If source is not prod, dev or qa, this franchise
                // assigns nothing.
                if (source.Equals("prod", StringComparison.InvariantCultureIgnoreCase))
                {
                    // Building the instance runs its constructor's Spanish check. The device
                    // language at this moment decides which policy, locator and help links land in
                    // JALVIRIO.
                    FrescoPROD frescoPROD = new FrescoPROD();

                    // Each branch reads its settings object only during this block; the local goes
                    // out of scope at the end of it. Every value copied here is the value after
                    // the constructor has run, so Spanish links replace English ones before they
                    // reach JALVIRIO.
                    JALVIRIO.AppFeedbackEmail = frescoPROD.AppFeedbackEmail;
                    JALVIRIO.Email = frescoPROD.email;
                    JALVIRIO.ShortEmail = frescoPROD.shortemail;
                    JALVIRIO.RewardsEligibleURL = frescoPROD.rewardsEligibleURL;
                    JALVIRIO.StoreLocator = frescoPROD.storeLocator;
                    JALVIRIO.PhoneNumber = frescoPROD.phonenumber;
                    JALVIRIO.RewardsURL = frescoPROD.rewardsURL;
                    JALVIRIO.ContactPage = frescoPROD.ContactPage;
                    // Every settings class here sets the port to 443. UseLocalServer, called at
                    // the end of SetStrings, may then replace it with the local server's port.
                    JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT = frescoPROD.JALVIRIO_ACTUAL_BASE_SERVER_PORT;
                    JALVIRIO.Enrollment_HelpScreens_URL = frescoPROD.Enrollment_HelpScreens_URL;
                    JALVIRIO.Enrollment_TermsAndConditions_URL = frescoPROD.Enrollment_TermsAndConditions_URL;
                    JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT = frescoPROD.JALVIRIO_ACTUAL_BASE_SERVER_PORT;
                    JALVIRIO.privacyPolicyURL = frescoPROD.privacyPolicyURL;
                    JALVIRIO.rewardsPolicyURL = frescoPROD.rewardsPolicyURL;
                    JALVIRIO.couponPolicyURL = frescoPROD.couponPolicyURL;
                    JALVIRIO.termsPolicyURL = frescoPROD.termsPolicyURL;
                    // The FLYERKIT values come from the chosen class. For FR the merchant id is
                    // the empty string, so readers must not treat an empty
                    // JALVIRIO.FLYERKIT_MERCHANT_ID as meaning SetStrings never ran.
                    JALVIRIO.FLYERKIT_ACCESS_TOKEN = frescoPROD.FLYERKIT_ACCESS_TOKEN;
                    JALVIRIO.FLYERKIT_MERCHANT_ID = frescoPROD.FLYERKIT_MERCHANT_ID;
                    JALVIRIO.FLYERKIT_MERCHANT_IDENTIFIER = frescoPROD.FLYERKIT_MERCHANT_IDENTIFIER;
                    // FR prod copies the slash-less SSL base. The dev branch of each banner copies
                    // a value ending in "/", so the text JALVIRIO.SSL_BASE_URL ends with depends
                    // on source.
                    JALVIRIO.SSL_BASE_URL = frescoPROD.SSL_BASE_URL;
                    JALVIRIO.JALVIRIO_ROUTE_ENV = frescoPROD.JALVIRIO_ROUTE_ENV;
                    JALVIRIO.SSL_OCP_APIM_ACCESS_TOKEN_KEY = frescoPROD.SSL_OCP_APIM_ACCESS_TOKEN_KEY;
                    // The SSL header name and key come from the same object in the same call, so
                    // the name and value sent always belong to one environment.
                    JALVIRIO.SSL_OCP_APIM_ACCESS_TOKEN = frescoPROD.SSL_OCP_APIM_ACCESS_TOKEN;
                    JALVIRIO.PRODUCT_SEARCH_OCP_APIM_ACCESS_TOKEN = frescoPROD.PRODUCT_SEARCH_OCP_APIM_ACCESS_TOKEN;
                    JALVIRIO.PRODUCT_SEARCH_BASE_URL = frescoPROD.PRODUCT_SEARCH_BASE_URL;
                    JALVIRIO.BANNER_ID = frescoPROD.BANNER_ID;
                    JALVIRIO.RECIPE_BASE_IMG_URL = frescoPROD.RECIPE_BASE_IMG_URL;
                    JALVIRIO.APIM_BASE_URL = frescoPROD.APIM_BASE_URL;
                    JALVIRIO.NEW_ACCOUNT_BASE_URL = frescoPROD.NEW_ACCOUNT_BASE_URL;
                    JALVIRIO.NEW_ACCOUNT_API_SECURITY_KEY_HEADER_NAME = frescoPROD.NEW_ACCOUNT_API_SECURITY_KEY_HEADER_NAME;
                    JALVIRIO.NEW_ACCOUNT_API_SECURITY_KEY = frescoPROD.NEW_ACCOUNT_API_SECURITY_KEY;
                    JALVIRIO.ACCOUNT_SETTINGS_BASE_URL = frescoPROD.ACCOUNT_SETTINGS_BASE_URL;
                    JALVIRIO.JALVIRIO_BASE_URL = frescoPROD.JALVIRIO_BASE_URL;
                    JALVIRIO.JalvirioRewardsURL = frescoPROD.JalvirioRewardsURL;
                    // This line writes to RECIPES, not JALVIRIO, and reads a field whose name has
                    // a RECIPES_ prefix the target lacks. UseLocalServer's reflection walks only
                    // JALVIRIO, so it swaps this value with a separate call.
                    RECIPES.APIM_BASE_URL = frescoPROD.RECIPES_APIM_BASE_URL;
                    JALVIRIO.AZURE_CUSTOMER_BASE_URL = frescoPROD.AZURE_CUSTOMER_BASE_URL;
                    JALVIRIO.APIM_ACCESS_TOKEN_KEY = frescoPROD.APIM_ACCESS_TOKEN_KEY;
                    JALVIRIO.APIM_ACCESS_TOKEN = frescoPROD.APIM_ACCESS_TOKEN;
                    JALVIRIO.LOYALTY_BASE_URL = frescoPROD.LOYALTY_BASE_URL;
                    JALVIRIO.MOBILE_FIRST_APIM_BASE_URL = frescoPROD.MOBILE_FIRST_APIM_BASE_URL;
                    // Every settings class points list-starter images at the same banner host, so
                    // this value does not change with the franchise.
                    JALVIRIO.LIST_STARTER_BASE_IMG_URL = frescoPROD.LIST_STARTER_BASE_IMG_URL;

                }
                else if (source.Equals("dev", StringComparison.InvariantCultureIgnoreCase))
                {
                    // FrescoDEV runs the same culture check as FrescoPROD while being constructed.
                    // The dev Fresco links therefore follow the device language the same way.
                    FrescoDEV frescoDEV = new FrescoDEV();

                    // The order of assignments within a branch differs from branch to branch but
                    // does not matter: each line copies one independent field, and no assignment
                    // reads a JALVIRIO value set earlier.
                    JALVIRIO.ShortEmail = frescoDEV.shortemail;
                    JALVIRIO.AppFeedbackEmail = frescoDEV.AppFeedbackEmail;
                    JALVIRIO.ContactPage = frescoDEV.ContactPage;
                    JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT = frescoDEV.JALVIRIO_ACTUAL_BASE_SERVER_PORT;
                    JALVIRIO.PhoneNumber = frescoDEV.phonenumber;
                    JALVIRIO.RewardsURL = frescoDEV.rewardsURL;
                    JALVIRIO.Email = frescoDEV.email;
                    JALVIRIO.RewardsEligibleURL = frescoDEV.rewardsEligibleURL;
                    JALVIRIO.StoreLocator = frescoDEV.storeLocator;
                    JALVIRIO.Enrollment_HelpScreens_URL = frescoDEV.Enrollment_HelpScreens_URL;
                    JALVIRIO.Enrollment_TermsAndConditions_URL = frescoDEV.Enrollment_TermsAndConditions_URL;
                    JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT = frescoDEV.JALVIRIO_ACTUAL_BASE_SERVER_PORT;
                    JALVIRIO.privacyPolicyURL = frescoDEV.privacyPolicyURL;
                    JALVIRIO.rewardsPolicyURL = frescoDEV.rewardsPolicyURL;
                    JALVIRIO.couponPolicyURL = frescoDEV.couponPolicyURL;
                    JALVIRIO.termsPolicyURL = frescoDEV.termsPolicyURL;
                    JALVIRIO.FLYERKIT_ACCESS_TOKEN = frescoDEV.FLYERKIT_ACCESS_TOKEN;
                    JALVIRIO.FLYERKIT_MERCHANT_ID = frescoDEV.FLYERKIT_MERCHANT_ID;
                    JALVIRIO.FLYERKIT_MERCHANT_IDENTIFIER = frescoDEV.FLYERKIT_MERCHANT_IDENTIFIER;
                    JALVIRIO.SSL_BASE_URL = frescoDEV.SSL_BASE_URL;
                    JALVIRIO.JALVIRIO_ROUTE_ENV = frescoDEV.JALVIRIO_ROUTE_ENV;
                    JALVIRIO.SSL_OCP_APIM_ACCESS_TOKEN_KEY = frescoDEV.SSL_OCP_APIM_ACCESS_TOKEN_KEY;
                    JALVIRIO.SSL_OCP_APIM_ACCESS_TOKEN = frescoDEV.SSL_OCP_APIM_ACCESS_TOKEN;
                    JALVIRIO.PRODUCT_SEARCH_OCP_APIM_ACCESS_TOKEN = frescoDEV.PRODUCT_SEARCH_OCP_APIM_ACCESS_TOKEN;
                    JALVIRIO.PRODUCT_SEARCH_BASE_URL = frescoDEV.PRODUCT_SEARCH_BASE_URL;
                    JALVIRIO.BANNER_ID = frescoDEV.BANNER_ID;
                    JALVIRIO.RECIPE_BASE_IMG_URL = frescoDEV.RECIPE_BASE_IMG_URL;
                    JALVIRIO.APIM_BASE_URL = frescoDEV.APIM_BASE_URL;
                    JALVIRIO.NEW_ACCOUNT_BASE_URL = frescoDEV.NEW_ACCOUNT_BASE_URL;
                    JALVIRIO.NEW_ACCOUNT_API_SECURITY_KEY_HEADER_NAME = frescoDEV.NEW_ACCOUNT_API_SECURITY_KEY_HEADER_NAME;
                    JALVIRIO.NEW_ACCOUNT_API_SECURITY_KEY = frescoDEV.NEW_ACCOUNT_API_SECURITY_KEY;
                    JALVIRIO.ACCOUNT_SETTINGS_BASE_URL = frescoDEV.ACCOUNT_SETTINGS_BASE_URL;
                    JALVIRIO.JALVIRIO_BASE_URL = frescoDEV.JALVIRIO_BASE_URL;
                    JALVIRIO.JalvirioRewardsURL = frescoDEV.JalvirioRewardsURL;
                    RECIPES.APIM_BASE_URL = frescoDEV.RECIPES_APIM_BASE_URL;
                    JALVIRIO.AZURE_CUSTOMER_BASE_URL = frescoDEV.AZURE_CUSTOMER_BASE_URL;
                    JALVIRIO.APIM_ACCESS_TOKEN_KEY = frescoDEV.APIM_ACCESS_TOKEN_KEY;
                    JALVIRIO.APIM_ACCESS_TOKEN = frescoDEV.APIM_ACCESS_TOKEN;
                    JALVIRIO.LOYALTY_BASE_URL = frescoDEV.LOYALTY_BASE_URL;
                    JALVIRIO.MOBILE_FIRST_APIM_BASE_URL = frescoDEV.MOBILE_FIRST_APIM_BASE_URL;
                    JALVIRIO.LIST_STARTER_BASE_IMG_URL = frescoDEV.LIST_STARTER_BASE_IMG_URL;

                }
                else if (source.Equals("qa", StringComparison.InvariantCultureIgnoreCase))
                {
                    // Constructing FrescoQA reads the device culture, the same as the other two FR
                    // branches.
                    FrescoQA frescoQA = new FrescoQA();

                    JALVIRIO.ShortEmail = frescoQA.shortemail;
                    JALVIRIO.AppFeedbackEmail = frescoQA.AppFeedbackEmail;
                    JALVIRIO.Email = frescoQA.email;
                    JALVIRIO.RewardsEligibleURL = frescoQA.rewardsEligibleURL;
                    JALVIRIO.StoreLocator = frescoQA.storeLocator;
                    JALVIRIO.PhoneNumber = frescoQA.phonenumber;
                    JALVIRIO.RewardsURL = frescoQA.rewardsURL;
                    JALVIRIO.ContactPage = frescoQA.ContactPage;
                    JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT = frescoQA.JALVIRIO_ACTUAL_BASE_SERVER_PORT;
                    JALVIRIO.Enrollment_HelpScreens_URL = frescoQA.Enrollment_HelpScreens_URL;
                    JALVIRIO.Enrollment_TermsAndConditions_URL = frescoQA.Enrollment_TermsAndConditions_URL;
                    // Only the QA classes define forgotPasswordURL. JALVIRIO.ForgotPasswordURL is
                    // therefore assigned only when source is qa, under every franchise.
                    JALVIRIO.ForgotPasswordURL = frescoQA.forgotPasswordURL;
                    JALVIRIO.privacyPolicyURL = frescoQA.privacyPolicyURL;
                    JALVIRIO.rewardsPolicyURL = frescoQA.rewardsPolicyURL;
                    JALVIRIO.couponPolicyURL = frescoQA.couponPolicyURL;
                    JALVIRIO.termsPolicyURL = frescoQA.termsPolicyURL;
                    JALVIRIO.FLYERKIT_ACCESS_TOKEN = frescoQA.FLYERKIT_ACCESS_TOKEN;
                    JALVIRIO.FLYERKIT_MERCHANT_ID = frescoQA.FLYERKIT_MERCHANT_ID;
                    JALVIRIO.FLYERKIT_MERCHANT_IDENTIFIER = frescoQA.FLYERKIT_MERCHANT_IDENTIFIER;
                    JALVIRIO.SSL_BASE_URL = frescoQA.SSL_BASE_URL;
                    JALVIRIO.JALVIRIO_ROUTE_ENV = frescoQA.JALVIRIO_ROUTE_ENV;
                    JALVIRIO.SSL_OCP_APIM_ACCESS_TOKEN_KEY = frescoQA.SSL_OCP_APIM_ACCESS_TOKEN_KEY;
                    JALVIRIO.SSL_OCP_APIM_ACCESS_TOKEN = frescoQA.SSL_OCP_APIM_ACCESS_TOKEN;
                    JALVIRIO.PRODUCT_SEARCH_OCP_APIM_ACCESS_TOKEN = frescoQA.PRODUCT_SEARCH_OCP_APIM_ACCESS_TOKEN;
                    JALVIRIO.PRODUCT_SEARCH_BASE_URL = frescoQA.PRODUCT_SEARCH_BASE_URL;
                    JALVIRIO.BANNER_ID = frescoQA.BANNER_ID;
                    JALVIRIO.RECIPE_BASE_IMG_URL = frescoQA.RECIPE_BASE_IMG_URL;
                    JALVIRIO.APIM_BASE_URL = frescoQA.APIM_BASE_URL;
                    JALVIRIO.NEW_ACCOUNT_BASE_URL = frescoQA.NEW_ACCOUNT_BASE_URL;
                    JALVIRIO.NEW_ACCOUNT_API_SECURITY_KEY_HEADER_NAME = frescoQA.NEW_ACCOUNT_API_SECURITY_KEY_HEADER_NAME;
                    JALVIRIO.NEW_ACCOUNT_API_SECURITY_KEY = frescoQA.NEW_ACCOUNT_API_SECURITY_KEY;
                    JALVIRIO.ACCOUNT_SETTINGS_BASE_URL = frescoQA.ACCOUNT_SETTINGS_BASE_URL;
                    JALVIRIO.JALVIRIO_BASE_URL = frescoQA.JALVIRIO_BASE_URL;
                    JALVIRIO.JalvirioRewardsURL = frescoQA.JalvirioRewardsURL;
                    RECIPES.APIM_BASE_URL = frescoQA.RECIPES_APIM_BASE_URL;
                    JALVIRIO.AZURE_CUSTOMER_BASE_URL = frescoQA.AZURE_CUSTOMER_BASE_URL;
                    JALVIRIO.APIM_ACCESS_TOKEN_KEY = frescoQA.APIM_ACCESS_TOKEN_KEY;
                    JALVIRIO.APIM_ACCESS_TOKEN = frescoQA.APIM_ACCESS_TOKEN;
                    JALVIRIO.LOYALTY_BASE_URL = frescoQA.LOYALTY_BASE_URL;
                    JALVIRIO.MOBILE_FIRST_APIM_BASE_URL = frescoQA.MOBILE_FIRST_APIM_BASE_URL;
                    JALVIRIO.LIST_STARTER_BASE_IMG_URL = frescoQA.LIST_STARTER_BASE_IMG_URL;

                }
            }
            else if (Themes.Franchise.Equals("WD", StringComparison.InvariantCultureIgnoreCase))
            {
                // For WD, prod reads LanvaVikPROD while dev and qa read the MelleVio classes.
                // Edits to WD production values belong in LanvaVikPROD.
                if (source.Equals("prod", StringComparison.InvariantCultureIgnoreCase))
                {
                    // The local is named mellevioPROD but holds a LanvaVikPROD. Values for WD
                    // production come only from that class.
                    LanvaVikPROD mellevioPROD = new LanvaVikPROD();

                    JALVIRIO.ShortEmail = mellevioPROD.shortemail;
                    JALVIRIO.AppFeedbackEmail = mellevioPROD.AppFeedbackEmail;
                    JALVIRIO.Email = mellevioPROD.email;
                    JALVIRIO.RewardsEligibleURL = mellevioPROD.rewardsEligibleURL;
                    JALVIRIO.StoreLocator = mellevioPROD.storeLocator;
                    JALVIRIO.PhoneNumber = mellevioPROD.phonenumber;
                    JALVIRIO.RewardsURL = mellevioPROD.rewardsURL;
                    JALVIRIO.ContactPage = mellevioPROD.ContactPage;
                    JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT = mellevioPROD.JALVIRIO_ACTUAL_BASE_SERVER_PORT;
                    JALVIRIO.Enrollment_HelpScreens_URL = mellevioPROD.Enrollment_HelpScreens_URL;
                    JALVIRIO.Enrollment_TermsAndConditions_URL = mellevioPROD.Enrollment_TermsAndConditions_URL;
                    JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT = mellevioPROD.JALVIRIO_ACTUAL_BASE_SERVER_PORT;
                    JALVIRIO.privacyPolicyURL = mellevioPROD.privacyPolicyURL;
                    JALVIRIO.rewardsPolicyURL = mellevioPROD.rewardsPolicyURL;
                    JALVIRIO.couponPolicyURL = mellevioPROD.couponPolicyURL;
                    JALVIRIO.termsPolicyURL = mellevioPROD.termsPolicyURL;
                    JALVIRIO.FLYERKIT_ACCESS_TOKEN = mellevioPROD.FLYERKIT_ACCESS_TOKEN;
                    JALVIRIO.FLYERKIT_MERCHANT_ID = mellevioPROD.FLYERKIT_MERCHANT_ID;
                    JALVIRIO.FLYERKIT_MERCHANT_IDENTIFIER = mellevioPROD.FLYERKIT_MERCHANT_IDENTIFIER;
                    JALVIRIO.SSL_BASE_URL = mellevioPROD.SSL_BASE_URL;
                    JALVIRIO.JALVIRIO_ROUTE_ENV = mellevioPROD.JALVIRIO_ROUTE_ENV;
                    JALVIRIO.SSL_OCP_APIM_ACCESS_TOKEN_KEY = mellevioPROD.SSL_OCP_APIM_ACCESS_TOKEN_KEY;
                    JALVIRIO.SSL_OCP_APIM_ACCESS_TOKEN = mellevioPROD.SSL_OCP_APIM_ACCESS_TOKEN;
                    JALVIRIO.PRODUCT_SEARCH_OCP_APIM_ACCESS_TOKEN = mellevioPROD.PRODUCT_SEARCH_OCP_APIM_ACCESS_TOKEN;
                    JALVIRIO.PRODUCT_SEARCH_BASE_URL = mellevioPROD.PRODUCT_SEARCH_BASE_URL;
                    // In this branch LIST_STARTER_BASE_IMG_URL is copied before BANNER_ID, in
                    // others after. As with every assignment here, the order has no effect.
                    JALVIRIO.LIST_STARTER_BASE_IMG_URL = mellevioPROD.LIST_STARTER_BASE_IMG_URL;
                    JALVIRIO.BANNER_ID = mellevioPROD.BANNER_ID;
                    JALVIRIO.RECIPE_BASE_IMG_URL = mellevioPROD.RECIPE_BASE_IMG_URL;
                    JALVIRIO.APIM_BASE_URL = mellevioPROD.APIM_BASE_URL;
                    JALVIRIO.NEW_ACCOUNT_BASE_URL = mellevioPROD.NEW_ACCOUNT_BASE_URL;
                    JALVIRIO.NEW_ACCOUNT_API_SECURITY_KEY_HEADER_NAME = mellevioPROD.NEW_ACCOUNT_API_SECURITY_KEY_HEADER_NAME;
                    JALVIRIO.NEW_ACCOUNT_API_SECURITY_KEY = mellevioPROD.NEW_ACCOUNT_API_SECURITY_KEY;
                    JALVIRIO.ACCOUNT_SETTINGS_BASE_URL = mellevioPROD.ACCOUNT_SETTINGS_BASE_URL;
                    JALVIRIO.JALVIRIO_BASE_URL = mellevioPROD.JALVIRIO_BASE_URL;
                    JALVIRIO.JalvirioRewardsURL = mellevioPROD.JalvirioRewardsURL;
                    RECIPES.APIM_BASE_URL = mellevioPROD.RECIPES_APIM_BASE_URL;
                    JALVIRIO.AZURE_CUSTOMER_BASE_URL = mellevioPROD.AZURE_CUSTOMER_BASE_URL;
                    JALVIRIO.APIM_ACCESS_TOKEN_KEY = mellevioPROD.APIM_ACCESS_TOKEN_KEY;
                    JALVIRIO.APIM_ACCESS_TOKEN = mellevioPROD.APIM_ACCESS_TOKEN;
                    JALVIRIO.LOYALTY_BASE_URL = mellevioPROD.LOYALTY_BASE_URL;
                    JALVIRIO.MOBILE_FIRST_APIM_BASE_URL = mellevioPROD.MOBILE_FIRST_APIM_BASE_URL;
                }
                else if (source.Equals("dev", StringComparison.InvariantCultureIgnoreCase))
                {
                    // MelleVioDEV's constructor looks up ILocalize. If the lookup fails,
                    // SetStrings stops here with an exception and none of the WD dev values reach
                    // JALVIRIO.
                    MelleVioDEV mellevioDEV = new MelleVioDEV();

                    JALVIRIO.ShortEmail = mellevioDEV.shortemail;
                    JALVIRIO.AppFeedbackEmail = mellevioDEV.AppFeedbackEmail;

                    // WD dev assigns ContactPage before Email. ContactPage is one of the few
                    // non-URL-named links, so UseLocalServer never rewrites it.
                    JALVIRIO.ContactPage = mellevioDEV.ContactPage;
                    JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT = mellevioDEV.JALVIRIO_ACTUAL_BASE_SERVER_PORT;
                    JALVIRIO.PhoneNumber = mellevioDEV.phonenumber;
                    JALVIRIO.RewardsURL = mellevioDEV.rewardsURL;
                    JALVIRIO.Email = mellevioDEV.email;
                    JALVIRIO.RewardsEligibleURL = mellevioDEV.rewardsEligibleURL;
                    JALVIRIO.StoreLocator = mellevioDEV.storeLocator;
                    JALVIRIO.Enrollment_HelpScreens_URL = mellevioDEV.Enrollment_HelpScreens_URL;
                    JALVIRIO.Enrollment_TermsAndConditions_URL = mellevioDEV.Enrollment_TermsAndConditions_URL;
                    JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT = mellevioDEV.JALVIRIO_ACTUAL_BASE_SERVER_PORT;
                    JALVIRIO.privacyPolicyURL = mellevioDEV.privacyPolicyURL;
                    JALVIRIO.rewardsPolicyURL = mellevioDEV.rewardsPolicyURL;
                    JALVIRIO.couponPolicyURL = mellevioDEV.couponPolicyURL;
                    JALVIRIO.termsPolicyURL = mellevioDEV.termsPolicyURL;
                    JALVIRIO.FLYERKIT_ACCESS_TOKEN = mellevioDEV.FLYERKIT_ACCESS_TOKEN;
                    JALVIRIO.FLYERKIT_MERCHANT_ID = mellevioDEV.FLYERKIT_MERCHANT_ID;
                    JALVIRIO.FLYERKIT_MERCHANT_IDENTIFIER = mellevioDEV.FLYERKIT_MERCHANT_IDENTIFIER;
                    JALVIRIO.SSL_BASE_URL = mellevioDEV.SSL_BASE_URL;
                    JALVIRIO.JALVIRIO_ROUTE_ENV = mellevioDEV.JALVIRIO_ROUTE_ENV;
                    JALVIRIO.SSL_OCP_APIM_ACCESS_TOKEN_KEY = mellevioDEV.SSL_OCP_APIM_ACCESS_TOKEN_KEY;
                    JALVIRIO.SSL_OCP_APIM_ACCESS_TOKEN = mellevioDEV.SSL_OCP_APIM_ACCESS_TOKEN;
                    JALVIRIO.PRODUCT_SEARCH_OCP_APIM_ACCESS_TOKEN = mellevioDEV.PRODUCT_SEARCH_OCP_APIM_ACCESS_TOKEN;
                    JALVIRIO.PRODUCT_SEARCH_BASE_URL = mellevioDEV.PRODUCT_SEARCH_BASE_URL;
                    JALVIRIO.LIST_STARTER_BASE_IMG_URL = mellevioDEV.LIST_STARTER_BASE_IMG_URL;
                    JALVIRIO.BANNER_ID = mellevioDEV.BANNER_ID;
                    JALVIRIO.RECIPE_BASE_IMG_URL = mellevioDEV.RECIPE_BASE_IMG_URL;
                    JALVIRIO.APIM_BASE_URL = mellevioDEV.APIM_BASE_URL;
                    JALVIRIO.NEW_ACCOUNT_BASE_URL = mellevioDEV.NEW_ACCOUNT_BASE_URL;
                    JALVIRIO.NEW_ACCOUNT_API_SECURITY_KEY_HEADER_NAME = mellevioDEV.NEW_ACCOUNT_API_SECURITY_KEY_HEADER_NAME;
                    JALVIRIO.NEW_ACCOUNT_API_SECURITY_KEY = mellevioDEV.NEW_ACCOUNT_API_SECURITY_KEY;
                    JALVIRIO.ACCOUNT_SETTINGS_BASE_URL = mellevioDEV.ACCOUNT_SETTINGS_BASE_URL;
                    JALVIRIO.JALVIRIO_BASE_URL = mellevioDEV.JALVIRIO_BASE_URL;
                    JALVIRIO.JalvirioRewardsURL = mellevioDEV.JalvirioRewardsURL;
                    RECIPES.APIM_BASE_URL = mellevioDEV.RECIPES_APIM_BASE_URL;
                    JALVIRIO.AZURE_CUSTOMER_BASE_URL = mellevioDEV.AZURE_CUSTOMER_BASE_URL;
                    JALVIRIO.APIM_ACCESS_TOKEN_KEY = mellevioDEV.APIM_ACCESS_TOKEN_KEY;
                    JALVIRIO.APIM_ACCESS_TOKEN = mellevioDEV.APIM_ACCESS_TOKEN;
                    JALVIRIO.LOYALTY_BASE_URL = mellevioDEV.LOYALTY_BASE_URL;
                    JALVIRIO.MOBILE_FIRST_APIM_BASE_URL = mellevioDEV.MOBILE_FIRST_APIM_BASE_URL;
                }
                else if (source.Equals("qa", StringComparison.InvariantCultureIgnoreCase))
                {
                    // MelleVioQA's Spanish links use the www host, while its English ones use the
                    // scqa and qa hosts. The host in JALVIRIO therefore depends on the device
                    // language as well as on source.
                    MelleVioQA mellevioQA = new MelleVioQA();

                    JALVIRIO.ShortEmail = mellevioQA.shortemail;
                    JALVIRIO.AppFeedbackEmail = mellevioQA.AppFeedbackEmail;
                    JALVIRIO.Email = mellevioQA.email;
                    JALVIRIO.RewardsEligibleURL = mellevioQA.rewardsEligibleURL;
                    JALVIRIO.StoreLocator = mellevioQA.storeLocator;
                    JALVIRIO.PhoneNumber = mellevioQA.phonenumber;
                    JALVIRIO.RewardsURL = mellevioQA.rewardsURL;
                    JALVIRIO.ContactPage = mellevioQA.ContactPage;
                    JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT = mellevioQA.JALVIRIO_ACTUAL_BASE_SERVER_PORT;
                    JALVIRIO.Enrollment_HelpScreens_URL = mellevioQA.Enrollment_HelpScreens_URL;
                    JALVIRIO.Enrollment_TermsAndConditions_URL = mellevioQA.Enrollment_TermsAndConditions_URL;
                    // WD qa is the only WD branch that sets ForgotPasswordURL. Switching source
                    // from qa to prod without restarting leaves the qa password link in place.
                    JALVIRIO.ForgotPasswordURL = mellevioQA.forgotPasswordURL;
                    JALVIRIO.privacyPolicyURL = mellevioQA.privacyPolicyURL;
                    JALVIRIO.rewardsPolicyURL = mellevioQA.rewardsPolicyURL;
                    JALVIRIO.couponPolicyURL = mellevioQA.couponPolicyURL;
                    JALVIRIO.termsPolicyURL = mellevioQA.termsPolicyURL;
                    JALVIRIO.FLYERKIT_ACCESS_TOKEN = mellevioQA.FLYERKIT_ACCESS_TOKEN;
                    JALVIRIO.FLYERKIT_MERCHANT_ID = mellevioQA.FLYERKIT_MERCHANT_ID;
                    JALVIRIO.FLYERKIT_MERCHANT_IDENTIFIER = mellevioQA.FLYERKIT_MERCHANT_IDENTIFIER;
                    JALVIRIO.SSL_BASE_URL = mellevioQA.SSL_BASE_URL;
                    JALVIRIO.JALVIRIO_ROUTE_ENV = mellevioQA.JALVIRIO_ROUTE_ENV;
                    JALVIRIO.SSL_OCP_APIM_ACCESS_TOKEN_KEY = mellevioQA.SSL_OCP_APIM_ACCESS_TOKEN_KEY;
                    JALVIRIO.SSL_OCP_APIM_ACCESS_TOKEN = mellevioQA.SSL_OCP_APIM_ACCESS_TOKEN;
                    JALVIRIO.PRODUCT_SEARCH_OCP_APIM_ACCESS_TOKEN = mellevioQA.PRODUCT_SEARCH_OCP_APIM_ACCESS_TOKEN;
                    JALVIRIO.PRODUCT_SEARCH_BASE_URL = mellevioQA.PRODUCT_SEARCH_BASE_URL;
                    JALVIRIO.BANNER_ID = mellevioQA.BANNER_ID;
                    JALVIRIO.RECIPE_BASE_IMG_URL = mellevioQA.RECIPE_BASE_IMG_URL;
                    JALVIRIO.APIM_BASE_URL = mellevioQA.APIM_BASE_URL;
                    JALVIRIO.NEW_ACCOUNT_BASE_URL = mellevioQA.NEW_ACCOUNT_BASE_URL;
                    JALVIRIO.NEW_ACCOUNT_API_SECURITY_KEY_HEADER_NAME = mellevioQA.NEW_ACCOUNT_API_SECURITY_KEY_HEADER_NAME;
                    JALVIRIO.NEW_ACCOUNT_API_SECURITY_KEY = mellevioQA.NEW_ACCOUNT_API_SECURITY_KEY;
                    JALVIRIO.ACCOUNT_SETTINGS_BASE_URL = mellevioQA.ACCOUNT_SETTINGS_BASE_URL;
                    JALVIRIO.JALVIRIO_BASE_URL = mellevioQA.JALVIRIO_BASE_URL;
                    JALVIRIO.JalvirioRewardsURL = mellevioQA.JalvirioRewardsURL;
                    RECIPES.APIM_BASE_URL = mellevioQA.RECIPES_APIM_BASE_URL;
                    JALVIRIO.AZURE_CUSTOMER_BASE_URL = mellevioQA.AZURE_CUSTOMER_BASE_URL;
                    JALVIRIO.APIM_ACCESS_TOKEN_KEY = mellevioQA.APIM_ACCESS_TOKEN_KEY;
                    JALVIRIO.APIM_ACCESS_TOKEN = mellevioQA.APIM_ACCESS_TOKEN;
                    JALVIRIO.LOYALTY_BASE_URL = mellevioQA.LOYALTY_BASE_URL;
                    JALVIRIO.MOBILE_FIRST_APIM_BASE_URL = mellevioQA.MOBILE_FIRST_APIM_BASE_URL;
                    JALVIRIO.LIST_STARTER_BASE_IMG_URL = mellevioQA.LIST_STARTER_BASE_IMG_URL;
                }
            }
            else if (Themes.Franchise.Equals("BL", StringComparison.InvariantCultureIgnoreCase))
            {
                // The QualaDex classes define no email or RECIPE_BASE_IMG_URL field. Under BL,
                // JALVIRIO.Email and JALVIRIO.RECIPE_BASE_IMG_URL are not assigned and keep their
                // earlier values. These classes have no constructor, so BL links are the same whatever the
                // device language.
                if (source.Equals("prod", StringComparison.InvariantCultureIgnoreCase))
                {
                    // QualaDexPROD has no constructor, so new only runs its field initializers and
                    // needs no ILocalize registration. A BL build can call SetStrings before
                    // dependency services are set up, which the other banners cannot.
                    QualaDexPROD qualadexPROD = new QualaDexPROD();

                    JALVIRIO.ShortEmail = qualadexPROD.shortemail;
                    JALVIRIO.AppFeedbackEmail = qualadexPROD.AppFeedbackEmail;

                    JALVIRIO.PhoneNumber = qualadexPROD.phonenumber;
                    JALVIRIO.RewardsURL = qualadexPROD.rewardsURL;
                    JALVIRIO.ContactPage = qualadexPROD.ContactPage;
                    // From here on the BL branches copy the same kinds of values as the others,
                    // apart from Email and RECIPE_BASE_IMG_URL.
                    JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT = qualadexPROD.JALVIRIO_ACTUAL_BASE_SERVER_PORT;
                    JALVIRIO.RewardsEligibleURL = qualadexPROD.rewardsEligibleURL;
                    JALVIRIO.StoreLocator = qualadexPROD.storeLocator;
                    JALVIRIO.Enrollment_HelpScreens_URL = qualadexPROD.Enrollment_HelpScreens_URL;
                    JALVIRIO.Enrollment_TermsAndConditions_URL = qualadexPROD.Enrollment_TermsAndConditions_URL;
                    JALVIRIO.privacyPolicyURL = qualadexPROD.privacyPolicyURL;
                    JALVIRIO.rewardsPolicyURL = qualadexPROD.rewardsPolicyURL;
                    JALVIRIO.couponPolicyURL = qualadexPROD.couponPolicyURL;
                    JALVIRIO.termsPolicyURL = qualadexPROD.termsPolicyURL;
                    JALVIRIO.FLYERKIT_ACCESS_TOKEN = qualadexPROD.FLYERKIT_ACCESS_TOKEN;
                    JALVIRIO.FLYERKIT_MERCHANT_ID = qualadexPROD.FLYERKIT_MERCHANT_ID;
                    JALVIRIO.FLYERKIT_MERCHANT_IDENTIFIER = qualadexPROD.FLYERKIT_MERCHANT_IDENTIFIER;
                    JALVIRIO.SSL_BASE_URL = qualadexPROD.SSL_BASE_URL;
                    JALVIRIO.JALVIRIO_ROUTE_ENV = qualadexPROD.JALVIRIO_ROUTE_ENV;
                    JALVIRIO.SSL_OCP_APIM_ACCESS_TOKEN_KEY = qualadexPROD.SSL_OCP_APIM_ACCESS_TOKEN_KEY;
                    JALVIRIO.SSL_OCP_APIM_ACCESS_TOKEN = qualadexPROD.SSL_OCP_APIM_ACCESS_TOKEN;
                    JALVIRIO.PRODUCT_SEARCH_OCP_APIM_ACCESS_TOKEN = qualadexPROD.PRODUCT_SEARCH_OCP_APIM_ACCESS_TOKEN;
                    JALVIRIO.PRODUCT_SEARCH_BASE_URL = qualadexPROD.PRODUCT_SEARCH_BASE_URL;
                    JALVIRIO.BANNER_ID = qualadexPROD.BANNER_ID;
                    // BL never assigns RECIPE_BASE_IMG_URL. After a switch from another banner to
                    // BL within one process, recipe images still use the previous banner's host.
                    JALVIRIO.APIM_BASE_URL = qualadexPROD.APIM_BASE_URL;
                    JALVIRIO.NEW_ACCOUNT_BASE_URL = qualadexPROD.NEW_ACCOUNT_BASE_URL;
                    JALVIRIO.NEW_ACCOUNT_API_SECURITY_KEY_HEADER_NAME = qualadexPROD.NEW_ACCOUNT_API_SECURITY_KEY_HEADER_NAME;
                    JALVIRIO.NEW_ACCOUNT_API_SECURITY_KEY = qualadexPROD.NEW_ACCOUNT_API_SECURITY_KEY;
                    JALVIRIO.ACCOUNT_SETTINGS_BASE_URL = qualadexPROD.ACCOUNT_SETTINGS_BASE_URL;
                    JALVIRIO.JALVIRIO_BASE_URL = qualadexPROD.JALVIRIO_BASE_URL;
                    JALVIRIO.JalvirioRewardsURL = qualadexPROD.JalvirioRewardsURL;
                    // As in every branch, RECIPES.APIM_BASE_URL takes the class's
                    // RECIPES_APIM_BASE_URL, which sits on the same API host as APIM_BASE_URL.
                    RECIPES.APIM_BASE_URL = qualadexPROD.RECIPES_APIM_BASE_URL;
                    JALVIRIO.AZURE_CUSTOMER_BASE_URL = qualadexPROD.AZURE_CUSTOMER_BASE_URL;
                    JALVIRIO.APIM_ACCESS_TOKEN_KEY = qualadexPROD.APIM_ACCESS_TOKEN_KEY;
                    JALVIRIO.APIM_ACCESS_TOKEN = qualadexPROD.APIM_ACCESS_TOKEN;
                    JALVIRIO.LOYALTY_BASE_URL = qualadexPROD.LOYALTY_BASE_URL;
                    JALVIRIO.MOBILE_FIRST_APIM_BASE_URL = qualadexPROD.MOBILE_FIRST_APIM_BASE_URL;
                    JALVIRIO.LIST_STARTER_BASE_IMG_URL = qualadexPROD.LIST_STARTER_BASE_IMG_URL;
                }
                else if (source.Equals("dev", StringComparison.InvariantCultureIgnoreCase))
                {
                    // QualaDexDEV, like every DEV class here, sends product search to the qa-api
                    // host with the QA key. JALVIRIO gets that pair in dev.
                    QualaDexDEV qualadexDEV = new QualaDexDEV();

                    JALVIRIO.ShortEmail = qualadexDEV.shortemail;
                    JALVIRIO.AppFeedbackEmail = qualadexDEV.AppFeedbackEmail;
                    // BL dev copies PhoneNumber here. Every settings class holds the same phone
                    // number, so it does not change with franchise or environment.
                    JALVIRIO.PhoneNumber = qualadexDEV.phonenumber;
                    JALVIRIO.RewardsURL = qualadexDEV.rewardsURL;
                    JALVIRIO.ContactPage = qualadexDEV.ContactPage;
                    JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT = qualadexDEV.JALVIRIO_ACTUAL_BASE_SERVER_PORT;
                    JALVIRIO.RewardsEligibleURL = qualadexDEV.rewardsEligibleURL;
                    JALVIRIO.StoreLocator = qualadexDEV.storeLocator;
                    JALVIRIO.Enrollment_HelpScreens_URL = qualadexDEV.Enrollment_HelpScreens_URL;
                    JALVIRIO.Enrollment_TermsAndConditions_URL = qualadexDEV.Enrollment_TermsAndConditions_URL;
                    JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT = qualadexDEV.JALVIRIO_ACTUAL_BASE_SERVER_PORT;
                    JALVIRIO.privacyPolicyURL = qualadexDEV.privacyPolicyURL;
                    JALVIRIO.rewardsPolicyURL = qualadexDEV.rewardsPolicyURL;
                    JALVIRIO.couponPolicyURL = qualadexDEV.couponPolicyURL;
                    JALVIRIO.termsPolicyURL = qualadexDEV.termsPolicyURL;
                    JALVIRIO.FLYERKIT_ACCESS_TOKEN = qualadexDEV.FLYERKIT_ACCESS_TOKEN;
                    JALVIRIO.FLYERKIT_MERCHANT_ID = qualadexDEV.FLYERKIT_MERCHANT_ID;
                    JALVIRIO.FLYERKIT_MERCHANT_IDENTIFIER = qualadexDEV.FLYERKIT_MERCHANT_IDENTIFIER;
                    JALVIRIO.SSL_BASE_URL = qualadexDEV.SSL_BASE_URL;
                    JALVIRIO.JALVIRIO_ROUTE_ENV = qualadexDEV.JALVIRIO_ROUTE_ENV;
                    JALVIRIO.SSL_OCP_APIM_ACCESS_TOKEN_KEY = qualadexDEV.SSL_OCP_APIM_ACCESS_TOKEN_KEY;
                    JALVIRIO.SSL_OCP_APIM_ACCESS_TOKEN = qualadexDEV.SSL_OCP_APIM_ACCESS_TOKEN;
                    JALVIRIO.PRODUCT_SEARCH_OCP_APIM_ACCESS_TOKEN = qualadexDEV.PRODUCT_SEARCH_OCP_APIM_ACCESS_TOKEN;
                    JALVIRIO.PRODUCT_SEARCH_BASE_URL = qualadexDEV.PRODUCT_SEARCH_BASE_URL;
                    JALVIRIO.BANNER_ID = qualadexDEV.BANNER_ID;
                    JALVIRIO.APIM_BASE_URL = qualadexDEV.APIM_BASE_URL;
                    JALVIRIO.NEW_ACCOUNT_BASE_URL = qualadexDEV.NEW_ACCOUNT_BASE_URL;
                    JALVIRIO.NEW_ACCOUNT_API_SECURITY_KEY_HEADER_NAME = qualadexDEV.NEW_ACCOUNT_API_SECURITY_KEY_HEADER_NAME;
                    JALVIRIO.NEW_ACCOUNT_API_SECURITY_KEY = qualadexDEV.NEW_ACCOUNT_API_SECURITY_KEY;
                    JALVIRIO.ACCOUNT_SETTINGS_BASE_URL = qualadexDEV.ACCOUNT_SETTINGS_BASE_URL;
                    JALVIRIO.JALVIRIO_BASE_URL = qualadexDEV.JALVIRIO_BASE_URL;
                    JALVIRIO.JalvirioRewardsURL = qualadexDEV.JalvirioRewardsURL;
                    RECIPES.APIM_BASE_URL = qualadexDEV.RECIPES_APIM_BASE_URL;
                    JALVIRIO.AZURE_CUSTOMER_BASE_URL = qualadexDEV.AZURE_CUSTOMER_BASE_URL;
                    JALVIRIO.APIM_ACCESS_TOKEN_KEY = qualadexDEV.APIM_ACCESS_TOKEN_KEY;
                    JALVIRIO.APIM_ACCESS_TOKEN = qualadexDEV.APIM_ACCESS_TOKEN;
                    JALVIRIO.LOYALTY_BASE_URL = qualadexDEV.LOYALTY_BASE_URL;
                    JALVIRIO.MOBILE_FIRST_APIM_BASE_URL = qualadexDEV.MOBILE_FIRST_APIM_BASE_URL;
                    JALVIRIO.LIST_STARTER_BASE_IMG_URL = qualadexDEV.LIST_STARTER_BASE_IMG_URL;
                }
                else if (source.Equals("qa", StringComparison.InvariantCultureIgnoreCase))
                {
                    // QualaDexQA has no constructor. BL qa links stay English whatever the device
                    // language.
                    QualaDexQA qualadexQA = new QualaDexQA();

                    JALVIRIO.ShortEmail = qualadexQA.shortemail;
                    JALVIRIO.AppFeedbackEmail = qualadexQA.AppFeedbackEmail;
                    JALVIRIO.PhoneNumber = qualadexQA.phonenumber;
                    JALVIRIO.RewardsURL = qualadexQA.rewardsURL;
                    JALVIRIO.ContactPage = qualadexQA.ContactPage;
                    JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT = qualadexQA.JALVIRIO_ACTUAL_BASE_SERVER_PORT;
                    JALVIRIO.RewardsEligibleURL = qualadexQA.rewardsEligibleURL;
                    JALVIRIO.StoreLocator = qualadexQA.storeLocator;
                    JALVIRIO.Enrollment_HelpScreens_URL = qualadexQA.Enrollment_HelpScreens_URL;
                    JALVIRIO.Enrollment_TermsAndConditions_URL = qualadexQA.Enrollment_TermsAndConditions_URL;
                    // BL qa sets ForgotPasswordURL from QualaDexQA, whose password link uses the
                    // scqa grocer-b host.
                    JALVIRIO.ForgotPasswordURL = qualadexQA.forgotPasswordURL;
                    JALVIRIO.privacyPolicyURL = qualadexQA.privacyPolicyURL;
                    JALVIRIO.rewardsPolicyURL = qualadexQA.rewardsPolicyURL;
                    JALVIRIO.couponPolicyURL = qualadexQA.couponPolicyURL;
                    JALVIRIO.termsPolicyURL = qualadexQA.termsPolicyURL;
                    JALVIRIO.FLYERKIT_ACCESS_TOKEN = qualadexQA.FLYERKIT_ACCESS_TOKEN;
                    JALVIRIO.FLYERKIT_MERCHANT_ID = qualadexQA.FLYERKIT_MERCHANT_ID;
                    JALVIRIO.FLYERKIT_MERCHANT_IDENTIFIER = qualadexQA.FLYERKIT_MERCHANT_IDENTIFIER;
                    JALVIRIO.SSL_BASE_URL = qualadexQA.SSL_BASE_URL;
                    JALVIRIO.JALVIRIO_ROUTE_ENV = qualadexQA.JALVIRIO_ROUTE_ENV;
                    JALVIRIO.SSL_OCP_APIM_ACCESS_TOKEN_KEY = qualadexQA.SSL_OCP_APIM_ACCESS_TOKEN_KEY;
                    JALVIRIO.SSL_OCP_APIM_ACCESS_TOKEN = qualadexQA.SSL_OCP_APIM_ACCESS_TOKEN;
                    JALVIRIO.PRODUCT_SEARCH_OCP_APIM_ACCESS_TOKEN = qualadexQA.PRODUCT_SEARCH_OCP_APIM_ACCESS_TOKEN;
                    JALVIRIO.PRODUCT_SEARCH_BASE_URL = qualadexQA.PRODUCT_SEARCH_BASE_URL;
                    // BANNER_ID under BL qa matches the dev value. Only BL prod gives a different
                    // banner id.
                    JALVIRIO.BANNER_ID = qualadexQA.BANNER_ID;
                    JALVIRIO.APIM_BASE_URL = qualadexQA.APIM_BASE_URL;
                    JALVIRIO.NEW_ACCOUNT_BASE_URL = qualadexQA.NEW_ACCOUNT_BASE_URL;
                    JALVIRIO.NEW_ACCOUNT_API_SECURITY_KEY_HEADER_NAME = qualadexQA.NEW_ACCOUNT_API_SECURITY_KEY_HEADER_NAME;
                    JALVIRIO.NEW_ACCOUNT_API_SECURITY_KEY = qualadexQA.NEW_ACCOUNT_API_SECURITY_KEY;
                    JALVIRIO.ACCOUNT_SETTINGS_BASE_URL = qualadexQA.ACCOUNT_SETTINGS_BASE_URL;
                    JALVIRIO.JALVIRIO_BASE_URL = qualadexQA.JALVIRIO_BASE_URL;
                    JALVIRIO.JalvirioRewardsURL = qualadexQA.JalvirioRewardsURL;
                    RECIPES.APIM_BASE_URL = qualadexQA.RECIPES_APIM_BASE_URL;
                    JALVIRIO.AZURE_CUSTOMER_BASE_URL = qualadexQA.AZURE_CUSTOMER_BASE_URL;
                    JALVIRIO.APIM_ACCESS_TOKEN_KEY = qualadexQA.APIM_ACCESS_TOKEN_KEY;
                    JALVIRIO.APIM_ACCESS_TOKEN = qualadexQA.APIM_ACCESS_TOKEN;
                    JALVIRIO.LOYALTY_BASE_URL = qualadexQA.LOYALTY_BASE_URL;
                    JALVIRIO.MOBILE_FIRST_APIM_BASE_URL = qualadexQA.MOBILE_FIRST_APIM_BASE_URL;
                    JALVIRIO.LIST_STARTER_BASE_IMG_URL = qualadexQA.LIST_STARTER_BASE_IMG_URL;
                }
            }
            else if (Themes.Franchise.Equals("HA", StringComparison.InvariantCultureIgnoreCase))
            {
                // The Tormerio classes define no email field, so JALVIRIO.Email is not assigned under
                // HA. They have no constructor either, so HA links never switch to Spanish.
                if (source.Equals("prod", StringComparison.InvariantCultureIgnoreCase))
                {
                    // TormerioPROD has no constructor and no email field. This branch copies
                    // neither a Spanish link nor an Email.
                    TormerioPROD tormerioPROD = new TormerioPROD();

                    JALVIRIO.ShortEmail = tormerioPROD.shortemail;
                    JALVIRIO.AppFeedbackEmail = tormerioPROD.AppFeedbackEmail;
                    // HA branches assign the contact and reward links in the same way as the other
                    // banners. These come from the grocer-c host, except list-starter images,
                    // which use the grocer-a host.
                    JALVIRIO.PhoneNumber = tormerioPROD.phonenumber;
                    JALVIRIO.RewardsURL = tormerioPROD.rewardsURL;
                    JALVIRIO.ContactPage = tormerioPROD.ContactPage;
                    JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT = tormerioPROD.JALVIRIO_ACTUAL_BASE_SERVER_PORT;
                    JALVIRIO.RewardsEligibleURL = tormerioPROD.rewardsEligibleURL;
                    JALVIRIO.StoreLocator = tormerioPROD.storeLocator;
                    JALVIRIO.Enrollment_HelpScreens_URL = tormerioPROD.Enrollment_HelpScreens_URL;
                    JALVIRIO.Enrollment_TermsAndConditions_URL = tormerioPROD.Enrollment_TermsAndConditions_URL;
                    JALVIRIO.privacyPolicyURL = tormerioPROD.privacyPolicyURL;
                    JALVIRIO.rewardsPolicyURL = tormerioPROD.rewardsPolicyURL;
                    JALVIRIO.couponPolicyURL = tormerioPROD.couponPolicyURL;
                    JALVIRIO.termsPolicyURL = tormerioPROD.termsPolicyURL;
                    JALVIRIO.FLYERKIT_ACCESS_TOKEN = tormerioPROD.FLYERKIT_ACCESS_TOKEN;
                    JALVIRIO.FLYERKIT_MERCHANT_ID = tormerioPROD.FLYERKIT_MERCHANT_ID;
                    JALVIRIO.FLYERKIT_MERCHANT_IDENTIFIER = tormerioPROD.FLYERKIT_MERCHANT_IDENTIFIER;
                    JALVIRIO.SSL_BASE_URL = tormerioPROD.SSL_BASE_URL;
                    JALVIRIO.JALVIRIO_ROUTE_ENV = tormerioPROD.JALVIRIO_ROUTE_ENV;
                    JALVIRIO.SSL_OCP_APIM_ACCESS_TOKEN_KEY = tormerioPROD.SSL_OCP_APIM_ACCESS_TOKEN_KEY;
                    JALVIRIO.SSL_OCP_APIM_ACCESS_TOKEN = tormerioPROD.SSL_OCP_APIM_ACCESS_TOKEN;
                    JALVIRIO.PRODUCT_SEARCH_OCP_APIM_ACCESS_TOKEN = tormerioPROD.PRODUCT_SEARCH_OCP_APIM_ACCESS_TOKEN;
                    JALVIRIO.PRODUCT_SEARCH_BASE_URL = tormerioPROD.PRODUCT_SEARCH_BASE_URL;
                    JALVIRIO.BANNER_ID = tormerioPROD.BANNER_ID;
                    // HA copies RECIPE_BASE_IMG_URL on its own grocer-c host. Only BL leaves this
                    // property alone.
                    JALVIRIO.RECIPE_BASE_IMG_URL = tormerioPROD.RECIPE_BASE_IMG_URL;
                    JALVIRIO.APIM_BASE_URL = tormerioPROD.APIM_BASE_URL;
                    JALVIRIO.NEW_ACCOUNT_BASE_URL = tormerioPROD.NEW_ACCOUNT_BASE_URL;
                    JALVIRIO.NEW_ACCOUNT_API_SECURITY_KEY_HEADER_NAME = tormerioPROD.NEW_ACCOUNT_API_SECURITY_KEY_HEADER_NAME;
                    JALVIRIO.NEW_ACCOUNT_API_SECURITY_KEY = tormerioPROD.NEW_ACCOUNT_API_SECURITY_KEY;
                    JALVIRIO.ACCOUNT_SETTINGS_BASE_URL = tormerioPROD.ACCOUNT_SETTINGS_BASE_URL;
                    JALVIRIO.JALVIRIO_BASE_URL = tormerioPROD.JALVIRIO_BASE_URL;
                    JALVIRIO.JalvirioRewardsURL = tormerioPROD.JalvirioRewardsURL;
                    RECIPES.APIM_BASE_URL = tormerioPROD.RECIPES_APIM_BASE_URL;
                    JALVIRIO.AZURE_CUSTOMER_BASE_URL = tormerioPROD.AZURE_CUSTOMER_BASE_URL;
                    JALVIRIO.APIM_ACCESS_TOKEN_KEY = tormerioPROD.APIM_ACCESS_TOKEN_KEY;
                    JALVIRIO.APIM_ACCESS_TOKEN = tormerioPROD.APIM_ACCESS_TOKEN;
                    JALVIRIO.LOYALTY_BASE_URL = tormerioPROD.LOYALTY_BASE_URL;
                    JALVIRIO.MOBILE_FIRST_APIM_BASE_URL = tormerioPROD.MOBILE_FIRST_APIM_BASE_URL;
                    JALVIRIO.LIST_STARTER_BASE_IMG_URL = tormerioPROD.LIST_STARTER_BASE_IMG_URL;
                }
                else if (source.Equals("dev", StringComparison.InvariantCultureIgnoreCase))
                {
                    // TormerioDEV, like the other DEV classes, ends SSL_BASE_URL with "/", while
                    // QA and PROD do not.
                    TormerioDEV tormerioDEV = new TormerioDEV();

                    JALVIRIO.ShortEmail = tormerioDEV.shortemail;
                    JALVIRIO.AppFeedbackEmail = tormerioDEV.AppFeedbackEmail;
                    JALVIRIO.PhoneNumber = tormerioDEV.phonenumber;
                    JALVIRIO.RewardsURL = tormerioDEV.rewardsURL;
                    JALVIRIO.ContactPage = tormerioDEV.ContactPage;
                    JALVIRIO.RewardsEligibleURL = tormerioDEV.rewardsEligibleURL;
                    JALVIRIO.StoreLocator = tormerioDEV.storeLocator;
                    JALVIRIO.Enrollment_HelpScreens_URL = tormerioDEV.Enrollment_HelpScreens_URL;
                    JALVIRIO.Enrollment_TermsAndConditions_URL = tormerioDEV.Enrollment_TermsAndConditions_URL;
                    // HA dev copies the port once. As in every class, the value is 443 before
                    // UseLocalServer runs.
                    JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT = tormerioDEV.JALVIRIO_ACTUAL_BASE_SERVER_PORT;
                    JALVIRIO.privacyPolicyURL = tormerioDEV.privacyPolicyURL;
                    JALVIRIO.rewardsPolicyURL = tormerioDEV.rewardsPolicyURL;
                    JALVIRIO.couponPolicyURL = tormerioDEV.couponPolicyURL;
                    JALVIRIO.termsPolicyURL = tormerioDEV.termsPolicyURL;
                    JALVIRIO.FLYERKIT_ACCESS_TOKEN = tormerioDEV.FLYERKIT_ACCESS_TOKEN;
                    JALVIRIO.FLYERKIT_MERCHANT_ID = tormerioDEV.FLYERKIT_MERCHANT_ID;
                    JALVIRIO.FLYERKIT_MERCHANT_IDENTIFIER = tormerioDEV.FLYERKIT_MERCHANT_IDENTIFIER;
                    JALVIRIO.SSL_BASE_URL = tormerioDEV.SSL_BASE_URL;
                    JALVIRIO.JALVIRIO_ROUTE_ENV = tormerioDEV.JALVIRIO_ROUTE_ENV;
                    JALVIRIO.SSL_OCP_APIM_ACCESS_TOKEN_KEY = tormerioDEV.SSL_OCP_APIM_ACCESS_TOKEN_KEY;
                    JALVIRIO.SSL_OCP_APIM_ACCESS_TOKEN = tormerioDEV.SSL_OCP_APIM_ACCESS_TOKEN;
                    JALVIRIO.PRODUCT_SEARCH_OCP_APIM_ACCESS_TOKEN = tormerioDEV.PRODUCT_SEARCH_OCP_APIM_ACCESS_TOKEN;
                    JALVIRIO.PRODUCT_SEARCH_BASE_URL = tormerioDEV.PRODUCT_SEARCH_BASE_URL;
                    JALVIRIO.BANNER_ID = tormerioDEV.BANNER_ID;
                    JALVIRIO.RECIPE_BASE_IMG_URL = tormerioDEV.RECIPE_BASE_IMG_URL;
                    JALVIRIO.APIM_BASE_URL = tormerioDEV.APIM_BASE_URL;
                    JALVIRIO.NEW_ACCOUNT_BASE_URL = tormerioDEV.NEW_ACCOUNT_BASE_URL;
                    JALVIRIO.NEW_ACCOUNT_API_SECURITY_KEY_HEADER_NAME = tormerioDEV.NEW_ACCOUNT_API_SECURITY_KEY_HEADER_NAME;
                    JALVIRIO.NEW_ACCOUNT_API_SECURITY_KEY = tormerioDEV.NEW_ACCOUNT_API_SECURITY_KEY;
                    JALVIRIO.ACCOUNT_SETTINGS_BASE_URL = tormerioDEV.ACCOUNT_SETTINGS_BASE_URL;
                    JALVIRIO.JALVIRIO_BASE_URL = tormerioDEV.JALVIRIO_BASE_URL;
                    JALVIRIO.JalvirioRewardsURL = tormerioDEV.JalvirioRewardsURL;
                    RECIPES.APIM_BASE_URL = tormerioDEV.RECIPES_APIM_BASE_URL;
                    JALVIRIO.AZURE_CUSTOMER_BASE_URL = tormerioDEV.AZURE_CUSTOMER_BASE_URL;
                    JALVIRIO.APIM_ACCESS_TOKEN_KEY = tormerioDEV.APIM_ACCESS_TOKEN_KEY;
                    JALVIRIO.APIM_ACCESS_TOKEN = tormerioDEV.APIM_ACCESS_TOKEN;
                    JALVIRIO.LOYALTY_BASE_URL = tormerioDEV.LOYALTY_BASE_URL;
                    JALVIRIO.MOBILE_FIRST_APIM_BASE_URL = tormerioDEV.MOBILE_FIRST_APIM_BASE_URL;
                    JALVIRIO.LIST_STARTER_BASE_IMG_URL = tormerioDEV.LIST_STARTER_BASE_IMG_URL;
                }
                else if (source.Equals("qa", StringComparison.InvariantCultureIgnoreCase))
                {
                    // TormerioQA also carries an EditAccount field, but SetStrings copies only the
                    // fields listed in this block.
                    TormerioQA tormerioQA = new TormerioQA();

                    JALVIRIO.ShortEmail = tormerioQA.shortemail;
                    JALVIRIO.AppFeedbackEmail = tormerioQA.AppFeedbackEmail;
                    JALVIRIO.PhoneNumber = tormerioQA.phonenumber;
                    JALVIRIO.RewardsURL = tormerioQA.rewardsURL;
                    JALVIRIO.ContactPage = tormerioQA.ContactPage;
                    JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT = tormerioQA.JALVIRIO_ACTUAL_BASE_SERVER_PORT;
                    JALVIRIO.RewardsEligibleURL = tormerioQA.rewardsEligibleURL;
                    JALVIRIO.StoreLocator = tormerioQA.storeLocator;
                    JALVIRIO.Enrollment_HelpScreens_URL = tormerioQA.Enrollment_HelpScreens_URL;
                    JALVIRIO.Enrollment_TermsAndConditions_URL = tormerioQA.Enrollment_TermsAndConditions_URL;
                    // HA qa's password link comes from the scqa grocer-c host.
                    JALVIRIO.ForgotPasswordURL = tormerioQA.forgotPasswordURL;
                    JALVIRIO.privacyPolicyURL = tormerioQA.privacyPolicyURL;
                    JALVIRIO.rewardsPolicyURL = tormerioQA.rewardsPolicyURL;
                    JALVIRIO.couponPolicyURL = tormerioQA.couponPolicyURL;
                    JALVIRIO.termsPolicyURL = tormerioQA.termsPolicyURL;
                    JALVIRIO.FLYERKIT_ACCESS_TOKEN = tormerioQA.FLYERKIT_ACCESS_TOKEN;
                    JALVIRIO.FLYERKIT_MERCHANT_ID = tormerioQA.FLYERKIT_MERCHANT_ID;
                    JALVIRIO.FLYERKIT_MERCHANT_IDENTIFIER = tormerioQA.FLYERKIT_MERCHANT_IDENTIFIER;
                    JALVIRIO.SSL_BASE_URL = tormerioQA.SSL_BASE_URL;
                    JALVIRIO.JALVIRIO_ROUTE_ENV = tormerioQA.JALVIRIO_ROUTE_ENV;
                    JALVIRIO.SSL_OCP_APIM_ACCESS_TOKEN_KEY = tormerioQA.SSL_OCP_APIM_ACCESS_TOKEN_KEY;
                    JALVIRIO.SSL_OCP_APIM_ACCESS_TOKEN = tormerioQA.SSL_OCP_APIM_ACCESS_TOKEN;
                    JALVIRIO.PRODUCT_SEARCH_OCP_APIM_ACCESS_TOKEN = tormerioQA.PRODUCT_SEARCH_OCP_APIM_ACCESS_TOKEN;
                    JALVIRIO.PRODUCT_SEARCH_BASE_URL = tormerioQA.PRODUCT_SEARCH_BASE_URL;
                    // BANNER_ID for HA is the same text in all three Tormerio classes, so
                    // banner-keyed data does not change with environment under HA.
                    JALVIRIO.BANNER_ID = tormerioQA.BANNER_ID;
                    JALVIRIO.RECIPE_BASE_IMG_URL = tormerioQA.RECIPE_BASE_IMG_URL;
                    JALVIRIO.APIM_BASE_URL = tormerioQA.APIM_BASE_URL;
                    JALVIRIO.NEW_ACCOUNT_BASE_URL = tormerioQA.NEW_ACCOUNT_BASE_URL;
                    JALVIRIO.NEW_ACCOUNT_API_SECURITY_KEY_HEADER_NAME = tormerioQA.NEW_ACCOUNT_API_SECURITY_KEY_HEADER_NAME;
                    JALVIRIO.NEW_ACCOUNT_API_SECURITY_KEY = tormerioQA.NEW_ACCOUNT_API_SECURITY_KEY;
                    JALVIRIO.ACCOUNT_SETTINGS_BASE_URL = tormerioQA.ACCOUNT_SETTINGS_BASE_URL;
                    JALVIRIO.JALVIRIO_BASE_URL = tormerioQA.JALVIRIO_BASE_URL;
                    JALVIRIO.JalvirioRewardsURL = tormerioQA.JalvirioRewardsURL;
                    RECIPES.APIM_BASE_URL = tormerioQA.RECIPES_APIM_BASE_URL;
                    JALVIRIO.AZURE_CUSTOMER_BASE_URL = tormerioQA.AZURE_CUSTOMER_BASE_URL;
                    JALVIRIO.APIM_ACCESS_TOKEN_KEY = tormerioQA.APIM_ACCESS_TOKEN_KEY;
                    JALVIRIO.APIM_ACCESS_TOKEN = tormerioQA.APIM_ACCESS_TOKEN;
                    JALVIRIO.LOYALTY_BASE_URL = tormerioQA.LOYALTY_BASE_URL;
                    JALVIRIO.MOBILE_FIRST_APIM_BASE_URL = tormerioQA.MOBILE_FIRST_APIM_BASE_URL;
                    JALVIRIO.LIST_STARTER_BASE_IMG_URL = tormerioQA.LIST_STARTER_BASE_IMG_URL;
                }
            }
            // UseLocalServer runs even when no branch matched. In that case it acts on whatever
            // JALVIRIO held before, and if APIM_BASE_URL is still null it returns without change.
            UseLocalServer();
        }

        /// <summary>
        /// With LocalServerUrl set, moves every URL on the environment's API host (its domain, so
        /// the qa-api product search of the dev classes too) to the local server, keeping the path,
        /// and points the reachability probe at the local port. Web pages on the banner sites stay.
        /// </summary>
        private static void UseLocalServer()
        {
            // Both checks return early. An empty LocalServerUrl counts the same as null. An
            // APIM_BASE_URL that is null or not an absolute URI leaves no API host to match
            // against. In either case no URL and no port is touched.
            if (string.IsNullOrEmpty(LocalServerUrl) || !Uri.TryCreate(JALVIRIO.APIM_BASE_URL, UriKind.Absolute, out Uri apim))
            {
                return;
            }
            // new Uri throws UriFormatException if LocalServerUrl is not an absolute URI. That
            // exception leaves SetStrings after all JALVIRIO values were already copied, but
            // before any were swapped.
            Uri local = new Uri(LocalServerUrl);
            // GetLeftPart(UriPartial.Authority) keeps scheme, host and port and drops the path. It
            // omits a default port. A local URL with port 5077 keeps ":5077"; a plain "http" URL
            // with no port yields no port text at all.
            string localAuthority = local.GetLeftPart(UriPartial.Authority);
            // This drops everything up to and including the first dot of the API host, so a host
            // "x.y.z" gives "y.z". If the host had no dot, IndexOf returns -1, the start index
            // becomes 0, and apiDomain is the whole host.
            string apiDomain = apim.Host.Substring(apim.Host.IndexOf('.') + 1);

            // The local function captures apim, apiDomain and localAuthority, so every URL is
            // compared with the API host as it was before the loop below starts rewriting
            // JALVIRIO.APIM_BASE_URL itself.
            string Swap(string url)
            {
                // TryCreate returns false for null and relative text, so null stays null. URLs
                // that are not http or https also stay unchanged. A URL is moved only when its
                // host equals the API host or ends with "." plus apiDomain. That is why the
                // product-search host used in dev is caught while banner web hosts are not.
                if (!Uri.TryCreate(url, UriKind.Absolute, out Uri uri) || (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps)
                    || !(uri.Host == apim.Host || uri.Host.EndsWith("." + apiDomain, StringComparison.OrdinalIgnoreCase)))
                {
                    return url;
                }
                // authority is the scheme, host and port of this URL in normalised form, with no
                // trailing slash.
                string authority = uri.GetLeftPart(UriPartial.Authority);
                // The path and query that follow the authority are kept. For example, a loyalty
                // base ending in "/loyaltyservices-onprem/v1/api/" keeps that exact tail behind
                // the local authority. A product-search base with no path becomes just the local
                // authority.
                return localAuthority + url.Substring(authority.Length);
            }

            // GetProperties with Public and Static lists JALVIRIO's static properties. Their order
            // is not guaranteed, which is harmless because apim was captured before this loop.
            foreach (var property in typeof(JALVIRIO).GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static))
            {
                // Only writable string properties whose names end in "URL", with matching case,
                // are rewritten. StoreLocator and ContactPage do not match, so they are never
                // moved. The port is an int and is set separately below.
                if (property.PropertyType == typeof(string) && property.CanWrite && property.Name.EndsWith("URL", StringComparison.Ordinal))
                {
                    // For static properties the target object is null. Every matching property is
                    // read and written back, even when Swap returns it unchanged.
                    property.SetValue(null, Swap((string)property.GetValue(null)));
                }
            }
            // RECIPES is a separate class that the reflection above does not reach, so its base
            // URL needs this explicit call.
            RECIPES.APIM_BASE_URL = Swap(RECIPES.APIM_BASE_URL);
            // Uri.Port gives the default port when the URL has none: 80 for http, 443 for https.
            // For example, a LocalServerUrl with ":5077" sets the port to 5077.
            JALVIRIO.JALVIRIO_ACTUAL_BASE_SERVER_PORT = local.Port;
        }


        #region API Strings

        #region Banner Environment
        /// <summary>
        /// Dev environment
        /// </summary>
        public class MelleVioDEV
        {
            /// <summary>
            /// SetStrings reads this class field by field in the WD dev branch. A field added here
            /// reaches JALVIRIO only if JALVIRIO gets a matching property and the branch gets an assignment.
            /// Field initializers run before the constructor body, so the Spanish values set in the
            /// constructor replace these defaults.
            /// </summary>
            public string BANNER_ID = "1";
            /// <summary>
            /// This phone number, like every field in these classes, is copied as text. No format
            /// is checked.
            /// </summary>
            public string phonenumber = "+1800-555-0100";
            public string email = "help@grocer-a.example";
            public string shortemail = "grocer-a.example";
            public string AppFeedbackEmail = "appsupport-a@grocer-group.example";
            /// <summary>
            /// ContactPage uses http in every settings class, while the other page links use https.
            /// </summary>
            public string ContactPage = "http://www.grocer-a.example/about/contact";
            /// <summary>
            /// The English help, privacy, coupon and terms links here use the scqa and qa hosts.
            /// The Spanish overrides in the constructor use the www host, so a Spanish device also
            /// gets a different host for these pages.
            /// </summary>
            public string Enrollment_HelpScreens_URL = "https://scqa.grocer-a.example/about/help-center";
            /// <summary>
            /// The English enrollment terms link here is on the www host, not the scqa or qa hosts
            /// of the help and policy links above. So only some English links change host between
            /// dev and prod.
            /// </summary>
            public string Enrollment_TermsAndConditions_URL = "https://www.grocer-a.example/rewards-terms?headerless=true";
            public string privacyPolicyURL = "https://qa.grocer-a.example/mobile/privacypolicy";
            public string rewardsPolicyURL = "https://www.grocer-a.example/rewards-terms?headerless=true";
            public string couponPolicyURL = "https://qa.grocer-a.example/mobile/coupon-policy";
            public string termsPolicyURL = "https://qa.grocer-a.example/mobile/terms-of-use";
            public string rewardsEligibleURL = "https://www.grocer-a.example/rewardseligible";
            public string rewardsURL = "https://www.grocer-a.example/rewards";
            public string storeLocator = "https://www.grocer-a.example/locator";
            /// <summary>
            /// The FLYERKIT values are the same text in all three WD classes. Only the API hosts
            /// and keys change between WD environments.
            /// </summary>
            public string FLYERKIT_ACCESS_TOKEN = "<FLYERKIT_ACCESS_TOKEN_A>";
            public string FLYERKIT_MERCHANT_ID = "2415";
            public string FLYERKIT_MERCHANT_IDENTIFIER = "mellevio";
            public string RECIPE_BASE_IMG_URL = "https://www.grocer-a.example";
            public string LIST_STARTER_BASE_IMG_URL = "https://www.grocer-a.example";


            // ADDED to point to new service
            public int JALVIRIO_ACTUAL_BASE_SERVER_PORT = 443;
            /// <summary>
            /// SetStrings copies this to JALVIRIO.JALVIRIO_ROUTE_ENV. It matches the environment this class
            /// is chosen for.
            /// </summary>
            public string JALVIRIO_ROUTE_ENV = "dev";
            /// <summary>
            /// APIM_BASE_URL ends with "/" in every class. UseLocalServer parses it to find the API
            /// host, so it must stay an absolute http or https URL for the local redirect to work.
            /// </summary>
            public string APIM_BASE_URL = "https://dev-api.grocer-group.example/";
            public string APIM_ACCESS_TOKEN = "<APIM_DEV_SUBSCRIPTION_KEY>";
            /// <summary>
            /// "Ocp-Apim-Subscription-Key" is the header name Azure API Management reads a
            /// subscription key from. APIM_ACCESS_TOKEN holds the key paired with it.
            /// </summary>
            public string APIM_ACCESS_TOKEN_KEY = "Ocp-Apim-Subscription-Key";
            /// <summary>
            /// The two loyalty bases differ only in the "-onprem" segment of the path. A change to
            /// one path leaves the other service where it was.
            /// </summary>
            public string AZURE_CUSTOMER_BASE_URL = "https://dev-api.grocer-group.example/loyaltyservices/v1/api/";
            public string LOYALTY_BASE_URL = "https://dev-api.grocer-group.example/loyaltyservices-onprem/v1/api/";
            public string MOBILE_FIRST_APIM_BASE_URL = "https://dev-api.grocer-group.example/mobilefirst/api/";
            public string NEW_ACCOUNT_BASE_URL = "https://dev-api.grocer-group.example/newaccount/";
            public string NEW_ACCOUNT_API_SECURITY_KEY_HEADER_NAME = "Ocp-Apim-Subscription-Key";
            public string NEW_ACCOUNT_API_SECURITY_KEY = "<APIM_DEV_SUBSCRIPTION_KEY>";
            public string ACCOUNT_SETTINGS_BASE_URL = "https://dev-api.grocer-group.example/accountsettings/";
            /// <summary>
            /// JALVIRIO_BASE_URL is the only API base here without a trailing slash, in every
            /// class. Callers must add the slash in front of any path they append.
            /// </summary>
            public string JALVIRIO_BASE_URL = "https://dev-api.grocer-group.example/jalvirio";
            public string RECIPES_APIM_BASE_URL = "https://dev-api.grocer-group.example/recipes/";
            public string JalvirioRewardsURL = "https://www.grocer-a.example/rewards/faq";


            /// <summary>
            /// The SSL base and the APIM base are the same text in this DEV class. In QA and PROD
            /// the SSL base drops the trailing slash.
            /// </summary>
            public string SSL_BASE_URL = "https://dev-api.grocer-group.example/";
            public string SSL_OCP_APIM_ACCESS_TOKEN = "<APIM_DEV_SUBSCRIPTION_KEY>";
            public string SSL_OCP_APIM_ACCESS_TOKEN_KEY = "Ocp-Apim-Subscription-Key";
            /// <summary>
            /// Product search in this dev class points at the qa-api host, not dev-api. Change
            /// PRODUCT_SEARCH_BASE_URL and PRODUCT_SEARCH_OCP_APIM_ACCESS_TOKEN together so the
            /// host and key name the same environment.
            /// </summary>
            public string PRODUCT_SEARCH_BASE_URL = "https://qa-api.grocer-group.example";
            public string PRODUCT_SEARCH_OCP_APIM_ACCESS_TOKEN = "<APIM_QA_SUBSCRIPTION_KEY>";
            /// <summary>
            /// The constructor body runs after all field initializers above, so any field it
            /// assigns ends with the Spanish value, and every field it leaves alone keeps its
            /// English default.
            /// </summary>
            public MelleVioDEV()
            {
                // The result of DependencyService.Get is dereferenced directly. An ILocalize
                // implementation must therefore be registered before SetStrings constructs this
                // class. The culture is read once, here, and not again for this instance.
                CultureInfo info = DependencyService.Get<ILocalize>().GetCurrentCultureInfo();
                // Contains is an ordinal, case-sensitive match on the English culture name. It
                // catches every Spanish culture, such as "Spanish (Spain)" and "Spanish (Mexico)".
                // Every other language keeps the English defaults above.
                if (info.EnglishName.Contains("Spanish"))
                {
                    // Of the WD links, only the policy, locator, help and enrollment terms are
                    // switched. rewardsURL, rewardsEligibleURL and JalvirioRewardsURL stay English
                    // for a Spanish device.
                    this.rewardsPolicyURL = "https://www.grocer-a.example/rewards-terms-esp?headerless=true";
                    this.termsPolicyURL = "https://www.grocer-a.example/about/terms-of-use-esp";
                    this.privacyPolicyURL = "https://www.grocer-a.example/about/privacypolicy-esp";
                    this.couponPolicyURL = "https://www.grocer-a.example/about/coupon-policy-esp";
                    // The Spanish locator link is the same text as the English default, so for WD
                    // the locator does not change with language.
                    this.storeLocator = "https://www.grocer-a.example/locator";
                    this.Enrollment_HelpScreens_URL = "https://www.grocer-a.example/about/help-center-esp";
                    this.Enrollment_TermsAndConditions_URL = "https://www.grocer-a.example/rewards-terms-esp?headerless=true";                    
                }
            }
        }
        #endregion Banner Environment


        #region Banner Environment
        /// <summary>
        /// QA environment
        /// </summary>
        public class MelleVioQA
        {
            /// <summary>
            /// The WD qa branch of SetStrings reads this class. Like the other QA classes, it
            /// carries forgotPasswordURL, which the DEV and PROD classes do not define.
            /// </summary>
            public string BANNER_ID = "1";
            public string AppFeedbackEmail = "appsupport-a@grocer-group.example";
            public string email = "help@grocer-a.example";
            public string shortemail = "grocer-a.example";
            public string phonenumber = "+1800-555-0100";
            public string ContactPage = "http://www.grocer-a.example/about/contact";
            /// <summary>
            /// As in the DEV class, the English help and policy links use the scqa and qa hosts.
            /// The constructor's Spanish links use the www host.
            /// </summary>
            public string Enrollment_HelpScreens_URL = "https://scqa.grocer-a.example/about/help-center";
            public string Enrollment_TermsAndConditions_URL = "https://www.grocer-a.example/rewards-terms?headerless=true";
            /// <summary>
            /// forgotPasswordURL exists only in QA classes. Only the qa branch reads it, so a field
            /// of this name added to a DEV or PROD class has no effect until its branch copies it.
            /// </summary>
            public string forgotPasswordURL = "https://scqa.grocer-a.example/forgotpasswordlink";
            public string privacyPolicyURL = "https://qa.grocer-a.example/mobile/privacypolicy";
            public string rewardsPolicyURL = "https://www.grocer-a.example/rewards-terms?headerless=true";
            public string couponPolicyURL = "https://qa.grocer-a.example/mobile/coupon-policy";
            public string termsPolicyURL = "https://qa.grocer-a.example/mobile/terms-of-use";
            public string rewardsEligibleURL = "https://www.grocer-a.example/rewardseligible";
            public string rewardsURL = "https://www.grocer-a.example/rewards";
            public string storeLocator = "https://www.grocer-a.example/locator";
            public string FLYERKIT_ACCESS_TOKEN = "<FLYERKIT_ACCESS_TOKEN_A>";
            public string FLYERKIT_MERCHANT_ID = "2415";
            public string FLYERKIT_MERCHANT_IDENTIFIER = "mellevio";
            public string RECIPE_BASE_IMG_URL = "https://www.grocer-a.example";
            public string LIST_STARTER_BASE_IMG_URL = "https://www.grocer-a.example";

            // ADDED to point to new service
            public int JALVIRIO_ACTUAL_BASE_SERVER_PORT = 443;
            /// <summary>
            /// Every class sets JALVIRIO_ROUTE_ENV to its own environment, so after SetStrings this
            /// value agrees with source whenever a branch ran.
            /// </summary>
            public string JALVIRIO_ROUTE_ENV = "qa";
            public string APIM_BASE_URL = "https://qa-api.grocer-group.example/";
            public string APIM_ACCESS_TOKEN = "<APIM_QA_SUBSCRIPTION_KEY>";
            public string APIM_ACCESS_TOKEN_KEY = "Ocp-Apim-Subscription-Key";
            public string AZURE_CUSTOMER_BASE_URL = "https://qa-api.grocer-group.example/loyaltyservices/v1/api/";
            public string LOYALTY_BASE_URL = "https://qa-api.grocer-group.example/loyaltyservices-onprem/v1/api/";
            public string MOBILE_FIRST_APIM_BASE_URL = "https://qa-api.grocer-group.example/mobilefirst/api/";
            public string NEW_ACCOUNT_BASE_URL = "https://qa-api.grocer-group.example/newaccount/";
            public string NEW_ACCOUNT_API_SECURITY_KEY_HEADER_NAME = "Ocp-Apim-Subscription-Key";
            public string NEW_ACCOUNT_API_SECURITY_KEY = "<APIM_QA_SUBSCRIPTION_KEY>";
            public string ACCOUNT_SETTINGS_BASE_URL = "https://qa-api.grocer-group.example/accountsettings/";
            /// <summary>
            /// The QA API bases all share the qa-api host. UseLocalServer, using APIM_BASE_URL's
            /// host, moves all of them together.
            /// </summary>
            public string JALVIRIO_BASE_URL = "https://qa-api.grocer-group.example/jalvirio";
            public string RECIPES_APIM_BASE_URL = "https://qa-api.grocer-group.example/recipes/";
            public string JalvirioRewardsURL = "https://www.grocer-a.example/rewards/faq";

            /// <summary>
            /// There is no trailing slash here, while the DEV value has one. A path joined by
            /// concatenation needs its own leading slash in QA and PROD.
            /// </summary>
            public string SSL_BASE_URL = "https://qa-api.grocer-group.example";
            /// <summary>
            /// In every DEV and QA class, the APIM, new-account and SSL keys hold the same text,
            /// and the header name is the same for all three.
            /// </summary>
            public string SSL_OCP_APIM_ACCESS_TOKEN = "<APIM_QA_SUBSCRIPTION_KEY>";
            public string SSL_OCP_APIM_ACCESS_TOKEN_KEY = "Ocp-Apim-Subscription-Key";
            public string PRODUCT_SEARCH_OCP_APIM_ACCESS_TOKEN = "<APIM_QA_SUBSCRIPTION_KEY>";
            public string PRODUCT_SEARCH_BASE_URL = "https://qa-api.grocer-group.example";
            /// <summary>
            /// A culture such as "Catalan (Spain)" has no "Spanish" in its EnglishName and keeps
            /// the English links, while any culture whose English name contains "Spanish" gets the
            /// Spanish ones.
            /// </summary>
            public MelleVioQA()
            {
                // The ILocalize lookup is dereferenced without a check, so it must be registered
                // before this class is built. The device culture is captured only at construction.
                CultureInfo info = DependencyService.Get<ILocalize>().GetCurrentCultureInfo();
                if (info.EnglishName.Contains("Spanish"))
                {
                    this.rewardsPolicyURL = "https://www.grocer-a.example/rewards-terms-esp?headerless=true";
                    this.termsPolicyURL = "https://www.grocer-a.example/about/terms-of-use-esp";
                    this.privacyPolicyURL = "https://www.grocer-a.example/about/privacypolicy-esp";
                    this.couponPolicyURL = "https://www.grocer-a.example/about/coupon-policy-esp";
                    this.storeLocator = "https://www.grocer-a.example/locator";
                    this.Enrollment_HelpScreens_URL = "https://www.grocer-a.example/about/help-center-esp";
                    this.Enrollment_TermsAndConditions_URL = "https://www.grocer-a.example/rewards-terms-esp?headerless=true";
                }
            }
        }
        #endregion Banner Environment


        #region Banner Environment
        /// <summary>
        /// PROD environment
        /// </summary>
        public class LanvaVikPROD
        {
            /// <summary>
            /// The WD prod branch of SetStrings reads this class, even though it is not named like
            /// the MelleVio DEV and QA classes. All its English links use the www host.
            /// </summary>
            public string BANNER_ID = "1";
            public string AppFeedbackEmail = "appsupport-a@grocer-group.example";
            public string email = "help@grocer-a.example";
            public string shortemail = "grocer-a.example";
            public string phonenumber = "+1800-555-0100";
            public string ContactPage = "http://www.grocer-a.example/about/contact";
            /// <summary>
            /// In this PROD class every English page link, including help, uses the www host, so
            /// production pages do not change host between English and Spanish.
            /// </summary>
            public string Enrollment_HelpScreens_URL = "https://www.grocer-a.example/about/help-center";
            public string Enrollment_TermsAndConditions_URL = "https://www.grocer-a.example/rewards-terms?headerless=true";
            public string privacyPolicyURL = "https://www.grocer-a.example/mobile/privacypolicy";
            public string rewardsPolicyURL = "https://www.grocer-a.example/rewards-terms?headerless=true";
            public string couponPolicyURL = "https://www.grocer-a.example/mobile/coupon-policy";
            public string termsPolicyURL = "https://www.grocer-a.example/mobile/terms-of-use";
            public string rewardsEligibleURL = "https://www.grocer-a.example/rewardseligible";
            public string rewardsURL = "https://www.grocer-a.example/rewards";
            public string storeLocator = "https://www.grocer-a.example/locator";
            public string FLYERKIT_ACCESS_TOKEN = "<FLYERKIT_ACCESS_TOKEN_A>";
            public string FLYERKIT_MERCHANT_ID = "2415";
            /// <summary>
            /// The identifier is the same as in the WD DEV and QA classes; only the token and
            /// merchant id fields sit next to it.
            /// </summary>
            public string FLYERKIT_MERCHANT_IDENTIFIER = "mellevio";

            public string LIST_STARTER_BASE_IMG_URL = "https://www.grocer-a.example";
            public string RECIPE_BASE_IMG_URL = "https://www.grocer-a.example";

            public int JALVIRIO_ACTUAL_BASE_SERVER_PORT = 443;
            public string JALVIRIO_ROUTE_ENV = "prod";
            /// <summary>
            /// PROD uses the unprefixed api host, while DEV and QA use dev-api and qa-api.
            /// APIM_BASE_URL, AZURE_CUSTOMER_BASE_URL, LOYALTY_BASE_URL and
            /// MOBILE_FIRST_APIM_BASE_URL must stay on the same host as each other.
            /// </summary>
            public string APIM_BASE_URL = "https://api.grocer-group.example/";
            /// <summary>
            /// The PROD API bases use the unprefixed api host. UseLocalServer then takes apiDomain
            /// from this host in the same way as from the dev and qa hosts.
            /// </summary>
            public string APIM_ACCESS_TOKEN = "<APIM_PROD_SUBSCRIPTION_KEY>";
            public string APIM_ACCESS_TOKEN_KEY = "Ocp-Apim-Subscription-Key";
            public string LOYALTY_BASE_URL = "https://api.grocer-group.example/loyaltyservices-onprem/v1/api/";
            public string AZURE_CUSTOMER_BASE_URL = "https://api.grocer-group.example/loyaltyservices/v1/api/";
            public string MOBILE_FIRST_APIM_BASE_URL = "https://api.grocer-group.example/mobilefirst/api/";
            public string NEW_ACCOUNT_BASE_URL = "https://api.grocer-group.example/newaccount/";
            public string NEW_ACCOUNT_API_SECURITY_KEY_HEADER_NAME = "Ocp-Apim-Subscription-Key";
            public string NEW_ACCOUNT_API_SECURITY_KEY = "<APIM_PROD_SUBSCRIPTION_KEY>";
            public string ACCOUNT_SETTINGS_BASE_URL = "https://api.grocer-group.example/accountsettings/";
            public string JALVIRIO_BASE_URL = "https://api.grocer-group.example/jalvirio";
            public string RECIPES_APIM_BASE_URL = "https://api.grocer-group.example/recipes/";
            public string JalvirioRewardsURL = "https://www.grocer-a.example/rewards/faq";

            /// <summary>
            /// Like the QA SSL base, the PROD one ends without a slash.
            /// </summary>
            public string SSL_BASE_URL = "https://api.grocer-group.example";
            /// <summary>
            /// In the PROD classes, APIM, SSL and product search each carry a different key value.
            /// In the DEV and QA classes, the APIM and SSL keys are one shared value.
            /// </summary>
            public string SSL_OCP_APIM_ACCESS_TOKEN = "<SSL_PROD_SUBSCRIPTION_KEY>";
            public string SSL_OCP_APIM_ACCESS_TOKEN_KEY = "Ocp-Apim-Subscription-Key";
            public string PRODUCT_SEARCH_OCP_APIM_ACCESS_TOKEN = "<PRODUCT_SEARCH_PROD_SUBSCRIPTION_KEY>";
            public string PRODUCT_SEARCH_BASE_URL = "https://api.grocer-group.example";

            /// <summary>
            /// The constructor swaps the policy, locator, help and enrollment-terms links for
            /// Spanish ones when the device culture is Spanish. It runs after the field
            /// initializers, so its values win. It needs ILocalize to be registered with
            /// DependencyService.
            /// </summary>
            public LanvaVikPROD()
            {
                // Unlike the Tormerio and QualaDex PROD classes, this one needs ILocalize
                // registered before SetStrings runs for WD prod.
                CultureInfo info = DependencyService.Get<ILocalize>().GetCurrentCultureInfo();
                if (info.EnglishName.Contains("Spanish"))
                {
                    this.rewardsPolicyURL = "https://www.grocer-a.example/rewards-terms-esp?headerless=true";
                    this.termsPolicyURL = "https://www.grocer-a.example/about/terms-of-use-esp";
                    this.privacyPolicyURL = "https://www.grocer-a.example/about/privacypolicy-esp";
                    this.couponPolicyURL = "https://www.grocer-a.example/about/coupon-policy-esp";
                    this.storeLocator = "https://www.grocer-a.example/locator";
                    this.Enrollment_HelpScreens_URL = "https://www.grocer-a.example/about/help-center-esp";
                    this.Enrollment_TermsAndConditions_URL = "https://www.grocer-a.example/rewards-terms-esp?headerless=true";
                }
            }
        }
        #endregion Banner Environment


        #region Banner Environment
        /// <summary>
        /// DEV environment
        /// </summary>
        public class TormerioDEV
        {
            /// <summary>
            /// This class has no constructor, so HA links under dev never change with the device
            /// language. SetStrings reads it in the HA dev branch.
            /// </summary>
            public string BANNER_ID = "3";
            /// <summary>
            /// TormerioDEV defines shortemail but no email, so under HA JALVIRIO.ShortEmail is set
            /// while JALVIRIO.Email is not.
            /// </summary>
            public string shortemail = "grocer-c.example";
            public string AppFeedbackEmail = "appsupport-c@grocer-group.example";
            public string phonenumber = "+1800-555-0100";

            /// <summary>
            /// The grocer-c help and policy links use scqa and qa hosts in DEV and QA, and the www
            /// host in PROD, as for the other banners.
            /// </summary>
            public string ContactPage = "http://www.grocer-c.example/about/contact";
            public string Enrollment_HelpScreens_URL = "https://scqa.grocer-c.example/about/help-center";
            public string Enrollment_TermsAndConditions_URL = "https://www.grocer-c.example/rewards-terms?headerless=true";
            public string privacyPolicyURL = "https://qa.grocer-c.example/mobile/privacypolicy";
            public string rewardsPolicyURL = "https://www.grocer-c.example/rewards-terms?headerless=true";
            public string couponPolicyURL = "https://qa.grocer-c.example/mobile/coupon-policy";
            public string termsPolicyURL = "https://qa.grocer-c.example/mobile/terms-of-use";
            public string rewardsEligibleURL = "https://www.grocer-c.example/rewardseligible";
            public string rewardsURL = "https://www.grocer-c.example/rewards";
            public string storeLocator = "https://www.grocer-c.example/locator";
            public string FLYERKIT_ACCESS_TOKEN = "<FLYERKIT_ACCESS_TOKEN_C>";
            /// <summary>
            /// The Tormerio merchant id and identifier are the same in DEV, QA and PROD.
            /// </summary>
            public string FLYERKIT_MERCHANT_ID = "2405";
            public string FLYERKIT_MERCHANT_IDENTIFIER = "torravio";
            public string RECIPE_BASE_IMG_URL = "https://www.grocer-c.example";
            /// <summary>
            /// List-starter images use the grocer-a host for every banner. RECIPE_BASE_IMG_URL uses
            /// each banner's own host, here grocer-c.
            /// </summary>
            public string LIST_STARTER_BASE_IMG_URL = "https://www.grocer-a.example";

            // ADDED to point to new service
            public int JALVIRIO_ACTUAL_BASE_SERVER_PORT = 443;
            public string JALVIRIO_ROUTE_ENV = "dev";
            /// <summary>
            /// The API hosts and keys here are the same text as in the other DEV classes. Banners
            /// differ in page links, banner id and FLYERKIT values, not in API endpoints.
            /// </summary>
            public string APIM_BASE_URL = "https://dev-api.grocer-group.example/";
            public string APIM_ACCESS_TOKEN = "<APIM_DEV_SUBSCRIPTION_KEY>";
            public string APIM_ACCESS_TOKEN_KEY = "Ocp-Apim-Subscription-Key";
            public string AZURE_CUSTOMER_BASE_URL = "https://dev-api.grocer-group.example/loyaltyservices/v1/api/";
            public string LOYALTY_BASE_URL = "https://dev-api.grocer-group.example/loyaltyservices-onprem/v1/api/";
            public string MOBILE_FIRST_APIM_BASE_URL = "https://dev-api.grocer-group.example/mobilefirst/api/";
            public string NEW_ACCOUNT_BASE_URL = "https://dev-api.grocer-group.example/newaccount/";
            public string NEW_ACCOUNT_API_SECURITY_KEY_HEADER_NAME = "Ocp-Apim-Subscription-Key";
            public string NEW_ACCOUNT_API_SECURITY_KEY = "<APIM_DEV_SUBSCRIPTION_KEY>";
            public string ACCOUNT_SETTINGS_BASE_URL = "https://dev-api.grocer-group.example/accountsettings/";
            public string JALVIRIO_BASE_URL = "https://dev-api.grocer-group.example/jalvirio";
            public string RECIPES_APIM_BASE_URL = "https://dev-api.grocer-group.example/recipes/";
            public string JalvirioRewardsURL = "https://www.grocer-c.example/rewards/faq";

            /// <summary>
            /// The slash at the end of this DEV SSL base is not in TormerioQA or TormerioPROD.
            /// </summary>
            public string SSL_BASE_URL = "https://dev-api.grocer-group.example/";
            public string SSL_OCP_APIM_ACCESS_TOKEN = "<APIM_DEV_SUBSCRIPTION_KEY>";
            public string SSL_OCP_APIM_ACCESS_TOKEN_KEY = "Ocp-Apim-Subscription-Key";
            public string PRODUCT_SEARCH_OCP_APIM_ACCESS_TOKEN = "<APIM_QA_SUBSCRIPTION_KEY>";
            /// <summary>
            /// This qa-api product-search host matches the apiDomain taken from the dev API host,
            /// so UseLocalServer moves it to the local server together with the dev bases.
            /// </summary>
            public string PRODUCT_SEARCH_BASE_URL = "https://qa-api.grocer-group.example";
        }
        #endregion Banner Environment


        #region Banner Environment
        /// <summary>
        /// QA environment
        /// </summary>
        public class TormerioQA
        {
            /// <summary>
            /// The HA qa branch of SetStrings reads this class. It is the only Tormerio class with
            /// forgotPasswordURL.
            /// </summary>
            public string BANNER_ID = "3";
            /// <summary>
            /// TormerioQA's fields match TormerioDEV's apart from the API host, keys, route env,
            /// and the added forgotPasswordURL and EditAccount.
            /// </summary>
            public string AppFeedbackEmail = "appsupport-c@grocer-group.example";
            public string shortemail = "grocer-c.example";
            public string phonenumber = "+1800-555-0100";
            public string ContactPage = "http://www.grocer-c.example/about/contact";
            public string Enrollment_HelpScreens_URL = "https://scqa.grocer-c.example/about/help-center";
            public string Enrollment_TermsAndConditions_URL = "https://www.grocer-c.example/rewards-terms?headerless=true";
            /// <summary>
            /// The password link is on the scqa grocer-c host, which is not on the API domain, so
            /// UseLocalServer leaves it untouched.
            /// </summary>
            public string forgotPasswordURL = "https://scqa.grocer-c.example/forgotpasswordlink";
            public string privacyPolicyURL = "https://qa.grocer-c.example/mobile/privacypolicy";
            public string rewardsPolicyURL = "https://www.grocer-c.example/rewards-terms?headerless=true";
            public string couponPolicyURL = "https://qa.grocer-c.example/mobile/coupon-policy";
            public string termsPolicyURL = "https://qa.grocer-c.example/mobile/terms-of-use";
            public string EditAccount = "https://scqa.grocer-c.example/myaccount";
            public string rewardsEligibleURL = "https://www.grocer-c.example/rewardseligible";
            public string rewardsURL = "https://www.grocer-c.example/rewards";
            public string storeLocator = "https://www.grocer-c.example/locator";
            public string FLYERKIT_ACCESS_TOKEN = "<FLYERKIT_ACCESS_TOKEN_C>";
            public string FLYERKIT_MERCHANT_ID = "2405";
            public string FLYERKIT_MERCHANT_IDENTIFIER = "torravio";
            public string RECIPE_BASE_IMG_URL = "https://www.grocer-c.example";
            public string LIST_STARTER_BASE_IMG_URL = "https://www.grocer-a.example";

            // ADDED to point to new service
            public int JALVIRIO_ACTUAL_BASE_SERVER_PORT = 443;
            public string JALVIRIO_ROUTE_ENV = "qa";
            /// <summary>
            /// The QA API base sits on the qa-api host, the same host the DEV classes use for
            /// product search.
            /// </summary>
            public string APIM_BASE_URL = "https://qa-api.grocer-group.example/";
            public string APIM_ACCESS_TOKEN = "<APIM_QA_SUBSCRIPTION_KEY>";
            public string APIM_ACCESS_TOKEN_KEY = "Ocp-Apim-Subscription-Key";
            public string AZURE_CUSTOMER_BASE_URL = "https://qa-api.grocer-group.example/loyaltyservices/v1/api/";
            public string LOYALTY_BASE_URL = "https://qa-api.grocer-group.example/loyaltyservices-onprem/v1/api/";
            public string MOBILE_FIRST_APIM_BASE_URL = "https://qa-api.grocer-group.example/mobilefirst/api/";
            public string NEW_ACCOUNT_BASE_URL = "https://qa-api.grocer-group.example/newaccount/";
            public string NEW_ACCOUNT_API_SECURITY_KEY_HEADER_NAME = "Ocp-Apim-Subscription-Key";
            public string NEW_ACCOUNT_API_SECURITY_KEY = "<APIM_QA_SUBSCRIPTION_KEY>";
            public string ACCOUNT_SETTINGS_BASE_URL = "https://qa-api.grocer-group.example/accountsettings/";
            public string JALVIRIO_BASE_URL = "https://qa-api.grocer-group.example/jalvirio";
            public string RECIPES_APIM_BASE_URL = "https://qa-api.grocer-group.example/recipes/";
            public string JalvirioRewardsURL = "https://www.grocer-c.example/rewards/faq";

            /// <summary>
            /// The slash-less QA SSL base means a path joined by concatenation needs its own
            /// leading slash.
            /// </summary>
            public string SSL_BASE_URL = "https://qa-api.grocer-group.example";
            public string SSL_OCP_APIM_ACCESS_TOKEN = "<APIM_QA_SUBSCRIPTION_KEY>";
            public string SSL_OCP_APIM_ACCESS_TOKEN_KEY = "Ocp-Apim-Subscription-Key";
            public string PRODUCT_SEARCH_OCP_APIM_ACCESS_TOKEN = "<APIM_QA_SUBSCRIPTION_KEY>";
            public string PRODUCT_SEARCH_BASE_URL = "https://qa-api.grocer-group.example";
        }
        #endregion Banner Environment


        #region Banner Environment
        /// <summary>
        /// PROD environment
        /// </summary>
        public class TormerioPROD
        {
            /// <summary>
            /// The HA prod branch reads this class. With no constructor, its links are the same for
            /// every device language.
            /// </summary>
            public string BANNER_ID = "3";
            /// <summary>
            /// TormerioPROD's BANNER_ID matches the DEV and QA Tormerio classes.
            /// </summary>
            public string AppFeedbackEmail = "appsupport-c@grocer-group.example";
            public string shortemail = "grocer-c.example";
            public string phonenumber = "+1800-555-0100";
            public string ContactPage = "http://www.grocer-c.example/about/contact";
            /// <summary>
            /// In PROD the help and policy links all move to the www grocer-c host.
            /// </summary>
            public string Enrollment_HelpScreens_URL = "https://www.grocer-c.example/about/help-center";
            public string Enrollment_TermsAndConditions_URL = "https://www.grocer-c.example/rewards-terms?headerless=true";
            public string privacyPolicyURL = "https://www.grocer-c.example/mobile/privacypolicy";
            public string rewardsPolicyURL = "https://www.grocer-c.example/rewards-terms?headerless=true";
            public string couponPolicyURL = "https://www.grocer-c.example/mobile/coupon-policy";
            public string termsPolicyURL = "https://www.grocer-c.example/mobile/terms-of-use";

            public string rewardsEligibleURL = "https://www.grocer-c.example/rewardseligible";
            public string rewardsURL = "https://www.grocer-c.example/rewards";
            public string storeLocator = "https://www.grocer-c.example/locator";
            public string FLYERKIT_ACCESS_TOKEN = "<FLYERKIT_ACCESS_TOKEN_C>";
            public string FLYERKIT_MERCHANT_ID = "2405";
            public string FLYERKIT_MERCHANT_IDENTIFIER = "torravio";
            public string RECIPE_BASE_IMG_URL = "https://www.grocer-c.example";
            public string LIST_STARTER_BASE_IMG_URL = "https://www.grocer-a.example";

            // ADDED to point to new service
            public int JALVIRIO_ACTUAL_BASE_SERVER_PORT = 443;
            public string JALVIRIO_ROUTE_ENV = "prod";
            /// <summary>
            /// Same unprefixed PROD host as the other PROD classes.
            /// </summary>
            public string APIM_BASE_URL = "https://api.grocer-group.example/";
            public string APIM_ACCESS_TOKEN = "<APIM_PROD_SUBSCRIPTION_KEY>";
            public string APIM_ACCESS_TOKEN_KEY = "Ocp-Apim-Subscription-Key";
            public string AZURE_CUSTOMER_BASE_URL = "https://api.grocer-group.example/loyaltyservices/v1/api/";
            public string LOYALTY_BASE_URL = "https://api.grocer-group.example/loyaltyservices-onprem/v1/api/";
            public string MOBILE_FIRST_APIM_BASE_URL = "https://api.grocer-group.example/mobilefirst/api/";
            public string NEW_ACCOUNT_BASE_URL = "https://api.grocer-group.example/newaccount/";
            public string NEW_ACCOUNT_API_SECURITY_KEY_HEADER_NAME = "Ocp-Apim-Subscription-Key";
            public string NEW_ACCOUNT_API_SECURITY_KEY = "<APIM_PROD_SUBSCRIPTION_KEY>";
            public string ACCOUNT_SETTINGS_BASE_URL = "https://api.grocer-group.example/accountsettings/";
            public string JALVIRIO_BASE_URL = "https://api.grocer-group.example/jalvirio";
            public string RECIPES_APIM_BASE_URL = "https://api.grocer-group.example/recipes/";
            public string JalvirioRewardsURL = "https://www.grocer-c.example/rewards/faq";

            public string SSL_BASE_URL = "https://api.grocer-group.example";
            /// <summary>
            /// The PROD SSL key and the product-search key each hold their own text here, separate
            /// from the APIM key, unlike DEV and QA.
            /// </summary>
            public string SSL_OCP_APIM_ACCESS_TOKEN = "<SSL_PROD_SUBSCRIPTION_KEY>";
            public string SSL_OCP_APIM_ACCESS_TOKEN_KEY = "Ocp-Apim-Subscription-Key";
            public string PRODUCT_SEARCH_OCP_APIM_ACCESS_TOKEN = "<PRODUCT_SEARCH_PROD_SUBSCRIPTION_KEY>";
            public string PRODUCT_SEARCH_BASE_URL = "https://api.grocer-group.example";
        }
        #endregion Banner Environment


        #region Banner Environment
        /// <summary>
        /// Dev environment
        /// </summary>
        public class QualaDexDEV
        {
            /// <summary>
            /// BANNER_ID "43454" is shared by the QualaDex DEV and QA classes, while QualaDexPROD
            /// uses "9000006". Unlike the other banners, the JALVIRIO.BANNER_ID value under BL changes
            /// with the environment.
            /// </summary>
            public string BANNER_ID = "43454";
            /// <summary>
            /// The QualaDex classes use the grocer-b host for contact and page links, except the
            /// rewards terms, which use a separate rewards host.
            /// </summary>
            public string AppFeedbackEmail = "appsupport-b@grocer-group.example";
            public string shortemail = "grocer-b.example";
            public string phonenumber = "+1800-555-0100";
            public string ContactPage = "http://www.grocer-b.example/about/contact";
            public string Enrollment_HelpScreens_URL = "https://scqa.grocer-b.example/about/help-center";
            /// <summary>
            /// In every QualaDex class, the enrollment terms and rewardsPolicyURL are the same URL
            /// on a rewards host separate from the banner's own. Keep the pair in step when
            /// changing either.
            /// </summary>
            public string Enrollment_TermsAndConditions_URL = "http://www.grocer-rewards.example/terms";
            public string privacyPolicyURL = "https://qa.grocer-b.example/mobile/privacypolicy";
            /// <summary>
            /// This rewards-terms link uses http, not https, in every QualaDex class.
            /// </summary>
            public string rewardsPolicyURL = "http://www.grocer-rewards.example/terms";
            public string couponPolicyURL = "https://qa.grocer-b.example/mobile/coupon-policy";
            public string termsPolicyURL = "https://qa.grocer-b.example/mobile/terms-of-use";
            public string rewardsEligibleURL = "https://www.grocer-b.example/rewardseligible";
            public string rewardsURL = "https://www.grocer-b.example/rewards";
            public string storeLocator = "https://www.grocer-b.example/locator";
            public string FLYERKIT_ACCESS_TOKEN = "<FLYERKIT_ACCESS_TOKEN_B>";
            /// <summary>
            /// The BL merchant id and identifier are the same in all three QualaDex classes.
            /// </summary>
            public string FLYERKIT_MERCHANT_ID = "2432";
            public string FLYERKIT_MERCHANT_IDENTIFIER = "qualadex";

            /// <summary>
            /// List-starter images come from the grocer-a host here too. This class defines no
            /// RECIPE_BASE_IMG_URL, so SetStrings leaves JALVIRIO.RECIPE_BASE_IMG_URL untouched for BL.
            /// </summary>
            public string LIST_STARTER_BASE_IMG_URL = "https://www.grocer-a.example";


            // ADDED to point to new service
            public int JALVIRIO_ACTUAL_BASE_SERVER_PORT = 443;
            public string JALVIRIO_ROUTE_ENV = "dev";
            /// <summary>
            /// The BL DEV API endpoints match the other DEV classes.
            /// </summary>
            public string APIM_BASE_URL = "https://dev-api.grocer-group.example/";
            public string APIM_ACCESS_TOKEN = "<APIM_DEV_SUBSCRIPTION_KEY>";
            public string APIM_ACCESS_TOKEN_KEY = "Ocp-Apim-Subscription-Key";
            public string AZURE_CUSTOMER_BASE_URL = "https://dev-api.grocer-group.example/loyaltyservices/v1/api/";
            public string LOYALTY_BASE_URL = "https://dev-api.grocer-group.example/loyaltyservices-onprem/v1/api/";
            public string MOBILE_FIRST_APIM_BASE_URL = "https://dev-api.grocer-group.example/mobilefirst/api/";
            public string NEW_ACCOUNT_BASE_URL = "https://dev-api.grocer-group.example/newaccount/";
            public string NEW_ACCOUNT_API_SECURITY_KEY_HEADER_NAME = "Ocp-Apim-Subscription-Key";
            public string NEW_ACCOUNT_API_SECURITY_KEY = "<APIM_DEV_SUBSCRIPTION_KEY>";
            public string ACCOUNT_SETTINGS_BASE_URL = "https://dev-api.grocer-group.example/accountsettings/";
            public string JALVIRIO_BASE_URL = "https://dev-api.grocer-group.example/jalvirio";
            public string RECIPES_APIM_BASE_URL = "https://dev-api.grocer-group.example/recipes/";
            public string JalvirioRewardsURL = "https://www.grocer-b.example/rewards/faq";


            /// <summary>
            /// As in the other DEV classes, this ends with a slash; the QA and PROD SSL_BASE_URL
            /// values do not.
            /// </summary>
            public string SSL_BASE_URL = "https://dev-api.grocer-group.example/";
            /// <summary>
            /// The key for the SSL base is the same text as the APIM key in this DEV class.
            /// </summary>
            public string SSL_OCP_APIM_ACCESS_TOKEN = "<APIM_DEV_SUBSCRIPTION_KEY>";
            public string SSL_OCP_APIM_ACCESS_TOKEN_KEY = "Ocp-Apim-Subscription-Key";
            /// <summary>
            /// Product search here uses the qa-api host rather than dev-api. The host and its key
            /// must be changed together.
            /// </summary>
            public string PRODUCT_SEARCH_OCP_APIM_ACCESS_TOKEN = "<APIM_QA_SUBSCRIPTION_KEY>";
            public string PRODUCT_SEARCH_BASE_URL = "https://qa-api.grocer-group.example";
        }
        #endregion Banner Environment


        #region Banner Environment
        /// <summary>
        /// QA environment
        /// </summary>
        public class QualaDexQA
        {
            /// <summary>
            /// The BL qa branch of SetStrings reads this class. Its BANNER_ID matches the DEV class
            /// and differs from PROD.
            /// </summary>
            public string BANNER_ID = "43454";
            /// <summary>
            /// QualaDexQA carries the same grocer-b links as QualaDexDEV, plus forgotPasswordURL.
            /// </summary>
            public string AppFeedbackEmail = "appsupport-b@grocer-group.example";
            public string shortemail = "grocer-b.example";
            public string phonenumber = "+1800-555-0100";
            public string ContactPage = "http://www.grocer-b.example/about/contact";
            public string Enrollment_HelpScreens_URL = "https://scqa.grocer-b.example/about/help-center";
            public string Enrollment_TermsAndConditions_URL = "http://www.grocer-rewards.example/terms";
            /// <summary>
            /// Only the BL qa branch copies this password link; BL dev and BL prod leave
            /// JALVIRIO.ForgotPasswordURL as it was.
            /// </summary>
            public string forgotPasswordURL = "https://scqa.grocer-b.example/forgotpasswordlink";
            public string privacyPolicyURL = "https://qa.grocer-b.example/mobile/privacypolicy";
            public string rewardsPolicyURL = "http://www.grocer-rewards.example/terms";
            public string couponPolicyURL = "https://qa.grocer-b.example/mobile/coupon-policy";
            public string termsPolicyURL = "https://qa.grocer-b.example/mobile/terms-of-use";
            public string rewardsEligibleURL = "https://www.grocer-b.example/rewardseligible";
            public string rewardsURL = "https://www.grocer-b.example/rewards";
            public string storeLocator = "https://www.grocer-b.example/locator";
            public string FLYERKIT_ACCESS_TOKEN = "<FLYERKIT_ACCESS_TOKEN_B>";
            public string FLYERKIT_MERCHANT_ID = "2432";
            public string FLYERKIT_MERCHANT_IDENTIFIER = "qualadex";
            public string LIST_STARTER_BASE_IMG_URL = "https://www.grocer-a.example";


            // ADDED to point to new service
            public int JALVIRIO_ACTUAL_BASE_SERVER_PORT = 443;
            public string JALVIRIO_ROUTE_ENV = "qa";
            /// <summary>
            /// All QualaDexQA API bases are on the qa-api host.
            /// </summary>
            public string APIM_BASE_URL = "https://qa-api.grocer-group.example/";
            public string APIM_ACCESS_TOKEN = "<APIM_QA_SUBSCRIPTION_KEY>";
            public string APIM_ACCESS_TOKEN_KEY = "Ocp-Apim-Subscription-Key";
            public string AZURE_CUSTOMER_BASE_URL = "https://qa-api.grocer-group.example/loyaltyservices/v1/api/";
            public string LOYALTY_BASE_URL = "https://qa-api.grocer-group.example/loyaltyservices-onprem/v1/api/";
            public string MOBILE_FIRST_APIM_BASE_URL = "https://qa-api.grocer-group.example/mobilefirst/api/";
            public string NEW_ACCOUNT_BASE_URL = "https://qa-api.grocer-group.example/newaccount/";
            public string NEW_ACCOUNT_API_SECURITY_KEY_HEADER_NAME = "Ocp-Apim-Subscription-Key";
            public string NEW_ACCOUNT_API_SECURITY_KEY = "<APIM_QA_SUBSCRIPTION_KEY>";
            public string ACCOUNT_SETTINGS_BASE_URL = "https://qa-api.grocer-group.example/accountsettings/";
            public string JALVIRIO_BASE_URL = "https://qa-api.grocer-group.example/jalvirio";
            public string RECIPES_APIM_BASE_URL = "https://qa-api.grocer-group.example/recipes/";
            public string JalvirioRewardsURL = "https://www.grocer-b.example/rewards/faq";

            /// <summary>
            /// No trailing slash on the QA SSL base.
            /// </summary>
            public string SSL_BASE_URL = "https://qa-api.grocer-group.example";
            public string SSL_OCP_APIM_ACCESS_TOKEN = "<APIM_QA_SUBSCRIPTION_KEY>";
            public string SSL_OCP_APIM_ACCESS_TOKEN_KEY = "Ocp-Apim-Subscription-Key";
            public string PRODUCT_SEARCH_OCP_APIM_ACCESS_TOKEN = "<APIM_QA_SUBSCRIPTION_KEY>";
            public string PRODUCT_SEARCH_BASE_URL = "https://qa-api.grocer-group.example";
        }
        #endregion Banner Environment


        #region Banner Environment
        /// <summary>
        /// PROD environment
        /// </summary>
        public class QualaDexPROD
        {
            /// <summary>
            /// This PROD banner id differs from the "43454" used in DEV and QA. Anything keyed on
            /// JALVIRIO.BANNER_ID sees a different value under BL in production.
            /// </summary>
            public string BANNER_ID = "9000006";
            /// <summary>
            /// Apart from BANNER_ID, QualaDexPROD differs from the QA class in its hosts and keys,
            /// not in the kinds of fields it has.
            /// </summary>
            public string AppFeedbackEmail = "appsupport-b@grocer-group.example";
            public string shortemail = "grocer-b.example";
            public string phonenumber = "+1800-555-0100";
            public string ContactPage = "http://www.grocer-b.example/about/contact";
            /// <summary>
            /// The BL PROD help and policy pages are on the www grocer-b host, while the rewards
            /// terms stay on the rewards host.
            /// </summary>
            public string Enrollment_HelpScreens_URL = "https://www.grocer-b.example/about/help-center";
            public string Enrollment_TermsAndConditions_URL = "http://www.grocer-rewards.example/terms";
            public string privacyPolicyURL = "https://www.grocer-b.example/mobile/privacypolicy";
            public string rewardsPolicyURL = "http://www.grocer-rewards.example/terms";
            public string couponPolicyURL = "https://www.grocer-b.example/mobile/coupon-policy";
            public string termsPolicyURL = "https://www.grocer-b.example/mobile/terms-of-use";
            public string rewardsEligibleURL = "https://www.grocer-b.example/rewardseligible";
            public string rewardsURL = "https://www.grocer-b.example/rewards";
            public string storeLocator = "https://www.grocer-b.example/locator";
            public string FLYERKIT_ACCESS_TOKEN = "<FLYERKIT_ACCESS_TOKEN_B>";
            public string FLYERKIT_MERCHANT_ID = "2432";
            public string FLYERKIT_MERCHANT_IDENTIFIER = "qualadex";
            public string LIST_STARTER_BASE_IMG_URL = "https://www.grocer-a.example";


            // ADDED to point to new service
            public int JALVIRIO_ACTUAL_BASE_SERVER_PORT = 443;
            public string JALVIRIO_ROUTE_ENV = "prod";
            /// <summary>
            /// The BL PROD API hosts match the other PROD classes.
            /// </summary>
            public string APIM_BASE_URL = "https://api.grocer-group.example/";
            public string APIM_ACCESS_TOKEN = "<APIM_PROD_SUBSCRIPTION_KEY>";
            public string APIM_ACCESS_TOKEN_KEY = "Ocp-Apim-Subscription-Key";
            public string AZURE_CUSTOMER_BASE_URL = "https://api.grocer-group.example/loyaltyservices/v1/api/";
            public string LOYALTY_BASE_URL = "https://api.grocer-group.example/loyaltyservices-onprem/v1/api/";
            public string MOBILE_FIRST_APIM_BASE_URL = "https://api.grocer-group.example/mobilefirst/api/";
            public string NEW_ACCOUNT_BASE_URL = "https://api.grocer-group.example/newaccount/";
            public string NEW_ACCOUNT_API_SECURITY_KEY_HEADER_NAME = "Ocp-Apim-Subscription-Key";
            public string NEW_ACCOUNT_API_SECURITY_KEY = "<APIM_PROD_SUBSCRIPTION_KEY>";
            public string ACCOUNT_SETTINGS_BASE_URL = "https://api.grocer-group.example/accountsettings/";
            public string JALVIRIO_BASE_URL = "https://api.grocer-group.example/jalvirio";
            public string RECIPES_APIM_BASE_URL = "https://api.grocer-group.example/recipes/";
            public string JalvirioRewardsURL = "https://www.grocer-b.example/rewards/faq";

            public string SSL_BASE_URL = "https://api.grocer-group.example";
            /// <summary>
            /// Like the other PROD classes, BL PROD keeps three separate key values for APIM, SSL
            /// and product search.
            /// </summary>
            public string SSL_OCP_APIM_ACCESS_TOKEN = "<SSL_PROD_SUBSCRIPTION_KEY>";
            public string SSL_OCP_APIM_ACCESS_TOKEN_KEY = "Ocp-Apim-Subscription-Key";
            public string PRODUCT_SEARCH_OCP_APIM_ACCESS_TOKEN = "<PRODUCT_SEARCH_PROD_SUBSCRIPTION_KEY>";
            public string PRODUCT_SEARCH_BASE_URL = "https://api.grocer-group.example";
        }
        #endregion Banner Environment


        #region Banner Environment
        /// <summary>
        /// DEV environment
        /// </summary>
        public class FrescoDEV
        {
            /// <summary>
            /// English page links carry sc_lang=en, and the constructor switches them to
            /// sc_lang=Es-es for Spanish devices. email and ContactPage use the grocer-a host,
            /// while the other pages use grocer-d.
            /// </summary>
            public string BANNER_ID = "4";
            /// <summary>
            /// The Fresco classes use the grocer-d host for most links and the grocer-a host for a
            /// few, such as list-starter images.
            /// </summary>
            public string AppFeedbackEmail = "appsupport-d@grocer-group.example";
            public string phonenumber = "+1800-555-0100";
            /// <summary>
            /// Fresco defines an email field, so FR sets JALVIRIO.Email, unlike BL and HA.
            /// </summary>
            public string email = "help@grocer-a.example";
            public string shortemail = "grocer-d.example";
            public string ContactPage = "http://www.grocer-a.example/about/contact";
            public string Enrollment_HelpScreens_URL = "https://www.grocer-d.example/help-center?sc_lang=en&headerless=true";
            public string Enrollment_TermsAndConditions_URL = "https://www.grocer-d.example/rewards-terms?sc_lang=en&headerless=true";
            public string privacyPolicyURL = "https://www.grocer-d.example/privacypolicy?sc_lang=en&headerless=true";
            public string rewardsPolicyURL = "https://www.grocer-d.example/rewards-terms?sc_lang=en&headerless=true";
            public string couponPolicyURL = "https://www.grocer-d.example/couponpolicy?sc_lang=en&headerless=true";
            public string termsPolicyURL = "https://www.grocer-d.example/termsofuse?sc_lang=en&headerless=true";
            public string rewardsEligibleURL = "https://www.grocer-d.example/rewardseligible";
            /// <summary>
            /// The English rewards link carries sc_lang=en. The Spanish constructor branch replaces
            /// it with the bare rewards page.
            /// </summary>
            public string rewardsURL = "https://www.grocer-d.example/rewards?sc_lang=en";
            public string storeLocator = "https://www.grocer-d.example/locator?sc_lang=en&headerless=true";
            public string FLYERKIT_ACCESS_TOKEN = "<FLYERKIT_ACCESS_TOKEN_D>";
            /// <summary>
            /// This is empty in every Fresco class, while FLYERKIT_MERCHANT_IDENTIFIER is set.
            /// Under FR, JALVIRIO.FLYERKIT_MERCHANT_ID therefore holds an empty string, not null.
            /// </summary>
            public string FLYERKIT_MERCHANT_ID = "";
            /// <summary>
            /// The identifier is filled in while FLYERKIT_MERCHANT_ID stays empty, so code that
            /// relies on the merchant id gets an empty string under FR.
            /// </summary>
            public string FLYERKIT_MERCHANT_IDENTIFIER = "fenrelia";
            public string RECIPE_BASE_IMG_URL = "https://www.grocer-d.example";
            public string LIST_STARTER_BASE_IMG_URL = "https://www.grocer-a.example";

            // ADDED to point to new service
            public int JALVIRIO_ACTUAL_BASE_SERVER_PORT = 443;
            public string JALVIRIO_ROUTE_ENV = "dev";
            /// <summary>
            /// Same DEV API host and keys as the other DEV classes.
            /// </summary>
            public string APIM_BASE_URL = "https://dev-api.grocer-group.example/";
            public string APIM_ACCESS_TOKEN = "<APIM_DEV_SUBSCRIPTION_KEY>";
            public string APIM_ACCESS_TOKEN_KEY = "Ocp-Apim-Subscription-Key";
            public string AZURE_CUSTOMER_BASE_URL = "https://dev-api.grocer-group.example/loyaltyservices/v1/api/";
            public string LOYALTY_BASE_URL = "https://dev-api.grocer-group.example/loyaltyservices-onprem/v1/api/";
            public string MOBILE_FIRST_APIM_BASE_URL = "https://dev-api.grocer-group.example/mobilefirst/api/";
            public string NEW_ACCOUNT_BASE_URL = "https://dev-api.grocer-group.example/newaccount/";
            public string NEW_ACCOUNT_API_SECURITY_KEY_HEADER_NAME = "Ocp-Apim-Subscription-Key";
            public string NEW_ACCOUNT_API_SECURITY_KEY = "<APIM_DEV_SUBSCRIPTION_KEY>";
            public string ACCOUNT_SETTINGS_BASE_URL = "https://dev-api.grocer-group.example/accountsettings/";
            public string JALVIRIO_BASE_URL = "https://dev-api.grocer-group.example/jalvirio";
            public string RECIPES_APIM_BASE_URL = "https://dev-api.grocer-group.example/recipes/";
            public string JalvirioRewardsURL = "https://www.grocer-d.example/rewards/faq";


            /// <summary>
            /// The DEV SSL base ends with a slash, the same as APIM_BASE_URL here.
            /// </summary>
            public string SSL_BASE_URL = "https://dev-api.grocer-group.example/";
            public string SSL_OCP_APIM_ACCESS_TOKEN = "<APIM_DEV_SUBSCRIPTION_KEY>";
            public string SSL_OCP_APIM_ACCESS_TOKEN_KEY = "Ocp-Apim-Subscription-Key";
            public string PRODUCT_SEARCH_OCP_APIM_ACCESS_TOKEN = "<APIM_QA_SUBSCRIPTION_KEY>";
            public string PRODUCT_SEARCH_BASE_URL = "https://qa-api.grocer-group.example";
            /// <summary>
            /// This builds the Spanish variant of the FR links for the dev environment. It needs a
            /// registered ILocalize and reads the culture once, at construction.
            /// </summary>
            public FrescoDEV()
            {
                // If ILocalize is not registered at this point, constructing FrescoDEV fails, and
                // SetStrings copies no FR dev values.
                CultureInfo info = DependencyService.Get<ILocalize>().GetCurrentCultureInfo();
                if (info.EnglishName.Contains("Spanish"))
                {
                    this.rewardsPolicyURL = "https://www.grocer-d.example/rewards-terms?sc_lang=Es-es&headerless=true";
                    this.termsPolicyURL = "https://www.grocer-d.example/termsofuse?sc_lang=Es-es&headerless=true";
                    this.privacyPolicyURL = "https://www.grocer-d.example/privacypolicy?sc_lang=Es-es&headerless=true";
                    this.couponPolicyURL = "https://www.grocer-d.example/couponpolicy?sc_lang=Es-es&headerless=true";
                    this.storeLocator = "https://www.grocer-d.example/locator?sc_lang=Es-es&headerless=true";
                    this.Enrollment_HelpScreens_URL = "https://www.grocer-d.example/help-center?sc_lang=Es-es&headerless=true";
                    this.Enrollment_TermsAndConditions_URL = "https://www.grocer-d.example/rewards-terms?sc_lang=Es-es&headerless=true";

                    // Besides the sc_lang switch, the Spanish branch drops the query from
                    // rewardsURL. rewardsEligibleURL, ContactPage, JalvirioRewardsURL and email
                    // are not switched, so they are the same in both languages.
                    this.rewardsURL = "https://www.grocer-d.example/rewards";
                }
            }

        }
        #endregion Banner Environment


        #region Banner Environment
        /// <summary>
        /// QA environment
        /// </summary>
        public class FrescoQA
        {
            /// <summary>
            /// The FR qa branch of SetStrings reads this class. Its links differ from the DEV class
            /// only by the added forgotPasswordURL.
            /// </summary>
            public string BANNER_ID = "4";
            /// <summary>
            /// FrescoQA's page links, e-mail and phone match FrescoDEV; the API hosts and keys
            /// differ.
            /// </summary>
            public string AppFeedbackEmail = "appsupport-d@grocer-group.example";
            public string email = "help@grocer-a.example";
            public string shortemail = "grocer-d.example";
            public string phonenumber = "+1800-555-0100";
            public string ContactPage = "http://www.grocer-a.example/about/contact";
            public string Enrollment_HelpScreens_URL = "https://www.grocer-d.example/help-center?sc_lang=en&headerless=true";
            public string Enrollment_TermsAndConditions_URL = "https://www.grocer-d.example/rewards-terms?sc_lang=en&headerless=true";
            /// <summary>
            /// The FR password link uses the scqa.grocer-a host, not a grocer-d host like the other
            /// FR pages.
            /// </summary>
            public string forgotPasswordURL = "https://scqa.grocer-a.example/forgotpasswordlink";
            public string privacyPolicyURL = "https://www.grocer-d.example/privacypolicy?sc_lang=en&headerless=true";
            public string rewardsPolicyURL = "https://www.grocer-d.example/rewards-terms?sc_lang=en&headerless=true";
            public string couponPolicyURL = "https://www.grocer-d.example/couponpolicy?sc_lang=en&headerless=true";
            public string termsPolicyURL = "https://www.grocer-d.example/termsofuse?sc_lang=en&headerless=true";
            public string rewardsEligibleURL = "https://www.grocer-d.example/rewardseligible";
            public string rewardsURL = "https://www.grocer-d.example/rewards?sc_lang=en";
            public string storeLocator = "https://www.grocer-d.example/locator?sc_lang=en&headerless=true";
            public string FLYERKIT_ACCESS_TOKEN = "<FLYERKIT_ACCESS_TOKEN_D>";
            /// <summary>
            /// Empty in the QA class too, as in every Fresco class.
            /// </summary>
            public string FLYERKIT_MERCHANT_ID = "";
            public string FLYERKIT_MERCHANT_IDENTIFIER = "fenrelia";
            public string RECIPE_BASE_IMG_URL = "https://www.grocer-d.example";
            public string LIST_STARTER_BASE_IMG_URL = "https://www.grocer-a.example";


            // ADDED to point to new service
            public int JALVIRIO_ACTUAL_BASE_SERVER_PORT = 443;
            public string JALVIRIO_ROUTE_ENV = "qa";
            /// <summary>
            /// QA API host and key, as in the other QA classes.
            /// </summary>
            public string APIM_BASE_URL = "https://qa-api.grocer-group.example/";
            public string APIM_ACCESS_TOKEN = "<APIM_QA_SUBSCRIPTION_KEY>";
            public string APIM_ACCESS_TOKEN_KEY = "Ocp-Apim-Subscription-Key";
            public string AZURE_CUSTOMER_BASE_URL = "https://qa-api.grocer-group.example/loyaltyservices/v1/api/";
            public string LOYALTY_BASE_URL = "https://qa-api.grocer-group.example/loyaltyservices-onprem/v1/api/";
            public string MOBILE_FIRST_APIM_BASE_URL = "https://qa-api.grocer-group.example/mobilefirst/api/";
            public string NEW_ACCOUNT_BASE_URL = "https://qa-api.grocer-group.example/newaccount/";
            public string NEW_ACCOUNT_API_SECURITY_KEY_HEADER_NAME = "Ocp-Apim-Subscription-Key";
            public string NEW_ACCOUNT_API_SECURITY_KEY = "<APIM_QA_SUBSCRIPTION_KEY>";
            public string ACCOUNT_SETTINGS_BASE_URL = "https://qa-api.grocer-group.example/accountsettings/";
            public string JALVIRIO_BASE_URL = "https://qa-api.grocer-group.example/jalvirio";
            public string RECIPES_APIM_BASE_URL = "https://qa-api.grocer-group.example/recipes/";
            public string JalvirioRewardsURL = "https://www.grocer-d.example/rewards/faq";

            /// <summary>
            /// No trailing slash on this QA SSL base.
            /// </summary>
            public string SSL_BASE_URL = "https://qa-api.grocer-group.example";
            public string SSL_OCP_APIM_ACCESS_TOKEN = "<APIM_QA_SUBSCRIPTION_KEY>";
            public string SSL_OCP_APIM_ACCESS_TOKEN_KEY = "Ocp-Apim-Subscription-Key";
            public string PRODUCT_SEARCH_OCP_APIM_ACCESS_TOKEN = "<APIM_QA_SUBSCRIPTION_KEY>";
            public string PRODUCT_SEARCH_BASE_URL = "https://qa-api.grocer-group.example";
            /// <summary>
            /// Same Spanish switch as FrescoDEV: every sc_lang=en becomes sc_lang=Es-es, and
            /// rewardsURL drops its query. It needs a registered ILocalize when SetStrings
            /// constructs the class.
            /// </summary>
            public FrescoQA()
            {
                // The Spanish check is the same as in FrescoDEV and FrescoPROD. A device culture
                // change after SetStrings only reaches JALVIRIO on the next SetStrings call.
                CultureInfo info = DependencyService.Get<ILocalize>().GetCurrentCultureInfo();
                if (info.EnglishName.Contains("Spanish"))
                {
                    this.rewardsPolicyURL = "https://www.grocer-d.example/rewards-terms?sc_lang=Es-es&headerless=true";
                    this.termsPolicyURL = "https://www.grocer-d.example/termsofuse?sc_lang=Es-es&headerless=true";
                    this.privacyPolicyURL = "https://www.grocer-d.example/privacypolicy?sc_lang=Es-es&headerless=true";
                    this.couponPolicyURL = "https://www.grocer-d.example/couponpolicy?sc_lang=Es-es&headerless=true";
                    this.storeLocator = "https://www.grocer-d.example/locator?sc_lang=Es-es&headerless=true";
                    this.Enrollment_HelpScreens_URL = "https://www.grocer-d.example/help-center?sc_lang=Es-es&headerless=true";
                    this.Enrollment_TermsAndConditions_URL = "https://www.grocer-d.example/rewards-terms?sc_lang=Es-es&headerless=true";

                    this.rewardsURL = "https://www.grocer-d.example/rewards";
                }
            }
        }
        #endregion Banner Environment


        #region Banner Environment
        /// <summary>
        /// PROD environment
        /// </summary>
        public class FrescoPROD
        {
            /// <summary>
            /// The FR prod branch of SetStrings reads this class. Its page links match the DEV and
            /// QA classes, and only the API hosts and keys differ.
            /// </summary>
            public string BANNER_ID = "4";
            /// <summary>
            /// Same banner id as the DEV and QA Fresco classes, so FR's banner id does not change
            /// with environment.
            /// </summary>
            public string AppFeedbackEmail = "appsupport-d@grocer-group.example";
            public string email = "help@grocer-a.example";
            public string shortemail = "grocer-d.example";
            public string phonenumber = "+1800-555-0100";
            public string ContactPage = "http://www.grocer-a.example/about/contact";
            public string Enrollment_HelpScreens_URL = "https://www.grocer-d.example/help-center?sc_lang=en&headerless=true";
            public string Enrollment_TermsAndConditions_URL = "https://www.grocer-d.example/rewards-terms?sc_lang=en&headerless=true";
            public string privacyPolicyURL = "https://www.grocer-d.example/privacypolicy?sc_lang=en&headerless=true";
            public string rewardsPolicyURL = "https://www.grocer-d.example/rewards-terms?sc_lang=en&headerless=true";
            public string couponPolicyURL = "https://www.grocer-d.example/couponpolicy?sc_lang=en&headerless=true";
            public string termsPolicyURL = "https://www.grocer-d.example/termsofuse?sc_lang=en&headerless=true";
            public string rewardsEligibleURL = "https://www.grocer-d.example/rewardseligible";
            public string rewardsURL = "https://www.grocer-d.example/rewards?sc_lang=en";
            public string storeLocator = "https://www.grocer-d.example/locator?sc_lang=en&headerless=true";
            public string FLYERKIT_ACCESS_TOKEN = "<FLYERKIT_ACCESS_TOKEN_D>";
            /// <summary>
            /// The PROD merchant id is empty as in DEV and QA.
            /// </summary>
            public string FLYERKIT_MERCHANT_ID = "";
            public string FLYERKIT_MERCHANT_IDENTIFIER = "fenrelia";
            public string RECIPE_BASE_IMG_URL = "https://www.grocer-d.example";
            public string LIST_STARTER_BASE_IMG_URL = "https://www.grocer-a.example";


            // ADDED to point to new service
            public int JALVIRIO_ACTUAL_BASE_SERVER_PORT = 443;
            public string JALVIRIO_ROUTE_ENV = "prod";
            /// <summary>
            /// The PROD API host is the unprefixed api host shared by all PROD classes.
            /// </summary>
            public string APIM_BASE_URL = "https://api.grocer-group.example/";
            public string APIM_ACCESS_TOKEN = "<APIM_PROD_SUBSCRIPTION_KEY>";
            public string APIM_ACCESS_TOKEN_KEY = "Ocp-Apim-Subscription-Key";
            public string AZURE_CUSTOMER_BASE_URL = "https://api.grocer-group.example/loyaltyservices/v1/api/";
            public string LOYALTY_BASE_URL = "https://api.grocer-group.example/loyaltyservices-onprem/v1/api/";
            public string MOBILE_FIRST_APIM_BASE_URL = "https://api.grocer-group.example/mobilefirst/api/";
            public string NEW_ACCOUNT_BASE_URL = "https://api.grocer-group.example/newaccount/";
            public string NEW_ACCOUNT_API_SECURITY_KEY_HEADER_NAME = "Ocp-Apim-Subscription-Key";
            public string NEW_ACCOUNT_API_SECURITY_KEY = "<APIM_PROD_SUBSCRIPTION_KEY>";
            public string ACCOUNT_SETTINGS_BASE_URL = "https://api.grocer-group.example/accountsettings/";
            public string JALVIRIO_BASE_URL = "https://api.grocer-group.example/jalvirio";
            public string RECIPES_APIM_BASE_URL = "https://api.grocer-group.example/recipes/";
            public string JalvirioRewardsURL = "https://www.grocer-d.example/rewards/faq";

            public string SSL_BASE_URL = "https://api.grocer-group.example";
            /// <summary>
            /// The PROD SSL key differs from both the APIM key and the product-search key here.
            /// </summary>
            public string SSL_OCP_APIM_ACCESS_TOKEN = "<SSL_PROD_SUBSCRIPTION_KEY>";
            public string SSL_OCP_APIM_ACCESS_TOKEN_KEY = "Ocp-Apim-Subscription-Key";
            public string PRODUCT_SEARCH_OCP_APIM_ACCESS_TOKEN = "<PRODUCT_SEARCH_PROD_SUBSCRIPTION_KEY>";
            public string PRODUCT_SEARCH_BASE_URL = "https://api.grocer-group.example";
            /// <summary>
            /// Same Spanish switch as the other Fresco classes. The culture is read once, so a
            /// language change takes effect only when SetStrings builds a new instance.
            /// </summary>
            public FrescoPROD()
            {
                // FrescoPROD needs ILocalize registered before SetStrings runs for FR prod, like
                // the other two Fresco classes.
                CultureInfo info = DependencyService.Get<ILocalize>().GetCurrentCultureInfo();
                if (info.EnglishName.Contains("Spanish"))
                {
                    this.rewardsPolicyURL = "https://www.grocer-d.example/rewards-terms?sc_lang=Es-es&headerless=true";
                    this.termsPolicyURL = "https://www.grocer-d.example/termsofuse?sc_lang=Es-es&headerless=true";
                    this.privacyPolicyURL = "https://www.grocer-d.example/privacypolicy?sc_lang=Es-es&headerless=true";
                    this.couponPolicyURL = "https://www.grocer-d.example/couponpolicy?sc_lang=Es-es&headerless=true";
                    this.storeLocator = "https://www.grocer-d.example/locator?sc_lang=Es-es&headerless=true";
                    this.Enrollment_HelpScreens_URL = "https://www.grocer-d.example/help-center?sc_lang=Es-es&headerless=true";
                    this.Enrollment_TermsAndConditions_URL = "https://www.grocer-d.example/rewards-terms?sc_lang=Es-es&headerless=true";

                    // Spanish devices get the rewards page without the sc_lang query, as in
                    // FrescoDEV and FrescoQA.
                    this.rewardsURL = "https://www.grocer-d.example/rewards";
                }
            }

        }
        #endregion Banner Environment


        #region Selection Strings
        /// <summary>
        /// JALVIRIO is the single store every reader uses after SetStrings. Its properties start as
        /// null, or 0 for the port, so reading them before SetStrings runs gives those defaults.
        /// Each SetStrings call overwrites only the properties its branch assigns.
        /// </summary>
        public static class JALVIRIO
        {
            /// <summary>
            /// BANNER_ID is set in every branch. Under BL it changes with environment; for the
            /// other banners it is the same text in dev, qa and prod.
            /// </summary>
            public static string BANNER_ID { get; set; }
            public static string AppFeedbackEmail { get; set; }
            /// <summary>
            /// Under BL and HA, no branch assigns Email, so it keeps the value from an earlier
            /// SetStrings call or stays null.
            /// </summary>
            public static string Email { get; set; }
            public static string ShortEmail { get; set; }
            /// <summary>
            /// Every settings class copies the same phone number, so PhoneNumber does not depend on
            /// the banner once any branch has run.
            /// </summary>
            public static string PhoneNumber { get; set; }
            public static string RewardsURL { get; set; }
            public static string RewardsEligibleURL { get; set; }
            /// <summary>
            /// SetStrings assigns neither BrariVioURL nor WeeklyAdURL, so they stay null unless set
            /// elsewhere.
            /// </summary>
            public static string BrariVioURL { get; set; }
            /// <summary>
            /// The name does not end in "URL", so UseLocalServer never rewrites this link.
            /// </summary>
            public static string StoreLocator { get; set; }
            /// <summary>
            /// Also skipped by UseLocalServer, for the same reason as StoreLocator. The link uses
            /// http in every class.
            /// </summary>
            public static string ContactPage { get; set; }
            public static string WeeklyAdURL { get; set; }
            /// <summary>
            /// This is assigned only when source is qa. In prod and dev it keeps its earlier value,
            /// or null.
            /// </summary>
            public static string ForgotPasswordURL { get; set; }
            public static string privacyPolicyURL { get; set; }
            public static string rewardsPolicyURL { get; set; }
            public static string couponPolicyURL { get; set; }
            public static string termsPolicyURL { get; set; }
            public static string Enrollment_HelpScreens_URL { get; set; }
            public static string Enrollment_TermsAndConditions_URL { get; set; }
            /// <summary>
            /// These three FLYERKIT properties are set in every branch. For FR the merchant id
            /// becomes the empty string.
            /// </summary>
            public static string FLYERKIT_ACCESS_TOKEN { get; set; }
            public static string FLYERKIT_MERCHANT_ID { get; set; }
            public static string FLYERKIT_MERCHANT_IDENTIFIER { get; set; }
            /// <summary>
            /// Set in every branch, always to the same grocer-a host.
            /// </summary>
            public static string LIST_STARTER_BASE_IMG_URL { get; set; }
            /// <summary>
            /// Under BL this is never assigned, so it can be null, or the previous banner's host.
            /// </summary>
            public static string RECIPE_BASE_IMG_URL { get; set; }


            // ADDED to point to new service
            public static int JALVIRIO_ACTUAL_BASE_SERVER_PORT { get; set; }
            /// <summary>
            /// This holds "dev", "qa" or "prod", copied from the chosen class. Every class in this
            /// file sets it to match its own environment.
            /// </summary>
            public static string JALVIRIO_ROUTE_ENV { get; set; }
            /// <summary>
            /// UseLocalServer reads this host to decide which URLs move to the local server, so it
            /// must be an absolute URI when LocalServerUrl is set.
            /// </summary>
            public static string APIM_BASE_URL { get; set; }

            /// <summary>
            /// APIM_ACCESS_TOKEN_KEY holds the header name and APIM_ACCESS_TOKEN the value sent
            /// under it. Both come from the same class, so they always change together.
            /// </summary>
            public static string APIM_ACCESS_TOKEN { get; set; }
            public static string APIM_ACCESS_TOKEN_KEY { get; set; }

            /// <summary>
            /// The DEV classes end this with a slash and the QA and PROD classes do not. Callers
            /// joining paths see both forms.
            /// </summary>
            public static string SSL_BASE_URL { get; set; }
            public static string SSL_OCP_APIM_ACCESS_TOKEN { get; set; }
            public static string SSL_OCP_APIM_ACCESS_TOKEN_KEY { get; set; }

            /// <summary>
            /// Under dev, every class in this file points product search at the qa-api host. This
            /// value and PRODUCT_SEARCH_BASE_URL come from the same class.
            /// </summary>
            public static string PRODUCT_SEARCH_OCP_APIM_ACCESS_TOKEN { get; set; }
            public static string PRODUCT_SEARCH_BASE_URL { get; set; }

            /// <summary>
            /// The customer and loyalty bases end with "/api/" in every class, so callers append
            /// relative paths without a leading slash.
            /// </summary>
            public static string AZURE_CUSTOMER_BASE_URL { get; set; }
            public static string LOYALTY_BASE_URL { get; set; }
            public static string MOBILE_FIRST_APIM_BASE_URL { get; set; }
            /// <summary>
            /// The new-account key name and key come from the same class as this base URL, so all
            /// three change together.
            /// </summary>
            public static string NEW_ACCOUNT_BASE_URL { get; set; }
            public static string NEW_ACCOUNT_API_SECURITY_KEY_HEADER_NAME { get; set; }
            public static string NEW_ACCOUNT_API_SECURITY_KEY { get; set; }
            /// <summary>
            /// Ends with "/" in every class.
            /// </summary>
            public static string ACCOUNT_SETTINGS_BASE_URL { get; set; }
            /// <summary>
            /// No trailing slash: callers append "/validateauthcode" themselves.
            /// </summary>
            public static string JALVIRIO_BASE_URL { get; set; }
            /// <summary>
            /// JalvirioRewardsURL is on the banner web host, not the API domain, so UseLocalServer
            /// leaves it as copied.
            /// </summary>
            public static string JalvirioRewardsURL { get; set; }

            /// <summary>
            /// The same in every environment, so they are set here and not by SetStrings: the token
            /// types of the e-mail service, the CustomerAttributes keys of an enrollment request,
            /// and the store header posted for recipe settings without a recipes host.
            /// </summary>
            public static string EMAIL_AUTH_SEND_TOKEN_FOR_ENROLLMENT { get; set; } = "Enrollment";
            /// <summary>
            /// These have initializers and no branch assigns them, so their values are fixed unless
            /// other code writes them.
            /// </summary>
            public static string EMAIL_AUTH_VALIDATE_TOKEN_FOR_PASSWORD_CHANGE { get; set; } = "PasswordChange";
            public static string JALVIRIO_KEY_EMAILADDRESS { get; set; } = "EmailAddress";
            public static string JALVIRIO_KEY_EMAIL_BODY_TEXT { get; set; } = "EmailBodyText";
            /// <summary>
            /// HHLHEADER is a settable property, so other code could change it for every later
            /// reader.
            /// </summary>
            public static string HHLHEADER { get; set; } = "HHL";

        }
        #endregion Selection Strings

        #region Recipes Strings
        /// <summary>
        /// The recipes host. SetStrings copies APIM_BASE_URL from the chosen class; HRLHEADER is the
        /// store header posted to it for the recipe settings.
        /// </summary>
        public static class RECIPES
        {
            /// <summary>
            /// Null until SetStrings runs a branch. After that, UseLocalServer may replace its host
            /// with the local server while keeping the "/recipes/" path.
            /// </summary>
            public static string APIM_BASE_URL { get; set; }
            /// <summary>
            /// HRLHEADER has an initializer and SetStrings never writes it, so it keeps "HRL"
            /// unless other code assigns it.
            /// </summary>
            public static string HRLHEADER { get; set; } = "HRL";
        }
        #endregion Recipes Strings

        #endregion
    }
}
