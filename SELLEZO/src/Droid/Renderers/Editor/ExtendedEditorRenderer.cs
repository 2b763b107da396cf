/*
 * Removes the native background and all margins and padding from Xamarin.Forms Editor controls on
 * Android. The text then sits flush with its container, and any border must come from the
 * surrounding layout.
 */
using Android.Content;
using LayerDrawable = Android.Graphics.Drawables.LayerDrawable;
using Paint = Android.Graphics.Paint;
using PaintStyle = Android.Graphics.PaintStyle;

using Xamarin.Forms.Platform.Android.AppCompat;
using Xamarin.Forms.Platform.Android;
using System.ComponentModel;
using Xamarin.Forms;
using SELLEZO.Droid.Renderers.Editor;
using Android.Views;


namespace SELLEZO.Droid.Renderers.Editor
{
    
    public class ExtendedEditorRenderer : EditorRenderer
    {
        public ExtendedEditorRenderer(Context context) : base(context)
        {
        }
        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.Editor> e)
        {
            base.OnElementChanged(e);

            if (Control != null)
            {
                // Styling is applied only when the renderer first attaches. A later element swap
                // reuses the already-styled control.
                if (e.OldElement == null)
                {
                    // A null background removes the default Android edit-text background,
                    // including its underline.
                    Control.Background = null;

                    // The control's existing layout parameters are copied and only the margins are
                    // zeroed. The result is applied to both the renderer and the control, so
                    // neither adds spacing.
                    var layoutParameters = new ViewGroup.MarginLayoutParams(Control.LayoutParameters);
                    layoutParameters.SetMargins(0, 0, 0, 0);
                    this.LayoutParameters = layoutParameters;

                    Control.LayoutParameters = layoutParameters;
                    // Padding is cleared on both the inner control and the renderer view, so no
                    // inset remains at either level.
                    Control.SetPadding(0, 0, 0, 0);
                    base.SetPadding(0, 0, 0, 0);
                }
            }
        }
    }
}
