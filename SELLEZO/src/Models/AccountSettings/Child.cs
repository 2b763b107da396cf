/*
 * Child record in camelCase naming. Expected, deceased, specialNeeds and agedOut are strings, not
 * booleans. CustomerChild holds the same fields in PascalCase and adds MemberId.
 */
using System;

namespace SELLEZO.Models.AccountSettings
{
    public class Child
    {
        public string crcId { get; set; }
        public int childId { get; set; }
        public string firstName { get; set; }
        public string lastName { get; set; }
        public string middleInitial { get; set; }
        public DateTime birthDate { get; set; }
        public string Expected { get; set; }
        public string genderCode { get; set; }
        public string deceased { get; set; }
        public string specialNeeds { get; set; }
        public string agedOut { get; set; }
        public DateTime lastUpdateDate { get; set; }
        public string lastUpdateSource { get; set; }
    }
}
