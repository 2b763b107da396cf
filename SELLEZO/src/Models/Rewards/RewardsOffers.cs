/*
 * Three lists of RewardsOffer, grouped as MBOs, boosters and deal of the week.
 */
using System.Collections.Generic;
using SELLEZO.Models.MVVMModels;

namespace SELLEZO.Models.Rewards
{
    public class RewardsOffers
    {
        public List<RewardsOffer> MBOs { get; set; }
        public List<RewardsOffer> Boosters { get; set; }
        public List<RewardsOffer> DealOfTheWeek { get; set; }
    }
}
