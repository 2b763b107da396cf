/*
 * Top-level result of an offers query: paging info, the list of Offers, a transaction id, and
 * optional error details and facets. Create turns a JSON string into an instance through
 * Serializer.JsonDeserialize.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace SELLEZO.Models.JALVIRIO.Offers
{
    public class OfferResponse
    {
        [DataMember(EmitDefaultValue = false, Name = "paginationInfo")]
        public Paginationinfo PaginationInfo { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "offer")]
        public List<Offers> Offer { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "transactionId")]
        public string TransactionId { get; set; }

        /// <summary>
        /// With Newtonsoft.Json, NullValueHandling.Ignore leaves this property out when it is null,
        /// so a response without errors serializes without error fields.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Name = "errorCode")]
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string ErrorCode { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "errorDescription")]
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string ErrorDescription { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "facets")]
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public Facets Facets { get; set; }

        /// <summary>
        /// Returns whatever Serializer.JsonDeserialize produces for the given JSON, with no checks
        /// of its own.
        /// </summary>
        public static OfferResponse Create(string json)
        {
            var response = Serializer.JsonDeserialize<OfferResponse>(json);

            return response;
        }
    }
}
