using System;
using System.Collections.Generic;

namespace SELLEZO.Models.WeeklyAd
{
    /// <summary>
    /// One deal of a weekly-ad flyer, as the flyer service lists a publication's products.
    /// </summary>
    public class WeeklyAdFlyerItem
    {
        public long Id { get; set; }
        public long FlyerId { get; set; }
        public string Name { get; set; }
        public string Title { get; set; }
        public object Description { get; set; }
        public object Disclaimer { get; set; }
        public string[] Categories { get; set; }
        public string XLargeImageUrl { get; set; }
        public string PrePriceText { get; set; }
        public string PriceValue { get; set; }
        public object SaleStory { get; set; }
        public string Validity { get; set; }
        public string DealValidity { get; set; }
        public DateTime? ValidFrom { get; set; }
        public DateTime? ValidTo { get; set; }
        /// <summary>
        /// UPCs of the products the deal applies to.
        /// </summary>
        public List<string> Products { get; set; }

        public WeeklyAdFlyerItem Clone()
        {
            return (WeeklyAdFlyerItem)this.MemberwiseClone();
        }
    }
}
