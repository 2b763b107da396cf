/*
 * Entry subclass adding two bindable properties, a placeholder font family and an auto-fill flag.
 * Neither property is read here; the class only stores their values for whatever consumes them.
 */
using Xamarin.Forms;

namespace SELLEZO.Controls
{
    public class TextEditEntry : Entry
    {
        /// <summary>
        /// Null by default and two-way by default, so bound changes flow back to the source.
        /// </summary>
        public static readonly BindableProperty PlaceholderFontFamilyProperty =
        BindableProperty.Create(nameof(PlaceholderFontFamily),
            typeof(string),
            typeof(TextEditEntry),
            null, BindingMode.TwoWay);

        /// <summary>
        /// False unless set or bound; also defaults to two-way binding.
        /// </summary>
        public static readonly BindableProperty IsAutoFillProperty =
        BindableProperty.Create(nameof(IsAutoFill),
            typeof(bool),
            typeof(TextEditEntry),
            false, BindingMode.TwoWay);

        public string PlaceholderFontFamily
        {
            get { return (string)GetValue(PlaceholderFontFamilyProperty); }
            set { SetValue(PlaceholderFontFamilyProperty, value); }
        }

        public bool IsAutoFill
        {
            get { return (bool)GetValue(IsAutoFillProperty); }
            set { SetValue(IsAutoFillProperty, value); }
        }
    }
}
