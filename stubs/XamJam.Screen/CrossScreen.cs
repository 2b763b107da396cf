// Stand-in for the XamJam Screen plugin: the host phone's screen, 1080x2340 pixels at density 2.75, in device-independent units.
using Plugin.XamJam.Screen.Abstractions;

namespace Plugin.XamJam.Screen
{
    /// <summary>Entry point of the plugin.</summary>
    public static class CrossScreen
    {
        public static IScreen Current { get; } = new ScreenImplementation();
    }

    class ScreenImplementation : IScreen
    {
        const double Density = 2.75;

        public ScreenSize Size => new ScreenSize(1080 / Density, 2340 / Density);
    }
}

namespace Plugin.XamJam.Screen.Abstractions
{
    public interface IScreen
    {
        /// <summary>The screen size in device-independent units.</summary>
        ScreenSize Size { get; }
    }

    public readonly struct ScreenSize
    {
        public ScreenSize(double width, double height)
        {
            Width = width;
            Height = height;
        }

        public double Width { get; }
        public double Height { get; }
    }
}
