/*
 * Decides whether the installed app must or may be updated, and hands off or shows the matching
 * prompt. CheckForUpdate fetches minimum and maximum versions from the account settings service,
 * compares them with the running version, and returns an update condition with the store URL.
 * UpdateApp passes any condition other than NONE to the platform ICheckforAppUpdateService.
 * UpdateDialog builds a localized alert from the split texts around the banner name, and the
 * static _prompted flag, shared by all instances, stops a second alert while one is open. Each
 * method logs its failures instead of throwing them.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using static SELLEZO.Constants.Themes;
using SELLEZO.Localization;
using SELLEZO.Services;
using static SELLEZO.Services.OffersServices;
using Xamarin.Forms;

[assembly: Xamarin.Forms.Dependency(typeof(SELLEZO.Helpers.AppUpdate.AppUpdateService))]
namespace SELLEZO.Helpers.AppUpdate
{
    public class AppUpdateService: IAppUpdateService
    {
        /// <summary>
        /// Set just before an alert is awaited and cleared once it closes, so a call that arrives
        /// in between skips showing a second alert.
        /// </summary>
        static bool _prompted;

        /// <summary>
        /// Each text property looks up its key every time it is read; nothing is cached here.
        /// </summary>
        public string AppUpdateImmediateTextSplit1
        {
            get => TranslateExtension.ProvideValue("AppUpdateImmediateTextSplit1");
        }
        public string AppUpdateImmediateTextSplit2
        {
            get => TranslateExtension.ProvideValue("AppUpdateImmediateTextSplit2");
        }
        public string AppUpdateTextSplit1
        {
            get => TranslateExtension.ProvideValue("AppUpdateTextSplit1");
        }
        public string AppUpdateTextSplit2
        {
            get => TranslateExtension.ProvideValue("AppUpdateTextSplit2");
        }
        public string AppUpdateText
        {
            get => TranslateExtension.ProvideValue("AppUpdateText");
        }
        public string AppUpdateNotText
        {
            get => TranslateExtension.ProvideValue("AppUpdateNotText");
        }

        public void UpdateApp(AvailableUpdate condition, string storeUrl)
        {
            try
            {
                // NONE means no update is due, so the platform service is not called.
                if (condition == AvailableUpdate.NONE)
                    return;

                DependencyService.Get<ICheckforAppUpdateService>().
                        CheckforAppUpdate(condition);
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex);
            }
        }

        public async Task<(AvailableUpdate, string)> CheckForUpdate()
        {
            AvailableUpdate condition = AvailableUpdate.NONE;
            string url = null;

            try
            {
                var versionResponse = await new AccountSettingsServices().GetAppVersion();

                var currentVersion = VersionTracking.CurrentVersion;

                // Both bounds must be present; otherwise the condition stays NONE and the URL
                // stays null.
                if (versionResponse != null &&
                    !String.IsNullOrEmpty(versionResponse.AppMinVersion) &&
                    !String.IsNullOrEmpty(versionResponse.AppMAxVersion))
                {
                    // A version below the minimum forces an update, and one below only the maximum
                    // offers one. Example: running 2.1 with minimum 2.0 and maximum 2.3 gives
                    // FLEXIBLE, 1.9 gives IMMEDIATE, and 2.3 or later gives NONE.
                    if (CompareVersions(currentVersion, versionResponse.AppMinVersion) < 0)
                    {
                        condition = AvailableUpdate.IMMEDIATE;
                        url = versionResponse.StoreUrl;
                    }
                    else if (CompareVersions(currentVersion, versionResponse.AppMAxVersion) < 0)
                    {
                        condition = AvailableUpdate.FLEXIBLE;
                        url = versionResponse.StoreUrl;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex);
            }

            return (condition, url);
        }

        /// <summary>
        /// Compares numerically when both strings parse as Version, so 1.10.0 ranks above 1.9.0. If
        /// either fails to parse, it falls back to String.Compare, where 1.10.0 ranks below 1.9.0
        /// and a null left value ranks below any string.
        /// </summary>
        static int CompareVersions(string left, string right)
        {
            if (Version.TryParse(left, out var leftVersion) && Version.TryParse(right, out var rightVersion))
                return leftVersion.CompareTo(rightVersion);
            return String.Compare(left, right);
        }

        private async void UpdateDialog(AvailableUpdate condition, string storeUrl)
        {
            try
            {
                if (condition == AvailableUpdate.IMMEDIATE)
                {
                    if (!_prompted)
                    {
                        _prompted = true;

                        await Application.Current.MainPage.DisplayAlert(null,
                            $"{AppUpdateImmediateTextSplit1}{ElveMex.BannerName}{AppUpdateImmediateTextSplit2}", AppUpdateText);

                        _prompted = false;

                        // The single-button alert offers no way to decline, so the store opens
                        // once it is dismissed. A null or malformed storeUrl makes new Uri throw,
                        // and the catch logs it.
                        await Launcher.OpenAsync(new Uri(storeUrl));
                    }
                }
                else
                {
                    if (!_prompted)
                    {
                        _prompted = true;

                        var result = await Application.Current.MainPage.DisplayAlert(null,
                            $"{AppUpdateTextSplit1}{ElveMex.BannerName}{AppUpdateTextSplit2}", AppUpdateText, AppUpdateNotText);

                        _prompted = false;

                        // result is true only when the AppUpdateText button was chosen.
                        if (result)
                        {
                            await Launcher.OpenAsync(new Uri(storeUrl));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex);
            }
        }
    }
}
