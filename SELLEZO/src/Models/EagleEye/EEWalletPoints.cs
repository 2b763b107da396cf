/*
 * Defines the shapes for a paged wallet-points response. It holds paging counts and sort order,
 * plus one result per wallet with identifiers, states, validity dates, a balances block, a points
 * total and per-batch points with their own expiry.
 */
using System;
using System.Collections.Generic;

namespace SELLEZO.Models.EagleEye
{
    public class EEWalletPoints
    {
        public int limit { get; set; }
        public int total { get; set; }
        public int offset { get; set; }
        public List<EEWalletPointsOrderBy> orderBy { get; set; }
        public List<EEWalletPointsResult> results { get; set; }
    }

    public class EEWalletPointsOrderBy
    {
        public string name { get; set; }
        public string order { get; set; }
    }

    public class EEWalletPointDates
    {
        /// <summary>
        /// Both values are non-nullable DateTime, so an unset start or end stays DateTime.MinValue.
        /// </summary>
        public DateTime start { get; set; }
        public DateTime end { get; set; }
    }

    /// <summary>
    /// These are nine separate integer counters, and none is derived from another here.
    /// </summary>
    public class EEWalletPointsBalances
    {
        public int available { get; set; }
        public int refundable { get; set; }
        public int totalSpend { get; set; }
        public int transactionCount { get; set; }
        public int totalUnits { get; set; }
        public int current { get; set; }
        public int usable { get; set; }
        public int locked { get; set; }
        public int lifetime { get; set; }
    }

    public class EEWalletPointsInfo
    {
        /// <summary>
        /// Each entry pairs an amount with its own validTo. EEWalletPointsResult.points holds a
        /// single total that nothing here reconciles with these entries.
        /// </summary>
        public int points { get; set; }
        public DateTime validTo { get; set; }
    }

    public class EEWalletPointsResult
    {
        public string accountId { get; set; }
        public string walletId { get; set; }
        public string campaignId { get; set; }
        public string type { get; set; }
        public string clientType { get; set; }
        public string status { get; set; }
        public string state { get; set; }
        public EEWalletPointDates dates { get; set; }
        public DateTime dateCreated { get; set; }
        public DateTime lastUpdated { get; set; }
        public EEWalletPointsBalances balances { get; set; }
        public int points { get; set; }
        public List<EEWalletPointsInfo> pointsInfo { get; set; }
    }
}
