// Stand-in for CarouselView.FormsPlugin's Android renderer: the head only initialises it. No
// native view is drawn here, so Init has nothing to set up.
namespace CarouselView.FormsPlugin.Android
{
    /// <summary>
    /// The carousel renderer's entry point.
    /// </summary>
    public class CarouselViewRenderer
    {
        /// <summary>
        /// Called once from MainActivity.OnCreate.
        /// </summary>
        public static void Init()
        {
        }
    }
}
