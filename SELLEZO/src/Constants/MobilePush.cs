namespace SELLEZO.Constants
{
    /// <summary>
    /// Push-messaging switches and the names of the customer attributes sent to it.
    /// </summary>
    public static class MobilePush
    {
        /// <summary>
        /// Salesforce Marketing Cloud: whether the app registers with it, and the data table and
        /// attribute names of the saved-credential flags.
        /// </summary>
        public static class SFMC
        {
            public static bool MOBILE_PUSH_INITIALIZE = true;
            public const string CUSTOMER_DATA_TABLE = "CustomerData";
            public const string SAVE_PASSWORD_ATTRIBUTE = "SavePassword";
            public const string SAVE_PIN_ATTRIBUTE = "SavePin";
        }
    }
}
