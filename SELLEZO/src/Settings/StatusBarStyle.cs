namespace SELLEZO.Settings
{
    /// <summary>
    /// default(StatusBarStyle) is Light; Dark is 1.
    /// </summary>
    public enum StatusBarStyle
    {
        /// <summary>
        /// The light.
        /// </summary>
        Light,

        /// <summary>
        /// The dark.
        /// </summary>
        Dark
    }
}
