// Stands in for PanCardView.Enums (PanCardView package).
namespace PanCardView.Enums
{
    public enum ItemSwipeDirection
    {
        Left,
        Right,
        Up,
        Down
    }

    public enum AnimationDirection
    {
        Null,
        Prev,
        Current,
        Next
    }
}
