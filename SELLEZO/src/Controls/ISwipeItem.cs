/*
 * A swipe item contract: visibility, a command with its parameter, an Invoked event and an
 * OnInvoked method.
 */
using System;
using System.Windows.Input;

namespace SELLEZO.Controls
{
    public interface ISwipeItem
    {
        bool IsVisible { get; set; }
        ICommand Command { get; set; }
        object CommandParameter { get; set; }

        event EventHandler<EventArgs> Invoked;

        void OnInvoked();
    }
}
