namespace SELLEZO.Enums
{
    /// <summary>
    /// Two swipe transition modes, Reveal and Drag; Reveal is the zero default.
    /// </summary>
    public enum SwipeTransitionMode
    {
        Reveal,
        Drag
    }
}
