// The console program that plays the phone (see ../shared/DESIGN.md, "How the program starts here"):
//   dotnet run --project stubs/AndroidHost [-- --server URL] [--data DIR] [--manifest PATH]
// It starts the backend stand-in (or uses --server), gives the app a data folder, points the app's server setting
// at the backend, starts the manifest's launcher activity, prints the screen and reads one command a line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Xml.Linq;
using Android.App;
using SELLEZO.Server;

namespace SELLEZO.AndroidHost
{
    public static class Program
    {
        public static async Task<int> Main(string[] args)
        {
            string server = null, data = null, manifest = null;
            for (int i = 0; i < args.Length; i++)
            {
                string Next() => i + 1 < args.Length ? args[++i] : throw new ArgumentException(args[i] + " needs a value");
                switch (args[i])
                {
                    case "--server": server = Next(); break;
                    case "--data": data = Next(); break;
                    case "--manifest": manifest = Next(); break;
                    default:
                        Console.Error.WriteLine("usage: AndroidHost [--server URL] [--data DIR] [--manifest PATH]");
                        return 2;
                }
            }

            // Without --data the app gets a fresh folder, removed when the host exits.
            string fresh = data == null ? Path.Combine(Path.GetTempPath(), "sellezo-" + Guid.NewGuid().ToString("N").Substring(0, 8)) : null;
            DataFolder.Use(data ?? fresh);
            Microsoft.AspNetCore.Builder.WebApplication backend = null;
            try
            {
                if (server == null)
                {
                    backend = await BackendServer.StartAsync("http://127.0.0.1:0");
                    server = BackendServer.BaseAddress(backend);
                }
                Console.Out.WriteLine($"[host] server {server}, data {DataFolder.Path}");

                // The app's server setting (HTTPStrings.LocalServerUrl), set before the app starts.
                ServerSetting.Apply(server);

                Type launcher;
                try { launcher = Launcher.Find(manifest); }
                catch (LauncherNotFoundException e)
                {
                    Console.Error.WriteLine("AndroidHost: " + e.Message);
                    return 3;
                }

                var screen = Screen.Start(launcher);
                Console.Out.Write(screen.Show());
                string line;
                while (true)
                {
                    line = Console.In.ReadLine()?.Trim();
                    if (line == null || line == "quit")
                    {
                        screen.Quit();
                        break;
                    }
                    if (line.Length == 0) continue;
                    Console.Out.Write(screen.Run(line));
                    if (!screen.IsRunning)
                    {
                        Console.Out.WriteLine("[host] the app has closed");
                        break;
                    }
                }
                return 0;
            }
            finally
            {
                if (backend != null) await backend.StopAsync();
                if (fresh != null)
                    try { Directory.Delete(fresh, true); } catch (Exception) { }
            }
        }
    }

    /// <summary>The app's data folder: LocalApplicationData (HOME, XDG_DATA_HOME) and AndroidDevice.DataDirectory.</summary>
    public static class DataFolder
    {
        public static string Path { get; private set; }

        /// <summary>Points the stand-ins at <paramref name="dir"/> (created if missing); call before the app starts.</summary>
        public static void Use(string dir)
        {
            dir = System.IO.Path.GetFullPath(dir);
            Directory.CreateDirectory(dir);
            // SpecialFolder.Personal is HOME/Documents on Linux and reads as "" while that folder is missing.
            Directory.CreateDirectory(System.IO.Path.Combine(dir, "Documents"));
            Path = dir;
            Environment.SetEnvironmentVariable("HOME", dir);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", dir);
            AndroidDevice.DataDirectory = dir;
        }
    }

    /// <summary>The app's one server setting (see DESIGN.md, "The backend stand-in").</summary>
    public static class ServerSetting
    {
        /// <summary>
        /// Sets SELLEZO.Constants.HTTPStrings.LocalServerUrl to <paramref name="baseUrl"/>, so that SetStrings points every
        /// API base URL of the app at it.
        /// </summary>
        public static void Apply(string baseUrl)
        {
            SELLEZO.Constants.HTTPStrings.LocalServerUrl = baseUrl;
        }
    }

    public sealed class LauncherNotFoundException : Exception
    {
        public LauncherNotFoundException(string message) : base(message) { }
    }

    /// <summary>Finds the launcher activity: the manifest's MAIN/LAUNCHER activity, resolved among loaded assemblies.</summary>
    public static class Launcher
    {
        static readonly XNamespace android = "http://schemas.android.com/apk/res/android";
        static XElement started;

        /// <summary>
        /// Reads <paramref name="manifestPath"/> (default: AndroidManifest.xml or Properties/AndroidManifest.xml beside
        /// the host) and returns the Activity type of its launcher; throws LauncherNotFoundException when there is none.
        /// </summary>
        public static Type Find(string manifestPath = null)
        {
            manifestPath ??= new[] { "AndroidManifest.xml", System.IO.Path.Combine("Properties", "AndroidManifest.xml") }
                .Select(p => System.IO.Path.Combine(AppContext.BaseDirectory, p)).FirstOrDefault(File.Exists);
            if (manifestPath == null || !File.Exists(manifestPath))
                throw new LauncherNotFoundException("no launcher activity: no AndroidManifest.xml " + (manifestPath ?? "beside the host (" + AppContext.BaseDirectory + ")")
                    + ". Build the app's Android head (SELLEZO/src/Droid, referenced by this project) or pass --manifest PATH.");

            var root = XDocument.Load(manifestPath).Root;
            string package = (string)root.Attribute("package");
            var launcher = root.Descendants().Where(e => e.Name.LocalName == "activity" || e.Name.LocalName == "activity-alias")
                .FirstOrDefault(a => a.Elements("intent-filter").Any(f =>
                    f.Elements("action").Any(x => (string)x.Attribute(android + "name") == "android.intent.action.MAIN")
                    && f.Elements("category").Any(x => (string)x.Attribute(android + "name") == "android.intent.category.LAUNCHER")));
            if (launcher == null)
                throw new LauncherNotFoundException("no launcher activity: " + manifestPath + " has no activity with a MAIN/LAUNCHER intent filter.");
            // The app as installed: the launcher whose intent filters Opens reads, the package facts of Essentials' AppInfo,
            // and the link domain that Branch's dashboard gives the app's key.
            started = launcher;
            Xamarin.Essentials.AppInfo.PackageName = package;
            Xamarin.Essentials.AppInfo.VersionString = (string)root.Attribute(android + "versionName");
            Xamarin.Essentials.AppInfo.BuildString = (string)root.Attribute(android + "versionCode");
            BranchXamarinSDK.Branch.LinkDomains.Add(SELLEZO.Settings.ApplicationSettings.BranchDeepLinkDomain);
            string name = (string)(launcher.Attribute(android + "targetActivity") ?? launcher.Attribute(android + "name"));
            if (string.IsNullOrEmpty(name))
                throw new LauncherNotFoundException("no launcher activity: the launcher in " + manifestPath + " has no android:name.");
            if (name.StartsWith(".")) name = package + name;
            else if (!name.Contains('.')) name = package + "." + name;

            LoadBesideAssemblies();
            var activities = AllTypes().Where(t => typeof(Activity).IsAssignableFrom(t) && !t.IsAbstract).ToList();
            string Norm(string s) => s?.Replace('/', '.');
            var found = activities.FirstOrDefault(t => Norm(t.GetCustomAttribute<Android.Runtime.RegisterAttribute>(false)?.Name) == name)
                ?? activities.FirstOrDefault(t => Norm(t.GetCustomAttribute<ActivityAttribute>(false)?.Name) == name)
                ?? activities.FirstOrDefault(t => t.FullName == name)
                ?? activities.FirstOrDefault(t => string.Equals(t.FullName, name, StringComparison.OrdinalIgnoreCase));
            if (found == null)
            {
                var simple = name.Substring(name.LastIndexOf('.') + 1);
                var bySimpleName = activities.Where(t => t.Name == simple).ToList();
                if (bySimpleName.Count == 1) found = bySimpleName[0];
            }
            return found ?? throw new LauncherNotFoundException("no launcher activity: " + manifestPath + " names " + name
                + ", and no loaded assembly has that Activity (by [Register], [Activity(Name)] or type name).");
        }

        /// <summary>
        /// Whether an intent filter of the launcher that Find read takes <paramref name="uri"/> as a VIEW intent (action VIEW,
        /// category DEFAULT, its scheme and host among the filter's data), as Android resolves a link or shortcut URI.
        /// </summary>
        public static bool Opens(Uri uri) => started != null && started.Elements("intent-filter").Any(f =>
            f.Elements("action").Any(x => (string)x.Attribute(android + "name") == "android.intent.action.VIEW")
            && f.Elements("category").Any(x => (string)x.Attribute(android + "name") == "android.intent.category.DEFAULT")
            && f.Elements("data").Any(d => (string)d.Attribute(android + "scheme") == uri.Scheme)
            && (f.Elements("data").All(d => d.Attribute(android + "host") == null)
                || f.Elements("data").Any(d => (string)d.Attribute(android + "host") == uri.Host)));

        /// <summary>A type by full name among loaded assemblies, loading <paramref name="assemblyName"/> first if it can.</summary>
        public static Type FindType(string fullName, string assemblyName = null)
        {
            if (assemblyName != null)
                try { Assembly.Load(assemblyName); } catch (Exception) { }
            return AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic)
                .Select(a => { try { return a.GetType(fullName, false); } catch (Exception) { return null; } })
                .FirstOrDefault(t => t != null);
        }

        static IEnumerable<Type> AllTypes()
        {
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic))
            {
                Type[] types;
                try { types = asm.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                catch (Exception) { continue; }
                foreach (var t in types) yield return t;
            }
        }

        // Android loads all of the app's assemblies; here the ones beside the host are loaded so their activities are seen.
        static void LoadBesideAssemblies()
        {
            var loaded = new HashSet<string>(AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetName().Name), StringComparer.OrdinalIgnoreCase);
            foreach (var file in Directory.GetFiles(AppContext.BaseDirectory, "*.dll"))
            {
                var name = System.IO.Path.GetFileNameWithoutExtension(file);
                if (loaded.Contains(name) || name.StartsWith("System.", StringComparison.Ordinal) || name.StartsWith("Microsoft.", StringComparison.Ordinal))
                    continue;
                try { Assembly.Load(AssemblyName.GetAssemblyName(file)); } catch (Exception) { }
            }
        }
    }
}
