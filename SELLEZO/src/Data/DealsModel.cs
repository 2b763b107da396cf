using SELLEZO.Models.SmartShoppingList;

namespace SELLEZO.Data
{
    /// <summary>
    /// A shopping list deal as a row of the local deals table (DealsModelDatabase), keyed by id.
    /// </summary>
    public class DealsModel : Deal
    {
    }
}
