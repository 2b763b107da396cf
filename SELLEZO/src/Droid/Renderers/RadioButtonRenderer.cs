/*
 * Renders the app's RadioButton control as an AppCompatRadioButton with a tinted checkbox
 * drawable. Text, checked state, font, size, padding and colours are kept in step with the
 * element. The native control is created only when none exists yet, and its CheckedChange handler
 * is moved from the old element to the new one. Checked, unchecked and disabled colours are
 * written to CheckUtils rather than kept per renderer. Native taps are written back to IsChecked.
 */
using System;
using System.ComponentModel;
using Android.Content.Res;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.Core.Widget;
using SELLEZO.Controls;
using SELLEZO.Droid.Renderers;
using SELLEZO.Droid.Renderers.RadioButton;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using AColor = Android.Graphics.Color;
using RadioButton = SELLEZO.Controls.RadioButton;
using Typeface = Android.Graphics.Typeface;

[assembly: ExportRenderer(typeof(RadioButton), typeof(RadioButtonRenderer))]
namespace SELLEZO.Droid.Renderers
{
    public class RadioButtonRenderer : ViewRenderer<SELLEZO.Controls.RadioButton, AppCompatRadioButton>
    {
        /// <summary>
        /// Captured from the native button when it is first created, so UpdateTextColor can restore
        /// the platform colours when the element's TextColor is Default.
        /// </summary>
        private ColorStateList defaultTextColor;
        public RadioButtonRenderer(Android.Content.Context context) : base(context) { }

        protected override void OnElementChanged(ElementChangedEventArgs<SELLEZO.Controls.RadioButton> e)
        {
            base.OnElementChanged(e);

            if (e.OldElement != null)
            {
                // Detaches the handler before the control is reused, so a single tap does not set
                // IsChecked twice.
                Control.CheckedChange -= CheckBoxCheckedChange;
            }

            if (e.NewElement != null)
            {
                // Runs before the native button and its tinted drawable are created below. The
                // colours are written to CheckUtils itself, not to this renderer, so every
                // renderer that writes them shares the same values.
                UpdateCheckUncheckColor();

                if (Control == null)
                {
                    var radioButtonNative = new AppCompatRadioButton(Context);
                    radioButtonNative.SetButtonDrawable(CheckUtils.TintDrawable(this, Resource.Drawable.ic_bit_checkbox_checked));

                    defaultTextColor = radioButtonNative.TextColors;

                    SetNativeControl(radioButtonNative);
                }

                // Subscribed before Checked is assigned, so an initial state that differs from the
                // native default raises CheckedChange. That handler writes the same value back to
                // the element.
                Control.CheckedChange += CheckBoxCheckedChange;

                Control.Text = e.NewElement.Text;
                Control.Checked = e.NewElement.IsChecked;

                UpdateTextColor();
                UpdateTextPadding();

                // A FontSize of 0 or less leaves the native text size unchanged.
                if (e.NewElement.FontSize > 0)
                {
                    Control.TextSize = (float)e.NewElement.FontSize;
                }

                if (!string.IsNullOrEmpty(e.NewElement.FontName))
                {
                    Control.Typeface = TrySetFont(e.NewElement.FontName);
                }
            }
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            if (Control == null || Element == null)
                return;

            if (e.PropertyName == "IsChecked")
            {
                // Writing Checked fires CheckedChange, which assigns the same value back. An equal
                // bindable value raises no change, so this does not loop.
                Control.Checked = Element.IsChecked;
            }
            else if (e.PropertyName == SELLEZO.Controls.RadioButton.TextColorProperty.PropertyName)
            {
                UpdateTextColor();
            }
            else if (e.PropertyName == SELLEZO.Controls.RadioButton.FontNameProperty.PropertyName)
            {
                if (!string.IsNullOrEmpty(Element.FontName))
                {
                    Control.Typeface = TrySetFont(Element.FontName);
                }
            }
            else if (e.PropertyName == SELLEZO.Controls.RadioButton.FontSizeProperty.PropertyName)
            {
                if (Element.FontSize > 0)
                {
                    Control.TextSize = (float)Element.FontSize;
                }
            }
            else if (e.PropertyName == Xamarin.Forms.Button.TextProperty.PropertyName)
            {
                Control.Text = Element.Text;
            }
            else if (e.PropertyName == VisualElement.IsEnabledProperty.PropertyName)
            {
                // The enabled state drives text colour, because a disabled button is drawn light
                // gray.
                UpdateTextColor();
            }
            else if (e.PropertyName == SELLEZO.Controls.RadioButton.CheckedColorProperty.PropertyName ||
                e.PropertyName == SELLEZO.Controls.RadioButton.UnCheckedColorProperty.PropertyName)
            {
                UpdateCheckUncheckColor();
            }
            else if (e.PropertyName == SELLEZO.Controls.RadioButton.TextPaddingProperty.PropertyName)
            {
                UpdateTextPadding();
            }
        }

        private void UpdateCheckUncheckColor()
        {
            if (Element != null)
            {
                CheckUtils.CheckedColor = Element.CheckedColor.ToAndroid();
                CheckUtils.UnCheckedColor = Element.UnCheckedColor.ToAndroid();
                CheckUtils.DisabledColor = Element.DisabledColor.ToAndroid();
            }
        }

        void CheckBoxCheckedChange(object sender, Android.Widget.CompoundButton.CheckedChangeEventArgs e)
        {
            if (Element != null)
            {
                Element.IsChecked = e.IsChecked;
            }
        }

        /// <summary>
        /// Loads the asset named by the part before '#', so "MyFont.ttf#My Font" loads
        /// "MyFont.ttf". If that fails it tries the whole name as a file path. If both fail it
        /// returns Typeface.Default, so a bad name does not throw to the caller.
        /// </summary>
        Typeface TrySetFont(string fontName)
        {
            var font = Typeface.Default;

            try
            {
                font = Typeface.CreateFromAsset(Context.Assets, fontName.Split('#')[0]);
                return font;
            }
            catch (Exception exc)
            {
                Console.Write("not found in assets {0}", exc);

                try
                {
                    font = Typeface.CreateFromFile(fontName);
                    return font;
                }
                catch (Exception ex)
                {
                    Console.Write(ex);
                    return Typeface.Default;
                }
            }
        }

        private void UpdateTextColor()
        {
            if (Element != null && Control != null)
            {
                // A disabled button is light gray whatever TextColor says. An enabled one uses
                // TextColor, or the captured defaults when TextColor is Default.
                if (Element.IsEnabled)
                {
                    if (Element.TextColor == Xamarin.Forms.Color.Default)
                    {
                        Control.SetTextColor(defaultTextColor);
                    }
                    else
                    {
                        Control.SetTextColor(Element.TextColor.ToAndroid());
                    }
                }
                else
                {
                    Control.SetTextColor(Android.Graphics.Color.LightGray);
                }
            }
        }

        private void UpdateTextPadding()
        {
            if (Element?.TextPadding != null && Control != null)
            {
                // The values are cast to int without pixel conversion, so they act as raw pixels
                // and fractions are dropped; 4.7 becomes 4.
                Control.SetPadding((int)Element.TextPadding.Left, (int)Element.TextPadding.Top, (int)Element.TextPadding.Right, (int)Element.TextPadding.Bottom);
            }
        }
    }
}
