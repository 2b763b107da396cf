/*
 * Kind of product change: generic, quantity, note, removal or category.
 */
namespace SELLEZO.Enums
{
    public enum ProductUpdateType
    {
        Generic,
        Quantity,
        AddNote,
        Removed,
        Category
    }
}
