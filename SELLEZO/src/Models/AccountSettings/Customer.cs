/*
 * Full customer record, with profile, enrollment, per-store selections, authentication counters,
 * opt-out flags, employee-program flags and child collections. Some dates are DateTime? so a
 * missing value can be null, while BirthDate, CreatedDate and EnrollmentDate always hold a value.
 * The five lists use this namespace's CustomerCRC, CustomerAddress, CustomerChild, CustomerAlia
 * and CustomerWallet types. The JALVIRIO-importing files in this namespace resolve Customer to
 * this type.
 */
using System;
using System.Collections.Generic;

namespace SELLEZO.Models.AccountSettings
{
    public class Customer
    {
        public string MemberId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Salutation { get; set; }
        public DateTime BirthDate { get; set; }
        public string GenderCode { get; set; }
        public string EmailAddress { get; set; }
        public string MobilePhone { get; set; }
        /// <summary>
        /// Nullable, like MobileModificationDate, LastShopDate, GAGSwapDate and LastUpdateDate.
        /// AzureSaveCustomerInfo declares all of these as non-nullable DateTime.
        /// </summary>
        public DateTime? EmailModificationDate { get; set; }
        public DateTime? MobileModificationDate { get; set; }
        public DateTime CreatedDate { get; set; }
        public string LanguageCode { get; set; }
        public string EnrollmentStatus { get; set; }
        public bool EmployeeDiscount { get; set; }
        public int LastShoppedStore { get; set; }
        public DateTime? LastShopDate { get; set; }
        public string EnrollmentBanner { get; set; }
        public DateTime EnrollmentDate { get; set; }
        public int SelfSelectedStoreWD { get; set; }
        public int SelfSelectedStoreBL { get; set; }
        public int SelfSelectedStoreHvy { get; set; }
        public int SelfSelectedStoreFYM { get; set; }
        public string AccountPin { get; set; }
        /// <summary>
        /// The attempt counters start at 0 and lockout at false unless the payload sets them.
        /// </summary>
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
        public DateTime? GAGSwapDate { get; set; }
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
        /// Three states: null means no recorded answer, which is distinct from an explicit false.
        /// </summary>
        public bool? AlcoholPromoOptInStatus { get; set; }
        /// <summary>
        /// The tutorial and intro flags have no counterpart in AzureSaveCustomerInfo.
        /// </summary>
        public bool ShoppingListTutorialEnabled { get; set; }
        public bool SavingsTutorialEnabled { get; set; }
        public bool RewardsTutorialEnabled { get; set; }
        public bool BoostersIntroEnabled { get; set; }
        public List<CustomerCRC> CustomerCRC { get; set; }
        public List<CustomerAddress> CustomerAddress { get; set; }
        public List<CustomerChild> CustomerChild { get; set; }
        /// <summary>
        /// Holds CustomerAlia items. The property name and the element type name differ.
        /// </summary>
        public List<CustomerAlia> CustomerAlias { get; set; }
        public List<CustomerWallet> CustomerWallet { get; set; }
        public DateTime? LastUpdateDate { get; set; }
        public string LastUpdateSource { get; set; }
    }
}
