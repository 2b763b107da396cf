/*
 * Restyles a TextEditEntry's native EditText with a transparent background, centred text and fixed
 * padding, and maps its Keyboard to a raw Android input type. It also keeps the cursor at the end
 * of the text when the password setting changes.
 */
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms;
using Entry = Xamarin.Forms.Entry;
using Android.Content;
using SELLEZO.Controls;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Text;
using Android.Graphics;
using SELLEZO.Helpers;

namespace SELLEZO.Droid.Renderers
{
    public class TextEditEntryRenderer : Xamarin.Forms.Platform.Android.EntryRenderer
    {
        public TextEditEntryRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
        {
            base.OnElementChanged(e);
            if (Control != null)
            {
                try
                {
                    var gradientDrawable = new GradientDrawable();
                    gradientDrawable.SetColor(Android.Graphics.Color.Transparent);
                    Control.Gravity = GravityFlags.Center;
                    Control.SetBackground(gradientDrawable);
                    // Android padding is in pixels, so these fixed values do not scale with screen
                    // density.
                    Control.SetPadding(10, -5, 10, 10);
                    // A non-TextEditEntry element makes this cast throw. The catch logs it, and
                    // the background, gravity and padding above stay applied.
                    TextEditEntry customEntry = (TextEditEntry)e.NewElement;
                    if (customEntry.Keyboard == Keyboard.Numeric)
                    {
                        Control.SetRawInputType(InputTypes.ClassNumber);
                    }
                    else if (customEntry.Keyboard == Keyboard.Email)
                    {
                        Control.SetRawInputType(InputTypes.TextVariationEmailAddress);
                    }
                    else if (customEntry.Keyboard == Keyboard.Telephone)
                    {
                        Control.SetRawInputType(InputTypes.ClassPhone);
                    }
                    else
                    {
                        // Any keyboard other than Numeric, Email or Telephone only turns off
                        // suggestions.
                        Control.SetRawInputType(InputTypes.TextFlagNoSuggestions);
                    }
                }
                catch (System.Exception ex)
                {
                    ErrorHelper.LoggingError(ex);
                }

            }
        }

        protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            // Runs only when the text is non-empty. Setting the selection to the text length puts
            // the cursor after the last character.
            if (e.PropertyName == "IsPassword" && Control.Text != null && Control.Text.Length > 0)
            {
                Control.SetSelection(Control.Text.Length);
            }
        }
    }
}
