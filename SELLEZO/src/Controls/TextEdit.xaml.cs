/*
 * Wraps an entry in a floating-label text box that restyles itself from bindable properties and
 * checks input by kind. A change to Value runs SetValue, which copies the text into the entry and
 * re-applies the label, placeholder, border and color settings. It then calls SetTextEditKeyboard
 * to set the keyboard, length limit and password masking for TextMode. Validation runs in
 * SetIsValidChanges when the entry loses focus or when SetIsInvalid turns true, and it writes
 * IsValid and the error styling. The _focused flag picks between the focused and normal border
 * colors, and init records that SetValue has run once. In Picker mode, focusing the entry passes
 * focus to a lazily created Picker fed from PickerSource.
 */
using PanCardView;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SELLEZO.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TextEdit : ContentView
    {
        /// <summary>
        /// The entry is only filled and styled when Value changes, because the propertyChanged
        /// callback does not fire for the default "value".
        /// </summary>
        public static readonly BindableProperty ValueProperty = BindableProperty.Create(nameof(Value), typeof(string), typeof(TextEdit), "value", BindingMode.OneWay, propertyChanged: OnValuePropertyChanged);

        public string Value
        {
            get { return (string)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        /// <summary>
        /// Used as both the entry placeholder and the floating label text, and the floating label
        /// container only appears while this is non-empty.
        /// </summary>
        public static readonly BindableProperty LabelTextProperty = BindableProperty.Create(nameof(LabelText), typeof(string), typeof(TextEdit), string.Empty, BindingMode.OneWay);

        public string LabelText
        {
            get { return (string)GetValue(LabelTextProperty); }
            set { SetValue(LabelTextProperty, value); }
        }
        /// <summary>
        /// The label color while no validation error is showing, restored by
        /// SetValidationLabelVisiblity(false).
        /// </summary>
        public static readonly BindableProperty LabelTextColorProperty = BindableProperty.Create(nameof(LabelTextColor), typeof(Color), typeof(TextEdit), Color.Black, BindingMode.OneWay);

        public Color LabelTextColor
        {
            get { return (Color)GetValue(LabelTextColorProperty); }
            set { SetValue(LabelTextColorProperty, value); }
        }

        /// <summary>
        /// Left at Color.Default, the placeholder takes the entry's own text color instead (see
        /// SetValue).
        /// </summary>
        public static readonly BindableProperty PlaceholderColorProperty = BindableProperty.Create(nameof(PlaceholderColor), typeof(Color), typeof(TextEdit), Color.Default, BindingMode.OneWay);

        public Color PlaceholderColor
        {
            get { return (Color)GetValue(PlaceholderColorProperty); }
            set { SetValue(PlaceholderColorProperty, value); }
        }

        /// <summary>
        /// The border color while not focused and not in error.
        /// </summary>
        public static readonly BindableProperty TextEditBorderColorProperty = BindableProperty.Create(nameof(TextEditBorderColor), typeof(Color), typeof(TextEdit), Color.LightGray, BindingMode.OneWay);

        public Color TextEditBorderColor
        {
            get { return (Color)GetValue(TextEditBorderColorProperty); }
            set { SetValue(TextEditBorderColorProperty, value); }
        }

        /// <summary>
        /// Color.Default means focusing the entry leaves the border unchanged, because
        /// textEditEntry_Focused only switches colors for a non-default value.
        /// </summary>
        public static readonly BindableProperty FocusedTextEditBorderColorProperty = BindableProperty.Create(nameof(FocusedTextEditBorderColor), typeof(Color), typeof(TextEdit), Color.Default, BindingMode.OneWay);

        public Color FocusedTextEditBorderColor
        {
            get { return (Color)GetValue(FocusedTextEditBorderColorProperty); }
            set { SetValue(FocusedTextEditBorderColorProperty, value); }
        }

        /// <summary>
        /// Copied into the validation label on each SetValue, and shown only while
        /// SetIsValidChanges finds the text invalid.
        /// </summary>
        public static readonly BindableProperty LabelValidationTextProperty = BindableProperty.Create(nameof(LabelValidationText), typeof(string), typeof(TextEdit), string.Empty, BindingMode.OneWay);

        public string LabelValidationText
        {
            get { return (string)GetValue(LabelValidationTextProperty); }
            set { SetValue(LabelValidationTextProperty, value); }
        }

        public static readonly BindableProperty LabelValidationEmptyTextProperty = BindableProperty.Create(nameof(LabelValidationEmptyText), typeof(string), typeof(TextEdit), string.Empty, BindingMode.OneWay);

        public string LabelValidationEmptyText
        {
            get { return (string)GetValue(LabelValidationEmptyTextProperty); }
            set { SetValue(LabelValidationEmptyTextProperty, value); }
        }
        /// <summary>
        /// A change to a different list rebinds the inner picker's ItemsSource to this property, so
        /// the picker shows whatever list is bound here.
        /// </summary>
        public static readonly BindableProperty PickerSourceProperty = BindableProperty.Create(nameof(PickerSource), typeof(IList<string>), typeof(TextEdit),
            new List<string>(), BindingMode.OneWay, propertyChanged: ItemSourcePropertyChanged);

        /// <summary>
        /// Mask pattern in which 'X' marks a free character and any other character is a fixed
        /// literal.
        /// </summary>
        private string _format = "";
        /// <summary>
        /// Stays false until SetValue has run once, and SetTextEditKeyboard reads it to decide
        /// whether to force password masking.
        /// </summary>
        private bool init;
        /// <summary>
        /// Backing field for the picker property, which creates the Picker on first access.
        /// </summary>
        private Picker _picker;
        /// <summary>
        /// Set once the entry gains focus with a non-default FocusedTextEditBorderColor, after
        /// which restyling uses the focused border color.
        /// </summary>
        private bool _focused;
        /// <summary>
        /// Maps each literal's index in Format to its character, or is null when Format is empty.
        /// </summary>
        private IDictionary<int, char> _positions;

        private static void ItemSourcePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = bindable as TextEdit;
            if (control == null) return;
            // Compares references, so setting the same list instance again does not rebind.
            if (oldValue == newValue) return;
            // Reading control.picker here creates the Picker if it does not exist yet, and the
            // binding then follows later PickerSource changes by itself.
            control.picker.SetBinding(Picker.ItemsSourceProperty, new Binding("PickerSource", source: control));
        }

        public IList<string> PickerSource
        {
            get { return (IList<string>)GetValue(PickerSourceProperty); }
            set { SetValue(PickerSourceProperty, value); }
        }

        /// <summary>
        /// SetValue overwrites this with the theme validation color, so after the first Value
        /// change the error border and label use the theme color rather than the bound one.
        /// </summary>
        public static readonly BindableProperty LabelValidationTextColorProperty = BindableProperty.Create(nameof(LabelValidationTextColor), typeof(Color), typeof(TextEdit), Color.Red, BindingMode.OneWay);

        public Color LabelValidationTextColor
        {
            get { return (Color)GetValue(LabelValidationTextColorProperty); }
            set { SetValue(LabelValidationTextColorProperty, value); }
        }

        public static readonly BindableProperty TextModeProperty = BindableProperty.Create(nameof(TextMode), typeof(Helpers.TextType), typeof(TextEdit), Helpers.TextType.Text, BindingMode.OneWay, propertyChanged: TextModePropertyChanged);

        public Helpers.TextType TextMode
        {
            get { return (Helpers.TextType)GetValue(TextModeProperty); }
            set { SetValue(TextModeProperty, value); }
        }

        /// <summary>
        /// TwoWay, so the result written by SetIsValidChanges flows back to the bound source, and
        /// nothing else in the control writes it.
        /// </summary>
        public static readonly BindableProperty IsValidProperty = BindableProperty.Create(nameof(IsValid), typeof(bool), typeof(TextEdit), false, BindingMode.TwoWay);

        public bool IsValid
        {
            get { return (bool)GetValue(IsValidProperty); }
            set { SetValue(IsValidProperty, value); }
        }
        /// <summary>
        /// Only a change to true runs validation, so to trigger it again the value must go back to
        /// false first.
        /// </summary>
        public static readonly BindableProperty SetIsInvalidProperty = BindableProperty.Create(nameof(SetIsInvalid), typeof(bool), typeof(TextEdit), false, BindingMode.OneWay, propertyChanged: OnSetIsInvalidPropertyChanged);

        public bool SetIsInvalid
        {
            get { return (bool)GetValue(SetIsInvalidProperty); }
            set { SetValue(SetIsInvalidProperty, value); }
        }

        private static void OnSetIsInvalidPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = bindable as TextEdit;
            if (control == null) return;
            // Setting it to false does nothing here and leaves any shown error in place.
            if ((bool)newValue) control.SetIsValidChanges();
        }

        /// <summary>
        /// Read only inside SetValue, so a change here restyles the entry (read-only state and text
        /// color) only after the next Value change.
        /// </summary>
        public static readonly BindableProperty IsTextEditEnabledProperty = BindableProperty.Create(nameof(IsTextEditEnabled), typeof(bool), typeof(TextEdit), true, BindingMode.OneWay);

        public bool IsTextEditEnabled
        {
            get { return (bool)GetValue(IsTextEditEnabledProperty); }
            set { SetValue(IsTextEditEnabledProperty, value); }
        }

        /// <summary>
        /// The text that a ConfirmPassword-mode entry must match exactly for IsValid to become
        /// true.
        /// </summary>
        public static readonly BindableProperty ConfirmPasswordProperty = BindableProperty.Create(nameof(ConfirmPassword), typeof(string), typeof(TextEdit), string.Empty, BindingMode.OneWay);

        public string ConfirmPassword
        {
            get { return (string)GetValue(ConfirmPasswordProperty); }
            set { SetValue(ConfirmPasswordProperty, value); }

        }

        private static void OnValuePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = bindable as TextEdit;
            if (control == null) return;
            // Calls the private one-argument SetValue(string) overload, not
            // BindableObject.SetValue.
            control.SetValue((string)newValue);

        }

        public string Format
        {
            get
            {
                return _format;
            }
            set
            {
                // The setter also raises PropertyChanged and rebuilds _positions, so the literal
                // map always matches the current Format.
                _format = value;
                OnPropertyChanged("Format");
                SetPositions();
            }
        }
        Picker picker
        {
            get
            {
                // Created once per control and reused, so the ItemsSource binding and focus calls
                // all reach the same instance.
                return _picker ?? (_picker = new Picker());
            }
        }
        public TextEdit()
        {
            InitializeComponent();
            // Everything optional starts hidden, with a light gray border, until the first
            // SetValue applies the bound settings.
            textEditLabelContainer.IsVisible = false;
            textEditValidationLabel.IsVisible = false;
            textEditBorder.BorderColor = Color.LightGray;
            textEditPasswordImg.IsVisible = false;
            // Preset so the icon already shows the masked state when password modes reveal it.
            textEditPasswordImg.Source = "hidepassword.png";
            textEditMask.IsVisible = false;
        }

        private void textEditEntry_Unfocused(object sender, FocusEventArgs e)
        {
            // Re-checked every time focus leaves the entry, which is also when IsValid is updated.
            SetIsValidChanges();
        }

        private void SetValue(string entryText)
        {
            // Both branches assign the same text, and the only difference is whether the floating
            // label is shown, which happens for non-empty text.
            if (!string.IsNullOrEmpty(entryText))
            {
                SetLabelVisiblity(true);
                textEditEntry.Text = entryText;
            }
            else
            {
                SetLabelVisiblity(false);
                textEditEntry.Text = entryText;
            }
            textEditEntry.Placeholder = LabelText;
            textEditLabel.Text = LabelText;
            // Picks the focused color only if the entry has already been focused with a
            // non-default focused color.
            textEditBorder.BorderColor = (_focused) ? FocusedTextEditBorderColor : TextEditBorderColor;
            textEditValidationLabel.Text = LabelValidationText;
            // This chained assignment also stores the theme color into LabelValidationTextColor,
            // which later error styling reads.
            textEditValidationLabel.TextColor = LabelValidationTextColor = Color.FromHex(Constants.Themes.ElveMex.ValidationTextColor);
            textEditEntry.IsReadOnly = !IsTextEditEnabled;
            textEditEntry.TextColor = (IsTextEditEnabled) ? Color.FromHex(Constants.Themes.ElveMex.BrandMainTextColor) : Color.LightGray;
            // For example, with PlaceholderColor left at Default, an enabled entry gets the brand
            // text color as its placeholder color, and a disabled one gets LightGray.
            textEditEntry.PlaceholderColor = (PlaceholderColor == Color.Default) ? textEditEntry.TextColor : PlaceholderColor;

            // Runs after the text is set, so the password check below sees the current text.
            SetTextEditKeyboard();
            // A new Value therefore clears any validation error shown earlier, until the next
            // focus loss or SetIsInvalid.
            SetValidationLabelVisiblity(false);
            // Marks the first pass as done, so later runs stop forcing password masking on
            // non-empty text.
            init = true;
        }

        private void SetTextEditKeyboard()
        {
            switch (TextMode)
            {
                case Helpers.TextType.Email:
                    textEditEntry.Keyboard = Keyboard.Email;
                    break;
                case Helpers.TextType.Phone:
                    // Twelve characters leave room for ten digits and two separators, as in
                    // 555-123-4567.
                    textEditEntry.MaxLength = 12;
                    textEditEntry.Keyboard = Keyboard.Telephone;
                    break;
                case Helpers.TextType.Text:
                case Helpers.TextType.AlphaNumeric:
                case Helpers.TextType.Address:
                    textEditEntry.Keyboard = Keyboard.Text;
                    break;
                case Helpers.TextType.Password:
                case Helpers.TextType.NewPassword:
                case Helpers.TextType.ConfirmPassword:
                    textEditEntry.Keyboard = Keyboard.Text;
                    // Masking is forced before the first SetValue or while the entry is empty, and
                    // otherwise a password the user revealed stays revealed when Value changes.
                    if (!init || string.IsNullOrEmpty(textEditEntry.Text))
                    {
                        textEditEntry.IsPassword = true;
                        textEditPasswordImg.Source = "hidepassword.png";
                    }
                    textEditPasswordImg.IsVisible = true;
                    break;
                case Helpers.TextType.Zip:
                    textEditEntry.Keyboard = Keyboard.Numeric;
                    textEditEntry.MaxLength = 5;
                    break;
                case Helpers.TextType.Verification:
                    // Caps input at seven characters, since the Verification check only tests for
                    // digits and not length.
                    textEditEntry.MaxLength = 7;
                    textEditEntry.Keyboard = Keyboard.Numeric;
                    textEditEntry.IsAutoFill = true;
                    break;
                case Helpers.TextType.Picker:
                    // Picker mode only reveals the mask and leaves the keyboard as it was.
                    textEditMask.IsVisible = true;
                    break;
                default:
                    textEditEntry.Keyboard = Keyboard.Text;
                    break;
            }
        }

        /// <summary>
        /// A new TextMode re-applies the keyboard, length and masking that go with it.
        /// </summary>
        private static void TextModePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = bindable as TextEdit;
            if (control == null) return;
            control.SetTextEditKeyboard();
        }

        /// <summary>
        /// Checks the entry's text for the current TextMode, stores the result in IsValid and shows
        /// the validation text while it fails: an email address, a ten-digit phone number, a
        /// password that meets the rules, a confirmation equal to ConfirmPassword, a five-digit zip,
        /// a numeric code, otherwise any non-blank text.
        /// </summary>
        private void SetIsValidChanges()
        {
            // A null entry text is treated as empty, so the length checks below cannot fail on
            // null.
            var text = textEditEntry.Text ?? string.Empty;
            bool valid;
            switch (TextMode)
            {
                case Helpers.TextType.Email:
                    valid = Helpers.RegexUtilities.IsValidEmail(text);
                    break;
                case Helpers.TextType.Phone:
                    valid = Helpers.Utility.ValidPhoneNumberFormat(text);
                    break;
                case Helpers.TextType.EmailPhone:
                    valid = Helpers.RegexUtilities.IsValidEmail(text) || Helpers.Utility.ValidPhoneNumberFormat(text);
                    break;
                case Helpers.TextType.Password:
                case Helpers.TextType.NewPassword:
                    // ValidatePassword returns a message, and an empty or null result is what
                    // counts as valid.
                    valid = string.IsNullOrEmpty(Helpers.Utility.ValidatePassword(text));
                    break;
                case Helpers.TextType.ConfirmPassword:
                    // An empty confirmation fails even when ConfirmPassword is also empty, while
                    // "abc" against a ConfirmPassword of "abc" passes.
                    valid = text.Length > 0 && text == ConfirmPassword;
                    break;
                case Helpers.TextType.Zip:
                    // "12345" passes, while "1234" (too short) and "1234a" (not a digit) fail.
                    valid = text.Length == 5 && Helpers.Utility.IsDigit(text);
                    break;
                case Helpers.TextType.Verification:
                    valid = Helpers.Utility.IsDigit(text);
                    break;
                default:
                    // Text, AlphaNumeric, Address and Picker modes land here, so "  " fails and
                    // any non-blank text passes.
                    valid = !string.IsNullOrWhiteSpace(text);
                    break;
            }
            IsValid = valid;
            // The error styling shows exactly when the check failed and is removed when it passed.
            SetValidationLabelVisiblity(!valid);
        }

        private void SetLabelVisiblity(bool isVisible)
        {
            if (isVisible)
            {
                // With no LabelText the container is left as it is, so a request to show it has no
                // effect.
                if (!string.IsNullOrEmpty(LabelText))
                {
                    textEditLabelContainer.IsVisible = true;
                }
            }
            else
            {
                textEditLabelContainer.IsVisible = false;
            }
        }

        /// <summary>
        /// In the error state, the validation label appears and both the border and the floating
        /// label take the validation color, and leaving it restores the focus-dependent border and
        /// LabelTextColor.
        /// </summary>
        private void SetValidationLabelVisiblity(bool isVisible)
        {
            if (isVisible)
            {
                textEditValidationLabel.IsVisible = true;
                textEditBorder.BorderColor = LabelValidationTextColor;
                textEditLabel.TextColor = LabelValidationTextColor;
            }
            else
            {
                textEditValidationLabel.IsVisible = false;
                textEditBorder.BorderColor = (_focused) ? FocusedTextEditBorderColor : TextEditBorderColor;
                textEditLabel.TextColor = LabelTextColor;
            }
        }

        private void SetPhoneNumberFormat(string input)
        {
            Value = Regex.Replace(input, @"(\d{3})(\d{3})(\d{4})", "$1-$2-$3");
        }

        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            // Going from masked to revealed ends with IsPassword false and the show icon.
            if (textEditEntry.IsPassword)
            {
                textEditEntry.IsPassword = false;
                textEditEntry.IsPassword = true;
                textEditEntry.IsPassword = false;
                textEditPasswordImg.Source = "showpassword.png";
            }
            else
            {
                // Going from revealed to masked again restores the hide icon.
                textEditEntry.IsPassword = true;
                textEditPasswordImg.Source = "hidepassword.png";
            }
        }



        private void SetPositions()
        {
            // An empty or null Format clears the map, so no literal positions are kept.
            if (string.IsNullOrEmpty(Format))
            {
                _positions = null;
                return;
            }
            var result = new Dictionary<int, char>();
            for (var i = 0; i < Format.Length; i++)
            {
                // For example, "XXX-XXX" yields a single entry, {3: '-'}.
                if (Format[i] != 'X')
                    result.Add(i, Format[i]);
            }
            _positions = result;
        }

        private void SetTextFormat(string format)
        {
            Format = format;
            var txt = textEditEntry.Text;
            if (string.IsNullOrWhiteSpace(txt) || _positions == null)
                return;
            if (txt.Length > format.Length)
            {
                textEditEntry.Text = txt.Remove(txt.Length - 1);
            }
            else
            {

                foreach (var pos in _positions)
                {
                    if (txt.Length >= pos.Key + 1)
                    {
                        var c = pos.Value.ToString();
                        if (txt.Substring(pos.Key, 1) != c)
                            txt = txt.Insert(pos.Key, c);
                    }
                }
                if (textEditEntry.Text != txt)
                    textEditEntry.Text = txt;
            }
        }


        private void textEditEntry_Focused(object sender, FocusEventArgs e)
        {
            // The focus call is queued on the main thread so it runs after this handler returns,
            // and the picker then takes over from the entry.
            if (TextMode == Helpers.TextType.Picker)
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    picker.Focus();
                });
            }
            else
            {
                if (FocusedTextEditBorderColor != Color.Default)
                {
                    _focused = true;
                    textEditBorder.BorderColor = FocusedTextEditBorderColor;
                }
            }
            // Password modes shift the entry's margin on focus (10 left, -10 top, 50 right),
            // whatever happened in the branch above, and nothing here sets it back.
            if (TextMode == Helpers.TextType.NewPassword || TextMode == Helpers.TextType.ConfirmPassword || TextMode == Helpers.TextType.Password)
            {
                textEditEntry.Margin = new Thickness(10, -10, 50, 0);
            }
        }
    }
}
