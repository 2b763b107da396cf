namespace SELLEZO.Services.SmartShoppingList.Caching
{
    /// <summary>
    /// Cache lifetimes in days, passed to ISSLCachingService as the expiry.
    /// </summary>
    public static class CacheExpire
    {
        public const int Week = 7;
    }
}
