// Stand-in for Xamarin.Essentials.MainThread: routed through Xamarin.Forms' main-thread dispatcher (the host's).
using System;
using Xamarin.Forms;

namespace Xamarin.Essentials
{
    /// <summary>Runs work on the app's main thread.</summary>
    public static class MainThread
    {
        public static bool IsMainThread => !Device.IsInvokeRequired;

        public static void BeginInvokeOnMainThread(Action action) => Device.BeginInvokeOnMainThread(action);
    }
}
