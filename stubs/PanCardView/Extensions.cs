// Stands in for PanCardView.Extensions (PanCardView package).
namespace PanCardView.Extensions
{
    /// <summary>Helpers for cards views. The app imports this namespace but calls none of its members.</summary>
    public static class CardsViewExtensions
    {
    }
}
