/*
 * Lets a swipe view expose its open state and forward swipe started, changing and ended event
 * data.
 */
using Xamarin.Forms;

namespace SELLEZO.Controls
{
    public interface ISwipeViewController
    {
        bool IsOpen { get; set; }

        void SendSwipeStarted(SwipeStartedEventArgs args);

        void SendSwipeChanging(SwipeChangingEventArgs args);

        void SendSwipeEnded(SwipeEndedEventArgs args);
    }
}
