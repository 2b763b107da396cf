/*
 * Search criteria for finding customers, plus a smaller request that addresses one customer record
 * by identifiers.
 */
namespace SELLEZO.Models.AccountSettings
{
    public class CustomerSearchRequest
    {
        /// <summary>
        /// Each text criterion starts as "" so an unset field is empty rather than null.
        /// MaxNumberOfReturnedResults is not set and stays 0.
        /// </summary>
        public CustomerSearchRequest()
        {
            CrcId = "";
            OmniId = "";
            MemberId = "";
            FirstName = "";
            LastName = "";
            AddressLine1 = "";
            State = "";
            City = "";
            Zipcode = "";
            EmailAddress = "";
            MobilePhoneNumber = "";
        }

        public string CrcId { get; set; }
        public string OmniId { get; set; }
        public string MemberId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string AddressLine1 { get; set; }
        public string State { get; set; }
        public string Zipcode { get; set; }
        public string MobilePhoneNumber { get; set; }
        public string EmailAddress { get; set; }
        public int MaxNumberOfReturnedResults { get; set; }
        public string City { get; set; }
    }

    /// <summary>
    /// Has no constructor, so any identifier that is not assigned stays null, unlike
    /// CustomerSearchRequest.
    /// </summary>
    public class CustomerRecordRequest
    {
        public string CrcId { get; set; }
        public string OmniId { get; set; }
        public string MemberId { get; set; }
        public string MobilePhoneNumber { get; set; }
        public string EmailAddress { get; set; }
    }
}
