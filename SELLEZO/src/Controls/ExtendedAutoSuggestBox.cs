/*
 * Styled variant of the dotMorten AutoSuggestBox that carries border width, border radius and
 * horizontal padding as bindable properties. The constructor writes platform-dependent defaults
 * into them, so XAML or bindings that set these properties later replace the constructor values.
 */
using dotMorten.Xamarin.Forms;
using Xamarin.Forms;

namespace SELLEZO.Controls
{
    public class ExtendedAutoSuggestBox : AutoSuggestBox
    {
        public ExtendedAutoSuggestBox()
        {
            // Both paddings start at 10 instead of the registered default of 0.
            LeftPadding = 10;
            RightPadding = 10;

            // On iOS the border is 0.8 wide with radius 10; on every other platform it is 2 wide
            // with radius 22.
            BorderWidth = Device.RuntimePlatform == "iOS" ? 0.8f : 2f;
            BorderRadius = Device.RuntimePlatform == "iOS" ? 10 : 22;
        }

        /// <summary>
        /// Each property here defaults to zero when registered, so the values the control actually
        /// starts with come from the constructor.
        /// </summary>
        public static BindableProperty BorderWidthProperty =
        BindableProperty.Create(nameof(BorderWidth), typeof(float), typeof(ExtendedEntry), 0f);

        public static BindableProperty BorderRadiusProperty =
        BindableProperty.Create(nameof(BorderRadius), typeof(float), typeof(ExtendedEntry), 0f);

        public static BindableProperty LeftPaddingProperty =
        BindableProperty.Create(nameof(LeftPadding), typeof(int), typeof(ExtendedEntry), 0);

        public static BindableProperty RightPaddingProperty =
        BindableProperty.Create(nameof(RightPadding), typeof(int), typeof(ExtendedEntry), 0);

        public float BorderWidth
        {
            get { return (float)GetValue(BorderWidthProperty); }
            set { SetValue(BorderWidthProperty, value); }
        }

        public float BorderRadius
        {
            get { return (float)GetValue(BorderRadiusProperty); }
            set { SetValue(BorderRadiusProperty, value); }
        }

        public int LeftPadding
        {
            get { return (int)GetValue(LeftPaddingProperty); }
            set { SetValue(LeftPaddingProperty, value); }
        }

        public int RightPadding
        {
            get { return (int)GetValue(RightPaddingProperty); }
            set { SetValue(RightPaddingProperty, value); }
        }
    }
}
