namespace SELLEZO.Controls
{
    using System;
    using Xamarin.Forms;

    /// <summary>
    /// Open swipe event arguments: the side whose swipe items are to be opened.
    /// </summary>
    public class OpenSwipeEventArgs : EventArgs
    {
        public OpenSwipeEventArgs(OpenSwipeItem openSwipeItem)
        {
            OpenSwipeItem = openSwipeItem;
        }

        public OpenSwipeItem OpenSwipeItem { get; }
    }
}
