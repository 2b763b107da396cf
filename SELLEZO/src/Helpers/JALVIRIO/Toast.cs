/*
 * Shows a short-lived message through one shared ToastPopup. Each call updates the popup's
 * content, pushes it onto the popup stack and schedules its removal after the chosen length.
 */
using Rg.Plugins.Popup.Services;
using System;
using System.Linq;
using System.Threading.Tasks;
using SELLEZO.Controls;
using SELLEZO.Enums;
using Xamarin.Forms;

namespace SELLEZO.Helpers.JALVIRIO
{
    public static class Toast
    {
        static ToastPopup _Instance;

        public static ToastPopup Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new ToastPopup();
                }

                return _Instance;
            }
        }

        public static async Task ShowToastAsync(ToastType type, string message, ToastLength length = ToastLength.Short,
            int toastBottomMargin = 24, string actionText = null, ToastPopup.ToastHandler handler = null)
        {
            Instance.UpdateToast(type, message, toastBottomMargin, actionText, handler);

            // Removing the popup first when it is already shown lets it be pushed again, so a
            // second toast replaces the first instead of stacking.
            if (PopupNavigation.Instance.PopupStack.Any() && PopupNavigation.Instance.PopupStack.Contains(_Instance))
                await PopupNavigation.Instance.RemovePageAsync(_Instance, false);

            await PopupNavigation.Instance.PushAsync(_Instance);

            // The numeric value of the length enum is read as seconds. Returning false makes the
            // timer fire once, and the removal runs on the main thread.
            Device.StartTimer(TimeSpan.FromSeconds((int)length), () =>
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    if (PopupNavigation.Instance.PopupStack.Any() && PopupNavigation.Instance.PopupStack.Contains(_Instance))
                        await PopupNavigation.Instance.RemovePageAsync(_Instance, false);
                });

                return false;
            });
        }
    }
}
