/*
 * Event data carrying a string list before and after a change; the constructor stores the given
 * references without copying them.
 */
using System;
using System.Collections.Generic;

namespace SELLEZO.Helpers
{
    public class ListChangedEventArgs : EventArgs
    {
        public List<string> oldValue;
        public List<string> newValue;

        public ListChangedEventArgs(List<string> oldValue, List<string> newValue)
        {
            this.oldValue = oldValue;
            this.newValue = newValue;
        }
    }
}
