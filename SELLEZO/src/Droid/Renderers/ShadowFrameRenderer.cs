/*
 * Gives a ShadowFrame an Android shadow. When HasShadow is set, ShadowRadius becomes both the card
 * elevation and the view elevation, and ShadowColor becomes the outline spot shadow colour. Frames
 * that are not ShadowFrame keep the base renderer's behaviour.
 */
using Android.Content;
using Xamarin.Forms.Platform.Android;
using SELLEZO.Controls;
using SELLEZO.Helpers;
using Xamarin.Forms.Platform.Android.FastRenderers;
using Frame = Xamarin.Forms.Frame;

namespace SELLEZO.Droid.Renderers
{
    public class ShadowFrameRenderer : Xamarin.Forms.Platform.Android.FastRenderers.FrameRenderer
    {
        public ShadowFrameRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Frame> e)
        {
            base.OnElementChanged(e);

            var shadowFrame = e.NewElement as ShadowFrame;
            if (shadowFrame == null)
                return;

            if (shadowFrame.HasShadow)
            {
                try
                {
                    // create shadow with custom parameters  
                    CardElevation = shadowFrame.ShadowRadius;
                    Elevation = shadowFrame.ShadowRadius;
                    SetOutlineSpotShadowColor(shadowFrame.ShadowColor.ToAndroid());
                }
                catch (System.Exception ex)
                {
                    // A failure is logged rather than thrown, and any values set before it stay
                    // applied.
                    ErrorHelper.LoggingError(ex);
                }
            }
        }
    }
}
