using System;

namespace SELLEZO.Models.WeeklyAd
{
    /// <summary>
    /// One publication (flyer) of the store's weekly ad, with its validity and links.
    /// </summary>
    public class FlyerItem
    {
        public long Id { get; set; }
        /// <summary>
        /// "weeklyad" and "weeklycircular" are the weekly flyers shown in the savings banner.
        /// </summary>
        public string FlyerType { get; set; }
        public DateTimeOffset ValidFrom { get; set; }
        public DateTimeOffset ValidTo { get; set; }
        public Uri SfmlUrl { get; set; }
        public Uri FlyerSelectorThumbnailUrl { get; set; }
    }
}
