// Stands in for dotMorten.Xamarin.Forms.Platform.Android.AutoSuggestBoxRenderer (dotMorten.Xamarin.Forms.AutoSuggestBox package, Android part).
using Android.Content;
using Android.Widget;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(dotMorten.Xamarin.Forms.AutoSuggestBox), typeof(dotMorten.Xamarin.Forms.Platform.Android.AutoSuggestBoxRenderer))]

namespace dotMorten.Xamarin.Forms.Platform.Android
{
    /// <summary>Renders an AutoSuggestBox as an AutoCompleteTextView; nothing is drawn here.</summary>
    public class AutoSuggestBoxRenderer : ViewRenderer<AutoSuggestBox, AutoCompleteTextView>
    {
        public AutoSuggestBoxRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<AutoSuggestBox> e)
        {
            if (e.NewElement != null && Control == null)
                SetNativeControl(new AutoCompleteTextView(Context));
            base.OnElementChanged(e);
        }
    }
}
