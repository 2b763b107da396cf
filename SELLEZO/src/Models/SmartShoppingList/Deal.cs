/*
 * Holds one deal record as plain string and nullable date properties, marked serializable and
 * mapped for SQLite storage with id as its key; it has no behavior of its own.
 */
namespace SELLEZO.Models.SmartShoppingList
{
    using System;
    [Serializable]
    public class Deal
    {
        /// <summary>
        /// Marks id as the SQLite primary key, so each stored deal needs a distinct id.
        /// </summary>
        [SQLite.PrimaryKey]
        public string id { get; set; }
        public string weeklyAdId { get; set; }
        public string flyerId { get; set; }
        public string title { get; set; }
        public string description { get; set; }
        public string category { get; set; }
        public string image { get; set; }
        public string type { get; set; }
        public string PrePriceText { get; set; }
        public string PriceValue { get; set; }
        public string SaleStory { get; set; }
        public string Name { get; set; }
        public string Validity { get; set; }
        /// <summary>
        /// These dates are nullable, so a deal may have no expiry, created or updated date.
        /// </summary>
        public Nullable<DateTime> expiryDate { get; set; }
        public Nullable<DateTime> createdDate { get; set; }
        public Nullable<DateTime> updatedDate { get; set; }
        public string createdBy { get; set; }
    }
}
