// Stands in for the Garroza SFML binding's views (Com.Garroza.Sfml.Views: ZoomScrollView, SourceImageView and their
// listener/delegate interfaces; Com.Garroza.Sfml.Wayfinder.WayfinderCategory; Android.View.WayfinderView). They are
// plain views: no native view is drawn here, so none of the listeners is ever called.
using System;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Runtime;
using Com.Garroza.Sfml.Components;

namespace Com.Garroza.Sfml.Views
{
    /// <summary>The zoomable, scrollable storefront view.</summary>
    [Register("com/garroza/sfml/views/ZoomScrollView", DoNotGenerateAcw = true)]
    public class ZoomScrollView : Android.Widget.FrameLayout
    {
        public ZoomScrollView(Context context) : base(context) { }

        public interface IOnZoomListener : IJavaObject
        {
            void OnZoomChange(float zoom);
            void OnPanChange(bool p0, bool p1, float p2, float p3, float p4, float p5);
        }
    }

    /// <summary>The storefront image with its tappable areas.</summary>
    [Register("com/garroza/sfml/views/SourceImageView", DoNotGenerateAcw = true)]
    public class SourceImageView : Android.Widget.ImageView
    {
        public SourceImageView(Context context) : base(context) { }

        public interface IOnAreaClickListener : IJavaObject
        {
            void OnAreaClicked(Android.Views.View view, SFSourceArea area);
            void OnAreaLongPressed(Android.Views.View view, SFSourceArea area);
        }

        public interface IClipStateDelegate : IJavaObject
        {
            bool IsClipped(ItemAttributes item);
        }

        public interface IMatchupDelegate : IJavaObject
        {
            bool HasMatchup(ItemAttributes item);
            Drawable OverrideMatchupIcon(ItemAttributes item);
        }
    }
}

namespace Com.Garroza.Sfml.Wayfinder
{
    /// <summary>A wayfinder (department) category of a storefront.</summary>
    [Register("com/garroza/sfml/wayfinder/WayfinderCategory", DoNotGenerateAcw = true)]
    public class WayfinderCategory : Java.Lang.Object
    {
        protected WayfinderCategory(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}

namespace Android.View
{
    /// <summary>The outer view that holds a storefront view.</summary>
    [Register("android/view/WayfinderView", DoNotGenerateAcw = true)]
    public class WayfinderView : Android.Widget.FrameLayout
    {
        public WayfinderView(Context context) : base(context) { }
    }
}
