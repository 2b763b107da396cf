/*
 * One congratulation record; the DateTime fields hold DateTime.MinValue when never assigned.
 */
using System;

namespace SELLEZO.Models.Rewards
{
    public class RewardsCongratsData
    {
        public string MemberID { get; set; }
        public DateTime MBOLastUpdatedDate { get; set; }
        public string CampaignID { get; set; }
        public DateTime CreatedDate { get; set; }
    }
}
