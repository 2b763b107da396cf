/*
 * Request body for fetching coupons from the offers service: call and app identifiers, sort and
 * filter options, optional offer IDs, and a nested OfferRequest carrying member and paging
 * details. Every member sets EmitDefaultValue to false, so any property left null is dropped from
 * the serialized payload.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SELLEZO.Models.JALVIRIO.Offers
{
    [DataContract(Namespace = "http://offers.example/api/JALVIRIO.OffersLibrary/v1.1/")]
    public class AllCouponRequest
    {
        [DataMember(EmitDefaultValue = false, Name = "transactionID")]
        public string TransactionID { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "appCode")]
        public string AppCode { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "appVer")]
        public string AppVer { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "sortBy")]
        public string SortBy { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "sortOrder")]
        public string SortOrder { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "offerRequest")]
        public OfferRequest OfferRequest { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "offerIds")]
        public List<string> OfferIds { get; set; }
        
        [DataMember(EmitDefaultValue = false, Name = "filterType")]
        public string FilterType {get; set;}
    }
}
