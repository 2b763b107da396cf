/*
 * Lists six animation kinds: fade, two flips, rotate, scale and shake.
 */
namespace SELLEZO.Helpers.Behaviors
{
    public enum AnimationType
    {
        Fade,
        FlipHorizontal,
        FlipVertical,
        Rotate,
        Scale,
        Shake
    }
}
