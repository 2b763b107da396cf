/*
 * Sets the status bar colour and its icon style on the current activity's window, on Android 6.0
 * (M) and later only. Both public methods run on the UI thread and use a window prepared by
 * GetCurrentWindow.
 */
using Android.OS;
using Android.Views;
using Plugin.CurrentActivity;
using SELLEZO.Services;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: Xamarin.Forms.Dependency(typeof(SELLEZO.Droid.Services.StatusBarStyleHandler))]
namespace SELLEZO.Droid.Services
{
    public class StatusBarStyleHandler : IStatusBarStyleHandler
    {
        public void SetStatusBarTextDark(Color statusBarColorHex)
        {
            // On versions before M the call does nothing: neither the colour nor the icon style
            // changes.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.M)
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    var window = GetCurrentWindow();
                    // SystemUiFlags.Visible is zero, so this assignment clears every visibility
                    // flag, including LightStatusBar. The status bar icons are drawn light.
                    window.DecorView.SystemUiVisibility = (StatusBarVisibility)SystemUiFlags.Visible;
                    window.SetStatusBarColor(statusBarColorHex.ToAndroid());
                });
            }
        }

        public void SetStatusBarTextLight(Color statusBarColorHex)
        {
            if (Build.VERSION.SdkInt >= BuildVersionCodes.M)
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    var window = GetCurrentWindow();
                    // Assigning only LightStatusBar makes the status bar icons dark. It also
                    // clears any other visibility flag that was set on the decor view.
                    window.DecorView.SystemUiVisibility = (StatusBarVisibility)SystemUiFlags.LightStatusBar;
                    window.SetStatusBarColor(statusBarColorHex.ToAndroid());
                });
            }
        }

        private Window GetCurrentWindow()
        {
            var window = CrossCurrentActivity.Current.Activity.Window;
            // SetStatusBarColor has an effect only when the translucent-status flag is cleared and
            // the window draws its own system bar backgrounds.
            window.ClearFlags(WindowManagerFlags.TranslucentStatus);
            window.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
            return window;
        }
    }
}
