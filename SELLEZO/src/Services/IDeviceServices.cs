/*
 * Reports whether the device is registered for notifications and opens settings for a given bundle
 * id.
 */
namespace SELLEZO.Services
{
    public interface IDeviceServices
    {
        bool registeredForNotifications();
        void OpenAppSettings(string appBundleId);
    }
}
