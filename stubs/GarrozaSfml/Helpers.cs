// Stands in for the Garroza SFML binding's helpers (Com.Garroza.Sfml.Helpers): ImageLoader with its loader and target
// interfaces, and StorefrontAnalyticsManager with its events listener. They keep what they are given; no analytics
// event fires and no image is asked for, since no storefront is drawn.
using System;
using System.Collections.Generic;
using Android.Runtime;
using Com.Garroza.Sfml.Components;
using Com.Garroza.Sfml.Wayfinder;

namespace Com.Garroza.Sfml.Helpers
{
    /// <summary>Where the storefront gets its images; an injectable helper the app gets through HelperManager.GetService.</summary>
    [Register("com/garroza/sfml/helpers/ImageLoader", DoNotGenerateAcw = true)]
    public class ImageLoader : Com.Garroza.Injectablehelper.InjectableHelper
    {
        protected ImageLoader(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public ILoader Loader { get; private set; }

        public virtual void SetImageLoader(ILoader loader) => Loader = loader;

        /// <summary>Loads an image URL into a target (the app plugs Picasso in).</summary>
        public interface ILoader : IJavaObject
        {
            void LoadInto(string url, IImageTarget target);
            void CancelTarget(IImageTarget target);
        }

        /// <summary>Receives a loaded image.</summary>
        public interface IImageTarget : IJavaObject
        {
            void OnBitmapLoaded(Android.Graphics.Bitmap bitmap);
            void OnBitmapFailed();
        }
    }

    /// <summary>Reports what the user sees of a storefront to a listener.</summary>
    [Register("com/garroza/sfml/helpers/StorefrontAnalyticsManager", DoNotGenerateAcw = true)]
    public class StorefrontAnalyticsManager : Java.Lang.Object
    {
        public IAnalyticsEventsListener Listener { get; private set; }
        public Android.Views.View StorefrontView { get; private set; }
        public bool StorefrontVisible { get; private set; }

        public void SetAnalyticsEventListener(IAnalyticsEventsListener listener) => Listener = listener;
        public void SetStorefrontView(Android.Views.View view) => StorefrontView = view;
        public void SetStorefrontVisibility(bool visible) => StorefrontVisible = visible;

        public interface IAnalyticsEventsListener : IJavaObject
        {
            void OnStorefrontOpen();
            void OnEngagedVisit();
            void OnItemImpression(IList<ItemAttributes> items);
            void OnWayfinderCategoriesVisibilityChange(bool visible, WayfinderCategory category);
            void OnWayfinderCategorySelected(WayfinderCategory category);
        }
    }
}
