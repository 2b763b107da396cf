/*
 * Declares a single call that opens the app's settings screen.
 */
namespace SELLEZO.Helpers
{
    public interface IAppSettingsHelper
    {
        void OpenAppSettings();
    }
}
