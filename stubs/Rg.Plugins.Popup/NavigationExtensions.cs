// Stand-in for Rg.Plugins.Popup.Extensions (Rg.Plugins.Popup package). The project only imports this
// namespace and calls none of its extension methods, so the class is empty; it exists so the namespace does.
namespace Rg.Plugins.Popup.Extensions
{
    /// <summary>Navigation helpers for popups (none are used by the app).</summary>
    public static class NavigationExtensions
    {
    }
}
