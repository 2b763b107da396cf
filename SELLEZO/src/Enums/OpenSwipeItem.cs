/*
 * Which side's swipe items are open: left, top, right or bottom.
 */
namespace SELLEZO.Enums
{
    public enum OpenSwipeItem
    {
        LeftItems,
        TopItems,
        RightItems,
        BottomItems
    }
}
