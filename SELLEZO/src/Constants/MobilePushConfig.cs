/*
 * Holds push-messaging settings as static readonly strings. They are set once at type
 * initialization and cannot be reassigned afterwards. Unlike const values, callers read them at
 * run time.
 */
namespace SELLEZO.Constants
{
    public static class MobilePushConfig
    {

        public static readonly string APPLICATION_ID = "YOUR_APPLICATION_ID";

        public static readonly string ACCESS_TOKEN = "YOUR_ACCESS_TOKEN";

        public static readonly string SERVER_URL = "https://YOUR_TENANT.device.marketingcloudapis.com/"; // includes ending slash "/" by default

        public static readonly string MID = "YOUR_MID";

        public static readonly string FIREBASE_SENDER_ID = "YOUR_FIREBASE_SENDER_ID";

    }
}
