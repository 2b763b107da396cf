/*
 * Gives a ShadowView a background drawable chosen from its flags when the element is attached.
 * Among the HasShadow variants, the first true flag in the order X0Y0, X0Y10, X0Y0R8 wins.
 * HasBoxShadow is applied afterwards, so its background replaces any of those.
 */
using Android.Content;
using SELLEZO.Droid.Renderers.ShadowViewRenderer;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using SELLEZO.Controls;

[assembly: ExportRenderer(typeof(SELLEZO.Controls.ShadowView), typeof(ShadowViewRenderer))]
namespace SELLEZO.Droid.Renderers.ShadowViewRenderer
{
    public class ShadowViewRenderer : BoxRenderer
    {
        public ShadowViewRenderer(Context context) : base(context) { }

        protected override void OnElementChanged(ElementChangedEventArgs<BoxView> e)
        {
            base.OnElementChanged(e);
            if (e.NewElement != null || e.NewElement is ShadowView)
            {
                var shadow = (ShadowView)e.NewElement;
                // With none of the three variant flags set, HasShadow alone changes nothing.
                if (shadow.HasShadow)
                {
                    if (shadow.AndroidX0Y0)
                        ViewGroup.SetBackgroundResource(Resource.Drawable.ShadowX0Y0);
                    else if (shadow.AndroidX0Y10)
                        ViewGroup.SetBackgroundResource(Resource.Drawable.ShadowX0Y10);
                    else if (shadow.AndroidX0Y0R8)
                        ViewGroup.SetBackgroundResource(Resource.Drawable.ShadowX0Y0R8);
                }
                if (shadow.HasBoxShadow)
                {
                    ViewGroup.SetBackgroundResource(Resource.Drawable.RoundedBlackShadow);
                }
            }
        }
    }
}
