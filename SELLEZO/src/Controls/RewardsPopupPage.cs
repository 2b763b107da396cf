using Rg.Plugins.Popup.Pages;

namespace SELLEZO.Controls
{
    /// <summary>
    /// Base of the rewards, help and tutorial popups that go through PopupNavigation.
    /// </summary>
    public class RewardsPopupPage : PopupPage
    {
    }
}
