/*
 * Skeleton animation kinds; None comes first, so it is the zero default.
 */
namespace SELLEZO.Controls.Skeleton
{
    public enum AnimationTypes
    {
        None,

        Beat,

        Fade,

        VerticalShake,

        HorizontalShake,
    }
}
