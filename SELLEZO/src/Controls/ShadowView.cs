using Xamarin.Forms;

namespace SELLEZO.Controls
{
    /// <summary>
    /// A box whose flags choose the shadow the platform paints behind it.
    /// </summary>
    public class ShadowView : BoxView
    {
        public bool HasShadow { get; set; }
        public bool HasBoxShadow { get; set; }
        public bool AndroidX0Y0 { get; set; }
        public bool AndroidX0Y10 { get; set; }
        public bool AndroidX0Y0R8 { get; set; }
    }
}
