/*
 * Holds one offer's data as plain settable properties with no behaviour; only UpdatedDate may be
 * null, while CreatedDate and ExpiryDate always carry a value.
 */
using System;
using Newtonsoft.Json;

namespace SELLEZO.Models.SmartShoppingList
{
    public class Offer
    {
        public Guid Id { get; set; }

        public string Description { get; set; }

        public string Code { get; set; }

        /// <summary>
        /// No check keeps MinQuantity at or below MaxQuantity; both are plain, unvalidated ints.
        /// </summary>
        public int MinQuantity { get; set; }

        public int MaxQuantity { get; set; }

        public Uri Image { get; set; }

        public bool IsMultiUse { get; set; }

        public DateTimeOffset ExpiryDate { get; set; }

        public DateTimeOffset CreatedDate { get; set; }

        public DateTimeOffset? UpdatedDate { get; set; }

        public Guid CreatedBy { get; set; }
    }
}
