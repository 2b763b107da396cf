// Stand-in for Xamarin.Essentials AppInfo, VersionTracking, DeviceInfo, DeviceDisplay and Platform: the host phone's facts.
using System;
using System.IO;
using System.Reflection;

namespace Xamarin.Essentials
{
    /// <summary>
    /// The installed app's package facts: the host sets them from the manifest it started (package, versionName,
    /// versionCode), else the entry assembly's.
    /// </summary>
    public static class AppInfo
    {
        static readonly AssemblyName entry = (Assembly.GetEntryAssembly() ?? typeof(AppInfo).Assembly).GetName();

        public static string Name { get; set; } = entry.Name;
        public static string PackageName { get; set; } = entry.Name.ToLowerInvariant();
        public static string VersionString { get; set; } = (entry.Version ?? new Version(1, 0, 0)).ToString(3);
        public static string BuildString { get; set; } = (entry.Version ?? new Version(1, 0, 0)).Build.ToString();
    }

    public static class VersionTracking
    {
        public static string CurrentVersion => AppInfo.VersionString;
    }

    public readonly struct DevicePlatform : IEquatable<DevicePlatform>
    {
        readonly string name;
        DevicePlatform(string name) => this.name = name;

        public static DevicePlatform Android { get; } = new DevicePlatform("Android");
        public static DevicePlatform iOS { get; } = new DevicePlatform("iOS");

        public bool Equals(DevicePlatform other) => name == other.name;
        public override bool Equals(object obj) => obj is DevicePlatform p && Equals(p);
        public override int GetHashCode() => name?.GetHashCode() ?? 0;
        public override string ToString() => name ?? "Unknown";
        public static bool operator ==(DevicePlatform a, DevicePlatform b) => a.Equals(b);
        public static bool operator !=(DevicePlatform a, DevicePlatform b) => !a.Equals(b);
    }

    /// <summary>The device: an Android phone.</summary>
    public static class DeviceInfo
    {
        public static DevicePlatform Platform => DevicePlatform.Android;

        /// <summary>
        /// A stable device id (a GUID kept in the data folder). Not a member of the published
        /// library; the app's code reads it, so the stand-in answers it.
        /// </summary>
        public static string Id
        {
            get
            {
                var path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Xamarin.Essentials.deviceid");
                lock (typeof(DeviceInfo))
                {
                    if (File.Exists(path))
                    {
                        var text = File.ReadAllText(path).Trim();
                        if (text.Length > 0) return text;
                    }
                    var id = Guid.NewGuid().ToString();
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                    File.WriteAllText(path, id);
                    return id;
                }
            }
        }
    }

    public readonly struct DisplayInfo
    {
        public DisplayInfo(double width, double height, double density)
        {
            Width = width;
            Height = height;
            Density = density;
        }

        public double Width { get; }
        public double Height { get; }
        public double Density { get; }
    }

    /// <summary>The main screen: a phone of 1080x2340 pixels at density 2.75 unless the host sets another.</summary>
    public static class DeviceDisplay
    {
        public static DisplayInfo MainDisplayInfo { get; set; } = new DisplayInfo(1080, 2340, 2.75);
    }

    /// <summary>The Android glue: remembers the current activity; permission results need no forwarding here.</summary>
    public static class Platform
    {
        public static object CurrentActivity { get; private set; }

        public static void Init(object activity, object bundle) => CurrentActivity = activity;

        public static void OnRequestPermissionsResult(int requestCode, string[] permissions, Array grantResults)
        {
        }
    }
}
