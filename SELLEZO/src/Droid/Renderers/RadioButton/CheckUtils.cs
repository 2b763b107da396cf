/*
 * Builds tint lists for drawables from three static colours that all callers share. TintDrawable
 * loads a drawable resource, wraps it with DrawableCompat and applies a state list that picks the
 * disabled, checked or default colour. The colours are read each time a tint is built, so changing
 * them later does not affect drawables already tinted.
 */
using System;
using System.Linq;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;
using AndroidX.Core.Content;
using AndroidX.Core.Graphics.Drawable;
using Color = Android.Graphics.Color;

namespace SELLEZO.Droid.Renderers.RadioButton
{
    public class CheckUtils
    {
        public static Color CheckedColor
        {
            get { return checkedColor; }
            set { checkedColor = value; }
        }

        public static Color UnCheckedColor
        {
            get { return unCheckedColor; }
            set { unCheckedColor = value; }
        }

        public static Color DisabledColor
        {
            get { return disabledColor; }
            set { disabledColor = value; }
        }

        static Color checkedColor = Color.Cyan;
        static Color unCheckedColor = Color.DarkGray;
        static Color disabledColor = Color.DarkGray;

        /// <summary>
        /// Scales only the alpha byte, with rounding; for example, alpha 0xFF with factor 0.5 gives
        /// 127.5, which rounds to 128, while red, green and blue stay unchanged.
        /// </summary>
        public static int ApplyAlpha(int color, float alpha)
        {
            return (int)
                   Color.Argb(
                       Java.Lang.Math.Round(Color.GetAlphaComponent((int)color) * alpha),
                       Color.GetRedComponent((int)color),
                       Color.GetGreenComponent((int)color),
                       Color.GetBlueComponent((int)color));
        }

        public static Drawable TintDrawable(View view, int drawable)
        {
            var colorStateList = CreateIndeterminateColorStateList(view.Context);

            var   tintedDrawable = DrawableCompat.Wrap(ContextCompat.GetDrawable(view.Context, drawable));
            DrawableCompat.SetTintList(tintedDrawable, colorStateList);

            return tintedDrawable;
        }
        static ColorStateList CreateIndeterminateColorStateList(Android.Content.Context context)
        {
            // Order matters because the first matching state set wins: disabled beats checked, and
            // the wildcard catches every other state.
            var states = new[]
                       {
            new[] {-Android.Resource.Attribute.StateEnabled},
            new[] {Android.Resource.Attribute.StateChecked},
            StateSet.WildCard.ToArray()
         };

            var defaultColor = (int)UnCheckedColor;
            var pressedColor = (int)CheckedColor;
            // At 1 the disabled colour keeps its own alpha.
            float alpha = 1;

            var colors = new[]
                         {
            ApplyAlpha((int)DisabledColor, alpha),
            pressedColor,
            defaultColor
         };

            return new ColorStateList(states, colors);
        }
    }
}
