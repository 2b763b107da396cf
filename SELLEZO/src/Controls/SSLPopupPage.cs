using Rg.Plugins.Popup.Pages;

namespace SELLEZO.Controls
{
    /// <summary>
    /// Base of the shopping-list, recipe and coupon popups that go through PopupNavigation.
    /// </summary>
    public class SSLPopupPage : PopupPage
    {
    }
}
