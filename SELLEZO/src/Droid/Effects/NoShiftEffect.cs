/*
 * Makes a bottom navigation bar show labels on all items. OnAttached takes the container's first
 * child and, if that group's second child is a BottomNavigationView, switches it to labeled mode;
 * otherwise it does nothing, and detaching restores nothing.
 */
using Android.Views;
using Google.Android.Material.BottomNavigation;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using SELLEZO.Droid.Effects;



[assembly: ExportEffect(typeof(NoShiftEffect), nameof(NoShiftEffect))]
namespace SELLEZO.Droid.Effects
{
    public class NoShiftEffect : PlatformEffect
    {
        protected override void OnAttached()
        {
            var viewGroup = Container.GetChildAt(0) as ViewGroup;
            if (viewGroup == null)
                return;

            if (!(viewGroup.GetChildAt(1) is BottomNavigationView bottomNavigationView))
                return;

            bottomNavigationView.LabelVisibilityMode = LabelVisibilityMode.LabelVisibilityLabeled;
        } 
        protected override void OnDetached()
        {
        }
    }
}
