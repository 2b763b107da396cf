namespace SELLEZO.Enums
{
    /// <summary>
    /// Behavior after invocation: Auto, Close or RemainOpen; Auto is the default.
    /// </summary>
    public enum SwipeBehaviorOnInvoked
    {
        Auto,
        Close,
        RemainOpen
    }
}
