/*
 * Bindable card for either a coupon or a deal. Type decides which: exactly "Coupon" means a
 * coupon, and any other value, null included, means a deal. The banner text, the ribbon and IsDeal
 * all follow from that one comparison. Description, Title, swipe reset, added state and the two
 * minimums raise change notifications. The other properties are plain and do not.
 */
using System;
using System.Collections.Generic;
using SELLEZO.Helpers;
using SELLEZO.Localization;
using SELLEZO.Models.WeeklyAd;


namespace SELLEZO.Models.SmartShoppingList
{
    public class CouponDealDisplay : ObservableObject
    {
        private string description;
        private string title;
        private bool isResetSwipe;
        private bool isAdded;
        private string couponMinimumQuantity;
        private string couponMinimumProductSpend;

        public string CouponID { get; set; }
        public string AccountID { get; set; }
        public long Id { get; set; }
        public WeeklyAdFlyerItem DealData { get; set; }
        public string Description
        {
            get => description;
            set => SetProperty(ref description, value);
        }
        public string Title
        {
            get => title;
            set => SetProperty(ref title, value);
        }
        public DateTime ExpiryDate { get; set; }
        public string ImageUrl { get; set; }
        public string PrePriceText { get; set; }
        public string PriceValue { get; set; }
        public object SaleStory { get; set; }
        public string Name { get; set; }
        public string Validity { get; set; }
        public string BannerImage
        {
            get
            {
                // Exact, case-sensitive comparison; "coupon" is treated as a deal.
                if (Type == "Coupon")
                {
                    return TranslateExtension.ProvideValue("CouponbannerImageText");
                }
                else
                {
                    return TranslateExtension.ProvideValue("DealBannerImageText");
                }
            }
        }
        public string BannerRibbon
        {
            get
            {
                if (Type == "Coupon")
                {
                    return TranslateExtension.ProvideValue("CouponRibbonImageText");
                }

                // Deals use a fixed image name, while coupons get a translated value.
                return "dealribbon.png";
            }
        }

        public bool IsResetSwipe
        {
            get => isResetSwipe;
            set => SetProperty(ref isResetSwipe, value);
        }
        public bool IsAdded
        {
            get => isAdded;
            set => SetProperty(ref isAdded, value);
        }
        public string CouponMinimumQuantity
        {
            get => couponMinimumQuantity;
            set => SetProperty(ref couponMinimumQuantity, value);
        }
        public string CouponMinimumProductSpend
        {
            get => couponMinimumProductSpend;
            set => SetProperty(ref couponMinimumProductSpend, value);
        }
        public string Disclaimer { get; set; }
        public string Type { get; set; }
        /// <summary>
        /// Not raised as a change when Type is set, since Type is a plain auto-property.
        /// </summary>
        public bool IsDeal { get => Type != "Coupon"; }
        public bool IsCouponDealActive { get; set; }
        public bool IsFromWeeklyAD { get; set; }
        public Models.Coupons.OffersItem Coupon { get; set; }
        public List<string> ItemUPCInc { get; set; }
        public ProductCoupon CouponDetails { get; set; }

        public CouponDealDisplay Clone()
        {
            // Shallow copy: DealData, Coupon, CouponDetails and ItemUPCInc are shared with the
            // original.
            return (CouponDealDisplay)MemberwiseClone();
        }
    }
}
