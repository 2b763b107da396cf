/*
 * Holds a Frame's shadow settings as two bindable properties, so XAML, styles or bindings can set
 * them and the platform code reads them through GetValue; unset, the shadow has radius 4 and is
 * black.
 */
using Xamarin.Forms;

namespace SELLEZO.Controls
{
    /// <summary>
    /// A Frame whose shadow the Android ShadowFrameRenderer draws as an elevation of ShadowRadius
    /// in ShadowColor.
    /// </summary>
    public class ShadowFrame : Frame
    {
        /// <summary>
        /// Typed float, matching the getter's cast; the 4f default applies until a value is set.
        /// </summary>
        public static readonly BindableProperty ShadowRadiusProperty =
            BindableProperty.Create(nameof(ShadowRadius), typeof(float), typeof(ShadowFrame), 4f);

        public float ShadowRadius
        {
            get { return (float)GetValue(ShadowRadiusProperty); }
            set { SetValue(ShadowRadiusProperty, value); }
        }

        /// <summary>
        /// Color.Black is returned until a colour is set or bound.
        /// </summary>
        public static readonly BindableProperty ShadowColorProperty =
            BindableProperty.Create(nameof(ShadowColor), typeof(Color), typeof(ShadowFrame), Color.Black);

        public Color ShadowColor
        {
            get { return (Color)GetValue(ShadowColorProperty); }
            set { SetValue(ShadowColorProperty, value); }
        }
    }
}
