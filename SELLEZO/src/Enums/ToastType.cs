namespace SELLEZO.Enums
{
    /// <summary>
    /// Toast kinds Success, Warning and Error; Success is the zero default.
    /// </summary>
    public enum ToastType
    {
        Success,
        Warning,
        Error
    }
}
