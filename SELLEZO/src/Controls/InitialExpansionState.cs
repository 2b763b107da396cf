namespace SELLEZO.Controls
{
    /// <summary>
    /// How an expander starts. Other takes the start state from the bound IsExpanded value.
    /// </summary>
    public enum InitialExpansionState
    {
        /// <summary>
        /// Initial state is collapsed
        /// </summary>
        Collapsed,

        /// <summary>
        /// Initial state is expanded
        /// </summary>
        Expanded,

        /// <summary>
        /// Initial state from the bound IsExpanded property
        /// </summary>
        Other
    }
}
