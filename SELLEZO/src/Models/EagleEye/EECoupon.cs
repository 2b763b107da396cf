/*
 * Defines the data shapes for offer and coupon payloads. EEAllOffers carries one page of coupons
 * together with status and error fields, and EEWalletCoupon carries a wallet entry's identifiers
 * and states. EECoupon holds one coupon's terms, images, store lists and goal counters, mostly as
 * strings that consumers such as RewardsOffer convert themselves. Its only logic is CouponEndDate,
 * which prefers a parsed fixed-expiry string over the stored end date, and Clone, which makes a
 * shallow copy.
 */
using System;
using System.Collections.Generic;

namespace SELLEZO.Models.EagleEye
{
    /// <summary>
    /// The paging counts, the coupon list and the error fields share one object, so a response
    /// carrying only error fields still fits this type, with coupons left null.
    /// </summary>
    public class EEAllOffers
    {
        public int offset { get; set; }
        public int limit { get; set; }
        public int total { get; set; }
        public List<EECoupon> coupons { get; set; }
        public string statusCode { get; set; }
        public string errorMessage { get; set; }
        public string errorCode { get; set; }
        public string errorDescription { get; set; }
    }

    public class EEWalletCoupon
    {
        public string accountId { get; set; }
        public string walletId { get; set; }
        public string campaignId { get; set; }
        public string type { get; set; }
        public string status { get; set; }
        public string state { get; set; }
    }
    public class EECoupon
    {
        public string CouponID { get; set; }
        public string AccountID { get; set; }
        public string Brand {get;set;}
        public List<string> BannerPartnerInfo { get; set; }
        public string EventID { get; set; }
        public string DigitalSavingsValue { get; set; }
        public string DiscountBasketAmount { get; set; }

        public string DiscountBasketPercentage { get; set; }

        public string DiscountProductAmount { get; set; }

        public string DiscountProductPercentage { get; set; }

        public string DiscountProductFixedAmount { get; set; }

        public string DiscountProductFree { get; set; }

        public string DiscountProductIntervalAmount { get; set; }

        /// <summary>
        /// DealOfTheWeek is a bool, while flags such as HiddenOffer and AppExclusive are strings.
        /// RewardsOffer treats AppExclusive as true only for the exact text "1".
        /// </summary>
        public bool DealOfTheWeek { get; set; }

        public string DiscountProductIntervalPercentage { get; set; }

        public string HiddenOffer { get; set; }

        public string CouponMinimumQuantity { get; set; }

        public string CouponMinimumProductSpend { get; set; }

        public string CouponName { get; set; }

        public string CouponDescription { get; set; }
        public string BoosterCongratsDescription { get; set; }

        /// <summary>
        /// This is a non-nullable DateTime, so an unset value reads as DateTime.MinValue.
        /// </summary>
        public DateTime CouponBeginDate { get; set; }

        public DateTime LastUpdatedDate { get; set; }

        /// <summary>
        /// This backing value is returned only while CouponFixedExpiryDate is null or empty.
        /// </summary>
        private DateTime _couponEndDate;
        public DateTime CouponEndDate 
        { 
            get
            {
                if (!string.IsNullOrEmpty(CouponFixedExpiryDate))
                {
                    // The string is parsed on every read with DateTime.Parse in the current
                    // culture. Text it can't parse throws from the getter instead of falling back
                    // to _couponEndDate.
                    return DateTime.Parse(CouponFixedExpiryDate);
                }
                    return _couponEndDate;
            }
            set
            {
                // The setter always stores its value, even while a fixed expiry string is present,
                // and that stored value is returned again once the string is cleared.
                _couponEndDate = value;
            }
        }

        public string CouponFixedExpiryDate { get; set; }

        public string CouponImageApp { get; set; }

        public string CouponImageWeb { get; set; }

        public string CouponDisclaimer { get; set; }

        public string CouponType { get; set; }

        public string CouponOfferType { get; set; }

        public string CouponRedemptionQuantity { get; set; }

        public string CouponWeight { get; set; }

        public string CouponCategory { get; set; }

        public string id { get; set; }

        public string State { get; set; }

        public string Status { get; set; }

        public string PowerUp { get; set; }

        public string ThemedDescription { get; set; }

        public List<string> HVIncludedStores { get; set; }

        public List<string> WDIncludedStores { get; set; }

        public List<string> BLIncludedStores { get; set; }

        public string RollingExpiryValueType { get; set; }

        public string RollingExpiryValue { get; set; }

        /// <summary>
        /// Goal totals and current progress are kept as strings. RewardsOffer converts them to
        /// integers to compute Progress and ProgressText.
        /// </summary>
        public string TotalTransactionCount { get; set; }

        public string TotalTransactionSpend { get; set; }

        public string TotalSpend { get; set; }

        public string TransactionCount { get; set; }

        public string TotalTransactionUnits { get; set; }

        public string TotalUnits { get; set; }

        public string JALVIRIODigitalGroup { get; set; }

        public bool IsExpiredSoon { get; set; }

        public string ExpiredDays { get; set; }

        public string Savings { get; set; }

        public string RecommendationGuid { get; set; }

        public string CatalogueGuid { get; set; }

        public List<string> ItemUPCInc { get; set; }

        public string AppExclusive { get; set; }

        /// <summary>
        /// MemberwiseClone is shallow, so the copy shares the same List instances for stores,
        /// banner info and UPCs. Changing one of those lists through either coupon changes it for
        /// both.
        /// </summary>
        public EECoupon Clone()
        {
            return (EECoupon)this.MemberwiseClone();
        }
    }
}
