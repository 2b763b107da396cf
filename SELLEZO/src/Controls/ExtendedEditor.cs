/*
 * Editor subclass with the same two-way bindable cursor colour and dark grey default as
 * CustomSSLEditor, and no other behaviour.
 */
using Xamarin.Forms;

namespace SELLEZO.Controls
{
    public class ExtendedEditor : Editor
    {
        public static BindableProperty CursorColorProperty = BindableProperty.Create(nameof(CursorColor), typeof(Color), typeof(ExtendedEditor), Color.FromHex("#3C3C3B"), BindingMode.TwoWay);

        public Color CursorColor
        {
            get { return (Color)GetValue(CursorColorProperty); }
            set { SetValue(CursorColorProperty, value); }
        }

    }
}
