// Stands in for Xamarin.Forms.GoogleMaps.BitmapDescriptor and BitmapDescriptorFactory (Xamarin.Forms.GoogleMaps package).
namespace Xamarin.Forms.GoogleMaps
{
    public enum BitmapDescriptorType
    {
        Default,
        Bundle
    }

    /// <summary>Names the image a pin is drawn with; nothing is loaded.</summary>
    public sealed class BitmapDescriptor
    {
        internal BitmapDescriptor(BitmapDescriptorType type, string bundleName)
        {
            Type = type;
            BundleName = bundleName;
        }

        public BitmapDescriptorType Type { get; }
        public string BundleName { get; }

        public override string ToString() => BundleName ?? Type.ToString();
    }

    public static class BitmapDescriptorFactory
    {
        /// <summary>An image from the app's bundled resources, by file name.</summary>
        public static BitmapDescriptor FromBundle(string bundleName) => new BitmapDescriptor(BitmapDescriptorType.Bundle, bundleName);
    }
}
