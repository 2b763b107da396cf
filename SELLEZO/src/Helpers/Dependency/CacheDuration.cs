namespace SELLEZO.Helpers.Dependency
{
    /// <summary>
    /// Cache lifetimes in days, passed to the caching services as the expiry.
    /// </summary>
    public enum CacheDuration
    {
        /// <summary>
        /// Ten years: the entry stays until it is refreshed or replaced.
        /// </summary>
        Never = 3650
    }
}
