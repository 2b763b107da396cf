namespace SELLEZO.Helpers
{
    /// <summary>
    /// Each method sends one attribute on its own. UpdateSubscriberKey and UpdateCRCID take
    /// different ids of the same user, so keep the two apart.
    /// </summary>
    public interface IRegisterMobilePush
    {
        /// <summary>
        /// Updates the subscriber key for the device to the MobilePush cloud.
        /// </summary>
        /// <param name="id">Account ID of the logged in user.</param>
        void UpdateSubscriberKey(string id);

        /// <summary>
        /// Updates the CRC ID attribute of the device to the MobilePush cloud.
        /// </summary>
        /// <param name="id">CRC ID of the logged in user.</param>
        void UpdateCRCID(string id);

        /// <summary>
        /// Updates the value of the notification status attribute of the device to the MobilePush cloud.
        /// </summary>
        /// <param name="optIn">Pass true for Opt-In and false for Opt-Out status of notification.</param>
        void UpdateNotificationOption(bool optIn);
    }
}
