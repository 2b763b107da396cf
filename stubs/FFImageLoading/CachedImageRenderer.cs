// Stand-in for FFImageLoading.Forms' Android renderer: the head only initialises it. No image is
// drawn here, so Init has nothing to set up.
namespace FFImageLoading.Forms.Platform
{
    /// <summary>
    /// The cached-image renderer's entry point.
    /// </summary>
    public static class CachedImageRenderer
    {
        /// <summary>
        /// Called once from MainActivity.OnCreate.
        /// </summary>
        public static void Init(bool? enableFastRenderer)
        {
        }
    }
}
