/*
 * Names four tooltip positions: top, bottom, left and right.
 */
namespace SELLEZO.Helpers.Effects
{
    public enum TooltipPosition
    {
        Top,
        Bottom,
        Left,
        Right
    }
}
