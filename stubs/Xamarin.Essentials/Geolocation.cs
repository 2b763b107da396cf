// Stand-in for Xamarin.Essentials Geolocation, Location and Permissions: the device's position is the one the host holds.
using System;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public class Location
    {
        public Location() { }

        public Location(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }

    /// <summary>Answers the host's position, <see cref="DeviceLocation"/>; null when the host holds none.</summary>
    public static class Geolocation
    {
        /// <summary>The host phone's position; the host sets it (default: a point in Lakeland, Florida).</summary>
        public static Location DeviceLocation { get; set; } = new Location(28.0395, -81.9498);

        /// <summary>
        /// Returns the host's position without asking for a fix; Xamarin.Essentials can return null
        /// when no location is cached.
        /// </summary>
        public static Task<Location> GetLastKnownLocationAsync() => Task.FromResult(Copy());

        public static Task<Location> GetLocationAsync() => Task.FromResult(Copy());

        static Location Copy()
        {
            var at = DeviceLocation;
            return at == null ? null : new Location(at.Latitude, at.Longitude);
        }
    }

    /// <summary>
    /// Xamarin.Essentials also has Disabled (2) and Restricted (4), which this stub leaves out.
    /// </summary>
    public enum PermissionStatus
    {
        Unknown = 0,
        Denied = 1,
        Granted = 3,
    }

    /// <summary>Runtime permissions; the host phone grants every one.</summary>
    public static class Permissions
    {
        public static Task<PermissionStatus> CheckStatusAsync<TPermission>() where TPermission : BasePermission, new() =>
            new TPermission().CheckStatusAsync();

        public static Task<PermissionStatus> RequestAsync<TPermission>() where TPermission : BasePermission, new() =>
            new TPermission().RequestAsync();

        public abstract class BasePermission
        {
            /// <summary>
            /// Always Granted; Xamarin.Essentials reports or asks for the real platform status.
            /// </summary>
            public virtual Task<PermissionStatus> CheckStatusAsync() => Task.FromResult(PermissionStatus.Granted);
            public virtual Task<PermissionStatus> RequestAsync() => Task.FromResult(PermissionStatus.Granted);
        }

        public class Camera : BasePermission { }

        public class LocationWhenInUse : BasePermission { }
    }

    public class FeatureNotSupportedException : NotSupportedException
    {
        public FeatureNotSupportedException() { }
        public FeatureNotSupportedException(string message) : base(message) { }
    }

    public class FeatureNotEnabledException : InvalidOperationException
    {
        public FeatureNotEnabledException() { }
        public FeatureNotEnabledException(string message) : base(message) { }
    }

    public class PermissionException : UnauthorizedAccessException
    {
        public PermissionException(string message) : base(message) { }
    }
}
