/*
 * Tabbed page renderer that, after each layout pass, looks for a bottom navigation view among the
 * direct children of its first child and clears that view's icon tint.
 */
using Android.Content.Res;
using Android.Widget;
using Google.Android.Material.BottomNavigation;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android.AppCompat;

using Android.Content;
using FormsTabbedPage = Xamarin.Forms.TabbedPage;

namespace SELLEZO.Droid.Renderers.ExtendedTabbedPageControl
{
    public class ExtendedTabbedPageRenderer : TabbedPageRenderer
    {
        /// <summary>
        /// Holds the last match found, so a later layout that finds none still clears the tint on
        /// the earlier view.
        /// </summary>
        private BottomNavigationView bottomNavigationView;

        public ExtendedTabbedPageRenderer(Context context) : base(context)
        {
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            base.OnLayout(changed, l, t, r, b);

            if (GetChildAt(0) is Android.Views.ViewGroup relativeLayout)
            {
                for (int i = 0; i < relativeLayout.ChildCount; i++)
                {
                    // With several matches, the last one in child order is kept.
                    if (relativeLayout.GetChildAt(i) is BottomNavigationView navigationView)
                        bottomNavigationView = navigationView;
                }
            }

            if (bottomNavigationView != null)
            {
                // A null tint list lets the bottom navigation icons show their own colors instead
                // of the default tint. Applied again after every layout.
                bottomNavigationView.ItemIconTintList = null;
            }
        }
    }
}
