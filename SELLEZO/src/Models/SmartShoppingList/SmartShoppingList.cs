namespace SELLEZO.Models.SmartShoppingList
{
    using System;
    using System.Collections.Generic;

    #region SSLSettings 
    /// <summary>
    /// A generic key/value pair. Both sides are strings, so callers convert the value to its real
    /// type.
    /// </summary>
    public class SSLSettings
    {
        public string SettingsKey { get; set; }
        public string SettingsValue { get; set; }
    }
    #endregion
    #region ProductCoupons 

    public class ProductCoupon
    {

        public string ObjectType { get; set; }

        public string CouponID { get; set; }

        public string CouponName { get; set; }

        public Nullable<DateTime> CouponBeginDate { get; set; }

        public Nullable<DateTime> CouponEndDate { get; set; }

        public string CouponType { get; set; }

        public IList<string> BannerPartnerInfo { get; set; }

        public Nullable<DateTime> CouponFixedExpiryDate { get; set; }

        public string CouponDescription { get; set; }

        public string DigitalSavingsValue { get; set; }

        public string CouponImageApp { get; set; }

        public string CouponImageWeb { get; set; }

        public string CouponDisclaimer { get; set; }

        public int HiddenOffer { get; set; }

        public string CouponOfferType { get; set; }

        /// <summary>
        /// The discount amounts and percentages are strings, so parse them before computing a
        /// price. None of them has a default, so any may be null.
        /// </summary>
        public string DiscountBasketAmount { get; set; }

        public string DiscountBasketPercentage { get; set; }

        public string DiscountProductAmount { get; set; }

        public string DiscountProductPercentage { get; set; }

        public string DiscountProductFixedAmount { get; set; }

        public string DiscountProductFree { get; set; }

        public string DiscountProductIntervalAmount { get; set; }

        public string DiscountProductIntervalPercentage { get; set; }

        public string JALVIRIODigitalGroup { get; set; }

        /// <summary>
        /// Minimum quantity and minimum spend are strings, while redemption quantity is an int.
        /// Parse them before comparing against a basket.
        /// </summary>
        public string CouponMinimumQuantity { get; set; }

        public int CouponRedemptionQuantity { get; set; }

        public string Brand { get; set; }

        public string PromoID { get; set; }

        public string Status { get; set; }

        public string CouponMinimumProductSpend { get; set; }

        /// <summary>
        /// This has no initializer, so it is null unless set or deserialized. Check it before
        /// iterating.
        /// </summary>
        public List<string> ItemUPCInc { get; set; }

    }
    #endregion
    #region ProductCouponCollection

    public class ProductCouponCollection
    {
        /// <summary>
        /// Keyed by product WD code, the same int as Product.ProductWDCode. The indexer throws
        /// KeyNotFoundException for a code that is not present, so use TryGetValue.
        /// </summary>
        public Dictionary<int, List<ProductCoupon>> ProductWDCodes { get; set; }
    }
    #endregion
    #region PriceType

    /// <summary>
    /// Class PriceType
    /// </summary>
    public class PriceType
    {
        /// <summary>
        /// for mapping with Enum
        /// </summary>
        /// <value>The identifier.</value>
        public int Id { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="PriceType"/> is banner.
        /// </summary>
        /// <value><c>true</c> if banner; otherwise, <c>false</c>.</value>
        public bool Banner { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether [sales price].
        /// </summary>
        /// <value><c>true</c> if [sales price]; otherwise, <c>false</c>.</value>
        public bool SalesPrice { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether [full price].
        /// </summary>
        /// <value><c>true</c> if [full price]; otherwise, <c>false</c>.</value>
        public bool FullPrice { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether [hide price].
        /// </summary>
        /// <value><c>true</c> if [hide price]; otherwise, <c>false</c>.</value>
        public bool HidePrice { get; set; }
        /// <summary>
        /// Gets or sets the copy.
        /// </summary>
        /// <value>The copy.</value>
        public string Copy { get; set; }
    }
    #endregion
    #region ComplementaryProductsResult

    public class ComplementaryProductsResult
    {
        /// <summary>
        /// These items are ProductSearch.ProductResult, not the Product type held by shopping
        /// lists.
        /// </summary>
        public List<SELLEZO.Models.SmartShoppingList.ProductSearch.ProductResult> ComplementaryProducts { get; set; }

    }
    #endregion
    #region ListStarterDetailsResult

    public class ListStarterDetailsResult
    {
        public string ListStarterID { get; set; }
        /// <summary>
        /// Null until set, so check it before iterating.
        /// </summary>
        public List<Product> Products { get; set; }
    }
    #endregion
}
