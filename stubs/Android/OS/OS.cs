// Stands in for Mono.Android's Android.OS, Android.Util, Android.Net, Android.Provider, Android.Manifest and
// Android.Resource types the head calls. Bundle is a real key-value bag; AsyncTask runs on the thread pool and
// reports on the main thread; Log writes to stderr.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms.Platform.Android;

namespace Android.OS
{
    public enum BuildVersionCodes
    {
        Lollipop = 21, LollipopMr1 = 22, M = 23, N = 24, NMr1 = 25, O = 26, OMr1 = 27, P = 28, Q = 29, R = 30,
        S = 31, SV2 = 32, Tiramisu = 33, UpsideDownCake = 34,
    }

    public static class Build
    {
        public static string Manufacturer => "Google";
        public static string Model => "Pixel 5";
        public static string Brand => "google";

        public static class VERSION
        {
            /// <summary>The stand-in phone runs Android 13.</summary>
            public static BuildVersionCodes SdkInt { get; set; } = BuildVersionCodes.Tiramisu;
            public static string Release => "13";
        }
    }

    /// <summary>A key-value bag.</summary>
    public class Bundle : Java.Lang.Object
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public Bundle() { }
        public Bundle(Bundle other) { PutAll(other); }

        public int Size() => values.Count;
        public bool IsEmpty => values.Count == 0;
        /// <summary>
        /// Returns a copy, so removing from it leaves the bundle unchanged, whereas Android's
        /// keySet is backed by the bundle.
        /// </summary>
        public ICollection<string> KeySet() => values.Keys.ToList();
        public bool ContainsKey(string key) => values.ContainsKey(key);
        public void Remove(string key) => values.Remove(key);
        public void Clear() => values.Clear();
        public object Get(string key) => values.TryGetValue(key, out var v) ? v : null;
        public void PutAll(Bundle other) { if (other != null) foreach (var kv in other.values) values[kv.Key] = kv.Value; }

        public void PutString(string key, string value) => values[key] = value;
        public void PutInt(string key, int value) => values[key] = value;
        public void PutLong(string key, long value) => values[key] = value;
        public void PutBoolean(string key, bool value) => values[key] = value;
        public void PutDouble(string key, double value) => values[key] = value;
        public void PutBundle(string key, Bundle value) => values[key] = value;

        public string GetString(string key) => Get(key) as string;
        public string GetString(string key, string defaultValue) => Get(key) as string ?? defaultValue;
        public int GetInt(string key, int defaultValue = 0) => Get(key) is int i ? i : defaultValue;
        public long GetLong(string key, long defaultValue = 0) => Get(key) is long l ? l : defaultValue;
        public bool GetBoolean(string key, bool defaultValue = false) => Get(key) is bool b ? b : defaultValue;
        public double GetDouble(string key, double defaultValue = 0) => Get(key) is double d ? d : defaultValue;
        public Bundle GetBundle(string key) => Get(key) as Bundle;

        public override string ToString() => "Bundle[{" + string.Join(", ", values.Select(kv => kv.Key + "=" + kv.Value)) + "}]";
    }

    /// <summary>Runs RunInBackground on a worker thread, then OnPostExecute on the main thread.</summary>
    public abstract class AsyncTask<TParams, TProgress, TResult> : Java.Lang.Object
    {
        public AsyncTaskStatus Status { get; private set; } = AsyncTaskStatus.Pending;
        public bool IsCancelled { get; private set; }

        protected abstract TResult RunInBackground(params TParams[] @params);
        protected virtual void OnPreExecute() { }
        protected virtual void OnPostExecute(TResult result) { }

        public AsyncTask<TParams, TProgress, TResult> Execute(params TParams[] @params)
        {
            if (Status != AsyncTaskStatus.Pending)
                throw new Java.Lang.IllegalStateException("Cannot execute task: the task has already been executed.");
            Status = AsyncTaskStatus.Running;
            OnPreExecute();
            // Each task runs on the thread pool, so several can run at once; Android's Execute
            // runs tasks one at a time on a serial executor.
            Task.Run(() =>
            {
                TResult result = default;
                try { result = RunInBackground(@params); }
                catch (Exception e) { Android.Util.Log.Error("AsyncTask", e.ToString()); }
                MainLooper.Post(() =>
                {
                    Status = AsyncTaskStatus.Finished;
                    if (!IsCancelled) OnPostExecute(result);
                });
            });
            return this;
        }

        /// <summary>
        /// Always returns true and never interrupts; Android returns false for a task that has
        /// already finished or been cancelled.
        /// </summary>
        public bool Cancel(bool mayInterruptIfRunning) { IsCancelled = true; return true; }
    }

    public enum AsyncTaskStatus { Pending, Running, Finished }

    public sealed class CancellationSignal : Java.Lang.Object
    {
        public bool IsCanceled { get; private set; }
        public void Cancel() => IsCanceled = true;
    }

    public static class Environment
    {
        /// <summary>Shared storage: a folder inside the app's data folder.</summary>
        public static Java.IO.File ExternalStorageDirectory
        {
            get
            {
                Directory.CreateDirectory(Android.App.AndroidDevice.ExternalStorage);
                return new Java.IO.File(Android.App.AndroidDevice.ExternalStorage);
            }
        }

        public static string DirectoryDownloads => "Download";
        public static string DirectoryDocuments => "Documents";
    }

    public sealed class ParcelFileDescriptor : Java.Lang.Object
    {
        public ParcelFileDescriptor(Java.IO.FileDescriptor fd) { FileDescriptor = fd; }
        public Java.IO.FileDescriptor FileDescriptor { get; }
        public void Close() => FileDescriptor.Stream.Dispose();
    }

    public sealed class Parcel : Java.Lang.Object { }

    [Flags]
    public enum ParcelableWriteFlags { None = 0, ReturnValue = 1 }

    public interface IParcelable : Android.Runtime.IJavaObject
    {
        int DescribeContents();
        void WriteToParcel(Parcel dest, [Android.Runtime.GeneratedEnum] ParcelableWriteFlags flags);
    }

    public interface IParcelableCreator : Android.Runtime.IJavaObject { }

    /// <summary>Posts to the main thread (the only looper here).</summary>
    public class Handler : Java.Lang.Object
    {
        public Handler() { }
        /// <summary>
        /// The looper is ignored, so every post goes to the main thread.
        /// </summary>
        public Handler(Looper looper) { }
        public bool Post(Action action) { MainLooper.Post(action); return true; }
        public bool PostDelayed(Action action, long delayMillis) { MainLooper.PostDelayed(action, TimeSpan.FromMilliseconds(delayMillis)); return true; }
    }

    public sealed class Looper : Java.Lang.Object
    {
        public static Looper MainLooper { get; } = new Looper();
        public static Looper MyLooper() => Xamarin.Forms.Platform.Android.MainLooper.IsMainThread ? MainLooper : null;
    }
}

namespace Android.Util
{
    /// <summary>Logcat: one line a message on stderr.</summary>
    public static class Log
    {
        static int Write(char level, string tag, string msg)
        {
            var line = level + "/" + tag + ": " + msg;
            Console.Error.WriteLine(line);
            // Returns the character count of the whole line, not the number of bytes written as
            // Android's Log does.
            return line.Length;
        }

        public static int Verbose(string tag, string msg) => Write('V', tag, msg);
        public static int Debug(string tag, string msg) => Write('D', tag, msg);
        public static int Info(string tag, string msg) => Write('I', tag, msg);
        public static int Warn(string tag, string msg) => Write('W', tag, msg);
        public static int Error(string tag, string msg) => Write('E', tag, msg);
        public static int Error(string tag, Java.Lang.Throwable tr, string msg) => Write('E', tag, msg + "\n" + tr);
        public static int Wtf(string tag, string msg) => Write('F', tag, msg);
    }

    public class DisplayMetrics : Java.Lang.Object
    {
        public int WidthPixels { get; set; }
        public int HeightPixels { get; set; }
        public float Density { get; set; }
        public float ScaledDensity { get; set; }
        public int DensityDpi { get; set; }
        public float Xdpi { get; set; }
        public float Ydpi { get; set; }
    }

    public static class StateSet
    {
        public static readonly int[] WildCard = new int[0];
        public static readonly int[] NothingSpecified = new int[0];

        /// <summary>A spec matches when each positive state is present and each negative (-state) is absent.</summary>
        public static bool StateSetMatches(int[] stateSpec, int[] stateSet) =>
            stateSpec.All(s => s >= 0 ? stateSet.Contains(s) : !stateSet.Contains(-s));
    }

    public sealed class Pair : Java.Lang.Object
    {
        public Pair(Java.Lang.Object first, Java.Lang.Object second) { First = first; Second = second; }
        public Java.Lang.Object First { get; }
        public Java.Lang.Object Second { get; }
    }
}

namespace Android.Net
{
    /// <summary>android.net.Uri over System.Uri text.</summary>
    public abstract class Uri : Java.Lang.Object
    {
        public static Uri Parse(string uriString) => new StringUri(uriString);

        public static Uri FromParts(string scheme, string ssp, string fragment) =>
            new StringUri(scheme + ":" + ssp + (fragment == null ? "" : "#" + fragment));

        public abstract string Scheme { get; }
        public abstract string Host { get; }
        public abstract string Path { get; }
        public abstract string Query { get; }
        public abstract string GetQueryParameter(string key);

        sealed class StringUri : Uri
        {
            readonly string text;
            readonly System.Uri parsed;

            public StringUri(string text)
            {
                this.text = text;
                System.Uri.TryCreate(text, UriKind.Absolute, out parsed);
            }

            public override string Scheme => parsed?.Scheme ?? (text.Contains(':') ? text.Substring(0, text.IndexOf(':')) : null);
            /// <summary>
            /// For text that is not an absolute URI, this and the other parts are null, while
            /// Android's parse still gives a path for relative text.
            /// </summary>
            public override string Host => parsed?.Host;
            public override string Path => parsed?.AbsolutePath;
            /// <summary>
            /// Gives the escaped query and, with no query, an empty string; Android's getQuery
            /// decodes it and gives null when there is none.
            /// </summary>
            public override string Query => parsed?.Query.TrimStart('?');
            public override string GetQueryParameter(string key) =>
                (Query ?? "").Split('&', StringSplitOptions.RemoveEmptyEntries).Select(p => p.Split('=', 2))
                    .Where(p => System.Uri.UnescapeDataString(p[0]) == key)
                    .Select(p => p.Length > 1 ? System.Uri.UnescapeDataString(p[1].Replace('+', ' ')) : "").FirstOrDefault();
            public override string ToString() => text;
            public override bool Equals(object obj) => obj is StringUri u && u.text == text;
            public override int GetHashCode() => text.GetHashCode();
        }
    }
}

namespace Android.Net.Wifi
{
    /// <summary>The phone's Wi-Fi switch.</summary>
    public sealed class WifiManager : Java.Lang.Object
    {
        internal static readonly WifiManager Instance = new WifiManager();

        public bool IsWifiEnabled { get; private set; } = true;

        public bool SetWifiEnabled(bool enabled)
        {
            // Always succeeds; on Android 10 and later a normal app's call returns false and
            // leaves Wi-Fi unchanged.
            IsWifiEnabled = enabled;
            Android.Util.Log.Info("WifiManager", "Wi-Fi " + (enabled ? "on" : "off"));
            return true;
        }
    }
}

namespace Android.Provider
{
    public static class Settings
    {
        public const string ActionApplicationDetailsSettings = "android.settings.APPLICATION_DETAILS_SETTINGS";
        public const string ActionWifiSettings = "android.settings.WIFI_SETTINGS";

        public static class Panel
        {
            public const string ActionInternetConnectivity = "android.settings.panel.action.INTERNET_CONNECTIVITY";
        }
    }
}

namespace Android.Telephony
{
    public sealed class TelephonyManager : Java.Lang.Object { }
}

namespace Android
{
    public static class Manifest
    {
        public static class Permission
        {
            public const string AccessFineLocation = "android.permission.ACCESS_FINE_LOCATION";
            public const string AccessCoarseLocation = "android.permission.ACCESS_COARSE_LOCATION";
            public const string ReadExternalStorage = "android.permission.READ_EXTERNAL_STORAGE";
            public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
            public const string Camera = "android.permission.CAMERA";
            public const string Internet = "android.permission.INTERNET";
            public const string PostNotifications = "android.permission.POST_NOTIFICATIONS";
        }
    }

    /// <summary>The framework's R class (only the attributes the head names).</summary>
    public static class Resource
    {
        public static class Attribute
        {
            public const int StateEnabled = 16842910;
            public const int StateChecked = 16842912;
            public const int StatePressed = 16842919;
        }
    }
}
