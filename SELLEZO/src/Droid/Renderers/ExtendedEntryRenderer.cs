/*
 * Styles a Xamarin.Forms Entry's native EditText from ExtendedEntry properties. It draws a white
 * rounded background whose border can switch to an error colour, sets horizontal padding, and
 * keeps text vertically centred while following the horizontal alignment. Each part is applied
 * when an element attaches. Afterwards each part is refreshed only when one of its own properties
 * changes, so the three update methods do not depend on each other.
 */
using Android.Content;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using static Android.Graphics.Drawables.GradientDrawable;
using Entry = Xamarin.Forms.Entry;
using AColor = Android.Graphics.Color;

namespace SELLEZO.Droid.Renderers
{
    public class ExtendedEntryRenderer : Xamarin.Forms.Platform.Android.EntryRenderer
    {
        // https://developer.android.com/reference/android/view/Gravity#NO_GRAVITY
        // https://stackoverflow.com/questions/50314731/how-to-get-vertical-align-center-for-textview-of-fixed-height-in-absolutelayout
        const GravityFlags DefaultGravity = GravityFlags.CenterVertical;

        public ExtendedEntryRenderer(Context context) : base(context)
        {

        }

        protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
        {
            base.OnElementChanged(e);

            // Skips styling while there is no native EditText or when the element is being
            // detached.
            if (Control == null || e.NewElement == null)
                return;

            Control.Gravity = DefaultGravity; //Without this the text styling will bu bottom-aligned

            // Every update reads ExtendedEntry properties, so the element is expected to be that
            // subclass.
            var entry = Element as Controls.ExtendedEntry;

            UpdateBackground(entry);
            UpdatePadding(entry);
            // Replaces the gravity set above with a combined value that still contains
            // CenterVertical.
            UpdateTextAlighnment(entry);
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            if (Control == null)
                return;

            var entry = Element as Controls.ExtendedEntry;

            // Any of these five properties rebuilds the whole background, because border, colour
            // and radius all live in one drawable.
            if (e.PropertyName == Controls.ExtendedEntry.BorderWidthProperty.PropertyName ||
                e.PropertyName == Controls.ExtendedEntry.IsBorderErrorVisibleProperty.PropertyName ||
                e.PropertyName == Controls.ExtendedEntry.BorderErrorColorProperty.PropertyName ||
                e.PropertyName == Controls.ExtendedEntry.BorderRadiusProperty.PropertyName ||
                e.PropertyName == Controls.ExtendedEntry.BackgroundColorProperty.PropertyName)
            {
                UpdateBackground(entry);
            }
            else if (e.PropertyName == Controls.ExtendedEntry.LeftPaddingProperty.PropertyName ||
                e.PropertyName == Controls.ExtendedEntry.RightPaddingProperty.PropertyName)
            {
                UpdatePadding(entry);
            }
            else if (e.PropertyName == Entry.HorizontalTextAlignmentProperty.PropertyName)
            {
                UpdateTextAlighnment(entry);
            }
        }

        private void UpdateBackground(Controls.ExtendedEntry extendedEntry)
        {
            var nativeControl = Control;
            GradientDrawable gradientDrawable = new GradientDrawable();
            gradientDrawable.SetShape(ShapeType.Rectangle);
            // Radius and width reach the drawable without pixel conversion, and the width is
            // truncated to an int.
            gradientDrawable.SetCornerRadius(extendedEntry.BorderRadius);
            gradientDrawable.SetColor(AColor.White);

            // The error colour replaces the light gray stroke only while IsBorderErrorVisible is
            // true; the fill stays white either way.
            if (extendedEntry.IsBorderErrorVisible)
            {
                gradientDrawable.SetStroke((int)extendedEntry.BorderWidth, extendedEntry.BorderErrorColor.ToAndroid());
            }
            else
            {
                gradientDrawable.SetStroke((int)extendedEntry.BorderWidth, AColor.LightGray);
            }

            nativeControl.SetBackground(gradientDrawable);
        }

        private void UpdatePadding(Controls.ExtendedEntry extendedEntry)
        {
            // Horizontal padding is converted to pixels; vertical padding is always 0.
            Control.SetPadding((int)Context.ToPixels(extendedEntry.LeftPadding), 0, (int)Context.ToPixels(extendedEntry.RightPadding), 0);
        }

        private void UpdateTextAlighnment(Controls.ExtendedEntry extendedEntry)
        {
            //https://developer.android.com/reference/android/view/Gravity#TOP
            GravityFlags horizontalGravityFlagsUpdate = DefaultGravity;
            // For example, Center gives CenterVertical | CenterHorizontal, the same as plain
            // Center gravity. Any alignment outside these three cases leaves only CenterVertical.
            switch (extendedEntry.HorizontalTextAlignment)
            {
                case Xamarin.Forms.TextAlignment.Start:
                    horizontalGravityFlagsUpdate |= GravityFlags.Start;
                    break;
                case Xamarin.Forms.TextAlignment.Center:
                    horizontalGravityFlagsUpdate |= GravityFlags.CenterHorizontal;
                    break;
                case Xamarin.Forms.TextAlignment.End:
                    horizontalGravityFlagsUpdate |= GravityFlags.End;
                    break;
            }

            Control.Gravity = horizontalGravityFlagsUpdate;
        }
    }
}
