/*
 * Alias entry of a member, PascalCase twin of CustAliasRecord.
 */
using System;

namespace SELLEZO.Models.AccountSettings
{
    public class CustomerAlia
    {
        public string MemberId { get; set; }
        public int AliasType { get; set; }
        public string AliasNumber { get; set; }
        public int AliasStatus { get; set; }
        public DateTime LastUpdateDate { get; set; }
        public string LastUpdateSource { get; set; }
    }
}
