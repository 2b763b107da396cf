/*
 * Static settings for flyer service requests. Locale and API version are fixed defaults. The
 * postal code, credentials and URLs are read through from other settings and constants. Store code
 * and loyalty card number come from the customer helper, which is queried again on every read.
 */
using Xamarin.Forms;
using SELLEZO.Helpers;
using SELLEZO.Services;
using SELLEZO.Constants;

namespace SELLEZO.Settings
{
    public class FlyerKitSettings
	{
        public static string Locale = "en-CA";
        public static string ApiVersion = "v4.0";
        public static string PostalCode => ApplicationSettings.WD_Zip;

        public static string StoreCode
        {
            get
            {
                string storeId = CustomerInfoHelper.Instance.GetCustomerStoreId(true);
                // Store ids shorter than four characters are left-padded with zeros, so "57"
                // becomes "0057". Ids of four or more characters are returned unchanged.
                if (storeId.Length < 4)
                {
                    var padddedString = new string('0', 4 - storeId.Length) + storeId;
                    return padddedString;
                }
                return storeId;
            }
        }

        public static string AccessToken => HTTPStrings.JALVIRIO.FLYERKIT_ACCESS_TOKEN;
        public static string MerchantIdentifier => HTTPStrings.JALVIRIO.FLYERKIT_MERCHANT_IDENTIFIER;
        public static string RootUrl => HTTPStrings.JALVIRIO.APIM_BASE_URL;
        public static string MerchantId => HTTPStrings.JALVIRIO.FLYERKIT_MERCHANT_ID;
        public static string LoyaltyCardId
        {
            get
            {
                return CustomerInfoHelper.Instance.GetCustomerLoyaltyCardNumber();
            }
        }
    }
}
