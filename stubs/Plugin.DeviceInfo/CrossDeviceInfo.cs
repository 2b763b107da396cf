// Stand-in for Xam.Plugin.DeviceInfo: the host phone's facts; its id is a GUID kept in the data folder.
using System;
using System.IO;
using Plugin.DeviceInfo.Abstractions;

namespace Plugin.DeviceInfo
{
    /// <summary>Entry point of the plugin.</summary>
    public static class CrossDeviceInfo
    {
        public static IDeviceInfo Current { get; } = new DeviceInfoImplementation();
    }

    /// <summary>An Android phone.</summary>
    class DeviceInfoImplementation : IDeviceInfo
    {
        static readonly object gate = new object();

        /// <summary>
        /// Fixed text here, where the plugin reports the phone's own model name.
        /// </summary>
        public string Model => "Android phone (host)";
        public Idiom Idiom => Idiom.Phone;
        public Platform Platform => Platform.Android;

        public string Id
        {
            get
            {
                // Unlike the plugin, which reads Android's device ID, this stub makes a GUID once
                // and reuses it from this file.
                var path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Plugin.DeviceInfo.id");
                lock (gate)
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

        /// <summary>With <paramref name="usingPhoneId"/>, the device id; otherwise a fresh GUID.</summary>
        public string GenerateAppId(bool usingPhoneId = false) =>
            usingPhoneId ? Id : Guid.NewGuid().ToString();
    }
}

namespace Plugin.DeviceInfo.Abstractions
{
    public interface IDeviceInfo
    {
        string Id { get; }
        string Model { get; }
        Idiom Idiom { get; }
        Platform Platform { get; }
        string GenerateAppId(bool usingPhoneId = false);
    }

    public enum Idiom
    {
        Unknown,
        Phone,
        Tablet,
    }

    public enum Platform
    {
        Unknown,
        Android,
        iOS,
    }
}
