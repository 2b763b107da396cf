/*
 * Defines the response shapes for customer lookups: a short customer profile, a fuller stored
 * customer record, and two result wrappers that pair a payload with IsSuccess and ErrorMessage.
 */
using System;

namespace SELLEZO.Models.Enrollment
{
    public class CustomerResponse
    {   
            public string MemberId { get; set; }
            public string ChainId { get; set; }
            public string MobilePhoneNumber { get; set; }
            public string FirstName { get; set; }
            /// <summary>
            /// Birthday is a string, so no date format is enforced here.
            /// </summary>
            public string Birthday { get; set; }
            public string EmailAddress { get; set; }
            public bool AllowDealsEmails { get; set; }
    }

    public class AzureCustomer
    {
        public string MemberId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string EmailAddress { get; set; }
        public string MobilePhoneNumber { get; set; }
        /// <summary>
        /// HomePhoneNumber, CouponId and ShoppingListId are typed object, so they hold whatever
        /// value is assigned without conversion to a fixed type.
        /// </summary>
        public object HomePhoneNumber { get; set; }
        public string AliasNumber { get; set; }
        public DateTime CreatedDate { get; set; }
        public DateTime CustomerDetailModifiedDate { get; set; }
        public string ChainId { get; set; }
        public string CouponAlias { get; set; }
        public object CouponId { get; set; }
        public object ShoppingListId { get; set; }
        public int StoreId { get; set; }
        public DateTime BannerDetailModifiedDate { get; set; }
    }

    /// <summary>
    /// Nothing here ties IsSuccess to AzureCustomer being non-null, so a reader checks both before
    /// use.
    /// </summary>
    public class GetCustomerByDeviceIdResponse
    {
        public AzureCustomer AzureCustomer { get; set; }
        public bool IsSuccess { get; set; }
        public string ErrorMessage { get; set; }
    }

    public class GetCustomerApiversion
    {
        public int AppVersion { get; set; }
        public bool IsSuccess { get; set; }
        public string ErrorMessage { get; set; }
    }
}
