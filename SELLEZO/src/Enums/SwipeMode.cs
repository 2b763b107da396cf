namespace SELLEZO.Enums
{
    /// <summary>
    /// Two swipe modes, Reveal and Execute; Reveal is the zero default.
    /// </summary>
    public enum SwipeMode
    {
        Reveal,
        Execute
    }
}
