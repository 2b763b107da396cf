/*
 * Links a member to a CRC id with its chain, enrollment location and discount or tax-exempt flags.
 */
using System;

namespace SELLEZO.Models.AccountSettings
{
    public class CustomerCRC
    {
        public string MemberId { get; set; }
        public string CrcId { get; set; }
        public string ChainId { get; set; }
        public int EnrollmentLocId { get; set; }
        public bool SeniorDiscount { get; set; }
        public bool TaxExempt { get; set; }
        public DateTime LastUpdateDate { get; set; }
        public string LastUpdateSource { get; set; }
    }
}
