/*
 * Replaces the native background of every Xamarin.Forms Frame with a transparent rectangle and a
 * dashed border in the frame's BorderColor. The background is built once, when the element is
 * attached.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Java.Interop;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms.Platform.Android.AppCompat;

namespace SELLEZO.Droid.Renderers.ExtendedFrame
{
    public class ExtendedFrameRenderer : Xamarin.Forms.Platform.Android.AppCompat.FrameRenderer
    {
        public ExtendedFrameRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(Xamarin.Forms.Platform.Android.ElementChangedEventArgs<Frame> e)
        {
            base.OnElementChanged(e);

            if (Control != null)
            {
                // The background is set only inside OnElementChanged. A BorderColor changed later
                // is not picked up.
                this.UpdateBackground();
            }
        }

      
        private void UpdateBackground()
        {
            if (Element is Frame frame)
            {
                float radios =frame.CornerRadius;
                GradientDrawable drw=new GradientDrawable();
                const float adjustment = 2f;
                const int border_width = 3;
                // The corner radius is a fixed 2 pixels, whatever CornerRadius the frame has.
                drw.SetCornerRadius(adjustment);
                drw.SetColor(Android.Graphics.Color.Transparent);
                // The stroke is 3 pixels wide and drawn as 20-pixel dashes with 10-pixel gaps.
                // Because the fill is transparent and replaces the background, the frame's own
                // background colour is not drawn.
                drw.SetStroke(border_width, frame.BorderColor.ToAndroid(),20,10);
                Control.SetBackground(drw);
            }
        }
    }
}
