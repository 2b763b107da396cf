using Xamarin.Forms;

namespace SELLEZO.Controls
{
    /// <summary>
    /// The app's bottom-tab page; on Android ExtendedTabbedPageRenderer draws its bar with the
    /// icons' own colours.
    /// </summary>
    public class ExtendedTabbedPage : TabbedPage
    {
    }
}
