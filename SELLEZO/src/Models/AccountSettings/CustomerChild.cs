/*
 * Child entry attached to a member and CRC id. Expected, Deceased, SpecialNeeds and AgedOut are
 * strings. This is the element type of Customer.CustomerChild.
 */
using System;

namespace SELLEZO.Models.AccountSettings
{
    public class CustomerChild
    {
        public string MemberId { get; set; }
        public string CrcId { get; set; }
        public int ChildId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string MiddleInitial { get; set; }
        public DateTime BirthDate { get; set; }
        public string Expected { get; set; }
        public string GenderCode { get; set; }
        public string Deceased { get; set; }
        public string SpecialNeeds { get; set; }
        public string AgedOut { get; set; }
        public DateTime LastUpdateDate { get; set; }
        public string LastUpdateSource { get; set; }
    }
}
