/*
 * Android renderer for CustomSSLEditor. On first attach it removes the native editor's background,
 * margins and padding. Whenever the element is set, or a property with CustomSSLEntry's
 * CursorColor name changes, it applies the same simple_cursor drawable to the text cursor. That
 * drawable does not depend on the property's value.
 */
using System;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Runtime;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using SELLEZO.Droid.Renderers;
using SELLEZO.Controls;
using Android.OS;
using Android.Widget;
using Android.Views;

[assembly: ExportRenderer(typeof(SELLEZO.Controls.CustomSSLEditor), typeof(CustomSSLEditorRenderer))]
namespace SELLEZO.Droid.Renderers
{
    public class CustomSSLEditorRenderer : EditorRenderer
    {
        public CustomSSLEditorRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.Editor> e)
        {
            base.OnElementChanged(e);
            // No native control exists, so there is nothing to style, and UpdateCursorColor would
            // dereference a null Control.
            if (Control == null) return;

            // A null old element marks the first attach, so this layout reset runs once per new
            // element rather than on every swap.
            if (e.OldElement == null)
            {
                Control.Background = new ColorDrawable(global::Android.Graphics.Color.Transparent);
                // Copies the existing parameters so only the margins change. The same zeroed
                // object is then set on both the renderer and the native control.
                var lp = new MarginLayoutParams(Control.LayoutParameters);
                lp.SetMargins(0, 0, 0, 0);
                this.LayoutParameters = lp;
                Control.LayoutParameters = lp;
                Control.SetPadding(0, 0, 0, 0);
                this.SetPadding(0, 0, 0, 0);
            }

            UpdateCursorColor();
        }

        protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            if (e.PropertyName == CustomSSLEntry.CursorColorProperty.PropertyName)
            {
                UpdateCursorColor();
            }
        }

        private void UpdateCursorColor()
        {
            // Versions above P (API 29 and later) expose a public setter for the cursor drawable.
            if (global::Android.OS.Build.VERSION.SdkInt > global::Android.OS.BuildVersionCodes.P)
            {
                Control.SetTextCursorDrawable(Resource.Drawable.simple_cursor);

            }
            else
            {
                // On older versions the TextView's private int field mCursorDrawableRes is written
                // through JNI. "I" is the JNI signature for int.
                IntPtr textViewClass = JNIEnv.FindClass(typeof(TextView));
                IntPtr mCursorDrawableResField = JNIEnv.GetFieldID(textViewClass, "mCursorDrawableRes", "I");
                JNIEnv.SetField(Control.Handle, mCursorDrawableResField, Resource.Drawable.simple_cursor);
            }
        }
    }
}
