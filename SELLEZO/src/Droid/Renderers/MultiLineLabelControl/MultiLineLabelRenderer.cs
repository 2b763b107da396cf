/*
 * Lets a MultiLineLabel show a fixed number of lines: when its Lines value is not -1, the native
 * text view leaves single-line mode and is set to exactly that many lines. The value is read only
 * when the element is attached, so later changes to Lines are not applied here.
 */
using Android.Content;
using SELLEZO.Controls;
using SELLEZO.Droid.Renderers.MultiLineLabelControl;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(SELLEZO.Controls.MultiLineLabel), typeof(MultiLineLabelRenderer))]
namespace SELLEZO.Droid.Renderers.MultiLineLabelControl
{
    public class MultiLineLabelRenderer : LabelRenderer
    {
        public MultiLineLabelRenderer(Context context) : base(context) { }

        protected override void OnElementChanged(ElementChangedEventArgs<Label> e)
        {
            base.OnElementChanged(e);
            if ((MultiLineLabel)Element is MultiLineLabel multiLineLabel)
            {
                if (multiLineLabel.Lines != -1)
                {
                    Control.SetSingleLine(false);
                    Control.SetLines(multiLineLabel.Lines);
                }
            }
        }
    }
}
