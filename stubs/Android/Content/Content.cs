// Stands in for Mono.Android's Android.Content (Context, ContextWrapper, Intent, ClipData, flags) and
// Android.Content.Res / Android.Content.PM. Contexts answer from the stand-in device (AndroidDevice).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;

namespace Android.Content
{
    /// <summary>Access to the app's environment.</summary>
    public abstract class Context : Java.Lang.Object
    {
        public const string WifiService = "wifi";
        public const string PrintService = "print";
        public const string NotificationService = "notification";
        public const string ConnectivityService = "connectivity";
        public const string LocationService = "location";
        public const string InputMethodService = "input_method";
        public const string WindowService = "window";
        public const string ClipboardService = "clipboard";
        public const string TelephonyService = "phone";
        public const string ActivityService = "activity";

        public virtual Resources Resources => Resources.System;
        public virtual AssetManager Assets => AssetManager.Instance;
        public virtual PackageManager PackageManager => PackageManager.Instance;
        public virtual string PackageName => AndroidDevice.PackageName;
        public virtual Context ApplicationContext => Android.App.Application.Context;
        public virtual Java.IO.File FilesDir => new Java.IO.File(AndroidDevice.DataDirectory);
        public virtual Java.IO.File CacheDir => new Java.IO.File(Path.Combine(AndroidDevice.DataDirectory, "cache"));
        public virtual ContentResolver ContentResolver { get; } = new ContentResolver();

        /// <summary>The system services the head asks for: wifi and print.</summary>
        public virtual Java.Lang.Object GetSystemService(string name) => name switch
        {
            WifiService => Android.Net.Wifi.WifiManager.Instance,
            PrintService => new Android.Print.PrintManager(this),
            _ => null,
        };

        public virtual void StartActivity(Intent intent) => ActivityHost.StartActivity(this, intent, -1);

        public virtual string GetString(int resId) => Resources.GetString(resId);
    }

    public class ContextWrapper : Context
    {
        public ContextWrapper() { }
        public ContextWrapper(Context baseContext) { BaseContext = baseContext; }
        public Context BaseContext { get; }
    }

    public sealed class ContentResolver : Java.Lang.Object { }

    [Flags]
    public enum ActivityFlags
    {
        NewTask = 0x10000000,
        ClearTop = 0x04000000,
        SingleTop = 0x20000000,
        ClearTask = 0x00008000,
        NoHistory = 0x40000000,
    }

    public enum DialogButtonType { Positive = -1, Negative = -2, Neutral = -3 }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which) { Which = which; }
        public int Which { get; }
    }

    /// <summary>A message that starts an activity or asks the system for something.</summary>
    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionMain = "android.intent.action.MAIN";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionDial = "android.intent.action.DIAL";
        public const string ExtraText = "android.intent.extra.TEXT";

        public Intent() { }
        public Intent(string action) { Action = action; }
        public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }
        public Intent(Context packageContext, Type type) { ComponentType = type; }
        public Intent(Intent other)
        {
            Action = other.Action; Data = other.Data; Flags = other.Flags; ComponentType = other.ComponentType;
            Extras = other.Extras == null ? null : new Android.OS.Bundle(other.Extras);
        }

        public string Action { get; set; }
        public Android.Net.Uri Data { get; set; }
        public string DataString => Data?.ToString();
        public ActivityFlags Flags { get; set; }
        /// <summary>The activity class named by the intent, if any.</summary>
        public Type ComponentType { get; set; }
        public Android.OS.Bundle Extras { get; private set; }

        public Intent SetAction(string action) { Action = action; return this; }
        public Intent SetData(Android.Net.Uri data) { Data = data; return this; }
        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
        public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }
        public Intent SetClass(Context packageContext, Type type) { ComponentType = type; return this; }

        Android.OS.Bundle EnsureExtras() => Extras ??= new Android.OS.Bundle();

        public Intent PutExtra(string name, string value) { EnsureExtras().PutString(name, value); return this; }
        public Intent PutExtra(string name, int value) { EnsureExtras().PutInt(name, value); return this; }
        public Intent PutExtra(string name, long value) { EnsureExtras().PutLong(name, value); return this; }
        public Intent PutExtra(string name, bool value) { EnsureExtras().PutBoolean(name, value); return this; }
        public Intent PutExtras(Android.OS.Bundle extras) { EnsureExtras().PutAll(extras); return this; }

        public bool HasExtra(string name) => Extras?.ContainsKey(name) == true;
        public string GetStringExtra(string name) => Extras?.GetString(name);
        public int GetIntExtra(string name, int defaultValue) => Extras?.GetInt(name, defaultValue) ?? defaultValue;
        public long GetLongExtra(string name, long defaultValue) => Extras?.GetLong(name, defaultValue) ?? defaultValue;
        public bool GetBooleanExtra(string name, bool defaultValue) => Extras?.GetBoolean(name, defaultValue) ?? defaultValue;

        public override string ToString() =>
            "Intent { " + string.Join(" ", new[] { Action == null ? null : "act=" + Action, Data == null ? null : "dat=" + Data,
                ComponentType == null ? null : "cmp=" + ComponentType.FullName, Extras == null ? null : "(has extras)" }.Where(s => s != null)) + " }";
    }

    public sealed class ClipData : Java.Lang.Object
    {
        ClipData(string label, string text) { Label = label; Text = text; }
        public string Label { get; }
        public string Text { get; }
        public static ClipData NewPlainText(string label, string text) => new ClipData(label, text);
    }
}

namespace Android.Content.Res
{
    /// <summary>App resources: the stand-in phone's display and the app's generated Resource ids.</summary>
    public class Resources : Java.Lang.Object
    {
        internal static readonly Resources System = new Resources();

        public Android.Util.DisplayMetrics DisplayMetrics => AndroidDevice.DisplayMetrics;
        public Configuration Configuration { get; } = new Configuration();

        /// <summary>Every drawable exists as a blank placeholder named by its id.</summary>
        public Android.Graphics.Drawables.Drawable GetDrawable(int id, Theme theme) => new Android.Graphics.Drawables.ResourceDrawable(id);
        public Android.Graphics.Drawables.Drawable GetDrawable(int id) => GetDrawable(id, null);

        public string GetResourceEntryName(int resid) => ResourceIds.Find(resid)?.Name
            ?? throw new NotFoundException("Resource ID #0x" + resid.ToString("x"));

        public string GetResourceTypeName(int resid) => ResourceIds.Find(resid)?.Type
            ?? throw new NotFoundException("Resource ID #0x" + resid.ToString("x"));

        public string GetString(int id) => GetResourceEntryName(id);

        public sealed class Theme : Java.Lang.Object { }

        public class NotFoundException : Java.Lang.RuntimeException
        {
            public NotFoundException(string message) : base(message) { }
        }
    }

    public sealed class Configuration : Java.Lang.Object
    {
        public Orientation Orientation { get; set; } = Orientation.Portrait;
    }

    public enum Orientation { Undefined = 0, Portrait = 1, Landscape = 2 }

    /// <summary>The app's assets: files under "Assets" beside the app (AndroidDevice.AssetsDirectory).</summary>
    public sealed class AssetManager : Java.Lang.Object
    {
        internal static readonly AssetManager Instance = new AssetManager();

        public Stream Open(string fileName)
        {
            var path = Path.Combine(AndroidDevice.AssetsDirectory, fileName);
            if (!File.Exists(path))
                throw new Java.IO.FileNotFoundException(fileName);
            return File.OpenRead(path);
        }

        public string[] List(string path)
        {
            var dir = Path.Combine(AndroidDevice.AssetsDirectory, path);
            return Directory.Exists(dir) ? Directory.GetFileSystemEntries(dir).Select(Path.GetFileName).ToArray() : new string[0];
        }
    }

    /// <summary>Colors by state: the first state set the given states match gives the color.</summary>
    public class ColorStateList : Java.Lang.Object
    {
        readonly int[][] states;
        readonly int[] colors;

        public ColorStateList(int[][] states, int[] colors)
        {
            this.states = states;
            this.colors = colors;
        }

        public static ColorStateList ValueOf(Android.Graphics.Color color) => new ColorStateList(new[] { new int[0] }, new[] { (int)color });

        public int DefaultColor => colors.Length > 0 ? colors[colors.Length - 1] : 0;

        public int GetColorForState(int[] stateSet, int defaultColor)
        {
            for (int i = 0; i < states.Length; i++)
                if (Android.Util.StateSet.StateSetMatches(states[i], stateSet ?? new int[0]))
                    return colors[i];
            return defaultColor;
        }

        public ColorStateList WithAlpha(int alpha) =>
            new ColorStateList(states, colors.Select(c => (c & 0x00FFFFFF) | (alpha << 24)).ToArray());
    }
}

namespace Android.Content.PM
{
    public enum Permission { Denied = -1, Granted = 0 }

    [Flags]
    public enum ConfigChanges
    {
        Mcc = 1, Mnc = 2, Locale = 4, Touchscreen = 8, Keyboard = 16, KeyboardHidden = 32, Navigation = 64,
        Orientation = 128, ScreenLayout = 256, UiMode = 512, ScreenSize = 1024, SmallestScreenSize = 2048,
        Density = 4096, LayoutDirection = 8192, FontScale = 1073741824,
    }

    public enum ScreenOrientation { Unspecified = -1, Landscape = 0, Portrait = 1, User = 2, Behind = 3, Sensor = 4, Nosensor = 5 }

    public enum LaunchMode { Multiple = 0, SingleTop = 1, SingleTask = 2, SingleInstance = 3 }

    [Flags]
    public enum PackageInfoFlags { None = 0, Activities = 1, MetaData = 128, Permissions = 4096 }

    public class PackageInfo : Java.Lang.Object
    {
        public string PackageName { get; set; }
        public string VersionName { get; set; }
        public long LongVersionCode { get; set; }
        [Obsolete("Use LongVersionCode")]
        public int VersionCode => (int)LongVersionCode;
    }

    /// <summary>Knows one package: the app itself (AndroidDevice.PackageName / VersionName / VersionCode).</summary>
    public class PackageManager : Java.Lang.Object
    {
        internal static readonly PackageManager Instance = new PackageManager();

        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            if (packageName != AndroidDevice.PackageName)
                throw new NameNotFoundException(packageName);
            return new PackageInfo { PackageName = packageName, VersionName = AndroidDevice.VersionName, LongVersionCode = AndroidDevice.VersionCode };
        }

        public class NameNotFoundException : Java.Lang.Exception
        {
            public NameNotFoundException(string name) : base(name) { }
        }
    }
}
