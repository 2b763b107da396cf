/*
 * What an offer gives: its value, category name and reward quantity, all kept as strings, so
 * numeric parsing is left to the caller and a null field is omitted.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace JALVIRIO.ApiService.Models.Offers
{
    [DataContract(Namespace = "http://offers.example/api/JALVIRIO.OffersLibrary/v1.1/")]
    public class OfferRewards
    {
        [DataMemberAttribute(Name = "offerValue", EmitDefaultValue = false)]
        public string OfferValue { get; set; }

        [DataMemberAttribute(Name = "categoryName", EmitDefaultValue = false)]
        public string CategoryName { get; set; }

        [DataMemberAttribute(Name = "rewardQuantity", EmitDefaultValue = false)]
        public string RewardQuantity { get; set; }
    }
}
