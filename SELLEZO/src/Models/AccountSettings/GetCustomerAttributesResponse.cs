/*
 * Attribute lookup result: a list of attribute entries plus success flag and error text.
 */
using System;
using System.Collections.Generic;

namespace SELLEZO.Models.AccountSettings
{
    /// <summary>
    /// Returned attribute entry; same shape as CustomerContactAttribute.
    /// </summary>
    public class CustAttributeRetrieve
    {
        public string CRCId { get; set; }
        public int AttributeId { get; set; }
        public string AttributeCode { get; set; }
        public string LastUpdateSource { get; set; }
        public DateTime LastUpdateDt { get; set; }
    }

    public class GetCustomerAttributesResponse
    {
        public List<CustAttributeRetrieve> CustAttributeRetrieve { get; set; }
        public bool IsSuccess { get; set; }
        public string ErrorMessage { get; set; }
    }
}
