/*
 * Defines an attached SwipeTransitionMode value for the CustomSwipeView control, defaulting to
 * Reveal. Static accessors work on any bindable object, and extension accessors work on the
 * Android platform configuration. Both On<Android>() calls and direct Get/Set calls therefore read
 * and write the same stored value.
 */
using Android.Animation;
using Android.Content;
using AndroidX.Core.View;
using AndroidX.RecyclerView.Widget;
using SELLEZO.Controls;
using SELLEZO.Enums;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace SELLEZO.Droid.Renderers
{
    /// <summary>
    /// Android platform-specific for SELLEZO.Controls.CustomSwipeView. The attached value is
    /// stored on the element, so the static and extension accessors read the same value.
    /// </summary>
    public static class CustomSwipeView
    {
        /// <summary>
        /// Any element that never sets the value reads Reveal.
        /// </summary>
        public static readonly BindableProperty SwipeTransitionModeProperty = BindableProperty.Create(
            "SwipeTransitionMode", typeof(SwipeTransitionMode), typeof(CustomSwipeView), SwipeTransitionMode.Reveal);

        public static SwipeTransitionMode GetSwipeTransitionMode(BindableObject element)
        {
            return (SwipeTransitionMode)element.GetValue(SwipeTransitionModeProperty);
        }

        public static void SetSwipeTransitionMode(BindableObject element, SwipeTransitionMode value)
        {
            element.SetValue(SwipeTransitionModeProperty, value);
        }

        public static SwipeTransitionMode GetSwipeTransitionMode(this IPlatformElementConfiguration<Xamarin.Forms.PlatformConfiguration.Android, SELLEZO.Controls.CustomSwipeView> config)
        {
            return GetSwipeTransitionMode(config.Element);
        }

        /// <summary>
        /// Returns the same configuration so that further platform-specific setters can be chained.
        /// </summary>
        public static IPlatformElementConfiguration<Xamarin.Forms.PlatformConfiguration.Android, SELLEZO.Controls.CustomSwipeView> SetSwipeTransitionMode(this IPlatformElementConfiguration<Xamarin.Forms.PlatformConfiguration.Android, SELLEZO.Controls.CustomSwipeView> config, SwipeTransitionMode value)
        {
            SetSwipeTransitionMode(config.Element, value);
            return config;
        }
    }
}
