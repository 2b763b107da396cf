/*
 * Xamarin.Forms Editor that adds a bindable cursor colour, which defaults to dark grey and binds
 * two-way; nothing shown here applies the colour.
 */
using Xamarin.Forms;

namespace SELLEZO.Controls
{
    public class CustomSSLEditor : Editor
    {
        public static BindableProperty CursorColorProperty = BindableProperty.Create(nameof(CursorColor), typeof(Color), typeof(CustomSSLEditor), Color.FromHex("#3C3C3B"), BindingMode.TwoWay);

        public Color CursorColor
        {
            get { return (Color)GetValue(CursorColorProperty); }
            set { SetValue(CursorColorProperty, value); }
        }
    }
}
