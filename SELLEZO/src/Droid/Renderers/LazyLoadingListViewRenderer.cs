/*
 * Android renderer for LazyLoadingListView. It keeps the element's LastScrollDirection,
 * AtStartOfList and AtEndOfList up to date from the native list's scroll events and layout passes.
 * OnElementChanged resets those values and subscribes to Scroll. Control_Scroll updates them when
 * the first visible row changes. OnLayout recomputes only the end flag. Dispose unsubscribes the
 * scroll handler.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using ListView = Xamarin.Forms.ListView;
using SELLEZO.Controls;
using SELLEZO.Droid.Renderers;

[assembly: ExportRenderer(typeof(SELLEZO.Controls.LazyLoadingListView), typeof(LazyLoadingListViewRenderer))]
namespace SELLEZO.Droid.Renderers
{
    public class LazyLoadingListViewRenderer : ListViewRenderer
    {
        /// <summary>
        /// Records that Control_Scroll is subscribed, so Dispose removes it only once.
        /// </summary>
        private bool _attached;
        /// <summary>
        /// First visible row seen at the last scroll update; starts at 0.
        /// </summary>
        private int _prevFirstVisibleElement;
        private LazyLoadingListView _myListView;

        public LazyLoadingListViewRenderer(Context context) : base(context) { }

        protected override void OnElementChanged(Xamarin.Forms.Platform.Android.ElementChangedEventArgs<ListView> e)
        {
            base.OnElementChanged(e);
            // Drops the reference when the tracked list is being replaced, so events no longer
            // write to it.
            if (e.OldElement == _myListView)
            {
                _myListView = null;
            }

            if (e.NewElement is LazyLoadingListView)
            {
                _myListView = Element as LazyLoadingListView;
                _myListView.LastScrollDirection = "None";
                _myListView.AtStartOfList = true;
                _attached = true;
                Control.Scroll += Control_Scroll;
            }
        }

        protected override void OnLayout(bool changed, int left, int top, int right, int bottom)
        {
            base.OnLayout(changed, left, top, right, bottom);

            // Runs only when the layout bounds changed and a source is set, so an unchanged layout
            // leaves AtEndOfList as it was.
            if (changed && _myListView != null && _myListView.ItemsSource != null)
            {
                if (_myListView.ItemsSource is System.Collections.ICollection)
                {
                    var count = (_myListView.ItemsSource as System.Collections.ICollection).Count;
                    // With 10 items, AtEndOfList is true only once LastVisiblePosition reaches 10
                    // or more.
                    _myListView.AtEndOfList = Control.LastVisiblePosition >= count;
                }
                else
                {
                    // Sources without a Count are walked item by item, stopping at the first item
                    // past LastVisiblePosition. With LastVisiblePosition 3, five items stop at
                    // position 4 and give false, while three items, or none, give true.
                    int position = 0;
                    bool atEnd = true;

                    foreach (var item in _myListView.ItemsSource)
                    {
                        position++;
                        if (position > Control.LastVisiblePosition)
                        {
                            atEnd = false;
                            break;
                        }
                    }

                    _myListView.AtEndOfList = atEnd;
                }
            }

        }

        void Control_Scroll(object sender, AbsListView.ScrollEventArgs e)
        {
            // Scroll events that keep the same top row are ignored, so the flags change only when
            // the first visible row moves.
            if (e.FirstVisibleItem != _prevFirstVisibleElement)
            {
                if (_myListView != null)
                {
                    var direction = e.FirstVisibleItem > _prevFirstVisibleElement
                        ? "Towards end"
                        : "Towards start";

                    _myListView.LastScrollDirection = direction;
                    _myListView.AtStartOfList = e.FirstVisibleItem == 0;
                    // Example: first visible 5, 4 visible, 10 total gives 5 + 1 + 4 = 10 >= 10, so
                    // the list is at its end.
                    _myListView.AtEndOfList = e.FirstVisibleItem + 1 + e.VisibleItemCount >= e.TotalItemCount;
                    _prevFirstVisibleElement = e.FirstVisibleItem;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            // The flag is cleared before unsubscribing, so a repeated Dispose does not remove the
            // handler again.
            if (disposing && _attached)
            {
                _attached = false;
                Control.Scroll -= Control_Scroll;
            }
        }

    }
}
