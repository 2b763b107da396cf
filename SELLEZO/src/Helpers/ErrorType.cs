namespace SELLEZO.Helpers
{
    /// <summary>
    /// Message severity levels Error, Warning and Information; Error is the zero default.
    /// </summary>
    public enum ErrorType
    {
        Error,
        Warning,
        Information
    }
}
