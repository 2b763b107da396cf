using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;

namespace SELLEZO.Helpers
{
    /// <summary>
    /// An ObservableCollection that adds, removes and replaces many items with one Reset
    /// notification instead of one per item.
    /// </summary>
    public class ObservableRangeCollection<T> : ObservableCollection<T>
    {
        public ObservableRangeCollection()
        {
        }

        public ObservableRangeCollection(IEnumerable<T> collection) : base(collection)
        {
        }

        /// <summary>
        /// Appends the items and raises one Reset.
        /// </summary>
        public void AddRange(IEnumerable<T> collection)
        {
            foreach (var item in collection.ToList())
                Items.Add(item);
            RaiseReset();
        }

        /// <summary>
        /// Removes the items; with Remove each removed item is notified, otherwise one Reset.
        /// </summary>
        public void RemoveRange(IEnumerable<T> collection, NotifyCollectionChangedAction notificationMode = NotifyCollectionChangedAction.Reset)
        {
            var removed = collection.ToList().Where(item => Items.Remove(item)).ToList();
            if (removed.Count == 0)
                return;
            if (notificationMode == NotifyCollectionChangedAction.Remove)
            {
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(Count)));
                OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
                foreach (var item in removed)
                    OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item));
                return;
            }
            RaiseReset();
        }

        /// <summary>
        /// Clears the collection and fills it with the items, raising one Reset.
        /// </summary>
        public void ReplaceRange(IEnumerable<T> collection)
        {
            var items = collection.ToList();
            Items.Clear();
            foreach (var item in items)
                Items.Add(item);
            RaiseReset();
        }

        void RaiseReset()
        {
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(Count)));
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }
}
