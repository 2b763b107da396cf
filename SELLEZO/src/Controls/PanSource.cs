/*
 * Separates panning driven by a pan gesture from kinetic scrolling.
 */
namespace SELLEZO.Controls
{
    public enum PanSource
    {
        PanGesture,
        KineticScroll
    }
}
