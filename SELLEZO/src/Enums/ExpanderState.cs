/*
 * Expander lifecycle: two transition states and the settled Expanded and Collapsed states.
 */
namespace SELLEZO.Enums
{
    public enum ExpanderState
    {
        Expanding,
        Expanded,
        Collapsing,
        Collapsed
    }
}
