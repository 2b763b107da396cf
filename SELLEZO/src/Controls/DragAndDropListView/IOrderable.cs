/*
 * ChangeOrdinal takes an old and a new index, and OrderChanged uses the EventHandler delegate
 * declared here rather than System's.
 */
using System;

namespace SELLEZO.Controls.DragAndDropListView
{
    public delegate void EventHandler(object sender, EventArgs e);

    public interface IOrderable
    {
        event EventHandler OrderChanged;
        void ChangeOrdinal(int oldIndex, int newIndex);
    }
}
