/*
 * String keys, grouped by region, that customer, address, phone, preference and identifier values
 * are stored under. Only the value matters to whoever reads the dictionary, and several values
 * differ from their constant's name. Each value is a const, so it is copied into every compiled
 * caller, and a changed value reaches another assembly only once that assembly is rebuilt.
 */
namespace SELLEZO.Constants
{
    /// <summary>
    /// Keys of the customer dictionaries the account services read: the profile, enrollment and
    /// preference values a page collects before it saves them.
    /// </summary>
    public static class Parameters
    {
        #region Customer
        public const string FIRSTNAME = "FirstName";
        public const string LASTNAME = "LastName";
        public const string EMAIL_ADDRESS = "EmailAddress";
        /// <summary>
        /// The new password, under the key the change-password page sends it with.
        /// </summary>
        public const string PASSWORD = "AfterPinPassword";
        /// <summary>
        /// The key is "MobilePhone", which differs from the constant's name.
        /// </summary>
        public const string TELEPHONE_MOBILE = "MobilePhone";
        public const string CUSTOMER_DATE_OF_BIRTH = "BirthDate";
        public const string CUSTOMER_TYPE = "CustomerType";
        public const string CUSTOMER_COUNTRY = "Country";
        /// <summary>
        /// The key stored under this name is "MemberId".
        /// </summary>
        public const string AMEMEBER_NUMBER = "MemberId";
        public const string CARD_ID = "CardId";
        #endregion

        #region Address
        public const string ADDRESS_1 = "AddressLine1";
        public const string ADDRESS_2 = "AddressLine2";
        public const string CITY = "City";
        public const string STATE = "State";
        /// <summary>
        /// The key stored under ZIPCODE is "PostalCode".
        /// </summary>
        public const string ZIPCODE = "PostalCode";
        #endregion

        #region Phone
        public const string PHONE_CARD = "PhoneCard";
        public const string PHONE_TYPE = "PhoneType";
        public const string PROVIDER = "Provider";
        #endregion

        #region Preferences
        public const string AGE_RANGE_CODE = "AgeRangeCode";
        public const string GENDER_CODE = "GenderCode";
        public const string ETHNICITY_CODE_ID = "EthnicityCodeId";
        public const string NUMBER_OF_CHILDREN = "NumberOfChildren";
        /// <summary>
        /// The key reads "LastUpdateSource", without the "d" in the constant's name.
        /// </summary>
        public const string LAST_UPDATED_SOURCE = "LastUpdateSource";
        #endregion

        #region Identifiers
        public const string NEW_UNIQUE_IDENTIFIER = "NewUniqueIdentifier";
        public const string NEW_UNIQUE_ID_TYPE = "NewUniqueIdType";
        public const string OCR_ID = "OcrId";
        public const string OCR_ID_TYPE = "OcrIdType";
        public const string GENERATE_ID_2 = "GenerateId2";
        public const string GENERATE_ID_3 = "GenerateId3";
        public const string INCREASED_ID2_LENGTH = "IncreasedId2Length";
        #endregion
    }
}
