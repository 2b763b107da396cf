/*
 * A list-view group holding the items of one LINQ grouping and its Key. Its IsFirst flag raises
 * PropertyChanged on each set, even when the value is unchanged.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace SELLEZO.Helpers
{
    public class ObservableGroupCollection<S, T> : ObservableCollection<T>
    {
        private readonly S _key;
        bool isFirst = false;

        public ObservableGroupCollection(IGrouping<S, T> @group) : base(@group)
        {
            _key = group.Key;
        }

        public S Key => _key;

        public bool IsFirst
        {
            get => isFirst;
            set
            {
                isFirst = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(IsFirst)));
            }
        }
    }
}
