/*
 * Keeps app-wide lists of weekly ad items and coupons, created empty on first access. New entries
 * are added as clones, and ad items can be found by id.
 */
using System.Collections.Generic;
using System.Linq;
using SELLEZO.Models.EagleEye;
using SELLEZO.Models.WeeklyAd;

namespace SELLEZO.Helpers
{
    public static class DealAndCouponHelper
    {
        static List<WeeklyAdFlyerItem> weeklyAdFlyerItems;
        public static List<WeeklyAdFlyerItem> WeeklyAdFlyerItems
        {
            get
            {
                if (weeklyAdFlyerItems == null)
                    weeklyAdFlyerItems = new List<WeeklyAdFlyerItem>();
                return weeklyAdFlyerItems;
            }
        }

        static List<EECoupon> coupons;
        public static List<EECoupon> Coupons
        {
            get
            {
                if (coupons == null)
                    coupons = new List<EECoupon>();
                return coupons;
            }
        }

        public static void AddDeals(List<WeeklyAdFlyerItem> items)
        {
            // Each deal is checked against the list as it grows, so repeats within the same input
            // are dropped too and only the first copy of an Id is kept.
            foreach (var deal in items)
            {
                if (!WeeklyAdFlyerItems.Any(x => x.Id == deal.Id))
                    WeeklyAdFlyerItems.Add(deal.Clone());
            }
        }

        public static void AddCoupons(List<EECoupon> items)
        {
            foreach (var coupon in items)
            {
                if (!Coupons.Any(x => x.CouponID == coupon.CouponID))
                    Coupons.Add(coupon.Clone());
            }
        }

        public static WeeklyAdFlyerItem WeeklyAdFlyerItemFromID(string id)
        {
            // Compares the string form of each Id with id, and returns null when nothing matches.
            return WeeklyAdFlyerItems?.Find(x => x.Id.ToString() == id);
        }
    }
}
