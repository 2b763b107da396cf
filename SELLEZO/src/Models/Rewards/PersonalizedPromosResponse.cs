/*
 * Member id with the list of personal promotion strings for that member.
 */
using System.Collections.Generic;

namespace SELLEZO.Models.Rewards
{
    public class PersonalizedPromosResponse
    {
        public string MemberId { get; set; }
        public List<string> PersonalPromos { get; set; }
    }
}
