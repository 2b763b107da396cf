/*
 * Conditions attached to an offer: redemption limit and frequency, minimum basket value, trip and
 * shop counts, and quantity thresholds.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace JALVIRIO.ApiService.Models.Offers
{
    [DataContract(Namespace = "http://offers.example/api/JALVIRIO.OffersLibrary/v1.1/")]
    public class OfferConditions
    {

        /// <summary>
        /// The numeric conditions are nullable, so null is omitted but an explicit 0 is written:
        /// RedemptionLimit = 0 gives redemptionLimit: 0, while RedemptionLimit = null leaves the
        /// member out.
        /// </summary>
        [DataMemberAttribute(Name = "redemptionLimit", EmitDefaultValue = false)]
        public int? RedemptionLimit { get; set; }

        [DataMemberAttribute(Name = "minBasketValue", EmitDefaultValue = false)]
        public double? MinBasketValue { get; set; }

        [DataMemberAttribute(Name = "offerType", EmitDefaultValue = false)]
        public string OfferType { get; set; }

        [DataMemberAttribute(Name = "minTripCount", EmitDefaultValue = false)]
        public int? MinTripCount { get; set; }

        [DataMemberAttribute(Name = "shopXtimes", EmitDefaultValue = false)]
        public int? ShopXtimes { get; set; }

        [DataMemberAttribute(Name = "minQty", EmitDefaultValue = false)]
        public int? MinQty { get; set; }

        [DataMemberAttribute(Name = "minQtyDescription", EmitDefaultValue = false)]
        public string MinQtyDescription { get; set; }

        [DataMemberAttribute(Name = "redemptionFrequency", EmitDefaultValue = false)]
        public string RedemptionFrequency { get; set; }
    }
}
