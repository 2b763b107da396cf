namespace SELLEZO.Helpers
{
    /// <summary>
    /// Values are implicit 0, 1, 2 and 3, so the default is Toast, not None. PopUp shows nothing
    /// by itself: ErrorHelper pushes its error popup when asked to.
    /// </summary>
    public enum MessageType
    {
        Toast,
        Alert,
        None,
        PopUp
    }
}
