/*
 * Styles an AutoSuggestBox's native text field from ExtendedAutoSuggestBox properties: a white
 * rounded rectangle with a light gray border, horizontal padding and vertically centred text. The
 * styling is applied when an element attaches. It is applied again whenever a border, background
 * or padding property changes.
 */
using Android.Content;
using Android.Graphics.Drawables;
using Android.Views;
using dotMorten.Xamarin.Forms;
using dotMorten.Xamarin.Forms.Platform.Android;
using System.ComponentModel;
using SELLEZO.Controls;
using Xamarin.Forms.Platform.Android;
using static Android.Graphics.Drawables.GradientDrawable;
using AColor = Android.Graphics.Color;

namespace SELLEZO.Droid.Renderers
{
    public class ExtendedAutoSuggestBoxRenderer : AutoSuggestBoxRenderer
    {
        // https://developer.android.com/reference/android/view/Gravity#NO_GRAVITY
        // https://stackoverflow.com/questions/50314731/how-to-get-vertical-align-center-for-textview-of-fixed-height-in-absolutelayout
        const GravityFlags DefaultGravity = GravityFlags.CenterVertical;

        public ExtendedAutoSuggestBoxRenderer(Context context) : base (context)
        {
        }

        protected override void OnElementChanged (ElementChangedEventArgs<AutoSuggestBox> e)
        {
            base.OnElementChanged (e);

            // Nothing is styled while there is no native control or when the element is being
            // detached.
            if (Control == null || e.NewElement == null)
                return;

            Control.Gravity = DefaultGravity; //Without this the text styling will bu bottom-aligned
            // Both updates read ExtendedAutoSuggestBox properties, so the element is expected to
            // be that subclass.
            var entry = Element as ExtendedAutoSuggestBox;

            UpdateBackground(entry);
            UpdatePadding(entry);
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            if (Control == null)
                return;

            var entry = Element as ExtendedAutoSuggestBox;

            if (e.PropertyName == ExtendedAutoSuggestBox.BorderWidthProperty.PropertyName ||
                e.PropertyName == ExtendedAutoSuggestBox.BorderRadiusProperty.PropertyName ||
                e.PropertyName == ExtendedAutoSuggestBox.BackgroundColorProperty.PropertyName)
            {
                UpdateBackground(entry);
            }
            else if (e.PropertyName == ExtendedAutoSuggestBox.LeftPaddingProperty.PropertyName ||
                e.PropertyName == ExtendedAutoSuggestBox.RightPaddingProperty.PropertyName)
            {
                UpdatePadding(entry);
            }
        }

        /// <summary>
        /// Builds a new drawable on every call. The fill is always white and the stroke always
        /// light gray, so a BackgroundColor change only redraws the same colours. Radius and width
        /// skip the ToPixels conversion that padding uses, and a width of 1.5 becomes 1.
        /// </summary>
        private void UpdateBackground(ExtendedAutoSuggestBox extendedEntry)
        {
            var nativeControl = Control;
            GradientDrawable gradientDrawable = new GradientDrawable();
            gradientDrawable.SetShape(ShapeType.Rectangle);
            gradientDrawable.SetCornerRadius(extendedEntry.BorderRadius);
            gradientDrawable.SetColor(AColor.White);
            gradientDrawable.SetStroke((int)extendedEntry.BorderWidth, AColor.LightGray);

            nativeControl.SetBackground(gradientDrawable);
        }

        private void UpdatePadding(ExtendedAutoSuggestBox extendedEntry)
        {
            // Left and right padding are converted from device-independent units to pixels, so 10
            // on a density-2 screen gives 20 px. Top and bottom padding are forced to 0.
            Control.SetPadding((int)Context.ToPixels(extendedEntry.LeftPadding), 0, (int)Context.ToPixels(extendedEntry.RightPadding), 0);
        }
    }
}
