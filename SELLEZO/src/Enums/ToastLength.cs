namespace SELLEZO.Enums
{
    /// <summary>
    /// Explicit values 3 and 5, so default(ToastLength), which is zero, names no member.
    /// </summary>
    public enum ToastLength
    {
        Short = 3,
        Long = 5
    }
}
