/*
 * Mutable static host and port for a web proxy: loopback, 8888.
 */
namespace SELLEZO.Constants
{
    public static class WebProxyConstants
    {
        public static string WebProxyUrl = "127.0.0.1";


        public static int WebProxyPort = 8888;
    }
}
