namespace SELLEZO.Settings
{
    /// <summary>
    /// Two modes only; default(IntentMode) is PushNotification, with value 0.
    /// </summary>
    public enum IntentMode
    {
        /// <summary>
        /// Push Notification Selection Mode.
        /// </summary>
        PushNotification,

        /// <summary>
        /// DeepLink Selection Mode.
        /// </summary>
        DeepLink
    }
}
