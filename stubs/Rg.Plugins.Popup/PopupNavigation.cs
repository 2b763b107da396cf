// Stand-in for Rg.Plugins.Popup.Services.PopupNavigation / IPopupNavigation (Rg.Plugins.Popup package): a real popup stack.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Services
{
    /// <summary>Pushes and pops popup pages.</summary>
    public interface IPopupNavigation
    {
        /// <summary>The open popups, bottom first; a copy taken at the time of the call.</summary>
        IReadOnlyList<PopupPage> PopupStack { get; }
        Task PushAsync(PopupPage page, bool animate = true);
        Task PopAsync(bool animate = true);
        Task PopAllAsync(bool animate = true);
        Task RemovePageAsync(PopupPage page, bool animate = true);
    }

    /// <summary>The app-wide popup stack.</summary>
    public static class PopupNavigation
    {
        static readonly IPopupNavigation instance = new PopupNavigationImpl();

        public static IPopupNavigation Instance => instance;
    }

    class PopupNavigationImpl : IPopupNavigation
    {
        readonly List<PopupPage> stack = new List<PopupPage>();
        readonly object gate = new object();

        public IReadOnlyList<PopupPage> PopupStack
        {
            get { lock (gate) return stack.ToArray(); }
        }

        /// <summary>
        /// Unlike the library, this stub ignores the animate flag and draws nothing: the page is
        /// only put on the list and sent Appearing.
        /// </summary>
        public Task PushAsync(PopupPage page, bool animate = true)
        {
            if (page == null)
                throw new ArgumentNullException(nameof(page));
            return OnMainThread(() =>
            {
                lock (gate)
                {
                    if (stack.Contains(page))
                        throw new InvalidOperationException("The popup page is already on the popup stack.");
                    stack.Add(page);
                }
                if (page.Parent == null && Application.Current != null)
                    page.Parent = Application.Current;
                page.SendAppearing();
            });
        }

        public Task PopAsync(bool animate = true)
        {
            return OnMainThread(() =>
            {
                PopupPage page;
                lock (gate)
                {
                    if (stack.Count == 0)
                        throw new InvalidOperationException("The popup stack is empty.");
                    page = stack[stack.Count - 1];
                    stack.RemoveAt(stack.Count - 1);
                }
                Closed(page);
            });
        }

        public Task PopAllAsync(bool animate = true)
        {
            return OnMainThread(() =>
            {
                PopupPage[] pages;
                lock (gate)
                {
                    if (stack.Count == 0)
                        throw new InvalidOperationException("The popup stack is empty.");
                    pages = stack.ToArray();
                    stack.Clear();
                }
                for (int i = pages.Length - 1; i >= 0; i--)
                    Closed(pages[i]);
            });
        }

        public Task RemovePageAsync(PopupPage page, bool animate = true)
        {
            if (page == null)
                throw new ArgumentNullException(nameof(page));
            return OnMainThread(() =>
            {
                lock (gate)
                {
                    if (!stack.Remove(page))
                        throw new InvalidOperationException("The popup page is not on the popup stack.");
                }
                Closed(page);
            });
        }

        /// <summary>
        /// Closing here only sends Disappearing and clears the parent, while the library also takes
        /// the page's view off the screen.
        /// </summary>
        static void Closed(PopupPage page)
        {
            page.SendDisappearing();
            if (page.Parent == Application.Current)
                page.Parent = null;
        }

        // Page events run on the UI thread, as the host's dispatcher provides; without Forms set up, run inline.
        static Task OnMainThread(Action action)
        {
            bool invokeRequired;
            try
            {
                invokeRequired = Device.IsInvokeRequired;
            }
            catch (InvalidOperationException)
            {
                invokeRequired = false;
            }
            if (!invokeRequired)
            {
                try
                {
                    action();
                    return Task.CompletedTask;
                }
                catch (Exception ex)
                {
                    return Task.FromException(ex);
                }
            }
            return Device.InvokeOnMainThreadAsync(action);
        }
    }
}
