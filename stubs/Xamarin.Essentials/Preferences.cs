// Stand-in for Xamarin.Essentials.Preferences: a real key-value store kept as a JSON file in the app's data folder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace Xamarin.Essentials
{
    /// <summary>Key-value preferences persisted in the data folder.</summary>
    public static class Preferences
    {
        const string FileName = "Xamarin.Essentials.preferences.json";
        static readonly object gate = new object();
        static string loadedPath;
        static Dictionary<string, string> values;

        /// <summary>
        /// Only string, bool and DateTime values are handled; Xamarin.Essentials also has int,
        /// long, double and float overloads, and overloads naming a shared container.
        /// </summary>
        public static string Get(string key, string defaultValue) =>
            TryGet(key, out var s) ? s : defaultValue;

        public static bool Get(string key, bool defaultValue) =>
            TryGet(key, out var s) && bool.TryParse(s, out var b) ? b : defaultValue;

        public static DateTime Get(string key, DateTime defaultValue) =>
            TryGet(key, out var s) && long.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out var bin)
                ? DateTime.FromBinary(bin) : defaultValue;

        public static void Set(string key, string value) => Put(key, value);

        public static void Set(string key, bool value) => Put(key, value ? "true" : "false");

        public static void Set(string key, DateTime value) =>
            Put(key, value.ToBinary().ToString(CultureInfo.InvariantCulture));

        static bool TryGet(string key, out string value)
        {
            lock (gate)
                return Load().TryGetValue(key, out value) && value != null;
        }

        static void Put(string key, string value)
        {
            lock (gate)
            {
                var map = Load();
                // Setting null removes the key, as on the device.
                if (value == null) map.Remove(key); else map[key] = value;
                Directory.CreateDirectory(Path.GetDirectoryName(loadedPath));
                var tmp = loadedPath + ".tmp";
                File.WriteAllText(tmp, JsonSerializer.Serialize(map));
                File.Move(tmp, loadedPath, true);
            }
        }

        // Reloads when the data folder changed (a test may start a fresh app in the same process).
        static Dictionary<string, string> Load()
        {
            var path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), FileName);
            if (values != null && path == loadedPath)
                return values;
            loadedPath = path;
            values = File.Exists(path)
                ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) ?? new Dictionary<string, string>()
                : new Dictionary<string, string>();
            return values;
        }
    }
}
