/*
 * Defines the shapes for a paged list of wallet transactions: paging counts, sort order, and one
 * Result per transaction with its event, value, before and after balances, timestamps and store
 * details.
 */
using System;
using System.Collections.Generic;

namespace SELLEZO.Models.EagleEye
{
    #region New_Structure
    public class EEWalletTransactions
    {
        public int Limit { get; set; }
        public int Total { get; set; }
        public int Offset { get; set; }
        public List<OrderBy> OrderBy { get; set; }
        public List<Result> Results { get; set; }
    }

    public class OrderBy
    {
        public string Name { get; set; }
        public string Order { get; set; }
    }

    /// <summary>
    /// BalancesBefore and BalancesAfter have identical members but are separate types, so one can't
    /// be assigned to the other.
    /// </summary>
    public class BalancesBefore
    {
        public int Current { get; set; }
        public int Lifetime { get; set; }
    }

    public class BalancesAfter
    {
        public int Current { get; set; }
        public int Lifetime { get; set; }
    }

    public class TransactionDetails
    {
        public string Merchant_store_id { get; set; }
        public string Merchant_store_parent_id { get; set; }
        public string ReasonCode { get; set; }
    }

    public class Result
    {
        public string Event { get; set; }
        /// <summary>
        /// Nothing here ties Value to the difference between BalancesAfter and BalancesBefore.
        /// </summary>
        public int Value { get; set; }
        public int Source { get; set; }
        public BalancesBefore BalancesBefore { get; set; }
        public BalancesAfter BalancesAfter { get; set; }
        public DateTime DateCreated { get; set; }
        public DateTime LastUpdated { get; set; }
        public TransactionDetails TransactionDetails { get; set; }
    }


    #endregion
}
