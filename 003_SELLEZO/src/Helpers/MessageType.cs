namespace SELLEZO.Helpers
{
    /// <summary>
    /// Values are implicit 0, 1 and 2, so the default is Toast, not None.
    /// </summary>
    public enum MessageType
    {
        Toast,
        Alert,
        None
    }
}
