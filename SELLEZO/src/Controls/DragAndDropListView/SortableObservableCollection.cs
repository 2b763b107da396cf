using System;
using System.Collections.ObjectModel;

namespace SELLEZO.Controls.DragAndDropListView
{
    /// <summary>
    /// A collection whose items the user can drag into a new order; OrderChanged is raised after
    /// each move.
    /// </summary>
    public class SortableObservableCollection<T> : ObservableCollection<T>, IOrderable
    {
        public event EventHandler OrderChanged;

        public void ChangeOrdinal(int oldIndex, int newIndex)
        {
            if (oldIndex == newIndex)
                return;

            Move(oldIndex, newIndex);
            OrderChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
