// Stands in for Google Play services (advertising id, availability), Firebase (app, analytics, remote config),
// Play Core (in-app update, review, tasks) and Square.Picasso as the head calls them. Plain device/service
// behaviour: the advertising id is made once and kept in the data folder, analytics events go to the log,
// remote config answers its XML defaults (no server), Play reports an update only when StoreVersionCode is newer, Picasso downloads with HttpClient.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Xamarin.Forms.Platform.Android;

namespace Android.Gms.Ads.Identifier
{
    public static class AdvertisingIdClient
    {
        static readonly object gate = new object();

        /// <summary>The phone's advertising id: made on first use and kept in the data folder. Blocking, as on Android.</summary>
        public static Info GetAdvertisingIdInfo(Context context)
        {
            lock (gate)
            {
                var file = System.IO.Path.Combine(AndroidDevice.DataDirectory, "advertising_id");
                if (!File.Exists(file))
                {
                    Directory.CreateDirectory(AndroidDevice.DataDirectory);
                    File.WriteAllText(file, Guid.NewGuid().ToString());
                }
                // The limit-ad-tracking flag is always false here, and there is no main-thread
                // check, unlike Play services, where calling this on the main thread throws
                // IllegalStateException.
                return new Info(File.ReadAllText(file).Trim(), false);
            }
        }

        public sealed class Info : Java.Lang.Object
        {
            public Info(string id, bool limitAdTracking) { Id = id; IsLimitAdTrackingEnabled = limitAdTracking; }
            public string Id { get; }
            public bool IsLimitAdTrackingEnabled { get; }
        }
    }
}

namespace Android.Gms.Common
{
    public static class ConnectionResult
    {
        public const int Success = 0;
        public const int ServiceMissing = 1;
        public const int ServiceVersionUpdateRequired = 2;
        public const int ServiceDisabled = 3;
    }

    /// <summary>Play services are installed and current on the stand-in phone.</summary>
    public sealed class GoogleApiAvailability : Java.Lang.Object
    {
        public static GoogleApiAvailability Instance { get; } = new GoogleApiAvailability();

        public int IsGooglePlayServicesAvailable(Context context) => ConnectionResult.Success;

        public string GetErrorString(int errorCode) => errorCode switch
        {
            ConnectionResult.Success => "SUCCESS",
            ConnectionResult.ServiceMissing => "SERVICE_MISSING",
            ConnectionResult.ServiceVersionUpdateRequired => "SERVICE_VERSION_UPDATE_REQUIRED",
            ConnectionResult.ServiceDisabled => "SERVICE_DISABLED",
            _ => "UNKNOWN_ERROR_CODE(" + errorCode + ")",
        };

        public bool IsUserResolvableError(int errorCode) => errorCode >= 1 && errorCode <= 3;

        /// <summary>
        /// The task is already completed and no dialog is shown, unlike Play services, which shows
        /// the user a dialog to install or update.
        /// </summary>
        public Task MakeGooglePlayServicesAvailable(Activity activity) => Task.CompletedTask;

        /// <summary>
        /// Only a warning goes to the log; no system notification is posted, as Play services would
        /// do.
        /// </summary>
        public void ShowErrorNotification(Context context, int errorCode) =>
            Android.Util.Log.Warn("GoogleApiAvailability", "Notification: Google Play services " + GetErrorString(errorCode));
    }
}

namespace Android.Gms.Extensions
{
    public static class TasksExtensions
    {
        /// <summary>
        /// Unlike the library's AsAsync, this does not wait for the task to finish: it wraps
        /// whatever Result holds now. A task from Task.FromResult completes only when the main
        /// looper runs its posted callback, so awaiting it straight away gives null.
        /// </summary>
        public static Task<Java.Lang.Object> AsAsync(this Com.Google.Android.Play.Core.Tasks.Task task) =>
            System.Threading.Tasks.Task.FromResult(task.Result);
    }
}

namespace Firebase
{
    public sealed class FirebaseApp : Java.Lang.Object
    {
        public static FirebaseApp Instance { get; private set; }

        public static FirebaseApp InitializeApp(Context context) => Instance ??= new FirebaseApp();
    }
}

namespace Firebase.Analytics
{
    /// <summary>Analytics events go to the log.</summary>
    public sealed class FirebaseAnalytics : Java.Lang.Object
    {
        static readonly FirebaseAnalytics instance = new FirebaseAnalytics();

        public static FirebaseAnalytics GetInstance(Context context) => instance;

        public void LogEvent(string name, Bundle parameters) =>
            Android.Util.Log.Info("FA", "Logging event: " + name + (parameters == null ? "" : " " + parameters));
    }
}

namespace Firebase.RemoteConfig
{
    public sealed class FirebaseRemoteConfigSettings : Java.Lang.Object
    {
        FirebaseRemoteConfigSettings(bool developerMode) { IsDeveloperModeEnabled = developerMode; }
        public bool IsDeveloperModeEnabled { get; }

        public sealed class Builder : Java.Lang.Object
        {
            bool developerMode;
            public Builder SetDeveloperModeEnabled(bool enabled) { developerMode = enabled; return this; }
            public FirebaseRemoteConfigSettings Build() => new FirebaseRemoteConfigSettings(developerMode);
        }
    }

    /// <summary>Remote config with no server to fetch from: the values are the XML defaults.</summary>
    public sealed class FirebaseRemoteConfig : Java.Lang.Object
    {
        readonly Dictionary<string, string> defaults = new Dictionary<string, string>();

        public static FirebaseRemoteConfig Instance { get; } = new FirebaseRemoteConfig();

        public FirebaseRemoteConfigSettings Settings { get; private set; }

        public void SetConfigSettings(FirebaseRemoteConfigSettings settings) => Settings = settings;

        /// <summary>Reads a defaults XML resource (&lt;defaultsMap&gt;&lt;entry&gt;&lt;key/&gt;&lt;value/&gt;&lt;/entry&gt;…) from the app's Resources folder.</summary>
        public void SetDefaults(int resourceId)
        {
            var file = ResourceFile(resourceId);
            if (file == null)
            {
                Android.Util.Log.Warn("FirebaseRemoteConfig", "Defaults resource 0x" + resourceId.ToString("x") + " not found");
                return;
            }
            foreach (var entry in XDocument.Load(file).Root.Elements("entry"))
                defaults[(string)entry.Element("key")] = (string)entry.Element("value") ?? "";
        }

        public void SetDefaults(IDictionary<string, Java.Lang.Object> values)
        {
            foreach (var kv in values) defaults[kv.Key] = kv.Value?.ToString() ?? "";
        }

        /// <summary>There is no Remote Config server here: the fetch fails as it does offline.</summary>
        public Task FetchAsync() => Task.FromException(new FirebaseRemoteConfigException("No Remote Config server is reachable."));

        public bool ActivateFetched() => false;

        public string GetString(string key) => defaults.TryGetValue(key, out var v) ? v : "";

        static string ResourceFile(int id)
        {
            var method = typeof(AndroidDevice).Assembly.GetType("Android.App.ResourceIds")
                .GetMethod("FindFile", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static);
            return (string)method.Invoke(null, new object[] { id });
        }
    }

    public class FirebaseRemoteConfigException : Java.Lang.Exception
    {
        public FirebaseRemoteConfigException(string message) : base(message) { }
    }
}

namespace Com.Google.Android.Play.Core.Tasks
{
    public interface IOnSuccessListener : global::Android.Runtime.IJavaObject { void OnSuccess(Java.Lang.Object result); }

    public interface IOnCompleteListener : global::Android.Runtime.IJavaObject { void OnComplete(Task task); }

    public interface IOnFailureListener : global::Android.Runtime.IJavaObject { void OnFailure(Java.Lang.Exception e); }

    /// <summary>A Play Core task; listeners run on the main thread once it completes.</summary>
    public class Task : Java.Lang.Object
    {
        readonly List<Action> callbacks = new List<Action>();

        public bool IsComplete { get; private set; }
        public bool IsSuccessful { get; private set; }
        public Java.Lang.Object Result { get; private set; }
        public Java.Lang.Exception Exception { get; private set; }

        /// <summary>
        /// The exception type is ignored and Result is returned even when the task failed or is not
        /// complete. Play Core instead throws the task's exception when it fails and
        /// IllegalStateException when it is still running.
        /// </summary>
        public Java.Lang.Object GetResult(Java.Lang.Class exceptionType) => Result;

        internal static Task FromResult(Java.Lang.Object result)
        {
            var t = new Task();
            MainLooper.Post(() => t.Complete(true, result, null));
            return t;
        }

        void Complete(bool success, Java.Lang.Object result, Java.Lang.Exception error)
        {
            IsComplete = true; IsSuccessful = success; Result = result; Exception = error;
            foreach (var c in callbacks.ToList()) c();
            callbacks.Clear();
        }

        Task When(Action callback)
        {
            if (IsComplete) MainLooper.Post(callback); else callbacks.Add(callback);
            return this;
        }

        public Task AddOnSuccessListener(IOnSuccessListener listener) => When(() => { if (IsSuccessful) listener.OnSuccess(Result); });
        public Task AddOnFailureListener(IOnFailureListener listener) => When(() => { if (!IsSuccessful) listener.OnFailure(Exception); });
        public Task AddOnCompleteListener(IOnCompleteListener listener) => When(() => listener.OnComplete(this));
    }
}

namespace Com.Google.Android.Play.Core.Install
{
    public static class InstallStatus
    {
        public const int Unknown = 0;
        public const int Downloaded = 11;
        public const int Installed = 4;
    }
}

namespace Com.Google.Android.Play.Core.Install.Model
{
    public static class AppUpdateType
    {
        public const int Flexible = 0;
        public const int Immediate = 1;
    }

    public static class UpdateAvailability
    {
        public const int Unknown = 0;
        public const int UpdateNotAvailable = 1;
        public const int UpdateAvailable = 2;
        public const int DeveloperTriggeredUpdateInProgress = 3;
        public const int UpdateInProgress = 3;
    }
}

namespace Com.Google.Android.Play.Core.Appupdate
{
    using Com.Google.Android.Play.Core.Install.Model;
    using PlayTask = Com.Google.Android.Play.Core.Tasks.Task;

    public sealed class AppUpdateInfo : Java.Lang.Object
    {
        readonly int availability, versionCode;
        internal AppUpdateInfo(int availability, int versionCode) { this.availability = availability; this.versionCode = versionCode; }
        public int UpdateAvailability() => availability;
        public int AvailableVersionCode() => versionCode;
        /// <summary>
        /// The update type argument is ignored: both Flexible and Immediate are allowed whenever an
        /// update is available. In Play, the allowed types come from the store.
        /// </summary>
        public bool IsUpdateTypeAllowed(int appUpdateType) => availability == Install.Model.UpdateAvailability.UpdateAvailable;
    }

    public interface IAppUpdateManager : global::Android.Runtime.IJavaObject
    {
        PlayTask AppUpdateInfo { get; }
        bool StartUpdateFlowForResult(AppUpdateInfo appUpdateInfo, int appUpdateType, Activity activity, int requestCode);
        PlayTask CompleteUpdate();
    }

    public static class AppUpdateManagerFactory
    {
        /// <summary>The version code the Play Store offers; at or below the installed one (the default), no update is available.</summary>
        public static long StoreVersionCode { get; set; }

        public static IAppUpdateManager Create(Context context) => new Manager();

        /// <summary>An update is available when the store offers a newer version code than the installed one.</summary>
        sealed class Manager : Java.Lang.Object, IAppUpdateManager
        {
            public PlayTask AppUpdateInfo =>
                PlayTask.FromResult(StoreVersionCode > AndroidDevice.VersionCode
                    ? new AppUpdateInfo(UpdateAvailability.UpdateAvailable, (int)StoreVersionCode)
                    : new AppUpdateInfo(UpdateAvailability.UpdateNotAvailable, (int)AndroidDevice.VersionCode));

            /// <summary>
            /// No update screen is shown. An available update just prints "[store] update" and
            /// hands the activity Result.Canceled, as if the user had closed the Play dialog.
            /// </summary>
            public bool StartUpdateFlowForResult(AppUpdateInfo appUpdateInfo, int appUpdateType, Activity activity, int requestCode)
            {
                if (appUpdateInfo.UpdateAvailability() != UpdateAvailability.UpdateAvailable) return false;
                Console.Out.WriteLine("[store] update");
                ActivityHost.DeliverResult(activity, requestCode, Result.Canceled);
                return true;
            }

            /// <summary>
            /// Completes with a null result and installs or restarts nothing, unlike Play Core,
            /// where this applies a downloaded flexible update.
            /// </summary>
            public PlayTask CompleteUpdate() => PlayTask.FromResult(null);
        }
    }
}

namespace Com.Google.Android.Play.Core.Review
{
    using PlayTask = Com.Google.Android.Play.Core.Tasks.Task;

    public sealed class ReviewInfo : Java.Lang.Object { }

    public interface IReviewManager : global::Android.Runtime.IJavaObject
    {
        PlayTask RequestReviewFlow();
        PlayTask LaunchReviewFlow(Activity activity, ReviewInfo reviewInfo);
    }

    public static class ReviewManagerFactory
    {
        public static IReviewManager Create(Context context) => new Manager();

        /// <summary>The review card: launching it prints "[review]" and completes.</summary>
        sealed class Manager : Java.Lang.Object, IReviewManager
        {
            public PlayTask RequestReviewFlow() => PlayTask.FromResult(new ReviewInfo());

            public PlayTask LaunchReviewFlow(Activity activity, ReviewInfo reviewInfo)
            {
                Console.Out.WriteLine("[review] " + AndroidDevice.PackageName);
                return PlayTask.FromResult(null);
            }
        }
    }
}

namespace Square.Picasso
{
    public interface ITarget : global::Android.Runtime.IJavaObject
    {
        void OnBitmapFailed(Drawable errorDrawable);
        void OnBitmapLoaded(Bitmap bitmap, Picasso.LoadedFrom from);
        void OnPrepareLoad(Drawable placeHolderDrawable);
    }

    /// <summary>Image loading: downloads with HttpClient and calls the target on the main thread.</summary>
    public sealed class Picasso : Java.Lang.Object
    {
        static readonly Picasso instance = new Picasso();
        static readonly HttpClient http = new HttpClient();
        readonly HashSet<ITarget> cancelled = new HashSet<ITarget>();

        public static Picasso With(Context context) => instance;

        public RequestCreator Load(string path) => new RequestCreator(this, path);

        public void CancelRequest(ITarget target) { lock (cancelled) cancelled.Add(target); }

        internal async void Fetch(string path, ITarget target)
        {
            lock (cancelled) cancelled.Remove(target);
            target.OnPrepareLoad(null);
            byte[] data = null;
            try { data = await http.GetByteArrayAsync(path); }
            catch (Exception e) { Android.Util.Log.Warn("Picasso", path + ": " + e.Message); }
            lock (cancelled) if (cancelled.Remove(target)) return;
            // There is no memory or disk cache, so every load goes to the network and reports
            // Network. The bitmap holds the raw downloaded bytes, not decoded pixels, and the
            // placeholder and error drawables are always null.
            if (data != null) target.OnBitmapLoaded(new Bitmap(data), LoadedFrom.Network);
            else target.OnBitmapFailed(null);
        }

        public sealed class LoadedFrom : Java.Lang.Object
        {
            LoadedFrom(string name) { Name = name; }
            public string Name { get; }
            public static readonly LoadedFrom Memory = new LoadedFrom("MEMORY");
            public static readonly LoadedFrom Disk = new LoadedFrom("DISK");
            public static readonly LoadedFrom Network = new LoadedFrom("NETWORK");
            public override string ToString() => Name;
        }
    }

    public sealed class RequestCreator : Java.Lang.Object
    {
        readonly Picasso picasso;
        readonly string path;
        internal RequestCreator(Picasso picasso, string path) { this.picasso = picasso; this.path = path; }

        /// <summary>Starts the load; the target is called back on the main thread.</summary>
        public void Into(ITarget target) => MainLooper.Post(() => picasso.Fetch(path, target));
    }
}
