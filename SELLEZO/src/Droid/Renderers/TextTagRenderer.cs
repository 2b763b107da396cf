/*
 * Applies a TextTag's TagLineHeight to the native label as extra line spacing, added to the normal
 * height with a multiplier of 1, then relays out the label.
 */
using Android.Content;
using SELLEZO.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace SELLEZO.Droid.Renderers
{
    public class TextTagRenderer : LabelRenderer
    {
        protected TextTag LineSpacingLabel { get; private set; }

        public TextTagRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Label> e)
        {
            base.OnElementChanged(e);

            // Set only for the first element, so a later element swap keeps reading the first
            // TextTag's line height.
            if (e.OldElement == null)
                LineSpacingLabel = (TextTag)Element;//modify carefully.

            var lineHeight = LineSpacingLabel.TagLineHeight;
            Control.SetLineSpacing((float)lineHeight, 1);
            UpdateLayout();
        }
    }
}
