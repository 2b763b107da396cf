/*
 * Extends Label with a bindable double, TagLineHeight, that defaults to 1.0 and takes its value
 * one way from a binding. The class adds no other behavior.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SELLEZO.Controls
{
    public class TextTag : Label
    {
        /// <summary>
        /// The property is registered under the name that nameof(LineHeight) produces, and read and
        /// written only through TagLineHeight.
        /// </summary>
        public static readonly BindableProperty TagLineHeightProperty = BindableProperty.Create(nameof(LineHeight), typeof (double), typeof (TextTag), 1.0, BindingMode.OneWay);

        public double TagLineHeight
        {
            get
            {
                return (double)GetValue(TagLineHeightProperty);
            }
            set
            {
                SetValue(TagLineHeightProperty, value);
            }
        }

        public TextTag()
        {

        }

    }
}
