/*
 * Android side of the shared LetterSpacingEffect. It reads Spacing from the matching shared effect
 * on the element, divides it by 10 and sets the result as the native view's letter spacing.
 * OnAttached applies the spacing once and then subscribes to PropertyChanged so that later changes
 * reapply it, and OnDetached removes that handler.
 */
using System.Linq;
using Android.OS;
using Android.Widget;
using SELLEZO.Droid.Effects;
using Xamarin.Forms;

using Platform = Xamarin.Forms.Platform.Android;

[assembly: ResolutionGroupName("Mireren")]
[assembly: ExportEffect(typeof(LetterSpacingEffect), nameof(LetterSpacingEffect))]
namespace SELLEZO.Droid.Effects
{
    public class LetterSpacingEffect : Platform.PlatformEffect
    {
        private System.ComponentModel.PropertyChangedEventHandler _propertyChangedHandler;

        protected override void OnAttached()
        {
            // Precondition: the element carries the shared LetterSpacingEffect, because the cast
            // and the Spacing read on the next line assume it is there.
            var effect = (Xamarin.Forms.Effect)Element.Effects.FirstOrDefault(e => e is SELLEZO.Helpers.Effects.LetterSpacingEffect);
            ApplySpacing(((SELLEZO.Helpers.Effects.LetterSpacingEffect)effect).Spacing / 10);
            
            // Spacing is reapplied on every property change so that newly set text keeps it. This
            // handler is removed when the effect is detached.
            _propertyChangedHandler = (sender, e) =>
            {
                ApplySpacing(((SELLEZO.Helpers.Effects.LetterSpacingEffect)effect).Spacing / 10);
            };
            Element.PropertyChanged += _propertyChangedHandler;
        }

        protected override void OnDetached()
        {
            // Guards against an element that is already gone or an attach that never stored a
            // handler.
            if (Element != null && _propertyChangedHandler != null)
                Element.PropertyChanged -= _propertyChangedHandler;
            _propertyChangedHandler = null;
        }

        /// <summary>
        /// Android LetterSpacing is in ems and only exists from API 21, so older devices return
        /// early; empty text leaves the view untouched.
        /// </summary>
        private void ApplySpacing(float letterSpacing)
        {
            if ((int)Build.VERSION.SdkInt < 21)
                return;

            if (Control is TextView)
            {
                var tv = Control as TextView;

                if (tv == null || string.IsNullOrEmpty(tv.Text))
                    return;

                tv.LetterSpacing = letterSpacing;
            }
            else if(Control is Android.Widget.Button)
            {
                var tv = Control as Android.Widget.Button;

                if (tv == null || string.IsNullOrEmpty(tv.Text))
                    return;

                tv.LetterSpacing = letterSpacing;
            }
        }
    }
}
