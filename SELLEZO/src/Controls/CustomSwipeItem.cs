namespace SELLEZO.Controls
{
    using System;
    using System.ComponentModel;
    using Xamarin.Forms;

    /// <summary>
    /// Custom swipe item.
    /// </summary>
    public class CustomSwipeItem : MenuItem, ISwipeItem
    {
        /// <summary>
        /// Background color property.
        /// </summary>
        public static readonly BindableProperty BackgroundColorProperty = BindableProperty.Create(nameof(BackgroundColor), typeof(Color), typeof(CustomSwipeItem), Color.Default);

        /// <summary>
        /// Is visible property.
        /// </summary>
        public static readonly BindableProperty IsVisibleProperty = BindableProperty.Create("IsVisible", typeof(bool), typeof(CustomSwipeItem), true, BindingMode.OneWay, null);

        /// <summary>
        /// Icon source property.
        /// </summary>
        public static readonly BindableProperty IconSourceProperty = BindableProperty.Create("IconSource", typeof(string), typeof(CustomSwipeItem), "trash.png", BindingMode.OneWay, null);

        /// <summary>
        /// Icon height property.
        /// </summary>
        public static readonly BindableProperty IconHeightProperty = BindableProperty.Create("IconHeight", typeof(int), typeof(CustomSwipeItem), 24, BindingMode.OneWay, null);

        /// <summary>
        /// Icon width property.
        /// </summary>
        public static readonly BindableProperty IconWidthProperty = BindableProperty.Create("IconWidth", typeof(int), typeof(CustomSwipeItem), 24, BindingMode.OneWay, null);

        /// <summary>
        /// Font style property.
        /// </summary>
        public static readonly BindableProperty FontStyleProperty = BindableProperty.Create("FontStyle", typeof(string), typeof(CustomSwipeItem), string.Empty, BindingMode.OneWay, null);

        /// <summary>
        /// Font size property.
        /// </summary>
        public static readonly BindableProperty FontSizeProperty = BindableProperty.Create("FontSize", typeof(int), typeof(CustomSwipeItem), 14, BindingMode.OneWay, null);

        /// <summary>
        /// Text color property.
        /// </summary>
        public static readonly BindableProperty TextColorProperty = BindableProperty.Create("TextColor", typeof(Color), typeof(CustomSwipeItem), Color.White, BindingMode.OneWay, null);

        /// <summary>
        /// Gets or sets the color of the background.
        /// </summary>
        /// <value>The color of the background.</value>
        public Color BackgroundColor
        {
            get => (Color)GetValue(BackgroundColorProperty);
            set => SetValue(BackgroundColorProperty, value);
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is visible.
        /// </summary>
        /// <value><c>true</c> if is visible; otherwise, <c>false</c>.</value>
        public bool IsVisible
        {
            // Items start visible.
            get => (bool)GetValue(IsVisibleProperty);
            set => SetValue(IsVisibleProperty, value);
        }

        /// <summary>
        /// Gets or sets the icon source.
        /// </summary>
        /// <value>The icon source.</value>
        public string IconSource
        {
            // Every item shows trash.png unless IconSource is set.
            get => (string)GetValue(IconSourceProperty);
            set => SetValue(IconSourceProperty, value);
        }

        /// <summary>
        /// Gets or sets the height of the icon.
        /// </summary>
        /// <value>The height of the icon.</value>
        public int IconHeight
        {
            // IconHeight and IconWidth default to 24 each and are whole numbers.
            get => (int)GetValue(IconHeightProperty);
            set => SetValue(IconHeightProperty, value);
        }

        /// <summary>
        /// Gets or sets the width of the icon.
        /// </summary>
        /// <value>The width of the icon.</value>
        public int IconWidth
        {
            get => (int)GetValue(IconWidthProperty);
            set => SetValue(IconWidthProperty, value);
        }

        /// <summary>
        /// Gets or sets the font style.
        /// </summary>
        /// <value>The font style.</value>
        public string FontStyle
        {
            // FontStyle defaults to an empty string, not null.
            get => (string)GetValue(FontStyleProperty);
            set => SetValue(FontStyleProperty, value);
        }

        /// <summary>
        /// Gets or sets the size of the font.
        /// </summary>
        /// <value>The size of the font.</value>
        public int FontSize
        {
            // FontSize is an int here with a default of 14. Fractional sizes cannot be stored.
            get => (int)GetValue(FontSizeProperty);
            set => SetValue(FontSizeProperty, value);
        }

        /// <summary>
        /// Gets or sets the color of the text.
        /// </summary>
        /// <value>The color of the text.</value>
        public Color TextColor
        {
            // TextColor defaults to White. BackgroundColor defaults to Color.Default.
            get => (Color)GetValue(TextColorProperty);
            set => SetValue(TextColorProperty, value);
        }

        /// <summary>
        /// Occurs when invoked.
        /// </summary>
        public event EventHandler<EventArgs> Invoked;

        /// <summary>
        /// Raises the invoked event.
        /// </summary>
        /// <remarks>
        /// Executes the Command that is bound to this item when it can execute,
        /// then triggers the <see cref="Invoked"/> event.
        /// </remarks>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void OnInvoked()
        {
            // CanExecute is asked with the same CommandParameter that Execute will receive. A null
            // Command skips straight to the event.
            if (Command != null && Command.CanExecute(CommandParameter))
            {
                Command.Execute(CommandParameter);
            }

            // Raised after the command step, whether or not the command ran.
            Invoked?.Invoke(this, EventArgs.Empty);
        }
    }
}
