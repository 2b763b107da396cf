/*
 * Member and paging parameters nested inside AllCouponRequest: member number, page size and index,
 * sorting, and the facet types to return.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace SELLEZO.Models.JALVIRIO.Offers
{
    [DataContract(Namespace = "http://offers.example/api/JALVIRIO.OffersLibrary/v1.1/")]
    public class OfferRequest
    {
        [DataMember(EmitDefaultValue = false, Name = "crcNumber")]
        public string CRCNumber { get; set; }

        /// <summary>
        /// Page size and index travel as strings, not integers, so callers format them themselves,
        /// for example NumOfRecords = "20" and PageIndex = "1"; a null value is omitted.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Name = "numOfRecords")]
        public string NumOfRecords { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "pageIndex")]
        public string PageIndex { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "sortBy")]
        public string SortBy { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "sortOrder")]
        public string SortOrder { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "facetType")]
        public List<string> FacetType { get; set; }
    }
}
