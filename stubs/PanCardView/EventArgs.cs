// Stands in for PanCardView.EventArgs (PanCardView package).
using PanCardView.Enums;

namespace PanCardView.EventArgs
{
    public class ItemSwipedEventArgs : System.EventArgs
    {
        public ItemSwipedEventArgs(ItemSwipeDirection direction, int index, object item)
        {
            Direction = direction;
            Index = index;
            Item = item;
        }

        public ItemSwipeDirection Direction { get; }
        public int Index { get; }
        public object Item { get; }
    }

    public class ItemAppearedEventArgs : System.EventArgs
    {
        public ItemAppearedEventArgs(AnimationDirection direction, int index, object item)
        {
            Direction = direction;
            Index = index;
            Item = item;
        }

        public AnimationDirection Direction { get; }
        public int Index { get; }
        public object Item { get; }
    }
}
