/*
 * Result of loading reward promotions: a success flag and error text, the promo banners, and an
 * integer app version with an app URL.
 */
using System.Collections.Generic;
using SELLEZO.Data;

namespace SELLEZO.Models.Rewards
{
    public class RewardPromoResponse
    {
        public bool IsSuccess { get; set; }
        public string ErrorMessage { get; set; }
        public List<PromoBannerModel> ListRewardPromo { get; set; }
        public int AppVersion { get; set; }
        public string AppUrl { get; set; }
    }
}
