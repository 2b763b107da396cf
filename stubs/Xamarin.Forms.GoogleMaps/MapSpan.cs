// Stands in for Xamarin.Forms.GoogleMaps.MapSpan (Xamarin.Forms.GoogleMaps package).
using System;

namespace Xamarin.Forms.GoogleMaps
{
    /// <summary>A rectangular region of the map: a center and its height and width in degrees.</summary>
    public sealed class MapSpan
    {
        /// <summary>Mean radius of the earth used for the degree conversions.</summary>
        public const double EarthRadiusMeters = 6371008.8;
        const double MetersPerDegreeLatitude = EarthRadiusMeters * Math.PI / 180.0;

        public MapSpan(Position center, double latitudeDegrees, double longitudeDegrees)
        {
            Center = center;
            LatitudeDegrees = Math.Min(Math.Abs(latitudeDegrees), 180.0);
            LongitudeDegrees = Math.Min(Math.Abs(longitudeDegrees), 360.0);
        }

        public Position Center { get; }
        public double LatitudeDegrees { get; }
        public double LongitudeDegrees { get; }

        /// <summary>Half the span's height, the distance from the center to the top or bottom edge.</summary>
        public Distance Radius
        {
            get
            {
                var latMeters = LatitudeDegrees / 2 * MetersPerDegreeLatitude;
                var lonMeters = LongitudeDegrees / 2 * MetersPerDegreeLatitude * Math.Cos(Center.Latitude * Math.PI / 180.0);
                return new Distance(Math.Min(latMeters, Math.Abs(lonMeters)));
            }
        }

        /// <summary>A span whose edges lie the given distance north, south, east and west of the center.</summary>
        public static MapSpan FromCenterAndRadius(Position center, Distance radius)
        {
            var latDegrees = 2 * radius.Meters / MetersPerDegreeLatitude;
            var cosLat = Math.Cos(center.Latitude * Math.PI / 180.0);
            var lonDegrees = cosLat < 1e-9 ? 360.0 : latDegrees / cosLat;
            return new MapSpan(center, latDegrees, lonDegrees);
        }

        public override string ToString() => $"{Center} ({LatitudeDegrees}° x {LongitudeDegrees}°)";
    }
}
