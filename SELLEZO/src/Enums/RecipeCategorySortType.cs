/*
 * Recipe sort keys; ToString yields the lowercase names newest, rating and totaltime.
 */
namespace SELLEZO.Enums
{
    public enum RecipeCategorySortType
    {
        newest,
        rating,
        totaltime
    }
}
