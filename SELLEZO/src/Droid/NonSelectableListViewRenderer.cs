/*
 * An Android ListView renderer whose constructor and OnElementChanged override only forward to
 * ListViewRenderer, so it behaves like the base class. CS0672 obsolete-override warnings are
 * suppressed.
 */
using Android.Content;
using Xamarin.Forms.Platform.Android;

#pragma warning disable CS0672

namespace SELLEZO.Droid
{
    public class NonSelectableListViewRenderer : ListViewRenderer
    {
        public NonSelectableListViewRenderer(Context context) : base(context)
        {

        }

        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.ListView> e)
        {
            base.OnElementChanged(e);
        }
    }
}
