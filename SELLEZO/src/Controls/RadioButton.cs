namespace SELLEZO.Controls
{
    #region USING DIRECTIVES...
    using System;
    using Xamarin.Forms;
    using Xamarin.Forms.Internals;
    #endregion

    /// <summary>
    /// Radio Button.
    /// </summary>
    public class RadioButton : View
    {
        #region EVENTS...
        /// <summary>
        /// Occurs when state changed.
        /// </summary>
        public event EventHandler<EventArg<bool>> StateChanged;
        #endregion

        #region PROPERTIES...
        /// <summary>
        /// Gets or sets the color of the disabled.
        /// </summary>
        /// <value>The color of the disabled.</value>
        public Color DisabledColor
        {
            get { return (Color)GetValue(DisabledColorProperty); }
            set { SetValue(DisabledColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the line break mode.
        /// </summary>
        /// <value>The line break mode.</value>
        public LineBreakMode LineBreakMode
        {
            get { return (LineBreakMode)GetValue(LineBreakModeProperty); }
            set { SetValue(LineBreakModeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the padding.
        /// </summary>
        /// <value>The padding.</value>
        public Thickness TextPadding
        {
            // Defaults to a left inset of 30 with zero top, right and bottom. Setting a new
            // Thickness replaces all four sides.
            get { return (Thickness)GetValue(TextPaddingProperty); }
            set { SetValue(TextPaddingProperty, value); }
        }
        
        /// <summary>
        /// Gets or sets the color of the checked.
        /// </summary>
        /// <value>The color of the checked.</value>
        public Color CheckedColor
        {
            get { return (Color)GetValue(CheckedColorProperty); }
            set { SetValue(CheckedColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the color of the un checked.
        /// </summary>
        /// <value>The color of the un checked.</value>
        public Color UnCheckedColor
        {
            // CheckedColor and UnCheckedColor both default to Blue, so the two states share a
            // colour until one of them is set.
            get { return (Color)GetValue(UnCheckedColorProperty); }
            set { SetValue(UnCheckedColorProperty, value); }
        }
        
        /// <summary>
        /// Gets or sets the id of the radio button
        /// </summary>
        public int ButtonId { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the radio button is checked.
        /// </summary>
        /// <value><c>true</c> if is checked; otherwise, <c>false</c>.</value>
        public bool IsChecked
        {
            // Reads the bindable store, so a value applied through a binding shows here even when
            // this setter was not used.
            get { return (bool)GetValue(IsCheckedProperty); }
            set
            {
                // Assigning the current value is a no-op and raises no StateChanged. This guard
                // also ends the re-entry from OnCheckedPropertyChanged, where IsChecked already
                // equals value.
                if (IsChecked != value)
                {
                    // SetValue runs OnCheckedPropertyChanged before returning. That callback
                    // re-enters this setter, but the guard above stops it there.
                    SetValue(IsCheckedProperty, value);
                    // Raised after the store, so a handler that reads IsChecked sees the new
                    // state. Handlers run synchronously on the setting thread.
                    StateChanged?.Invoke(this, new EventArg<bool>(value));
                }
            }
        }

        /// <summary>
        /// Gets or sets the text to go in the radio button.
        /// </summary>
        /// <value>The text.</value>
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        /// <summary>
        /// Gets or sets the color of the text.
        /// </summary>
        /// <value>The color of the text.</value>
        public Color TextColor
        {
            // TextColor also defaults to Blue and binds TwoWay, unlike the colour properties
            // above, which are OneWay.
            get { return (Color)GetValue(TextColorProperty); }
            set { SetValue(TextColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the size of the font.
        /// </summary>
        /// <value>The size of the font.</value>
        public double FontSize
        {
            get { return (double)GetValue(FontSizeProperty); }
            set { SetValue(FontSizeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the name of the font.
        /// </summary>
        /// <value>The name of the font.</value>
        public string FontName
        {
            // FontName defaults to an empty string, not null. A value set to null is stored as
            // given.
            get { return (string)GetValue(FontNameProperty); }
            set { SetValue(FontNameProperty, value); }
        }

        /// <summary>
        /// The disabled color property
        /// </summary>
        public static readonly BindableProperty DisabledColorProperty =
          BindableProperty.Create("DisabledColor", typeof(Color), typeof(CheckBox), Color.LightGray, BindingMode.OneWay);

        /// <summary>
        /// The checked color property.
        /// </summary>
        public static readonly BindableProperty CheckedColorProperty =
        BindableProperty.Create("CheckedColor", typeof(Color), typeof(RadioButton), Color.Blue, BindingMode.OneWay);

        /// <summary>
        /// The un checked color property.
        /// </summary>
        public static readonly BindableProperty UnCheckedColorProperty =
      BindableProperty.Create("UnCheckedColor", typeof(Color), typeof(RadioButton), Color.Blue, BindingMode.OneWay);

        /// <summary>
        /// The is checked property.
        /// </summary>
        public static readonly BindableProperty IsCheckedProperty =
            BindableProperty.Create("IsChecked", typeof(bool?), typeof(RadioButton), false, BindingMode.TwoWay, propertyChanged: OnCheckedPropertyChanged);

        /// <summary>
        /// The text property.
        /// </summary>
        public static readonly BindableProperty TextProperty =
            BindableProperty.Create("Text", typeof(string), typeof(RadioButton), string.Empty, BindingMode.TwoWay);

        /// <summary>
        /// The text color property.
        /// </summary>
        public static readonly BindableProperty TextColorProperty =
            BindableProperty.Create("TextColor", typeof(Color), typeof(RadioButton), Color.Blue, BindingMode.TwoWay);

        /// <summary>
        /// The size of the font property.
        /// </summary>
        public static readonly BindableProperty FontSizeProperty =
            BindableProperty.Create("FontSize", typeof(double), typeof(RadioButton), -1d, BindingMode.TwoWay);

        /// <summary>
        /// The name of the font property.
        /// </summary>
        public static readonly BindableProperty FontNameProperty =
            BindableProperty.Create("FontName", typeof(string), typeof(RadioButton), string.Empty, BindingMode.TwoWay);

        /// <summary>
        /// The line break mode property.
        /// </summary>
        public static readonly BindableProperty LineBreakModeProperty =
            BindableProperty.Create("LineBreakMode", typeof(LineBreakMode), typeof(RadioButton), default(LineBreakMode), BindingMode.OneWay);

        /// <summary>
        /// The padding property.
        /// </summary>
        public static readonly BindableProperty TextPaddingProperty =
         BindableProperty.Create("TextPadding", typeof(Thickness), typeof(RadioButton), new Thickness(30, 0, 0, 0), BindingMode.OneWay);

        /// <summary>
        /// Ons the checked property changed static.
        /// </summary>
        /// <returns>The checked property changed static.</returns>
        /// <param name="bindable">Bindable.</param>
        /// <param name="oldValue">Old value.</param>
        /// <param name="newValue">New value.</param>
        private static void OnCheckedPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // The callback runs after the store has changed, so IsChecked already equals newValue
            // when the setter is entered. The setter's guard therefore makes no second SetValue,
            // and the loop ends after one pass.
            RadioButton checkBox = (RadioButton)bindable;
            // The cast needs a non-null boolean. Only true or false can arrive here without
            // throwing.
            checkBox.IsChecked = (bool)newValue;
        }
#endregion
    }
}
