/*
 * Holds per-platform minimum and latest app versions, store links and app names for a chain, plus
 * a success flag. The platform-neutral getters AppMinVersion, AppMAxVersion and StoreUrl return
 * only the Android values and never the iOS ones.
 */
namespace SELLEZO.Models.AppSettings
{
    public class AppVersionsResponse
    {
        public int ChainId { get; set; }
        public string AndroidMinimumVersion { get; set; }
        public string AndroidLatestVersion { get; set; }
        public string AndroidStoreUrl { get; set; }
        public string AndroidAppName { get; set; }
        public string IOSMinimumVersion { get; set; }
        public string IOSLatestVersion { get; set; }
        public string IOSStoreUrl { get; set; }
        public string IOSAppName { get; set; }
        public bool IsSuccess { get; set; }
        public string AppMinVersion { get { return AndroidMinimumVersion; } }
        public string AppMAxVersion { get { return AndroidLatestVersion; } }
        public string StoreUrl { get { return AndroidStoreUrl; } }

    }
}
