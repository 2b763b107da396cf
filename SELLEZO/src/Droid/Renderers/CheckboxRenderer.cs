/*
 * Shows a Xamarin.Forms CheckBox as a native Android CheckBox with the CustomCheckBox drawable.
 * IsChecked is kept in step both ways: element changes are pushed to the native control, and
 * native taps are written back to the element.
 */
using Android.Content;
using Android.Widget;
using Android.Graphics.Drawables;
using Android.Graphics;
using Xamarin.Forms.Platform.Android;
using Xamarin;
using Android;
using Xamarin.Forms;
using AndroidX.Core.Graphics.Drawable;
using SELLEZO.Droid.Renderers.RadioButton;

namespace SELLEZO.Droid.Renderers
{
    public class CheckboxRenderer : ViewRenderer<Xamarin.Forms.CheckBox, Android.Widget.CheckBox>
    {
        private Android.Widget.CheckBox checkBox;
        public CheckboxRenderer(Context context) : base(context) { }

        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.CheckBox> e)
        {
            base.OnElementChanged(e);

            // A new native checkbox is created and subscribed on every element change. Its initial
            // state is copied from the element; later IsChecked changes reach it as well.
            checkBox = new Android.Widget.CheckBox(this.Context);
            checkBox.SetButtonDrawable(Resource.Drawable.CustomCheckBox);
            checkBox.Tag = this;
            SetNativeControl(checkBox);
            if (e.NewElement != null)
                checkBox.Checked = e.NewElement.IsChecked;
            checkBox.CheckedChange += CheckBoxCheckedChange;
        }

        protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            if (e.PropertyName.Equals(Xamarin.Forms.CheckBox.IsCheckedProperty.PropertyName))
            {
                // Writing Checked fires CheckedChange, which sets IsChecked to the same value. A
                // bindable property raises no change for an equal value, so the round trip stops
                // there.
                checkBox.Checked = Element.IsChecked;
            }
        }
        void CheckBoxCheckedChange(object sender, Android.Widget.CompoundButton.CheckedChangeEventArgs e)
        {
            // Ignores checked changes that arrive after the element has been detached.
            if (Element == null)
                return;
            Element.IsChecked = e.IsChecked;
        }
    }
}
