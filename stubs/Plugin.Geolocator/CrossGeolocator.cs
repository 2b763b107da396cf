// Stand-in for Xam.Plugin.Geolocator: the device's position is the one the host holds.
using System;
using System.Threading;
using System.Threading.Tasks;
using Plugin.Geolocator.Abstractions;

namespace Plugin.Geolocator
{
    /// <summary>Entry point of the plugin.</summary>
    public static class CrossGeolocator
    {
        public static bool IsSupported => true;

        public static IGeolocator Current { get; } = new GeolocatorImplementation();

        /// <summary>The host phone's position; the host sets it (default: a point in Lakeland, Florida). Null means no fix.</summary>
        public static Position DevicePosition { get; set; } = new Position(28.0395, -81.9498);
    }

    class GeolocatorImplementation : IGeolocator
    {
        public bool IsGeolocationAvailable => true;
        public bool IsGeolocationEnabled => true;

        public Task<Position> GetPositionAsync(TimeSpan? timeout = null, CancellationToken? token = null, bool includeHeading = false)
        {
            token?.ThrowIfCancellationRequested();
            var at = CrossGeolocator.DevicePosition;
            return Task.FromResult(at == null ? null : new Position(at.Latitude, at.Longitude));
        }
    }
}

namespace Plugin.Geolocator.Abstractions
{
    public interface IGeolocator
    {
        bool IsGeolocationAvailable { get; }
        bool IsGeolocationEnabled { get; }
        Task<Position> GetPositionAsync(TimeSpan? timeout = null, CancellationToken? token = null, bool includeHeading = false);
    }

    public class Position
    {
        public Position() { }

        public Position(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }
}
