namespace SELLEZO.Controls
{
    using System.Collections;
    using System.Collections.Generic;
    using Xamarin.Forms;

    /// <summary>
    /// The swipe items of one side of a CustomSwipeView.
    /// </summary>
    public class CustomSwipeItems : Element, IEnumerable<ISwipeItem>
    {
        private readonly List<ISwipeItem> _swipeItems = new List<ISwipeItem>();

        /// <summary>
        /// Adds an item to this side.
        /// </summary>
        /// <param name="item">Item.</param>
        public void Add(ISwipeItem item)
        {
            _swipeItems.Add(item);
        }

        public IEnumerator<ISwipeItem> GetEnumerator()
        {
            return _swipeItems.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
