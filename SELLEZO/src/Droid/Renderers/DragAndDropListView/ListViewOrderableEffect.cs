/*
 * Lets a Forms ListView be reordered by long-pressing a row and dragging it. The effect places
 * DragListAdapter between the native ListView and the adapter the renderer had already set. The
 * adapter forwards all data and view calls to that inner adapter, and it registers itself as drag
 * listener on the list and on each row it hands out. A long press starts a drag that carries a
 * DragItem. As the shadow enters each row, that row slides up or down by one row height and the
 * item's target index is updated. When the drag ends, translations are cleared and an IOrderable
 * items source is told to move the item from its original index to its final one.
 */
using System.Collections.Generic;
using Android.Animation;
using Android.Content;
using Android.Database;
using Android.Views;
using Android.Widget;
using SELLEZO.Droid.Renderers.DragAndDropListView;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using static Android.Views.View;
using AView = Android.Views.View;
using SELLEZO.Controls;

[assembly: ExportEffect(typeof(ListViewSortableEffect), "ListViewOrderableEffect")]

namespace SELLEZO.Droid.Renderers.DragAndDropListView
{
    public class ListViewSortableEffect : PlatformEffect
    {
        /// <summary>
        /// Created in OnAttached only when the control is a native ListView; OnDetached and
        /// OnElementPropertyChanged use it afterwards.
        /// </summary>
        private DragListAdapter dragListAdapter;

        protected override void OnAttached()
        {
            var element = Element as Xamarin.Forms.ListView;
            var listView = Control as Android.Widget.ListView;

            if (listView != null)
            {
                // Must be built before the next line replaces Adapter, because the constructor
                // unwraps the adapter currently set on the list.
                dragListAdapter = new DragListAdapter(listView, element);

                listView.Adapter = dragListAdapter;
                // The list itself receives the Ended event that commits the move; rows get their
                // listener in GetView.
                listView.SetOnDragListener(dragListAdapter);
                listView.OnItemLongClickListener = dragListAdapter;

                // The initial value comes from the attached Sorting property; while it is false,
                // long presses are not consumed and no drag starts.
                dragListAdapter.DragDropEnabled =
                    SELLEZO.Controls.DragAndDropListView.Sorting.GetIsSortable(Element);
            }
        }

        protected override void OnDetached()
        {
            var listView = Control as Android.Widget.ListView;

            if (listView != null)
            {
                // Puts back the adapter that DragListAdapter was wrapping, so the list no longer
                // routes through the drag logic.
                listView.Adapter = dragListAdapter.WrappedAdapter;
            }
        }

        protected override void OnElementPropertyChanged(System.ComponentModel.PropertyChangedEventArgs args)
        {
            // Keeps DragDropEnabled in step when the attached IsSortable value changes after
            // attachment.
            if (args.PropertyName == SELLEZO.Controls.DragAndDropListView.Sorting.IsSortableProperty.PropertyName)
            {
                dragListAdapter.DragDropEnabled = SELLEZO.Controls.DragAndDropListView.Sorting.GetIsSortable(Element);
            }
        }
    }

    /// <summary>
    /// Delegates every data and view call to the wrapped adapter and adds drag handling. It also
    /// remembers the rows it has translated so they can be reset.
    /// </summary>
    public class DragListAdapter : BaseAdapter, IWrapperListAdapter, IOnDragListener, AdapterView.IOnItemLongClickListener
    {
        private IListAdapter listAdapter;
        private Android.Widget.ListView listView;
        private Xamarin.Forms.ListView element;
        DataSetObserver observer;

        public bool DragDropEnabled { get; set; }
        /// <summary>
        /// Rows slid during the current drag; emptied when the drag ends on the list.
        /// </summary>
        List<AView> translatedItems = new List<AView>();

        public DragListAdapter(Android.Widget.ListView listView, Xamarin.Forms.ListView element)
        {
            this.listView = listView;
            // Expects the list's current adapter to be an IWrapperListAdapter, and the cast throws
            // otherwise; the inner adapter becomes the source for all delegated calls.
            this.listAdapter = ((IWrapperListAdapter)this.listView.Adapter).WrappedAdapter;
            this.element = element;
        }

        #region IWrapperListAdapter implementation

        public IListAdapter WrappedAdapter
        {
            get { return listAdapter; }
        }

        #endregion

        #region BaseAdapter overrides

        public override int Count
        {
            get { return WrappedAdapter.Count; }
        }

        public override bool HasStableIds
        {
            get { return WrappedAdapter.HasStableIds; }
        }

        public override bool IsEmpty
        {
            get { return WrappedAdapter.IsEmpty; }
        }

        public override int ViewTypeCount
        {
            get { return WrappedAdapter.ViewTypeCount; }
        }

        public override bool AreAllItemsEnabled()
        {
            return WrappedAdapter.AreAllItemsEnabled();
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return WrappedAdapter.GetItem(position);
        }

        public override long GetItemId(int position)
        {
            return WrappedAdapter.GetItemId(position);
        }

        public override int GetItemViewType(int position)
        {
            return WrappedAdapter.GetItemViewType(position);
        }

        public override AView GetView(int position, AView convertView, ViewGroup parent)
        {
            var view = WrappedAdapter.GetView(position, convertView, parent);
            // Each row, including recycled ones, gets this listener so it receives Entered events
            // while a shadow passes over it.
            view.SetOnDragListener(this);

            return view;
        }

        public override bool IsEnabled(int position)
        {
            return WrappedAdapter.IsEnabled(position);
        }

        /// <summary>
        /// Registered on both this adapter and the wrapped one, so change notifications raised by
        /// the wrapped adapter reach the list.
        /// </summary>
        public override void RegisterDataSetObserver(DataSetObserver observer)
        {
            this.observer = observer;
            base.RegisterDataSetObserver(observer);
            WrappedAdapter.RegisterDataSetObserver(observer);
        }

        public override void UnregisterDataSetObserver(DataSetObserver observer)
        {
            base.UnregisterDataSetObserver(observer);
            WrappedAdapter.UnregisterDataSetObserver(observer);
        }

        #endregion

        #region IOnDragListener implementation

        /// <summary>
        /// Returns true for Started, so every view with this listener keeps receiving the drag's
        /// later events.
        /// </summary>
        public bool OnDrag(AView v, DragEvent e)
        {
            var action = e.Action;

            switch (action)
            {
                case DragAction.Started:
                    break;

                case DragAction.Entered:

                    // Entered on the list itself is ignored; only rows shift and move the target
                    // index.
                    if (!(v is Android.Widget.ListView))
                    {
                        var dragItem = (DragItem)e.LocalState;

                        // The row is animated one row height toward the dragged item's old slot,
                        // and the returned position becomes the new target index.
                        var index = InsertOntoView(v, dragItem);
                        dragItem.Index = index;

                        this.translatedItems.Add(v);

                        listView.Invalidate();
                    }

                    break;

                case DragAction.Ended:
                    if (!(v is Android.Widget.ListView))
                    {
                        // Rows return false on Ended; only the ListView's own Ended event restores
                        // state and commits the move, so that happens once per drag.
                        return false;
                    }

                    var dragData = (DragItem)e.LocalState;
                    // Shows the row again that was hidden when the long press began.
                    dragData.View.Visibility = ViewStates.Visible;

                    foreach (var translatedItem in translatedItems)
                    {
                        translatedItem.TranslationY = 0f;
                    }
                    translatedItems.Clear();

                    // Sources that do not implement IOrderable get only the visual reset, and the
                    // data order stays unchanged.
                    if (element.ItemsSource is SELLEZO.Controls.DragAndDropListView.IOrderable orderable)
                    {
                        orderable.ChangeOrdinal(dragData.OriginalIndex, dragData.Index);
                    }

                    break;
            }

            return true;
        }
        #endregion

        #region IOnItemLongClickListener implementation

        public bool OnItemLongClick(AdapterView parent, AView view, int position, long id)
        {
            if (!DragDropEnabled)
                return false;

          // The row id is used as the index into the items source, which must be an IList for this
          // cast.
          var dataItem = ((System.Collections.IList)element.ItemsSource)[(int)id];

            // Index and OriginalIndex both start at the row position minus header rows; for
            // example, position 3 under one header gives 2.
            var dragItem = new DragItem(
                NormalizeListPosition(position),
                view,
                dataItem);

            var data = ClipData.NewPlainText(string.Empty, string.Empty);

            var shadow = new DragShadowBuilder(view);

            // Hide dragged view
            view.Visibility = ViewStates.Invisible;

            // API < 24 does not allow to identify DragEvents with 
            //   ClipData.Description.ExtraData so we have to pass data in LocalState
            // See https://forums.xamarin.com/discussion/110146/dragevent-clipdata-returning-bundle-extras-as-null
            // and https://stackoverflow.com/questions/41123157/android-xamarin-dragging-to-rearrange-an-array
            if ((int)Android.OS.Build.VERSION.SdkInt >= 24)
                view.StartDragAndDrop(data, shadow, dragItem, 0);
            else
                view.StartDrag(data, shadow, dragItem, 0);

            return true;
        }
        #endregion


        /// <summary>
        /// Works out the target index when the drag enters a row, and slides that row. A row
        /// already shifted down counts as one slot further on, and one shifted up counts as one
        /// slot earlier. Example: the dragged item at index 2 enters unshifted row 4, so newIndex
        /// is 4, direction is -1 and the row moves up one height. If the item enters that row again
        /// at its negative offset, newIndex is 3, and since 4 &gt; 3 the row slides back to 0.
        /// </summary>
        int InsertOntoView(AView view, DragItem item)
        {
            var index = GetListPositionForView(view);

            var newIndex = index;

            //Incorporate the direction of the drag to place correctly
            if (view.TranslationY > 0)
            {
                newIndex++;
            }
            else if (view.TranslationY < 0)
            {
                newIndex--;
            }


            var direction = item.Index > newIndex ? 1 : -1;
            var newTranslationY = view.TranslationY + direction * item.View.Height;

            var anim = ObjectAnimator.OfFloat(view, "TranslationY", view.TranslationY, newTranslationY);
            // 100 ms animation; the returned index does not wait for it to finish.
            anim.SetDuration(100);
            anim.Start();

            return  newIndex;
        }

        int GetListPositionForView(AView view)
        {
            return NormalizeListPosition(listView.GetPositionForView(view));
        }

        /// <summary>
        /// Subtracts header rows so positions line up with items-source indexes.
        /// </summary>
        int NormalizeListPosition(int position)
        {
            return position - listView.HeaderViewsCount;
        }
    }

    /// <summary>
    /// A Java object, so it can be passed as the drag's local state and cast back from
    /// DragEvent.LocalState. Index moves during the drag while OriginalIndex stays fixed.
    /// </summary>
    public class DragItem : Java.Lang.Object
    {
        public DragItem(int index, AView view, object dataItem)
        {
            OriginalIndex = Index = index;
            View = view;
            Item = dataItem;
        }

        public int Index { get; set; }
        public int OriginalIndex { get; }
        public object Item { get; }
        public AView View { get; }
    }
}
