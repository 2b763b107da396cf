/*
 * Describes what an offer gives: its value, the category name and the reward quantity, all kept as
 * strings as received and omitted when null.
 */
using System.Runtime.Serialization;

namespace SELLEZO.Models.JALVIRIO.Offers
{
    [DataContract(Namespace = "http://offers.example/api/JALVIRIO.OffersLibrary/v1.1/")]
   public class OfferRewards
    {
        [DataMember(EmitDefaultValue = false, Name = "offerValue")]
        public string OfferValue { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "categoryName")]
        public string CategoryName { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "rewardQuantity")]
        public string RewardQuantity { get; set; }

    }
}
