/*
 * Five label placements relative to a bar, from Start to End.
 */
namespace SELLEZO.Controls
{
    public enum LabelPosition
    {
        Start,
        BeforeBar,
        Center,
        AfterBar,
        End
    }
}
