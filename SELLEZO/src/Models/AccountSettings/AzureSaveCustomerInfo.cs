/*
 * Flat payload of a customer record for saving, with the same field names as Customer. Every date
 * here is a non-nullable DateTime, so a date that is never set holds default(DateTime),
 * 0001-01-01, and not null. Customer marks several of these dates as nullable. This type also has
 * no Salutation, tutorial flags, AlcoholPromoOptInStatus, or child, alias and wallet lists.
 */
using System;
using System.Collections.Generic;

namespace SELLEZO.Models.AccountSettings
{
    public class AzureSaveCustomerInfo
    {
        public string MemberId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        /// <summary>
        /// Non-nullable: an unknown birth date cannot be told apart from the 0001-01-01 default.
        /// </summary>
        public DateTime BirthDate { get; set; }
        public string GenderCode { get; set; }
        public string EmailAddress { get; set; }
        public string MobilePhone { get; set; }
        /// <summary>
        /// Customer declares this and MobileModificationDate as DateTime?; copying null into this
        /// type needs an explicit choice of value.
        /// </summary>
        public DateTime EmailModificationDate { get; set; }
        public DateTime MobileModificationDate { get; set; }
        public DateTime CreatedDate { get; set; }
        public string LanguageCode { get; set; }
        public string EnrollmentStatus { get; set; }
        public bool EmployeeDiscount { get; set; }
        /// <summary>
        /// Store numbers are ints, so a store that is never set reads as 0.
        /// </summary>
        public int LastShoppedStore { get; set; }
        /// <summary>
        /// Non-nullable here but DateTime? in Customer, so a customer who has never shopped needs a
        /// substitute value.
        /// </summary>
        public DateTime LastShopDate { get; set; }
        public string EnrollmentBanner { get; set; }
        public DateTime EnrollmentDate { get; set; }
        /// <summary>
        /// The four SelfSelectedStore suffixes match the four BabyClub flags below.
        /// </summary>
        public int SelfSelectedStoreWD { get; set; }
        public int SelfSelectedStoreBL { get; set; }
        public int SelfSelectedStoreHvy { get; set; }
        public int SelfSelectedStoreFYM { get; set; }
        /// <summary>
        /// Stored as a plain string; nothing in this type transforms it.
        /// </summary>
        public string AccountPin { get; set; }
        public int InvalidPinAttempts { get; set; }
        public bool PinLockout { get; set; }
        public string AccountPassword { get; set; }
        public int InvalidPasswordAttempts { get; set; }
        public bool PushNotificationOptOutStatus { get; set; }
        public string SMSAuthorizationCode { get; set; }
        public bool SMSOptOutStatus { get; set; }
        public int SMSPreEnrollmentMessageCount { get; set; }
        public bool EmailOptOutStatus { get; set; }
        public bool TermsAndConditionsAccepted { get; set; }
        public string PIISentToExcentus { get; set; }
        /// <summary>
        /// Non-nullable here, nullable in Customer.
        /// </summary>
        public DateTime GAGSwapDate { get; set; }
        public int GAGSwapStore { get; set; }
        public bool EMECustomerCareCenter { get; set; }
        public bool EMECustomerCareCenterSR { get; set; }
        public bool EMECS { get; set; }
        public bool EMECSSR { get; set; }
        public bool EMEEmployeeRetired { get; set; }
        public bool EMEEmployeeRetiredSR { get; set; }
        public bool EMECityWide { get; set; }
        public bool EMECityWideSR { get; set; }
        public string WalletId { get; set; }
        public bool BabyClubWD { get; set; }
        public bool BabyClubBL { get; set; }
        public bool BabyClubHvy { get; set; }
        public bool BabyClubFYM { get; set; }
        /// <summary>
        /// Both lists stay null unless the caller assigns them.
        /// </summary>
        public List<CustomerCRC> CustomerCRC { get; set; }
        public List<CustomerAddress> CustomerAddress { get; set; }
        /// <summary>
        /// Non-nullable here, nullable in Customer.
        /// </summary>
        public DateTime LastUpdateDate { get; set; }
        public string LastUpdateSource { get; set; }
    }
}
