/*
 * Names two origins, HomePage at 0, which is the default, and DOTW at 1.
 */
namespace SELLEZO.Settings
{
    public enum WeeklyAdFrom
    {
        HomePage,

        DOTW
    }
}
