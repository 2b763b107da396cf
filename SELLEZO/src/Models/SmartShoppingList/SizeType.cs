/*
 * Lists three size kinds, Lbs, Kgs and Quantity, valued 0 to 2.
 */
namespace SELLEZO.Models.SmartShoppingList
{
    public enum SizeType
    {
        Lbs, Kgs, Quantity
    }
}
