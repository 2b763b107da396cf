using Xamarin.Forms;

namespace SELLEZO.Controls
{
    /// <summary>
    /// Lays its children out in a row that wraps onto the next line when full. The image for the
    /// trailing "more" icon that users of the layout add is kept in MoreOptionImageSource.
    /// </summary>
    public class WrapLayout : FlexLayout
    {
        public static readonly BindableProperty MoreOptionImageSourceProperty = BindableProperty.Create(nameof(MoreOptionImageSource), typeof(ImageSource), typeof(WrapLayout), default(ImageSource));

        public ImageSource MoreOptionImageSource
        {
            get => (ImageSource)GetValue(MoreOptionImageSourceProperty);
            set => SetValue(MoreOptionImageSourceProperty, value);
        }

        public WrapLayout()
        {
            Direction = FlexDirection.Row;
            Wrap = FlexWrap.Wrap;
            AlignItems = FlexAlignItems.Center;
        }
    }
}
