// Stand-in for Rg.Plugins.Popup.Popup, the Android entry of the Rg.Plugins.Popup package (Init, SendBackPressed).
using System;
using System.Linq;
using Rg.Plugins.Popup.Services;

namespace Rg.Plugins.Popup
{
    /// <summary>The platform entry points the Android activity calls.</summary>
    public static class Popup
    {
        /// <summary>Called from the activity's OnCreate; the argument is the Android context (an Activity).</summary>
        public static void Init(object context)
        {
        }

        /// <summary>
        /// Android's back button: the top popup handles it first, and is closed unless its
        /// OnBackButtonPressed returns true. With no popup open, <paramref name="backPressedHandler"/> runs.
        /// Returns true when a popup was open.
        /// </summary>
        public static bool SendBackPressed(Action backPressedHandler = null)
        {
            var top = PopupNavigation.Instance.PopupStack.LastOrDefault();
            if (top == null)
            {
                backPressedHandler?.Invoke();
                return false;
            }
            if (!top.SendBackButtonPressed())
                PopupNavigation.Instance.RemovePageAsync(top);
            return true;
        }
    }
}
