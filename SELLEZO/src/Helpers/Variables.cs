/*
 * Holds one map API key per platform as string constants: Google Maps for Android and iOS, Bing
 * Maps for UWP. Being const, their values are compiled into callers.
 */
namespace SELLEZO.Helpers
{
    public static class Variables
    {
        public const string GOOGLE_MAPS_ANDROID_API_KEY = "your_google_maps_android_sdk_api_key";
        public const string GOOGLE_MAPS_IOS_API_KEY = "your_google_maps_ios_sdk_api_key";
        public const string BING_MAPS_UWP_API_KEY = "your_bing_maps_apikey";
    }
}
