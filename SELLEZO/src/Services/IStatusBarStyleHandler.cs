/*
 * Sets status bar text light or dark, each call also taking a color.
 */
using Xamarin.Forms;

namespace SELLEZO.Services
{
    public interface IStatusBarStyleHandler
    {
        void SetStatusBarTextLight(Color statusBarColorHex);
        void SetStatusBarTextDark(Color statusBarColorHex);
    }
}
