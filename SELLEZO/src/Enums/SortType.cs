namespace SELLEZO.Enums
{
    /// <summary>
    /// Item sort orders by aisle, category, name or recently added; Aisle is zero.
    /// </summary>
    public enum SortType
    {
        Aisle,
        Category,
        Name,
        RecentlyAdded
    }
}
