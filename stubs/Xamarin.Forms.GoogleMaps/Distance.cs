// Stands in for Xamarin.Forms.GoogleMaps.Distance (Xamarin.Forms.GoogleMaps package).
using System;

namespace Xamarin.Forms.GoogleMaps
{
    /// <summary>A length held in meters, convertible to and from miles and kilometers.</summary>
    public struct Distance : IEquatable<Distance>
    {
        public const double MetersPerMile = 1609.344;
        public const double MetersPerKilometer = 1000.0;

        public Distance(double meters)
        {
            Meters = meters;
        }

        public double Meters { get; }
        public double Miles => Meters / MetersPerMile;
        public double Kilometers => Meters / MetersPerKilometer;

        public static Distance FromMeters(double meters) => new Distance(meters);
        public static Distance FromMiles(double miles) => new Distance(miles * MetersPerMile);
        public static Distance FromKilometers(double kilometers) => new Distance(kilometers * MetersPerKilometer);

        public bool Equals(Distance other) => Meters.Equals(other.Meters);
        public override bool Equals(object obj) => obj is Distance d && Equals(d);
        public override int GetHashCode() => Meters.GetHashCode();
        public static bool operator ==(Distance left, Distance right) => left.Equals(right);
        public static bool operator !=(Distance left, Distance right) => !left.Equals(right);
        public override string ToString() => $"{Meters} m";
    }
}
