// Stands in for the phone the Android head runs on: app identity (from AndroidManifest.xml when one sits beside the
// app), its data folder, the display, the granted permissions and notification setting, and the app's generated
// Resource ids.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Android.App
{
    /// <summary>The stand-in phone. A host may set any of these before starting the activity.</summary>
    public static class AndroidDevice
    {
        static string packageName, versionName;
        static long? versionCode;
        static bool manifestRead;

        /// <summary>The app's package name (manifest "package", else the launched activity's assembly name).</summary>
        public static string PackageName { get { ReadManifest(); return packageName ?? DefaultName(); } set => packageName = value; }

        public static string VersionName { get { ReadManifest(); return versionName ?? "1.0"; } set => versionName = value; }

        public static long VersionCode { get { ReadManifest(); return versionCode ?? 1; } set => versionCode = value; }

        /// <summary>The app's private files folder: LocalApplicationData (the host points it at the app's data folder).</summary>
        public static string DataDirectory { get; set; } = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create);

        /// <summary>Shared ("external") storage: a folder inside the data folder.</summary>
        public static string ExternalStorageDirectory { get; set; }

        public static string AssetsDirectory { get; set; } = Path.Combine(AppContext.BaseDirectory, "Assets");

        /// <summary>The app's Resources folder (Resources/xml/*.xml and so on).</summary>
        public static string ResourcesDirectory { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");

        /// <summary>A 1080 x 2340 phone at density 2.625 (411 x 891 dp).</summary>
        public static Android.Util.DisplayMetrics DisplayMetrics { get; } = new Android.Util.DisplayMetrics
        {
            WidthPixels = 1080, HeightPixels = 2340, Density = 2.625f, ScaledDensity = 2.625f, DensityDpi = 420, Xdpi = 420, Ydpi = 420,
        };

        /// <summary>Permissions the user has granted.</summary>
        public static ISet<string> GrantedPermissions { get; } = new HashSet<string>();

        /// <summary>How the user answers a permission prompt: true grants what was asked.</summary>
        public static bool GrantPermissionRequests { get; set; } = true;

        /// <summary>Whether the app's notifications are on in Android's settings (the user turns them off there).</summary>
        public static bool NotificationsEnabled { get; set; } = true;

        internal static Type LauncherType { get; set; }

        internal static string ExternalStorage => ExternalStorageDirectory ?? Path.Combine(DataDirectory, "external");

        static string DefaultName() =>
            (LauncherType?.Assembly ?? Assembly.GetEntryAssembly())?.GetName().Name?.ToLowerInvariant() ?? "app";

        static void ReadManifest()
        {
            if (manifestRead) return;
            manifestRead = true;
            var path = new[] { Path.Combine(AppContext.BaseDirectory, "AndroidManifest.xml"), Path.Combine(AppContext.BaseDirectory, "Properties", "AndroidManifest.xml") }
                .FirstOrDefault(File.Exists);
            if (path == null) return;
            try
            {
                XNamespace android = "http://schemas.android.com/apk/res/android";
                var root = XDocument.Load(path).Root;
                packageName ??= (string)root.Attribute("package");
                versionName ??= (string)root.Attribute(android + "versionName");
                if (versionCode == null && long.TryParse((string)root.Attribute(android + "versionCode"), out var code)) versionCode = code;
            }
            catch (Exception e)
            {
                Android.Util.Log.Warn("AndroidDevice", "Cannot read " + path + ": " + e.Message);
            }
        }
    }

    /// <summary>Looks up the app's generated Resource class (SELLEZO.Droid.Resource and the like) by id.</summary>
    internal static class ResourceIds
    {
        internal sealed class Entry
        {
            public string Type, Name;
        }

        public static Entry Find(int id)
        {
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (asm.IsDynamic || asm == typeof(ResourceIds).Assembly) continue;
                Type[] types;
                try { types = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                foreach (var res in types.Where(t => t.Name == "Resource" && !t.IsNested))
                    foreach (var nested in res.GetNestedTypes())
                        foreach (var f in nested.GetFields(BindingFlags.Public | BindingFlags.Static))
                            if (f.FieldType == typeof(int) && (int)f.GetValue(null) == id)
                                return new Entry { Type = nested.Name.ToLowerInvariant(), Name = f.Name };
            }
            return null;
        }

        /// <summary>The file of a resource id under AndroidDevice.ResourcesDirectory, or null.</summary>
        public static string FindFile(int id)
        {
            var entry = Find(id);
            if (entry == null) return null;
            var dir = Path.Combine(AndroidDevice.ResourcesDirectory, entry.Type);
            if (!Directory.Exists(dir)) return null;
            return Directory.GetFiles(dir, entry.Name + ".*").FirstOrDefault();
        }
    }
}
