// Stands in for Mono.Android's Android.App (Activity and its lifecycle, Application.Context, ActivityAttribute,
// Result, PendingIntent) plus ActivityHost, which plays the part of the Android system that drives activities.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Xamarin.Forms.Platform.Android;

namespace Android.App
{
    public enum Result { Canceled = 0, Ok = -1, FirstUser = 1 }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public bool NoHistory { get; set; }
        public bool Exported { get; set; }
        public string Name { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
        public LaunchMode LaunchMode { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions) { Actions = actions; }
        public string[] Actions { get; }
        public string[] Categories { get; set; }
        public string DataScheme { get; set; }
        public string DataHost { get; set; }
    }

    /// <summary>The application object; Context is the app-wide context.</summary>
    public class Application : ContextWrapper
    {
        static readonly Application context = new Application();

        public Application() { }

        public static Context Context => context;
    }

    public sealed class PendingIntent : Java.Lang.Object
    {
        PendingIntent(Intent intent) { Intent = intent; }
        public Intent Intent { get; }
        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent(intent);
    }

    [Flags]
    public enum PendingIntentFlags { UpdateCurrent = 134217728, Immutable = 67108864, OneShot = 1073741824 }

    public enum ActivityState { Initialized, Created, Started, Resumed, Paused, Stopped, Destroyed }

    /// <summary>A screen of the app. ActivityHost calls the lifecycle methods in Android's order.</summary>
    public class Activity : Android.Views.ContextThemeWrapper
    {
        public Activity() { Window = new Android.Views.Window(this); }

        public Intent Intent { get; set; }
        public Android.Views.Window Window { get; }
        public bool IsFinishing { get; private set; }
        public bool IsDestroyed => State == ActivityState.Destroyed;
        /// <summary>Where the activity is in its lifecycle (set by the base lifecycle methods).</summary>
        public ActivityState State { get; private set; }
        public Activity Parent => null;

        protected virtual void OnCreate(Bundle savedInstanceState) => State = ActivityState.Created;
        protected virtual void OnStart() => State = ActivityState.Started;
        protected virtual void OnRestart() { }
        protected virtual void OnResume() => State = ActivityState.Resumed;
        protected virtual void OnPostResume() { }
        protected virtual void OnPause() => State = ActivityState.Paused;
        protected virtual void OnStop() => State = ActivityState.Stopped;
        protected virtual void OnDestroy() => State = ActivityState.Destroyed;
        protected virtual void OnNewIntent(Intent intent) { }
        protected virtual void OnActivityResult(int requestCode, [Android.Runtime.GeneratedEnum] Result resultCode, Intent data) { }
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [Android.Runtime.GeneratedEnum] Permission[] grantResults) { }
        public virtual void OnConfigurationChanged(Android.Content.Res.Configuration newConfig) { }

        /// <summary>Android's default: the activity finishes.</summary>
        public virtual void OnBackPressed() => Finish();

        public virtual void Finish()
        {
            if (IsFinishing) return;
            IsFinishing = true;
            ActivityHost.Finished(this);
        }

        public virtual void StartActivityForResult(Intent intent, int requestCode) => ActivityHost.StartActivity(this, intent, requestCode);

        public void RequestPermissions(string[] permissions, int requestCode) => ActivityHost.RequestPermissions(this, permissions, requestCode);

        public void RunOnUiThread(Action action)
        {
            if (MainLooper.IsMainThread) action();
            else MainLooper.Post(action);
        }

        public void SetContentView(int layoutResID) { }
        public void SetContentView(Android.Views.View view) { }

        internal void DoCreate(Bundle b) => OnCreate(b);
        internal void DoStart() => OnStart();
        internal void DoRestart() => OnRestart();
        internal void DoResume() { OnResume(); OnPostResume(); ActivityHost.Resumed(this); }
        internal void DoPause() => OnPause();
        internal void DoStop() => OnStop();
        internal void DoDestroy() => OnDestroy();
        internal void DoNewIntent(Intent i) => OnNewIntent(i);
        internal void DoActivityResult(int code, Result result, Intent data) => OnActivityResult(code, result, data);
    }

    /// <summary>
    /// The Android system's side of activities: a host starts the launcher activity with Start, sends it to the
    /// background with Sleep and back with Wake, presses back with BackPressed and delivers links with NewIntent.
    /// Each call runs on the caller's thread, which becomes the main thread (MainLooper) on the first Start.
    /// </summary>
    public static class ActivityHost
    {
        static readonly List<Activity> stack = new List<Activity>();

        /// <summary>The activity on top (the one the user sees), or null.</summary>
        public static Activity Current { get { lock (stack) return stack.LastOrDefault(); } }

        /// <summary>Raised for an intent that no activity of the app handles (the system would open another app).</summary>
        public static event EventHandler<Intent> ExternalIntent;

        /// <summary>Raised when an activity has finished and been destroyed.</summary>
        public static event EventHandler<Activity> ActivityDestroyed;

        /// <summary>Raised when an activity has resumed (what Application.ActivityLifecycleCallbacks learn on Android).</summary>
        public static event EventHandler<Activity> ActivityResumed;

        /// <summary>Creates the activity and runs OnCreate, OnStart and OnResume; the one below is paused and stopped.</summary>
        public static Activity Start(Type activityType, Intent intent = null, Bundle savedInstanceState = null)
        {
            if (!typeof(Activity).IsAssignableFrom(activityType))
                throw new ArgumentException(activityType + " is not an Activity", nameof(activityType));
            MainLooper.Prepare();
            AndroidDevice.LauncherType ??= activityType;
            intent ??= new Intent(Intent.ActionMain);
            intent.ComponentType ??= activityType;

            var below = Current;
            if (below != null && below.State == ActivityState.Resumed) below.DoPause();

            var activity = (Activity)Activator.CreateInstance(activityType);
            activity.Intent = intent;
            lock (stack) stack.Add(activity);
            activity.DoCreate(savedInstanceState);
            activity.DoStart();
            activity.DoResume();
            if (below != null && below.State == ActivityState.Paused) below.DoStop();
            return activity;
        }

        /// <summary>The app goes to the background: OnPause then OnStop.</summary>
        public static void Sleep(Activity activity = null)
        {
            activity ??= Current;
            if (activity == null) return;
            if (activity.State == ActivityState.Resumed) activity.DoPause();
            if (activity.State == ActivityState.Paused) activity.DoStop();
        }

        /// <summary>The app comes back: OnRestart, OnStart, OnResume.</summary>
        public static void Wake(Activity activity = null)
        {
            activity ??= Current;
            if (activity == null) return;
            if (activity.State == ActivityState.Stopped)
            {
                activity.DoRestart();
                activity.DoStart();
            }
            if (activity.State == ActivityState.Started || activity.State == ActivityState.Paused) activity.DoResume();
        }

        /// <summary>Delivers an intent to the running activity (a link or shortcut): OnPause, OnNewIntent, OnResume.</summary>
        public static void NewIntent(Intent intent, Activity activity = null)
        {
            activity ??= Current ?? throw new InvalidOperationException("No activity is running.");
            bool resumed = activity.State == ActivityState.Resumed;
            if (resumed) activity.DoPause();
            activity.DoNewIntent(intent);
            Wake(activity);
        }

        /// <summary>The back button.</summary>
        public static void BackPressed(Activity activity = null) => (activity ?? Current)?.OnBackPressed();

        /// <summary>Finishes and destroys the activity (OnPause, OnStop, OnDestroy).</summary>
        public static void Destroy(Activity activity = null)
        {
            activity ??= Current;
            if (activity == null || activity.State == ActivityState.Destroyed) return;
            Sleep(activity);
            activity.DoDestroy();
            lock (stack) stack.Remove(activity);
            ActivityDestroyed?.Invoke(null, activity);
            var top = Current;
            if (top != null && !top.IsFinishing) Wake(top);
        }

        /// <summary>Sends a result to an activity, as when a screen it started returns.</summary>
        public static void DeliverResult(Activity activity, int requestCode, Result resultCode, Intent data = null) =>
            activity.DoActivityResult(requestCode, resultCode, data);

        internal static void Resumed(Activity activity) => ActivityResumed?.Invoke(null, activity);

        internal static void Finished(Activity activity) => MainLooper.Post(() => Destroy(activity));

        internal static void StartActivity(Context from, Intent intent, int requestCode)
        {
            if (intent.ComponentType != null && typeof(Activity).IsAssignableFrom(intent.ComponentType))
            {
                Start(intent.ComponentType, intent);
                return;
            }
            var handler = ExternalIntent;
            if (handler != null) handler(from, intent);
            else Console.Out.WriteLine("[launcher] " + string.Join(" ", new[] { intent.Action, intent.DataString }.Where(s => !string.IsNullOrEmpty(s))));
            // The other app's screen closes without a result.
            if (requestCode >= 0 && from is Activity activity)
                MainLooper.Post(() => activity.DoActivityResult(requestCode, Result.Canceled, null));
        }

        internal static void RequestPermissions(Activity activity, string[] permissions, int requestCode)
        {
            MainLooper.Post(() =>
            {
                var results = permissions.Select(p =>
                {
                    if (AndroidDevice.GrantPermissionRequests) AndroidDevice.GrantedPermissions.Add(p);
                    return AndroidDevice.GrantedPermissions.Contains(p) ? Permission.Granted : Permission.Denied;
                }).ToArray();
                activity.OnRequestPermissionsResult(requestCode, permissions, results);
            });
        }
    }
}
