/*
 * Android renderer for CoordinatorLayoutScrollView whose touch override reports every touch as
 * unhandled.
 */
using Android.Content;
using Android.Views;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using SELLEZO.Controls;
using SELLEZO.Droid.Renderers;

[assembly: ExportRenderer(typeof(SELLEZO.Controls.CoordinatorLayoutScrollView), typeof(CoordinatorLayoutScrollViewRenderer))]
namespace SELLEZO.Droid.Renderers
{
    public class CoordinatorLayoutScrollViewRenderer : ScrollViewRenderer
    {
        public CoordinatorLayoutScrollViewRenderer(Context context) : base(context) { }

        /// <summary>
        /// Returning false without calling the base handler means the native scroll view never
        /// processes touches itself.
        /// </summary>
        public override bool OnTouchEvent(MotionEvent ev) => false;
    }
}
