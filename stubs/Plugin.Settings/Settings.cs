// Stand-in for Plugin.Settings (CrossSettings) and Plugin.Settings.Abstractions (ISettings) from Xam.Plugins.Settings:
// a real key-value store persisted as JSON in LocalApplicationData/Plugin.Settings.json.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;
using Plugin.Settings.Abstractions;

namespace Plugin.Settings.Abstractions
{
    /// <summary>Typed app settings stored by key.</summary>
    public interface ISettings
    {
        /// <summary>
        /// The plugin's interface also has long, decimal, float and Guid overloads, an optional
        /// file name argument, and Remove, Clear and Contains; this stub declares none of these.
        /// </summary>
        string GetValueOrDefault(string key, string defaultValue);
        bool GetValueOrDefault(string key, bool defaultValue);
        int GetValueOrDefault(string key, int defaultValue);
        double GetValueOrDefault(string key, double defaultValue);
        DateTime GetValueOrDefault(string key, DateTime defaultValue);

        bool AddOrUpdateValue(string key, string value);
        bool AddOrUpdateValue(string key, bool value);
        bool AddOrUpdateValue(string key, int value);
        bool AddOrUpdateValue(string key, double value);
        bool AddOrUpdateValue(string key, DateTime value);
    }
}

namespace Plugin.Settings
{
    /// <summary>Entry point for the settings store.</summary>
    public static class CrossSettings
    {
        static readonly JsonFileSettings current = new JsonFileSettings();

        public static ISettings Current => current;
    }

    /// <summary>
    /// The plugin on Android keeps values in SharedPreferences; this stub keeps them all in one
    /// JSON file, which Save rewrites whole on every change.
    /// </summary>
    class JsonFileSettings : ISettings
    {
        class Entry
        {
            public string Type { get; set; }
            public string Value { get; set; }
        }

        readonly object gate = new object();
        Dictionary<string, Entry> values;
        string loadedFrom;

        static string FilePath => Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify),
            "Plugin.Settings.json");

        // The data folder is read on each call, so a host that points it elsewhere gets that folder's store.
        Dictionary<string, Entry> Values()
        {
            var path = FilePath;
            if (values == null || loadedFrom != path)
            {
                values = File.Exists(path)
                    ? JsonConvert.DeserializeObject<Dictionary<string, Entry>>(File.ReadAllText(path)) ?? new Dictionary<string, Entry>()
                    : new Dictionary<string, Entry>();
                loadedFrom = path;
            }
            return values;
        }

        void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(loadedFrom));
            var temp = loadedFrom + ".tmp";
            File.WriteAllText(temp, JsonConvert.SerializeObject(values, Formatting.Indented));
            File.Move(temp, loadedFrom, true);
        }

        T Get<T>(string key, T defaultValue, Func<string, T> parse)
        {
            if (key == null)
                throw new ArgumentNullException(nameof(key));
            lock (gate)
            {
                if (!Values().TryGetValue(key, out var entry) || entry.Value == null)
                    return defaultValue;
                try
                {
                    return parse(entry.Value);
                }
                catch (FormatException)
                {
                    return defaultValue;
                }
                catch (OverflowException)
                {
                    return defaultValue;
                }
            }
        }

        bool Set(string key, string type, string value)
        {
            if (key == null)
                throw new ArgumentNullException(nameof(key));
            lock (gate)
            {
                var all = Values();
                if (value == null)
                    all.Remove(key);
                else
                    all[key] = new Entry { Type = type, Value = value };
                Save();
                return true;
            }
        }

        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        public string GetValueOrDefault(string key, string defaultValue) => Get(key, defaultValue, s => s);
        public bool GetValueOrDefault(string key, bool defaultValue) => Get(key, defaultValue, bool.Parse);
        public int GetValueOrDefault(string key, int defaultValue) => Get(key, defaultValue, s => int.Parse(s, Inv));
        public double GetValueOrDefault(string key, double defaultValue) => Get(key, defaultValue, s => double.Parse(s, Inv));
        public DateTime GetValueOrDefault(string key, DateTime defaultValue) =>
            Get(key, defaultValue, s => DateTime.Parse(s, Inv, DateTimeStyles.RoundtripKind));

        /// <summary>A null string removes the key.</summary>
        public bool AddOrUpdateValue(string key, string value) => Set(key, "string", value);
        public bool AddOrUpdateValue(string key, bool value) => Set(key, "bool", value.ToString(Inv));
        public bool AddOrUpdateValue(string key, int value) => Set(key, "int", value.ToString(Inv));
        public bool AddOrUpdateValue(string key, double value) => Set(key, "double", value.ToString("R", Inv));
        public bool AddOrUpdateValue(string key, DateTime value) => Set(key, "DateTime", value.ToString("O", Inv));
    }
}
