/*
 * Holds one integer setting per named view section, plus a string naming the app tracking
 * pre-prompt page.
 */
using Newtonsoft.Json;

namespace SELLEZO.Models
{
    public class RemoteConfigurationModel
    {
        public int PointSectionView { get; set; }
        public int MysteryBonusView { get; set; }
        public int PickedForYouDealsView { get; set; }
        public int DealOfWeekView { get; set; }
        public int BuyItAgainView { get; set; }
        public int CouponOfWeekView { get; set; }
        public int RecommendedRecipesView { get; set; }
        public int PromoTilesView { get; set; }
        public string AppTrackingPrePromptPage { get; set; }
    }
}
