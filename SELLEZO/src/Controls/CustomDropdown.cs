/*
 * Extends the Xamarin.Forms Picker with one extra bindable string property, Image, which starts as
 * an empty string and takes its value one way from a binding.
 */
using Xamarin.Forms;

namespace SELLEZO.Controls
{
    public class CustomDropdown : Picker
    {
        public static readonly BindableProperty ImageProperty = BindableProperty.Create(nameof(Image), typeof(string), typeof(CustomDropdown), string.Empty, BindingMode.OneWay);

        public CustomDropdown()
        {

        }
        public string Image
        {
            get
            {
                return (string)GetValue(ImageProperty);
            }
            set
            {
                SetValue(ImageProperty, value);
            }
        }
    }
}
