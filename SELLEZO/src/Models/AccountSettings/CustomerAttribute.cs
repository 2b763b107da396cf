/*
 * camelCase attribute entry keyed by crcId and attributeId.
 */
using System;

namespace SELLEZO.Models.AccountSettings
{
    public class CustomerAttribute
    {
        public string crcId { get; set; }
        public int attributeId { get; set; }
        public string attributeCode { get; set; }
        public DateTime lastUpdateDate { get; set; }
        public string lastUpdateSource { get; set; }
    }
}
