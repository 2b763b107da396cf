/*
 * Android renderer for CustomSSLEntry, built on ExtendedEntryRenderer. Whenever an element is
 * attached, and when a CursorColor change is reported, it sets the text cursor to the
 * simple_cursor drawable. For entries flagged IsSearchEntry it also turns the keyboard action into
 * a labelled Search key. A keyboard action then drops focus and raises the element's Completed
 * event.
 */
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using SELLEZO.Droid.Renderers;
using SELLEZO.Controls;
using Android.Widget;
using Android.Views.InputMethods;

[assembly: ExportRenderer(typeof(SELLEZO.Controls.CustomSSLEntry), typeof(CustomSSLEntryRenderer))]
namespace SELLEZO.Droid.Renderers
{
    public class CustomSSLEntryRenderer : ExtendedEntryRenderer
    {
        public CustomSSLEntryRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.Entry> e)
        {
            base.OnElementChanged(e);

            // Both the element and the native control are needed. UpdateCursorColor and the IME
            // setup dereference Control.
            if (this.Element == null || this.Control == null) return;

            UpdateCursorColor();

            var element = Element as CustomSSLEntry;

            if (element != null && element.IsSearchEntry)
            {
                Control.ImeOptions = ImeAction.Search;
                // Gives the Search action the visible label "Search" on keyboards that show action
                // labels.
                Control.SetImeActionLabel("Search", ImeAction.Search);
                // The handler does not check args.ActionId, so any editor action from the keyboard
                // unfocuses the entry and raises Completed.
                Control.EditorAction += (object sender, TextView.EditorActionEventArgs args) =>
                {
                    element.Unfocus();
                    element.InvokeCompleted();
                };
            }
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
            // Above P (API 29 and later), Android offers SetTextCursorDrawable directly.
            if (global::Android.OS.Build.VERSION.SdkInt > global::Android.OS.BuildVersionCodes.P)
            {
                Control.SetTextCursorDrawable(Resource.Drawable.simple_cursor);
                
            }
            else
            {
                // Older versions have no public setter. The private int field mCursorDrawableRes
                // ("I" in JNI) on TextView is set by reflection instead.
                IntPtr textViewClass = JNIEnv.FindClass(typeof(TextView));
                IntPtr mCursorDrawableResField = JNIEnv.GetFieldID(textViewClass, "mCursorDrawableRes", "I");
                JNIEnv.SetField(Control.Handle, mCursorDrawableResField, Resource.Drawable.simple_cursor);
            }
        }
    }
}
