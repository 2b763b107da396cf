/*
 * Entry subclass exposing bindable border, padding and error-state properties. The constructor
 * sets padding and platform-specific border defaults, then binds the error border color to the
 * inherited BindingContext. IsBorderErrorVisible and the SMS-code flag default to two-way binding,
 * so changes made on the control flow back to bound view-model properties.
 */
using Xamarin.Forms;

namespace SELLEZO.Controls
{
    public class ExtendedEntry : Entry
    {
        public ExtendedEntry()
        {
            LeftPadding = 10;
            RightPadding = 10;
            // The path is resolved against whatever BindingContext the entry receives; until a
            // context supplies BrandStrongRedColor, BorderErrorColor keeps its Transparent
            // default.
            SetBinding(BorderErrorColorProperty, new Binding("BrandStrongRedColor", BindingMode.Default, null, null));

            // iOS gets a 0.8 border with radius 10; other platforms get 2 and 22.
            BorderWidth = Device.RuntimePlatform == "iOS" ? 0.8f : 2f;
            BorderRadius = Device.RuntimePlatform == "iOS" ? 10 : 22;
        }


        /// <summary>
        /// Defaults to two-way binding, so a binding that gives no mode writes changes to this flag
        /// back to its source.
        /// </summary>
        public static readonly BindableProperty IsBorderErrorVisibleProperty =
          BindableProperty.Create(nameof(IsBorderErrorVisible), typeof(bool), typeof(ExtendedEntry), false, BindingMode.TwoWay);

        /// <summary>
        /// Registered under the name IsSMSCodeVisible, which is the CLR property below that reads
        /// and writes this field, so XAML and bindings refer to it by that name.
        /// </summary>
        public static readonly BindableProperty IsIOSSMSCodeAutoFillProperty =
          BindableProperty.Create(nameof(IsSMSCodeVisible), typeof(bool), typeof(ExtendedEntry), false, BindingMode.TwoWay);

        /// <summary>
        /// Transparent by default, so no error color shows until the constructor's binding resolves
        /// or a value is set.
        /// </summary>
        public static BindableProperty BorderErrorColorProperty =
        BindableProperty.Create(nameof(BorderErrorColor), typeof(Color), typeof(ExtendedEntry), Color.Transparent);

        public static BindableProperty BorderWidthProperty =
        BindableProperty.Create(nameof(BorderWidth), typeof(float), typeof(ExtendedEntry), 0f);

        public static BindableProperty BorderRadiusProperty =
        BindableProperty.Create(nameof(BorderRadius), typeof(float), typeof(ExtendedEntry), 0f);

        public static BindableProperty LeftPaddingProperty =
        BindableProperty.Create(nameof(LeftPadding), typeof(int), typeof(ExtendedEntry), 0);

        public static BindableProperty RightPaddingProperty =
        BindableProperty.Create(nameof(RightPadding), typeof(int), typeof(ExtendedEntry), 0);


        public bool IsBorderErrorVisible
        {
            get => (bool)GetValue(IsBorderErrorVisibleProperty);
            set => SetValue(IsBorderErrorVisibleProperty, value);
        }

        /// <summary>
        /// Wrapper over IsIOSSMSCodeAutoFillProperty; the wrapper name and the field name differ.
        /// </summary>
        public bool IsSMSCodeVisible
        {
            get => (bool)GetValue(IsIOSSMSCodeAutoFillProperty);
            set => SetValue(IsIOSSMSCodeAutoFillProperty, value);
        }


        public Color BorderErrorColor
        {
            get => (Color)GetValue(BorderErrorColorProperty);
            set => SetValue(BorderErrorColorProperty, value);
        }

        public float BorderWidth
        {
            get { return (float)GetValue(BorderWidthProperty); }
            set { SetValue(BorderWidthProperty, value); }
        }

        public float BorderRadius
        {
            get { return (float)GetValue(BorderRadiusProperty); }
            set { SetValue(BorderRadiusProperty, value); }
        }

        public int LeftPadding
        {
            get { return (int)GetValue(LeftPaddingProperty); }
            set { SetValue(LeftPaddingProperty, value); }
        }

        public int RightPadding
        {
            get { return (int)GetValue(RightPaddingProperty); }
            set { SetValue(RightPaddingProperty, value); }
        }
    }
}
