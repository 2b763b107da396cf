/*
 * PascalCase counterpart of CustomerAttribute, with LastUpdateDt as the date name.
 */
using System;

namespace SELLEZO.Models.AccountSettings
{
    public class CustomerContactAttribute
    {
        public string CRCId { get; set; }
        public int AttributeId { get; set; }
        public string AttributeCode { get; set; }
        public DateTime LastUpdateDt { get; set; }
        public string LastUpdateSource { get; set; }
    }
}
