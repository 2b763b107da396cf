namespace SELLEZO.Enums
{
    /// <summary>
    /// Shopping list mode: Default, which is zero, or Editing.
    /// </summary>
    public enum ShoppingListState
    {
        Default,
        Editing
    }
}
