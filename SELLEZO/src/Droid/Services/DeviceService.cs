/*
 * Answers whether the user allows notifications for this app and opens the system settings page
 * for a given package. Both methods log errors instead of throwing.
 */
using System;
using Android.App;
using Firebase;
using SELLEZO.Helpers;
using SELLEZO.Services;
using AndroidX.Core.App;
using Android.Content;

[assembly: Xamarin.Forms.Dependency(typeof(SELLEZO.Droid.Services.DeviceService))]
namespace SELLEZO.Droid.Services
{
    public class DeviceService : IDeviceServices
    {
        public bool registeredForNotifications()
        {
            try
            {
                NotificationManagerCompat notificationManager = NotificationManagerCompat.From(Application.Context);
                bool isNotificationEnabled = notificationManager.AreNotificationsEnabled();
                return isNotificationEnabled;
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex);
                // If the check throws, notifications are reported as enabled.
                return true;
            }
        }

        public void OpenAppSettings(string appBundleId)
        {
            try
            {
                Intent i = new Intent("android.settings.APPLICATION_DETAILS_SETTINGS");
                // The activity is started from the application context rather than an activity,
                // and Android requires the NewTask flag in that case.
                i.AddFlags(ActivityFlags.NewTask);
                // Builds a URI of the form package:<appBundleId>, which tells the settings screen
                // which app's details to show.
                Android.Net.Uri uri = Android.Net.Uri.FromParts("package", appBundleId, null);
                i.SetData(uri);

                Application.Context.StartActivity(i);
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex);
            }
        }
    }
}
