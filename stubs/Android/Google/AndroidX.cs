// Stands in for the AndroidX (AppCompat, CardView, Core, RecyclerView) and Google Material bindings the head calls.
// ActivityCompat.RequestPermissions goes through the stand-in permission prompt (AndroidDevice.GrantPermissionRequests).
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Xamarin.Forms.Platform.Android;

namespace AndroidX.AppCompat.App
{
    /// <summary>An alert dialog: Show prints "[alert] message"; PerformClick presses one of its buttons.</summary>
    public class AlertDialog : Java.Lang.Object
    {
        readonly System.Collections.Generic.Dictionary<int, (string Text, EventHandler<DialogClickEventArgs> Handler)> buttons
            = new System.Collections.Generic.Dictionary<int, (string, EventHandler<DialogClickEventArgs>)>();

        internal AlertDialog(Context context) { Context = context; }

        public Context Context { get; }
        public string Message { get; private set; }
        public bool Cancelable { get; private set; } = true;
        public bool IsShowing { get; private set; }

        public void SetMessage(string message) => Message = message;
        public void SetCancelable(bool flag) => Cancelable = flag;
        public void SetButton(int whichButton, string text, EventHandler<DialogClickEventArgs> handler) => buttons[whichButton] = (text, handler);

        public void Show()
        {
            IsShowing = true;
            Console.Out.WriteLine("[alert] " + Message);
        }

        public void Dismiss() => IsShowing = false;

        /// <summary>The user presses the button with this text; returns false if the dialog has none.</summary>
        public bool PerformClick(string text)
        {
            foreach (var kv in buttons)
                if (kv.Value.Text == text)
                {
                    IsShowing = false;
                    kv.Value.Handler?.Invoke(this, new DialogClickEventArgs(kv.Key));
                    return true;
                }
            return false;
        }

        public class Builder : Java.Lang.Object
        {
            readonly Context context;
            public Builder(Context context) { this.context = context; }
            public AlertDialog Create() => new AlertDialog(context);
        }
    }
}

namespace AndroidX.AppCompat.Widget
{
    public class AppCompatRadioButton : Android.Widget.RadioButton
    {
        public AppCompatRadioButton(Context context) : base(context) { }
    }
}

namespace AndroidX.CardView.Widget
{
    public class CardView : Android.Widget.FrameLayout
    {
        public CardView(Context context) : base(context) { }
        public float CardElevation { get; set; }
        public float Radius { get; set; }
    }
}

namespace AndroidX.Core.App
{
    public static class ActivityCompat
    {
        public static void RequestPermissions(Activity activity, string[] permissions, int requestCode) =>
            activity.RequestPermissions(permissions, requestCode);
    }

    public sealed class NotificationManagerCompat : Java.Lang.Object
    {
        NotificationManagerCompat() { }
        public static NotificationManagerCompat From(Context context) => new NotificationManagerCompat();
        /// <summary>Whether the user has left the app's notifications on in Android's settings (AndroidDevice.NotificationsEnabled).</summary>
        public bool AreNotificationsEnabled() => AndroidDevice.NotificationsEnabled;
    }

    public static class NotificationCompat
    {
        public class Builder : Java.Lang.Object
        {
            /// <summary>
            /// Both arguments are dropped in this stub and the builder holds no content, unlike
            /// AndroidX's, which keeps them for building a notification.
            /// </summary>
            public Builder(Context context, string channelId) { }
        }
    }
}

namespace AndroidX.Core.Content
{
    public static class ContextCompat
    {
        /// <summary>
        /// The context is ignored and the answer comes from AndroidDevice.GrantedPermissions,
        /// unlike AndroidX, which asks the package manager for the app's grant.
        /// </summary>
        public static Permission CheckSelfPermission(Context context, string permission) =>
            AndroidDevice.GrantedPermissions.Contains(permission) ? Permission.Granted : Permission.Denied;

        public static Drawable GetDrawable(Context context, int id) => context.Resources.GetDrawable(id, null);
    }
}

namespace AndroidX.Core.Graphics.Drawable
{
    public static class DrawableCompat
    {
        public static global::Android.Graphics.Drawables.Drawable Wrap(global::Android.Graphics.Drawables.Drawable drawable) => drawable;
        public static void SetTintList(global::Android.Graphics.Drawables.Drawable drawable, ColorStateList tint) => drawable.TintList = tint;
    }
}

namespace AndroidX.Core.View
{
    public static class ViewCompat
    {
        public static void SetElevation(Android.Views.View view, float elevation) => view.Elevation = elevation;
    }
}

namespace AndroidX.Core.Widget
{
    public static class TextViewCompat
    {
        /// <summary>
        /// Passes the whole lineHeight as extra spacing, so lines grow by that much, unlike
        /// AndroidX, which adds only the gap between the font's own line height and the requested
        /// one.
        /// </summary>
        public static void SetLineHeight(Android.Widget.TextView textView, int lineHeight) => textView.SetLineSpacing(lineHeight, 1);
    }
}

namespace AndroidX.RecyclerView.Widget
{
    public class RecyclerView : Android.Views.ViewGroup
    {
        public RecyclerView(Context context) : base(context) { }
        protected override void OnLayout(bool changed, int l, int t, int r, int b) { }
    }
}

namespace Google.Android.Material.BottomNavigation
{
    public static class LabelVisibilityMode
    {
        public const int LabelVisibilityAuto = -1;
        public const int LabelVisibilitySelected = 0;
        public const int LabelVisibilityLabeled = 1;
        public const int LabelVisibilityUnlabeled = 2;
    }

    public class BottomNavigationView : global::Android.Widget.FrameLayout
    {
        public BottomNavigationView(Context context) : base(context) { }
        public ColorStateList ItemIconTintList { get; set; }
        public int LabelVisibilityMode { get; set; } = Google.Android.Material.BottomNavigation.LabelVisibilityMode.LabelVisibilityAuto;
    }
}

namespace Plugin.CurrentActivity
{
    public interface ICurrentActivity
    {
        /// <summary>The activity on top, else the one given to Init.</summary>
        Activity Activity { get; set; }
        void Init(Activity activity, Android.OS.Bundle bundle);
        void Init(Android.App.Application application);
    }

    public static class CrossCurrentActivity
    {
        public static ICurrentActivity Current { get; } = new CurrentActivityImplementation();

        sealed class CurrentActivityImplementation : ICurrentActivity
        {
            WeakReference<Activity> chosen;

            public Activity Activity
            {
                get
                {
                    var top = ActivityHost.Current;
                    if (top != null) return top;
                    return chosen != null && chosen.TryGetTarget(out var a) ? a : null;
                }
                set => chosen = value == null ? null : new WeakReference<Activity>(value);
            }

            public void Init(Activity activity, Android.OS.Bundle bundle) => Activity = activity;
            /// <summary>
            /// Registers no activity lifecycle callbacks in this stub, unlike the plugin, which
            /// tracks the top activity from then on; the getter reads ActivityHost.Current instead.
            /// </summary>
            public void Init(Android.App.Application application) { }
        }
    }
}
