/*
 * camelCase alias record for a member. CustomerAlia holds the same fields in PascalCase, and
 * Customer.CustomerAlias lists that type.
 */
using System;

namespace SELLEZO.Models.AccountSettings
{
    public class CustAliasRecord
    {
        public string memberId { get; set; }
        public int aliasType { get; set; }
        public string aliasNumber { get; set; }
        public int aliasStatus { get; set; }
        public DateTime lastUpdateDate { get; set; }
        public string lastUpdateSource { get; set; }
    }
}
