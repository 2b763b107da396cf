/*
 * Rules an offer places on redemption, such as limits, minimum basket value, trip and quantity
 * thresholds, and frequency.
 */
using System.Runtime.Serialization;

namespace SELLEZO.Models.JALVIRIO.Offers
{
    [DataContract(Namespace = "http://offers.example/api/JALVIRIO.OffersLibrary/v1.1/")]
    public class OfferConditions
    {
        /// <summary>
        /// The numeric conditions are nullable, so with EmitDefaultValue false a null is omitted
        /// but an explicit zero is still written. For example, RedemptionLimit = 0 serializes as
        /// redemptionLimit: 0, while an unset one does not appear at all.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Name = "redemptionLimit")]
        public int? RedemptionLimit { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "minBasketValue")]
        public double? MinBasketValue { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "offerType")]
        public string OfferType { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "minTripCount")]
        public int? MinTripCount { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "shopXtimes")]
        public int? ShopXtimes { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "minQty")]
        public int? MinQty { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "minQtyDescription")]
        public string MinQtyDescription { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "redemptionFrequency")]
        public string RedemptionFrequency { get; set; }

    }
}
