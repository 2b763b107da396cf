/*
 * Postal address entry, with address kind as an integer code and lowercase last-update fields.
 */
using System;

namespace SELLEZO.Models.AccountSettings
{
    public class CustomerAddress
    {
        /// <summary>
        /// Integer code; this file gives no meaning to its values.
        /// </summary>
        public int AddressType { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Country { get; set; }
        public string PostalCode { get; set; }
        public DateTime lastUpdateDate { get; set; }
        public string lastUpdateSource { get; set; }
    }
}
