using System;
using System.Threading.Tasks;
using System.Net.Sockets;
using Plugin.Connectivity;
using Plugin.Permissions.Abstractions;
using Plugin.Permissions;
using SELLEZO.Settings;
using Xamarin.Forms;
using Xamarin.Essentials;
using static SELLEZO.Constants.HTTPStrings;

namespace SELLEZO.Helpers
{
    /// <summary>
    /// Network, permission and toast helpers. Most failures are logged and reported as false.
    /// </summary>
    public static class ConnectivityHelper
    {
        /// <summary>
        /// True only for full internet access; local, constrained or no access, or an exception,
        /// gives false.
        /// </summary>
        public static bool DoIHaveInternet()
        {
            try
            {
                var current = Connectivity.NetworkAccess;

                if (current.Equals(NetworkAccess.Internet))
                {
                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, "", "", "", "DoIHaveInternet", false);
                return false;
            }
        }

        /// <summary>
        /// Returns false without probing when the device has no connection. The default probe is
        /// port 80 with a 5000 ms timeout.
        /// </summary>
        public static async Task<bool> IsServerReachableAndRunning(string serverAddress, int port = 80, int msTimeout = 5000)
        {
            try
            {
                var connectivity = CrossConnectivity.Current;

                if (!connectivity.IsConnected)
                {
                    return false;
                }

                return await connectivity.IsRemoteReachable(serverAddress, port, msTimeout);
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, "", "", "", "IsServerReachableAndRunning", false);
                return false;
            }
        }

        /// <summary>
        /// No try/catch here, so exceptions from the plugin reach the caller.
        /// </summary>
        public static async Task<bool> IsLocalIPOnInternalNetworkAvailable(string localMachineNameOrIPAddress, int msTimeout = 5000)
        {
            var connectivity = CrossConnectivity.Current;

            if (!connectivity.IsConnected)
            {
                return false;
            }

            // localMachineNameOrIPAddress can be any IP or a network address like 127.0.0.1
            return await connectivity.IsReachable(localMachineNameOrIPAddress, msTimeout);
        }

        /// <summary>
        /// Returns false without prompting when IslocationservicePage is off. The analytics event
        /// is sent only when a prompt grants the permission, not when it was already granted.
        /// </summary>
        public static async Task<bool> CheckAndRequestLocationPermission()
        {
            try
            {
                //if location setting off dont ask permission
                if (ApplicationSettings.IslocationservicePage)
                {

                    var status = await Permissions.CheckStatusAsync<Permissions.LocationWhenInUse>();

                    // Only iOS stops on Denied; on other platforms a denied permission is
                    // requested again.
                    if (status == Xamarin.Essentials.PermissionStatus.Denied && DeviceInfo.Platform == DevicePlatform.iOS)
                    {
                        // Prompt the user to turn on in settings
                        // On iOS once a permission has been denied it may not be requested again from the application
                        return false;
                    }

                    if (status != Xamarin.Essentials.PermissionStatus.Granted)
                    {


                        status = await Permissions.RequestAsync<Permissions.LocationWhenInUse>();
                        if (status != Xamarin.Essentials.PermissionStatus.Granted)
                        {
                            return false;
                        }
                        FirebaseEventHelper.SendAnalytics(FirebaseEvent.findstore_locationservices, "");
                    }
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, "", "", "", "CheckAndRequestLocationPermission", false);
                return false;
            }
        }

        /// <summary>
        /// Same flow as CheckAndRequestLocationPermission, for any Plugin.Permissions permission.
        /// </summary>
        public static async Task<bool> CheckPermissions(Permission permission)
        {
            if (ApplicationSettings.IslocationservicePage)
            {
                var status = await CrossPermissions.Current.CheckPermissionStatusAsync(permission);

                if (status == Plugin.Permissions.Abstractions.PermissionStatus.Denied && DeviceInfo.Platform == DevicePlatform.iOS)
                {
                    // Prompt the user to turn on in settings
                    // On iOS once a permission has been denied it may not be requested again from the application
                    return false;
                }

                if (status != Plugin.Permissions.Abstractions.PermissionStatus.Granted)
                {
                    var results = await CrossPermissions.Current.RequestPermissionsAsync(new[] { permission });

                    //Best practice to always check that the key exists
                    if (results.ContainsKey(permission) && results[permission] != Plugin.Permissions.Abstractions.PermissionStatus.Granted)
                    {
                        return false;
                    }
                    FirebaseEventHelper.SendAnalytics(FirebaseEvent.findstore_locationservices, "");
                }
                //add this delay or app will hide again due permission active
                await Task.Delay(500);
                return true;
            }
            else
            {
               return false;
            }
        }

        /// <summary>
        /// Shown through the Android head's IToastService, only while MainActivity is not finishing
        /// and Global.ToastChecking is set. It is posted to the main thread, so any thread can call it.
        /// </summary>
        public static void DisplayToast(string aMessage)
        {
            try
            {
                MainThread.BeginInvokeOnMainThread(() =>
                    DependencyService.Get<IToastService>().LongAlert(aMessage));


            }
            catch (Exception ex)
            {
                ErrorHelper.LoggingError(ex, "Error", "", "", "DisplayToast", false);
            }
        }
    }
}
