/*
 * Moves weekly ad items through three shapes. A flyer item becomes a Deal, Deals become DealsModel
 * rows for storage, and rows become CouponDealDisplay entries for the shopping list. Fields are
 * copied one by one with no error handling, so any exception reaches the caller.
 */
using System;
using System.Collections.Generic;
using SELLEZO.Data;
using SELLEZO.Models.SmartShoppingList;
using SELLEZO.Models.WeeklyAd;

namespace SELLEZO.Helpers
{
    public static class SSLDealConverter
    {
        public static Deal ToSSLDealModel(WeeklyAdFlyerItem weeklyAd)
        {
            // Each call generates a new random id, so converting the same flyer item twice yields
            // two deals. Only the first category is kept, with string.Empty for a null or empty
            // array. expiryDate is one day after ValidTo: a ValidTo of the 10th at midnight
            // expires on the 11th at midnight. It stays null when ValidTo is null.
            return new Deal()
            {
                id = Guid.NewGuid().ToString(),
                weeklyAdId = Convert.ToString(weeklyAd.Id),
                flyerId = Convert.ToString(weeklyAd.FlyerId),
                title = weeklyAd.Title,
                description = weeklyAd.Description == null ? string.Empty : Convert.ToString(weeklyAd.Description),
                category = weeklyAd.Categories?.Length > 0 ? weeklyAd.Categories[0] : string.Empty,
                image = weeklyAd.XLargeImageUrl,
                type = "Deal",
                expiryDate = weeklyAd.ValidTo?.AddDays(1),
                createdDate = DateTime.Now,
                updatedDate = null,
                createdBy = CustomerInfoHelper.Instance.GetCustomerMemberId(),
                PrePriceText = weeklyAd.PrePriceText,
                PriceValue = weeklyAd.PriceValue,
                SaleStory = weeklyAd.SaleStory != null ? weeklyAd.SaleStory.ToString() : "",
                Name = weeklyAd.Name,
                Validity = weeklyAd.Validity,
            };
        }

        /// <summary>
        /// type is forced to "Deal" whatever the input holds. createdBy is read again from the
        /// current customer instead of being taken from the deal, and createdDate and updatedDate
        /// are not carried over.
        /// </summary>
        public static List<DealsModel> ToSSLDBModel(List<Deal> deals)
        {
            List<DealsModel> dbDeals = new List<DealsModel>();
            foreach (var deal in deals)
            {
                var dbDeal = new DealsModel();
                dbDeal.id = deal.id;
                dbDeal.weeklyAdId = deal.weeklyAdId;
                dbDeal.flyerId = deal.flyerId;
                dbDeal.title = deal.title;
                dbDeal.description = deal.description;
                dbDeal.category = deal.category;
                dbDeal.image = deal.image;
                dbDeal.type = "Deal";
                dbDeal.expiryDate = deal.expiryDate;
                dbDeal.PrePriceText = deal.PrePriceText;
                dbDeal.PriceValue = deal.PriceValue;
                dbDeal.SaleStory = deal.SaleStory;
                dbDeal.Name = deal.Name;
                dbDeal.Validity = deal.Validity;
                dbDeal.createdBy = CustomerInfoHelper.Instance.GetCustomerMemberId();
                dbDeals.Add(dbDeal);
            }
            return dbDeals;
        }

        public static List<CouponDealDisplay> ToSSLCouponDealDisplayModel(List<DealsModel> deals)
        {
            List<CouponDealDisplay> displayDeals = new List<CouponDealDisplay>();
            foreach (var deal in deals)
            {
                var displayDeal = new CouponDealDisplay();
                // The display fields do not match one to one: AccountID carries the deal's
                // generated id, Description shows the category, and Disclaimer shows the
                // description text.
                displayDeal.CouponID = deal.weeklyAdId;
                displayDeal.AccountID = deal.id;
                displayDeal.Title = deal.title;
                displayDeal.Description = deal.category;
                // Reading .Value throws InvalidOperationException when a row has no expiry date,
                // and with no catch here the whole conversion fails.
                displayDeal.ExpiryDate = deal.expiryDate.Value;
                displayDeal.ImageUrl = deal.image;
                displayDeal.Disclaimer = deal.description;
                displayDeal.Type = deal.type;
                displayDeal.PrePriceText = deal.PrePriceText;
                displayDeal.PriceValue = deal.PriceValue;
                displayDeal.SaleStory = deal.SaleStory;
                displayDeal.Name = deal.Name;
                displayDeal.Validity = deal.Validity;
                displayDeals.Add(displayDeal);
            }
            return displayDeals;
        }
    }
}
