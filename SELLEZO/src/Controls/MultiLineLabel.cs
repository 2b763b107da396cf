using Xamarin.Forms;

namespace SELLEZO.Controls
{
    /// <summary>
    /// A Label fixed to Lines lines; -1 (the default) leaves the label's own line handling.
    /// </summary>
    public class MultiLineLabel : Label
    {
        public static readonly BindableProperty LinesProperty = BindableProperty.Create(nameof(Lines), typeof(int), typeof(MultiLineLabel), -1);
        public int Lines
        {
            get => (int)GetValue(LinesProperty);
            set => SetValue(LinesProperty, value);
        }
    }
}
