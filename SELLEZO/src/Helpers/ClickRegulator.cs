/*
 * Lets UI handlers drop repeated taps. A tap is admitted for each name until ClickDone releases
 * that name, and an optional flag blocks every name. ThreadSafeBool holds each flag as a long that
 * is read and switched with Interlocked calls.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;

namespace SELLEZO.Helpers
{
    public class ThreadSafeBool
    {
        private long backing;

        public ThreadSafeBool(bool initValue)
        {
            backing = initValue ? 1 : 0;
        }
        public bool Get()
        {
            return (Interlocked.Read(ref backing) == 1);
        }

        public void Set(bool value)
        {
            // CompareExchange only switches from the opposite value, so setting a flag to the
            // value it already holds leaves it unchanged.
            if (value)
                Interlocked.CompareExchange(ref backing, 1, 0);
            else
                Interlocked.CompareExchange(ref backing, 0, 1);
        }
    }

    /// <summary>
    /// Guards against repeated taps. SetClicked returns true when the tap should be ignored.
    /// Called without a name, SetClicked and ClickDone key the calling method.
    /// </summary>
    public class ClickRegulator
    {
        Dictionary<string, ThreadSafeBool> clickStatus = new Dictionary<string, ThreadSafeBool>();
        readonly ThreadSafeBool preventOtherClicks = new ThreadSafeBool(false);

        public bool SetClicked([CallerMemberName] string name = "", bool preventOtherClick = false)
        {
            if (preventOtherClicks.Get())
                return true;

            // The first tap for a name adds its flag already set and is allowed. Later taps are
            // ignored until ClickDone clears the flag.
            if (clickStatus.ContainsKey(name))
            {
                var lastStatus = clickStatus[name].Get();
                if (lastStatus)
                    return true;
                else
                {
                    clickStatus[name].Set(true);
                    if (preventOtherClick)
                        preventOtherClicks.Set(true);
                    return false;
                }
            }
            else
            {
                clickStatus.Add(name, new ThreadSafeBool(true));
                if (preventOtherClick)
                    preventOtherClicks.Set(true);
                return false;
            }
        }

        /// <summary>
        /// Also clears the global block, even when a different name set it. A name never passed to
        /// SetClicked makes the indexer throw KeyNotFoundException.
        /// </summary>
        public void ClickDone([CallerMemberName] string name = "")
        {
            clickStatus[name].Set(false);
            preventOtherClicks.Set(false);
        }
    }
}
