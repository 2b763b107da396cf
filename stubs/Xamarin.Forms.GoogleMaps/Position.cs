// Stands in for Xamarin.Forms.GoogleMaps.Position (Xamarin.Forms.GoogleMaps package).
using System;

namespace Xamarin.Forms.GoogleMaps
{
    /// <summary>A latitude/longitude pair in degrees. Latitude is clamped to ±90, longitude wrapped into ±180.</summary>
    public struct Position : IEquatable<Position>
    {
        public Position(double latitude, double longitude)
        {
            Latitude = Math.Min(Math.Max(latitude, -90.0), 90.0);
            Longitude = WrapLongitude(longitude);
        }

        public double Latitude { get; }
        public double Longitude { get; }

        internal static double WrapLongitude(double longitude)
        {
            if (double.IsNaN(longitude) || double.IsInfinity(longitude))
                return longitude;
            var wrapped = (longitude + 180.0) % 360.0;
            if (wrapped < 0)
                wrapped += 360.0;
            return wrapped - 180.0;
        }

        public bool Equals(Position other) => Latitude.Equals(other.Latitude) && Longitude.Equals(other.Longitude);
        public override bool Equals(object obj) => obj is Position p && Equals(p);
        public override int GetHashCode() => HashCode.Combine(Latitude, Longitude);
        public static bool operator ==(Position left, Position right) => left.Equals(right);
        public static bool operator !=(Position left, Position right) => !left.Equals(right);
        public override string ToString() => $"{Latitude}, {Longitude}";
    }
}
