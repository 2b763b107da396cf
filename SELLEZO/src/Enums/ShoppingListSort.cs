namespace SELLEZO.Enums
{
    /// <summary>
    /// Shopping list sort orders by category, name or creation date.
    /// </summary>
    public enum ShoppingListSort
    {
        Category,
        Name,
        CreateByDate
    }
}
