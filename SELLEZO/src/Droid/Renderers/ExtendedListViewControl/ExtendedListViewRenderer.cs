/*
 * Reports the scroll state of an ExtendedListView back to the Forms element. On attach it sets
 * ScrollDirection to "None" and IsStartofList to true, then subscribes to the native list's Scroll
 * event. Each scroll that changes the first visible row updates the direction and the start and
 * end flags. Layout passes with changed bounds recompute IsEndofList from the items source, and
 * Dispose removes the handler.
 */
using System.Collections;
using Android.Content;
using Android.Widget;
using SELLEZO.Controls;
using SELLEZO.Droid.Renderers.ExtendedListViewControl;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(ExtendedListView), typeof(ExtendedListViewRenderer))]
namespace SELLEZO.Droid.Renderers.ExtendedListViewControl
{
    public class ExtendedListViewRenderer : ListViewRenderer
    {

        /// <summary>
        /// True while Control_Scroll is subscribed, so Dispose unsubscribes only once.
        /// </summary>
        private bool _attached;
        private int _prevFirstVisibleElement;
        private ExtendedListView _myListView;

        public ExtendedListViewRenderer(Context context) : base(context) { }

        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.ListView> e)
        {
            base.OnElementChanged(e);

            if (e.OldElement == _myListView)
                _myListView = null;

            if (e.NewElement is ExtendedListView)
            {
                _myListView = (ExtendedListView)Element;


                _myListView.ScrollDirection = "None";
                _myListView.IsStartofList = true;
                _attached = true;
                ((Android.Widget.ListView)Control).Scroll += Control_Scroll;
            }
        }



        protected override void OnLayout(bool changed, int left, int top, int right, int bottom)
        {

            base.OnLayout(changed, left, top, right, bottom);


            // Only layout passes that changed bounds recompute the flag; otherwise scroll events
            // keep it current.
            if (changed && _myListView != null && _myListView.ItemsSource != null)
            {

                if (_myListView.ItemsSource is ICollection)
                {
                    var itemCount = ((ICollection)_myListView.ItemsSource).Count;
                    // For example, with 10 items this becomes true only once LastVisiblePosition
                    // reaches 10.
                    _myListView.IsEndofList = ((Android.Widget.ListView)Control).LastVisiblePosition >= itemCount;
                }
                else
                {
                    // Plain enumerables are counted only until the count passes
                    // LastVisiblePosition, so long sequences are not walked in full; an empty
                    // source leaves isEnd true.
                    var itemCount = 0;
                    var isEnd = true;
                    foreach (var data in _myListView.ItemsSource)
                    {
                        itemCount++;
                        if (itemCount <= ((Android.Widget.ListView)Control).LastVisiblePosition) continue;
                        isEnd = false;
                        break;
                    }
                    _myListView.IsEndofList = isEnd;
                }

            }
        }



        private void Control_Scroll(object sender, AbsListView.ScrollEventArgs e)
        {

            // Events that keep the same first row are ignored, so the direction changes only when
            // a row crosses the top.
            if (e.FirstVisibleItem != _prevFirstVisibleElement)
            {
                if (_myListView != null)
                {
                    var direction = e.FirstVisibleItem > _prevFirstVisibleElement ? "Towards end" : "Towards start";
                    _myListView.ScrollDirection = direction;
                    _myListView.IsStartofList = e.FirstVisibleItem == 0;

                    // Example: first row 5, 4 visible, 10 in total gives 6 + 4 >= 10, so the end
                    // is reported.
                    _myListView.IsEndofList = (e.FirstVisibleItem + 1) + e.VisibleItemCount >= e.TotalItemCount;

                    // Stored only while an element is attached.
                    _prevFirstVisibleElement = e.FirstVisibleItem;
                }
            }

        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing && _attached)
            {
                _attached = false;
                ((Android.Widget.ListView)Control).Scroll -= Control_Scroll;

            }

        }
    }
}
